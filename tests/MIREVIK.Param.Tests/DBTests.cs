/*
 * The card, user, logon and record calls of ZENLETECParam against the MariaDB that setup.sh
 * starts, and the Config.xml values of ZENLETECUserParam.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using MIREVIK.DB.Data;
using MySqlConnector;
using Xunit;

namespace MIREVIK.Param.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the constructor's setup runs before each one.
    /// </summary>
    public class DBTests
    {
        /// <summary>
        /// Written into Config.xml as well as used by Sql, so the code under test and the setup
        /// helper reach the same database.
        /// </summary>
        const string ConnStr = "Server=127.0.0.1;Database=mirevik;User ID=mirevik;Password=mirevik";
        readonly ZENLETECParam param;

        public DBTests()
        {
            TestForm.EnterNewDir();
            // Written before ZENLETECParam is built; NoServer shows the new object's connection
            // state follows this value.
            new ZENLETECUserParam().SetConfig("ConnectionString", ConnStr);
            // Empties all four tables so that counts and orderings in every test start from
            // nothing.
            Sql("DELETE FROM Cards; DELETE FROM Users; DELETE FROM Record; DELETE FROM FileMonRecord");
            param = new ZENLETECParam();
        }

        static void Sql(string sql, params object[] args)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnStr))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(sql, conn);
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void Cards()
        {
            Assert.True(param.DBConnected);
            Assert.Equal(1, param.CardAdd(new CardInfo { CardNo = "B02", UserName = "Bob" }));
            Assert.Equal(1, param.CardAdd(new CardInfo { CardNo = "A01", UserName = "Ann" }));
            // A repeated CardNo is refused and gives -1, and the count below stays 2.
            Assert.Equal(-1, param.CardAdd(new CardInfo { CardNo = "A01", UserName = "Eve" }));
            Assert.Equal(2, param.GetCardCount());

            // Starts with a stale row so the check below shows CardGetAll replaces the list rather
            // than appending to it.
            BindingList<CardInfo> lst = new BindingList<CardInfo> { new CardInfo { CardNo = "old" } };
            param.CardGetAll(lst);
            // A01 comes first although it was added second, because the rows are sorted by CardNo.
            Assert.Equal(new[] { "A01:Ann", "B02:Bob" }, lst.Select(c => c.CardNo + ":" + c.UserName));

            Assert.Equal(1, param.CardEdit(new CardInfo { CardNo = "B02", UserName = "Ben" }));
            // An update that matches no card is not a failure: it gives 0, not -1.
            Assert.Equal(0, param.CardEdit(new CardInfo { CardNo = "Z99", UserName = "Zed" }));
            Assert.Equal(1, param.CardDelete("A01"));
            param.CardGetAll(lst);
            Assert.Equal(new[] { "B02:Ben" }, lst.Select(c => c.CardNo + ":" + c.UserName));
        }

        [Fact]
        public void Users()
        {
            Assert.Equal(1, param.UserAdd("bob", "pw"));
            Assert.Equal(1, param.UserAdd("ann", "pw", 5));
            Assert.Equal(1, param.UserEdit("bob", "new", 7));
            BindingList<UsersInfo> lst = new BindingList<UsersInfo>();
            param.UserGetAll(lst);
            // Sorted by user name; bob shows the password and right set by UserEdit.
            Assert.Equal(new[] { "ann:pw:5", "bob:new:7" }, lst.Select(u => u.UserName + ":" + u.UserPwd + ":" + u.UserRight));
            Assert.Equal(1, param.UserDelete("ann"));
            param.UserGetAll(lst);
            Assert.Equal(new[] { "bob" }, lst.Select(u => u.UserName));
        }

        [Fact]
        public void Logon()
        {
            param.UserAdd("ann", "Secret", 5);
            int events = 0;
            // The asserts inside the handler fail the test if the event carries the wrong name or
            // right.
            param.OnUserLogon += (name, right) => { events++; Assert.Equal("ann", name); Assert.Equal(5, right); };

            // Wrong password case and an unknown user both give -1, raise no event and leave
            // UserName null.
            Assert.Equal(-1, param.UserLogon("ann", "secret"));
            Assert.Equal(-1, param.UserLogon("nobody", "Secret"));
            Assert.Equal(0, events);
            Assert.Null(param.UserName);

            // A correct logon returns the user's right, raises the event once and stores name,
            // password and right.
            Assert.Equal(5, param.UserLogon("ann", "Secret"));
            Assert.Equal(1, events);
            Assert.Equal("ann", param.UserName);
            Assert.Equal("Secret", param.UserPwd);
            Assert.Equal(5, param.UserRight);
        }

        [Fact]
        public void Records()
        {
            // Days are inserted out of order so the ORDER BY RecTime shows in the results.
            foreach (int day in new[] { 10, 1, 5 })
            {
                Sql("INSERT INTO Record (CardNo, RecTime) VALUES (@p0, @p1)", "C" + day, new DateTime(2026, 1, day));
                Sql("INSERT INTO FileMonRecord (FileName, RecTime) VALUES (@p0, @p1)", "F" + day, new DateTime(2026, 1, day));
            }
            // 2 Jan to 10 Jan leaves out day 1 and keeps day 10, stored at exactly midnight, since
            // both bounds are inclusive.
            DataTable rec = param.GetRecord(new DateTime(2026, 1, 2), new DateTime(2026, 1, 10)).Tables[0];
            Assert.Equal(new[] { "C5", "C10" }, rec.Rows.Cast<DataRow>().Select(r => (string)r["CardNo"]));
            // 1 Jan to 5 Jan keeps both ends, F1 and F5, and leaves out F10.
            DataTable mon = param.GetFileMonRecord(new DateTime(2026, 1, 1), new DateTime(2026, 1, 5)).Tables[0];
            Assert.Equal(new[] { "F1", "F5" }, mon.Rows.Cast<DataRow>().Select(r => (string)r["FileName"]));
        }

        [Fact]
        public void NoServer()
        {
            // Points the connection string at a server that can't be reached, before a new
            // ZENLETECParam is built.
            new ZENLETECUserParam().SetConfig("ConnectionString", "Server=127.0.0.1;Port=1;Database=mirevik;User ID=mirevik;Password=mirevik");
            ZENLETECParam p = new ZENLETECParam();
            Assert.False(p.DBConnected);
            // Counting, writing and logging on each return -1 instead of throwing.
            Assert.Equal(-1, p.GetCardCount());
            Assert.Equal(-1, p.CardAdd(new CardInfo { CardNo = "A01" }));
            Assert.Equal(-1, p.UserLogon("ann", "Secret"));
        }

        [Fact]
        public void UserParamValues()
        {
            ZENLETECUserParam shared = new ZENLETECUserParam();
            // A UserName gives this object its own values apart from the shared ones.
            ZENLETECUserParam bob = new ZENLETECUserParam { UserName = "bob" };
            shared.SetConfig("Theme", "Dark");
            bob.SetConfig("Theme", "Light");
            shared.SetConfig("Theme", "Blue");
            // A later shared write does not touch bob's value, and new objects read what was
            // saved.
            Assert.Equal("Blue", new ZENLETECUserParam().GetConfigValue("Theme"));
            Assert.Equal("Light", new ZENLETECUserParam { UserName = "bob" }.GetConfigValue("Theme"));
            Assert.Equal("", shared.GetConfigValue("Never"));
            // ann has no value of her own and gets "", not the shared "Blue".
            Assert.Equal("", new ZENLETECUserParam { UserName = "ann" }.GetConfigValue("Theme"));

            // With Config.xml cut short, SetConfig throws and the file is left exactly as it was.
            File.WriteAllText(Path.Combine("Config", "Config.xml"), "<config><Theme>Blue</Theme>");
            Assert.ThrowsAny<Exception>(() => shared.SetConfig("Port", "9"));
            Assert.Equal("<config><Theme>Blue</Theme>", File.ReadAllText(Path.Combine("Config", "Config.xml")));
        }
    }
}
