/*
 * Reads and writes single named values in a Config.xml file kept in a Config folder under the
 * process's current directory, or in a per-user subfolder when UserName is non-empty. Each call
 * loads the file afresh and SetConfig saves at once, so nothing is cached between calls; missing
 * folders are created on demand.
 */
using System;
using System.Xml;
using System.IO;

namespace MIREVIK.Param
{
    /// <summary>
    /// 用户参数类
    /// </summary>
    public class ZENLETECUserParam
    {
        String FilePath;   // 配置路径
        public string UserName = "";   // 用户名

        /// <summary>
        /// Returns true when the folder exists or could be created; any exception from
        /// CreateDirectory becomes false.
        /// </summary>
        public static bool CheckDir(string sDir)
        {
            if (Directory.Exists(sDir))
                return true;
            try
            {
                Directory.CreateDirectory(sDir);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static string GetUserConfigPath(string User)
        {
            // With current directory D:\Tool and User "bob" this gives D:\Tool\Config\bob,
            // creating that folder if needed; the result is "" when the folder can't be created.
            string FilePath = Directory.GetCurrentDirectory() + "\\Config\\" + User;
            if (CheckDir(FilePath))
                return FilePath;
            else
                return "";
        }

        private string GetUserConfigPath()
        {
            return GetUserConfigPath(UserName);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZENLETECUserParam()
        {
            FilePath = Directory.GetCurrentDirectory() + "\\Config";
            CheckDir(FilePath);

        }

        /// <summary>
        /// 获取配置文件对应项目
        /// </summary>
        /// <param name="ConfigName">Config.xml中查找对应配置名</param>
        /// <returns>返回该项查找到的字符串</returns>
        /// <exception cref="XmlDocument.Load" >引发异常：配置无Config.xml文件否返回 "" </exception>
        /// <exception cref="SelectSingleNode" >引发异常：配置文件并非空时,但对应配置名不存在返回 ""</exception>
        public string GetConfigValue(string ConfigName)
        {
            string CfgPath = FilePath;
            if (UserName != "")
                CfgPath = GetUserConfigPath();

            CfgPath += "\\Config.xml";

            // A missing file yields "" instead of an exception; a file that isn't well-formed XML
            // still makes Load throw.
            if (!File.Exists(CfgPath))
                return "";
            XmlDocument configDoc = new XmlDocument();
            // Clearing the resolver stops Load from fetching external DTDs or entities.
            configDoc.XmlResolver = null;
            configDoc.Load(CfgPath);
            XmlNode node = configDoc.SelectSingleNode("config");
            if (node == null) return "";
            // ConfigName is evaluated as an XPath under the config root, so a plain name returns
            // the text of the first child element with that name.
            XmlNode node1 = node.SelectSingleNode(ConfigName);
            if (node1 == null) return "";
            return node1.InnerText;
        }

        /// <summary>
        /// 设置配置文件对应项目
        /// </summary>
        /// <param name="ConfigName">Config.xml中查找对应配置名</param>
        /// <param name="ConfigValue">写入对应配置名的字符串值</param>
        public void SetConfig(string ConfigName, string ConfigValue)
        {
            string CfgPath = FilePath;
            if (UserName != "")
                CfgPath = GetUserConfigPath();

            CfgPath += "\\Config.xml";

            XmlDocument configDoc = new XmlDocument();
            configDoc.XmlResolver = null;
                     
            try
            {
                // A missing file leaves configDoc empty, so the steps below build a new document
                // and Save creates the file; any other load error is thrown and the file is kept.
                configDoc.Load(CfgPath);
            }
            catch (Exception) when (!File.Exists(CfgPath))//无文件时创建文件后返回
            {

            }

            XmlNode node = configDoc.SelectSingleNode("config");
            if (node == null)
            {
                node = configDoc.CreateElement("config");
                configDoc.AppendChild(node);
            }

            XmlNode node1 = node.SelectSingleNode(ConfigName);
            // Updates the first matching element or appends a new one, so repeated calls add no
            // duplicates.
            if (node1 == null)
            {
                XmlElement xe1 = configDoc.CreateElement(ConfigName);
                xe1.InnerText = ConfigValue;
                node.AppendChild(xe1);
            }
            else
                node1.InnerText = ConfigValue;

            configDoc.Save(CfgPath);

        }

    }
}
