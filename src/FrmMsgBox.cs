/*
 * The modal message box that FormBase.ShowMessageBox opens: it shows the text as given with the
 * buttons that a MessageBoxButtons value names, each closing the box with its own DialogResult.
 * Captions are Chinese when LangIndex is 0 and English otherwise, as in FormBase.GetStr.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MIREVIK.Param
{
    /// <summary>
    /// 消息框
    /// </summary>
    public class FrmMsgBox : Form
    {
        private Label lbMsg;
        private FlowLayoutPanel pnlButtons;
        private int LangIndex;    // 语言序号,0=汉语 ,1=英语

        // Captions indexed by DialogResult: None, OK, Cancel, Abort, Retry, Ignore, Yes, No.
        private static readonly string[] CaptionCN = { "", "确定", "取消", "中止", "重试", "忽略", "是", "否" };
        private static readonly string[] CaptionEn = { "", "OK", "Cancel", "Abort", "Retry", "Ignore", "Yes", "No" };

        // Buttons indexed by MessageBoxButtons: OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel.
        private static readonly DialogResult[][] ButtonResults =
        {
            new[] { DialogResult.OK },
            new[] { DialogResult.OK, DialogResult.Cancel },
            new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore },
            new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel },
            new[] { DialogResult.Yes, DialogResult.No },
            new[] { DialogResult.Retry, DialogResult.Cancel },
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="LangIndex">语言序号,0=汉语 ,1=英语 </param>
        public FrmMsgBox(int LangIndex)
        {
            InitializeComponent();
            this.LangIndex = LangIndex;
            this.Text = LangIndex == 0 ? "提示" : "Message";
        }

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="s">显示内容</param>
        /// <param name="button">按钮组合</param>
        /// <returns>返回所点按钮的结果</returns>
        public DialogResult ShowMessage(string s, MessageBoxButtons button)
        {
            lbMsg.Text = s;
            pnlButtons.Controls.Clear();
            foreach (DialogResult res in ButtonResults[(int)button])
            {
                Button btn = new Button();
                btn.DialogResult = res;
                btn.Text = (LangIndex == 0 ? CaptionCN : CaptionEn)[(int)res];
                pnlButtons.Controls.Add(btn);
            }
            AcceptButton = (Button)pnlButtons.Controls[0];
            return ShowDialog();
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.lbMsg = new Label();
            this.pnlButtons = new FlowLayoutPanel();
            this.SuspendLayout();
            this.lbMsg.Dock = DockStyle.Fill;
            this.lbMsg.Padding = new Padding(12);
            this.lbMsg.TextAlign = ContentAlignment.MiddleCenter;
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 36;
            this.pnlButtons.FlowDirection = FlowDirection.LeftToRight;
            this.ClientSize = new Size(320, 140);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMsgBox";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
