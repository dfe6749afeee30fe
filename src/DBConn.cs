/*
 * Reaches the MariaDB database that ConnectionString in Config\Config.xml names, opening one
 * connection per call. Writes and counts return -1 when the server refuses the statement or can't
 * be reached; every value goes in as a parameter.
 */
using System;
using System.ComponentModel;
using System.Data;
using MySqlConnector;
using MIREVIK.Param;

namespace MIREVIK.DB.Data
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    public class DBConn
    {
        /// <summary>
        /// Read once in the constructor and reused by every call; if reading the config throws, it
        /// stays null and Connected is false.
        /// </summary>
        String ConnStr;            // 连接字符串
        /// <summary>
        /// Reflects only the probe in the constructor; later calls open their own connections and
        /// report failure through -1 or an exception.
        /// </summary>
        public Boolean Connected;  // 连接状态

        /// <summary>
        /// 构造函数：读取连接字符串并尝试连接，不抛出异常
        /// </summary>
        public DBConn()
        {
            // Opening and at once disposing a connection is the probe, so a missing config value,
            // a bad string and an unreachable server all end in the catch.
            try
            {
                ConnStr = new ZENLETECUserParam().GetConfigValue("ConnectionString");
                using (MySqlConnection conn = new MySqlConnection(ConnStr))
                    conn.Open();
                Connected = true;
            }
            catch (Exception)
            {
                Connected = false;
            }
        }

        /// <summary>
        /// Opens a connection and builds the command, with args as @p0, @p1, ...
        /// </summary>
        private MySqlCommand NewCommand(string sql, object[] args)
        {
            // The connection is opened here and owned by the caller, which disposes it through
            // cmd.Connection.
            MySqlConnection conn = new MySqlConnection(ConnStr);
            conn.Open();
            MySqlCommand cmd = new MySqlCommand(sql, conn);
            // Arguments are named by position, so the SQL must use @p0, @p1, ... in the order they
            // are passed; CardEdit passes CardNo first, so @p0 is its WHERE key though @p1 comes
            // earlier in the text.
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            return cmd;
        }

        /// <summary>
        /// 执行语句，返回影响行数，失败返回-1
        /// </summary>
        private int Execute(string sql, params object[] args)
        {
            try
            {
                // Disposing a command does not close its connection, so the connection gets its
                // own using block.
                using (MySqlCommand cmd = NewCommand(sql, args))
                using (cmd.Connection)
                    return cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // A duplicate key, a refused statement and an unreachable server all give -1,
                // while 0 means the statement ran and matched no rows.
                return -1;
            }
        }

        /// <summary>
        /// 查询单个整数，无结果或失败返回-1
        /// </summary>
        private int Scalar(string sql, params object[] args)
        {
            try
            {
                using (MySqlCommand cmd = NewCommand(sql, args))
                using (cmd.Connection)
                {
                    object o = cmd.ExecuteScalar();
                    // ExecuteScalar gives null when no row matches, as in a failed login; a NULL
                    // column value makes Convert.ToInt32 throw, which also ends as -1.
                    return o == null ? -1 : Convert.ToInt32(o);
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Unlike Execute and Scalar, Query catches nothing, so a failure reaches the callers of
        /// GetAllCards, GetAllUsers, GetRecord and GetFileMonRecord.
        /// </summary>
        private DataSet Query(string sql, params object[] args)
        {
            DataSet ds = new DataSet();
            using (MySqlCommand cmd = NewCommand(sql, args))
            using (cmd.Connection)
                new MySqlDataAdapter(cmd).Fill(ds);
            return ds;
        }

        public int GetCardCount()
        {
            // COUNT(*) always yields a row, so -1 here can only mean the query failed.
            return Scalar("SELECT COUNT(*) FROM Cards");
        }

        public void GetAllCards(BindingList<CardInfo> lstci)
        {
            // The list is cleared before the query runs, so it ends with exactly the table's rows,
            // or empty if the query throws.
            lstci.Clear();
            // Sorted by CardNo, so A01 comes before B02 whatever order they were added in.
            foreach (DataRow r in Query("SELECT CardNo, UserName FROM Cards ORDER BY CardNo").Tables[0].Rows)
                lstci.Add(new CardInfo { CardNo = r["CardNo"].ToString(), UserName = r["UserName"].ToString() });
        }

        public int CardAdd(CardInfo ci)
        {
            return Execute("INSERT INTO Cards (CardNo, UserName) VALUES (@p0, @p1)", ci.CardNo, ci.UserName);
        }

        public int CardEdit(CardInfo ci)
        {
            return Execute("UPDATE Cards SET UserName = @p1 WHERE CardNo = @p0", ci.CardNo, ci.UserName);
        }

        public int CardDelete(String CardNo)
        {
            return Execute("DELETE FROM Cards WHERE CardNo = @p0", CardNo);
        }

        public void GetAllUsers(BindingList<UsersInfo> lstui)
        {
            lstui.Clear();
            foreach (DataRow r in Query("SELECT UserName, UserPwd, UserRight FROM Users ORDER BY UserName").Tables[0].Rows)
                lstui.Add(new UsersInfo { UserName = r["UserName"].ToString(), UserPwd = r["UserPwd"].ToString(), UserRight = Convert.ToInt32(r["UserRight"]) });
        }

        public int UserAdd(String username, String pwd, int right)
        {
            return Execute("INSERT INTO Users (UserName, UserPwd, UserRight) VALUES (@p0, @p1, @p2)", username, pwd, right);
        }

        public int UserEdit(String username, String pwd, int right)
        {
            return Execute("UPDATE Users SET UserPwd = @p1, UserRight = @p2 WHERE UserName = @p0", username, pwd, right);
        }

        public int UserDel(String username)
        {
            return Execute("DELETE FROM Users WHERE UserName = @p0", username);
        }

        /// <summary>
        /// 用户名和密码（区分大小写）匹配时返回权限，否则返回-1
        /// </summary>
        public int UserCheckLogin(String username, String pwd)
        {
            // BINARY makes the password comparison byte-wise and so case-sensitive: with "Secret"
            // stored, "secret" finds no row and gives -1.
            return Scalar("SELECT UserRight FROM Users WHERE UserName = @p0 AND BINARY UserPwd = @p1", username, pwd);
        }

        public DataSet GetRecord(DateTime dt1, DateTime dt2)
        {
            // BETWEEN includes both ends: from 2 Jan to 10 Jan midnight takes records at 5 Jan and
            // 10 Jan 00:00 but not 1 Jan.
            return Query("SELECT * FROM Record WHERE RecTime BETWEEN @p0 AND @p1 ORDER BY RecTime", dt1, dt2);
        }

        public DataSet GetFileMonRecord(DateTime dt1, DateTime dt2)
        {
            return Query("SELECT * FROM FileMonRecord WHERE RecTime BETWEEN @p0 AND @p1 ORDER BY RecTime", dt1, dt2);
        }
    }
}
