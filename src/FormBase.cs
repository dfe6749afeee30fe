/*
 * Gives the tool's forms shared plumbing: the (param, PathName) constructor makes the form a
 * borderless, non-top-level child for hosting in a panel, then builds a DBXml store from PathName
 * and the form's runtime type name and loads it at once. Derived forms read and write settings
 * through protected wrappers that all forward to that single dbxml instance, and persist them with
 * SaveParam. When first shown, the form centres itself horizontally in a Panel parent and calls
 * the overridable LoadLanguage with the shared YOWOparam language. Static helpers open modal
 * message and input boxes, and one field holds the modeless progress form from ShowProgress until
 * CloseProgress.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MIREVIK.DB.DBXml;



namespace MIREVIK.Param
{
    /// <summary>
    /// 窗口基本类
    /// </summary>
    public class FormBase : Form
    {
        /// <summary>
        /// 操作模块的参数
        /// </summary>
        protected ZENLETECParam YOWOparam;
        private FrmMsgBox FrmMsg;     // 消息框
        private FrmProgress Frmpg;    // 进度条
        /// <summary>
        /// Only the (param, PathName) constructor creates this, and every parameter method below
        /// uses it, so forms built with the parameterless constructor can't call them.
        /// </summary>
        private DBXml dbxml;    //配置类
        private IContainer components;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormBase()
            : base()
        {
            // This constructor leaves YOWOparam and dbxml unset, so the Shown handler skips
            // LoadLanguage, and GetStr, ShowMessage(s) and the parameter helpers need the other
            // constructor.
            InitializeComponent();

           
            this.DoubleBuffered = true;//设置本窗体
            // DoubleBuffer only takes effect together with UserPaint and AllPaintingInWmPaint,
            // which is why all three styles are set.
            this.SetStyle(ControlStyles.UserPaint, true);//执行原来控件的绘制应用程序，而不是操作系统。
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//不擦除背景
            this.SetStyle(ControlStyles.DoubleBuffer, true);//双缓冲
        }


        /// <summary>
        /// 加载语言
        /// </summary>
        /// <param name="LangIndex">语言序号,0=汉语 ,1=英语 </param>
        public virtual void LoadLanguage(int LangIndex)
        {
        }


        /// <summary>
        /// 当点击界面后显示界面触发
        /// </summary>
        public virtual void OnShowByClick() { }

        #region 进度条
        /// <summary>
        /// 显示进度条
        /// </summary>
        public virtual void ShowProgress()
        {
            // Each call creates a new progress form and overwrites Frmpg, so SetProgress and
            // CloseProgress act on the latest one; Show(this) makes it modeless and owned by this
            // form, so the caller's code keeps running and drives it.
            Frmpg = new FrmProgress();
            Frmpg.Progress = 0;
            Frmpg.Show(this);
        }

        /// <summary>
        /// 设置进度条值
        /// </summary>
        /// <param name="Value"></param>
        public virtual void SetProgress(int Value)
        {
            // Needs ShowProgress first, because Frmpg is only assigned there; DoEvents handles
            // pending window messages so the progress form repaints while a long loop runs on the
            // UI thread.
            Frmpg.Progress = Value;
            Application.DoEvents();
        }

        /// <summary>
        /// 关闭进度条
        /// </summary>
        public virtual void CloseProgress()
        {
            if (Frmpg != null)
                Frmpg.Close();
        }
        #endregion




        /// <summary>
        /// 加载参数文件
        /// </summary>
        /// <param name="param">参数实体</param>
        /// <param name="PathName">参数名</param>
        public FormBase(ZENLETECParam param, string PathName)
            : base()
        {
            InitializeComponent();

            YOWOparam = param;
            // No border and TopLevel false let the form be added as a child control, such as to a
            // Panel where the Shown handler centres it; ShowDialogEx reverses both settings for a
            // standalone window.
            FormBorderStyle=FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            TopLevel = false;
            BackColor = SystemColors.HighlightText;
            
            dbxml = new DBXml(PathName, this.GetType().ToString());
            // The three names are set before LoadParam below, so loading already uses them.
            dbxml.TopName = PathName;
            dbxml.SecondName = "Param";
            dbxml.ThirdName = "Item";
            
            // Settings are loaded inside the base constructor, so a derived constructor can read
            // them with GetParam right after base() returns.
            LoadParam();
            FrmMsg = new FrmMsgBox(YOWOparam.Language);
        }

        #region 参数文件读写操作
        /// <summary>
        /// 修改参数表的Key名
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="sNewKey"></param>
        protected virtual void EditParamKey(string sKey, string sNewKey)
        {
            dbxml.EditParamKey(sKey, sNewKey);
        }

        /// <summary>
        /// 修改参数表参数
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="sValue"></param>
        protected virtual void EditParam(string sKey, string sValue)
        {
            dbxml.EditParam(sKey, sValue);
        }
        /// <summary>
        /// 删除参数表某Key的参数
        /// </summary>
        /// <param name="sKey"></param>
        protected virtual void DelParam(string sKey)
        {
            dbxml.DelParam(sKey);
        }

        /// <summary>
        /// 保存参数文件
        /// </summary>
        protected virtual void SaveParam()
        {
            dbxml.SaveParam();
        }
        /// <summary>
        /// 加载参数文件
        /// </summary>
        protected virtual void LoadParam()
        {
            dbxml.LoadParam();
        }
        #endregion

        #region 获取参数内容
        /// <summary>
        /// 获取Int型参数
        /// </summary>
        /// <param name="sKey">Sting型的Key</param>
        /// <param name="Param">out返回Int型的参数</param>
        /// <returns>返回True表示有对应Key的Int型参数</returns>
        protected bool GetIntParam(string sKey, out int Param)
        {
            // A stored "42" gives Param = 42 and true; a missing or non-numeric value such as
            // "abc" gives Param = 0 and false.
            return int.TryParse(GetParam(sKey), out Param); // 转换参数并返回参数
        }

        /// <summary>
        /// 获取Bool型参数
        /// </summary>
        /// <param name="sKey">Sting型的Key</param>
        /// <param name="Param">out返回Bool型的参数</param>
        /// <returns>返回True表示有对应Key的Bool型参数</returns>
        protected bool GetBoolParam(string sKey, out bool Param)
        {
            // "True" or "false" in any letter case parses; "1" or "yes" gives Param = false and
            // returns false.
            return Boolean.TryParse(GetParam(sKey), out Param); // 转换参数并返回参数
        }

        /// <summary>
        /// 获取参数内容
        /// </summary>
        /// <param name="sKey">Sting型的Key</param>
        /// <returns>返回String型的参数</returns>
        protected string GetParam(string sKey)
        {
            return dbxml.GetParam(sKey);
        }

        /// <summary>
        /// 遍历变量
        /// </summary>
        /// <param name="KeyWord"></param>
        /// <param name="ListAll"></param>
        public void ListKeyWordParam(string KeyWord, Action<string, string> ListAll)
        {
            dbxml.GetKeyParam(KeyWord, ListAll);
        }
        /// <summary>
        /// 遍历当前Form的参数表
        /// </summary>
        /// <param name="OutRow">参数表的Key,Param</param>
        protected void EnmuParam(Action<string, string> OutRow)
        {
             
             // Only the key and value handed to the second callback reach OutRow; the first
             // callback returns null for every item.
             dbxml.GetValues(s =>
             {
               return null;
             },
                 (o, skey, svalue) =>
                   {
                      OutRow(skey, svalue); 
                   }
              );
        }
        #endregion

        /// <summary>
        /// Subscribed to Shown in InitializeComponent, so it runs once, when the form is first
        /// displayed.
        /// </summary>
        private void IMFormBase_Shown(object sender, EventArgs e)
        {//窗体显示后在父面板中水平居中并加载语言

            if (this.Parent is Panel)
            {
                // Only the horizontal position changes: an 800-wide panel and the default 284-wide
                // form give Left = (800 - 284) / 2 = 258.
                this.Left = (this.Parent.Width - this.Width) / 2;
            }

            if (YOWOparam != null)
                LoadLanguage(YOWOparam.Language);

        }

        /// <summary>
        /// 获取语言包
        /// </summary>
        /// <param name="CN">传入中文字符串</param>
        /// <param name="En">传入英文字符串</param>
        /// <returns>返回对应当前选择的语言字符串</returns>
        public string GetStr(string CN, string En)
        {
            // 0 selects Chinese; every other value, including the default 1, selects English.
            if (YOWOparam.Language == 0) return CN;
            else return En;
        }

        /// <summary>
        /// 进入Form的配置界面
        /// </summary>
        /// <returns>如果配置界面确定则返回OK</returns>
        public virtual DialogResult ShowConfig()
        {
            //如果配置界面点了确定,将刷新参数窗体
            SaveParam();
            // The base version saves the settings and always reports OK without showing any
            // dialog.
            return DialogResult.OK;
        }

        /// <summary>
        /// 通过Form中的配置界面标志来判断界面是否打开
        /// </summary>
        /// <returns>打开则返回True,关闭为False</returns>
        public virtual bool GetConfigEnable()
        {
            return false;
        }

        /// <summary>
        /// 以语言选择显示消息框
        /// </summary>
        /// <param name="s">传入一英一中文</param>
        /// <returns>返回显示内容</returns>
        protected DialogResult ShowMessage(string s)
        {
            return ShowMessageBox(s, MessageBoxButtons.OK, YOWOparam.Language);
        }

        /// <summary>
        /// 以语言选择显示消息框
        /// </summary>
        /// <param name="s">传入一英一中文</param>
        /// <param name="button">传入一种Button按钮</param>
        /// <returns>返回显示内容</returns>
        protected DialogResult ShowMessage(string s, MessageBoxButtons button)
        {
            return ShowMessageBox(s, button, YOWOparam.Language);
        }

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="s">传入一英一中文</param>
        /// <param name="button">传入一种Button按钮</param>
        /// <param name="LangIndex">选择显示语言</param>
        /// <returns>返回显示内容</returns>
        public static DialogResult ShowMessageBox(string s, MessageBoxButtons button, int LangIndex = 0)
        {
            // Each call creates its own message form and disposes it once the modal result
            // returns; because the method is static, no FormBase instance is needed.
            using (FrmMsgBox FrmMsg = new FrmMsgBox(LangIndex))
            {
                return FrmMsg.ShowMessage(s, button);  // 显示消息框显示的内容
            }
        }

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="s">传入一英一中文</param>
        /// <returns>返回显示内容</returns>
        public static DialogResult ShowMessageBox(string s)
        {
            return ShowMessageBox(s, MessageBoxButtons.OK);
        }

        /// <summary>
        /// msg is written only when the user confirms with OK, and it is trimmed, so "  A01 "
        /// becomes "A01"; for any other result the caller's value stays as it was.
        /// </summary>
        public static DialogResult InputMessage(string TipMsg, ref string msg)
        {
            using (FrmInputBox Frm = new FrmInputBox())
            {
                Frm.lbMsg.Text = TipMsg;
                DialogResult res = Frm.ShowDialog();

                if (res == DialogResult.OK)
                {
                    msg = Frm.edtInput.Text.Trim();
                }
                return res;
            }

        }

        /// <summary>
        /// 已Window窗口形式显示,用于报表显示,非ShowMessage这样Size比较小的对话框
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowDialogEx()
        {
            // A form with TopLevel false can't be shown modally, so it is made top-level and
            // resizable before ShowDialog.
            TopLevel = true;
            FormBorderStyle = FormBorderStyle.Sizable;
            return ShowDialog();
        }

        /// <summary>
        /// 窗口监听键盘消息
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected virtual Boolean KeyShortcut(Keys keyData)
        {
            return false;//如果return true则在ProcessCmdKey拦截并反回true
        }

        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // When KeyShortcut returns true, the key counts as handled and the default command-key
            // processing is skipped; false passes the key on.
            if (KeyShortcut(keyData))
                return true;
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 组件释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (FrmMsg != null))
            {
                FrmMsg.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "IMFormBase";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "IMFormBase";
            this.Shown += new EventHandler(IMFormBase_Shown);
            this.ResumeLayout(false);

        }
    }
}
