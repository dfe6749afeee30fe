/*
 * Holds the session state the forms share: the signed-in user's name, password and right, and the
 * language index that FormBase reads. It passes every card, user, login and record request
 * straight to one DBConn created in the constructor. Each method returns or fills exactly what the
 * matching DBConn call gives and adds no checks of its own.
 */
using System;
using System.Data;
using System.ComponentModel;

using MIREVIK.DB.Data;


namespace MIREVIK.Param
{
    public delegate void ConnectEvent(Boolean Conncted);
    public delegate void UserLogonEvent(String username, int userright);

    /// <summary>
    /// 服务器参数
    /// </summary>
    public class ZENLETECParam
    {
        DBConn Conn;                  // 访问数据库的类
        /// <summary>
        /// Copied once from Conn.Connected in the constructor; nothing here refreshes it later.
        /// </summary>
        public Boolean DBConnected;   // 数据库连接状态

        public String UserName;   //用户登入名称
        public String UserPwd;    //用户登入密码
        public int UserRight;     //用户权限

        public event UserLogonEvent OnUserLogon;

        /// <summary>
        /// FormBase.GetStr treats 0 as Chinese and every other value as English, so forms start in
        /// English.
        /// </summary>
        public int Language = 1;  // 语言选择
        public int Edition = 1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZENLETECParam()
        {
            Conn = new DBConn();     // 创建数据库访问类
            DBConnected = Conn.Connected;
            Edition = 1;

        }

        public int GetCardCount()
        {
            return Conn.GetCardCount();
        }
        /// <summary>
        /// The caller supplies the list object, and the connection receives it directly; no new
        /// list is returned.
        /// </summary>
        public void CardGetAll(BindingList<CardInfo> lstci)
        {
            Conn.GetAllCards(lstci);
        }
        public int CardAdd(CardInfo ci)
        {
            return Conn.CardAdd(ci);
        }
        public int CardEdit(CardInfo ci)
        {
            return Conn.CardEdit(ci);
        }
        public int CardDelete(String CardNo)
        {
            return Conn.CardDelete(CardNo);
        }

        public void UserGetAll(BindingList<UsersInfo> lstci)
        {
            Conn.GetAllUsers(lstci);
        }

        /// <summary>
        /// right defaults to 100 when omitted, and UserEdit uses the same default.
        /// </summary>
        public int UserAdd(String username, String pwd, int right = 100)
        {
            return Conn.UserAdd(username, pwd, right);                         
        }
        public int UserEdit(String username, String pwd,int right = 100)
        {
            return Conn.UserEdit(username, pwd, right);                            
        }
        public int UserDelete(string username)
        {
            return Conn.UserDel(username);
        }
        /// <summary>
        /// Returns DBConn's result; when it isn't -1, also sets UserName, UserPwd and UserRight and
        /// raises OnUserLogon.
        /// </summary>
        public int UserLogon(string username, string pwd)
        {
            int right = Conn.UserCheckLogin(username, pwd);
            if (right != -1)
            {
                UserName = username;
                UserPwd = pwd;
                UserRight = right;
                if (OnUserLogon != null)
                    OnUserLogon(username, right);
            }
            return right;
        }
        public DataSet GetRecord(DateTime dt1, DateTime dt2)
        {
            return Conn.GetRecord(dt1, dt2);
        }
        public DataSet GetFileMonRecord(DateTime dt1, DateTime dt2)
        {
            return Conn.GetFileMonRecord(dt1, dt2);
        }

        public void CreateParam() { }



        public void SaveParam()
        {

        }
    }
}
