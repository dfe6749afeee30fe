/*
 * One row of the Users table: a user's name, password and right.
 */
using System;

namespace MIREVIK.DB.Data
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class UsersInfo
    {
        public String UserName { get; set; }   // 用户名
        public String UserPwd { get; set; }    // 密码
        public int UserRight { get; set; }     // 权限
    }
}
