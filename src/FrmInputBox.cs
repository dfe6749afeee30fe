/*
 * The modal input box that FormBase.InputMessage opens: a prompt, a text box and OK and Cancel
 * buttons; the caller sets lbMsg.Text and reads edtInput.Text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MIREVIK.Param
{
    /// <summary>
    /// 输入框
    /// </summary>
    public class FrmInputBox : Form
    {
        public Label lbMsg;         // 提示
        public TextBox edtInput;    // 输入内容
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmInputBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.lbMsg = new Label();
            this.edtInput = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lbMsg.SetBounds(12, 12, 296, 20);
            this.edtInput.SetBounds(12, 38, 296, 20);
            this.btnOK.SetBounds(152, 70, 75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.SetBounds(233, 70, 75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(320, 107);
            this.Controls.AddRange(new Control[] { this.lbMsg, this.edtInput, this.btnOK, this.btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInputBox";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
