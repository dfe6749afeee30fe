/*
 * Keeps a form's settings as Key/Value items in Config\<PathName>\<FileName>.xml under the current
 * directory: <TopName><SecondName><ThirdName Key="..." Value="..."/>...</SecondName></TopName>.
 * LoadParam reads the file into memory, the edit methods change only that copy, and SaveParam
 * writes it back, creating the folder when needed.
 */
using System;
using System.IO;
using System.Xml;
using MIREVIK.Param;

namespace MIREVIK.DB.DBXml
{
    /// <summary>
    /// XML参数文件类
    /// </summary>
    public class DBXml
    {
        String PathDir;     // 参数文件目录
        String FilePath;    // 参数文件路径
        XmlDocument Doc;    // 内存中的参数文档

        public string TopName;      // 根节点名
        public string SecondName;   // 第二层节点名
        public string ThirdName;    // 参数项节点名

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="PathName">Config下的目录名</param>
        /// <param name="FileName">文件名(不含.xml)</param>
        public DBXml(string PathName, string FileName)
        {
            PathDir = Directory.GetCurrentDirectory() + "\\Config\\" + PathName;
            FilePath = PathDir + "\\" + FileName + ".xml";
        }

        /// <summary>
        /// 加载参数文件，文件不存在时为空
        /// </summary>
        public void LoadParam()
        {
            Doc = new XmlDocument();
            Doc.XmlResolver = null;
            if (File.Exists(FilePath))
                Doc.Load(FilePath);
        }

        /// <summary>
        /// 保存参数文件
        /// </summary>
        public void SaveParam()
        {
            ZENLETECUserParam.CheckDir(PathDir);
            Doc.Save(FilePath);
        }

        /// <summary>
        /// The SecondName element under TopName, created when the document lacks it.
        /// </summary>
        private XmlNode ParamNode()
        {
            XmlNode top = Doc.SelectSingleNode(TopName) ?? Doc.AppendChild(Doc.CreateElement(TopName));
            return top.SelectSingleNode(SecondName) ?? top.AppendChild(Doc.CreateElement(SecondName));
        }

        private XmlNodeList Items()
        {
            return ParamNode().SelectNodes(ThirdName);
        }

        private XmlElement Find(string sKey)
        {
            foreach (XmlElement xe in Items())
                if (xe.GetAttribute("Key") == sKey)
                    return xe;
            return null;
        }

        /// <summary>
        /// 获取参数，无此Key返回""
        /// </summary>
        public string GetParam(string sKey)
        {
            XmlElement xe = Find(sKey);
            return xe == null ? "" : xe.GetAttribute("Value");
        }

        /// <summary>
        /// 修改参数，无此Key时添加
        /// </summary>
        public void EditParam(string sKey, string sValue)
        {
            XmlElement xe = Find(sKey);
            if (xe == null)
            {
                xe = Doc.CreateElement(ThirdName);
                xe.SetAttribute("Key", sKey);
                ParamNode().AppendChild(xe);
            }
            xe.SetAttribute("Value", sValue);
        }

        /// <summary>
        /// 修改Key名
        /// </summary>
        public void EditParamKey(string sKey, string sNewKey)
        {
            XmlElement xe = Find(sKey);
            if (xe != null)
                xe.SetAttribute("Key", sNewKey);
        }

        /// <summary>
        /// 删除参数
        /// </summary>
        public void DelParam(string sKey)
        {
            XmlElement xe = Find(sKey);
            if (xe != null)
                xe.ParentNode.RemoveChild(xe);
        }

        /// <summary>
        /// 遍历Key中含KeyWord的参数
        /// </summary>
        public void GetKeyParam(string KeyWord, Action<string, string> ListAll)
        {
            foreach (XmlElement xe in Items())
                if (xe.GetAttribute("Key").Contains(KeyWord))
                    ListAll(xe.GetAttribute("Key"), xe.GetAttribute("Value"));
        }

        /// <summary>
        /// 遍历所有参数：GetObj由Key得到对象，再与Key、Value一起交给OutRow
        /// </summary>
        public void GetValues(Func<string, object> GetObj, Action<object, string, string> OutRow)
        {
            foreach (XmlElement xe in Items())
                OutRow(GetObj(xe.GetAttribute("Key")), xe.GetAttribute("Key"), xe.GetAttribute("Value"));
        }
    }
}
