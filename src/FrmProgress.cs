/*
 * The modeless progress window that FormBase.ShowProgress opens: one bar from 0 to 100 whose
 * value Progress reads and sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MIREVIK.Param
{
    /// <summary>
    /// 进度条窗口
    /// </summary>
    public class FrmProgress : Form
    {
        private ProgressBar pbProgress;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 进度值(0-100)
        /// </summary>
        public int Progress
        {
            get { return pbProgress.Value; }
            set { pbProgress.Value = value; }
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.pbProgress = new ProgressBar();
            this.SuspendLayout();
            this.pbProgress.SetBounds(12, 12, 296, 23);
            this.pbProgress.Minimum = 0;
            this.pbProgress.Maximum = 100;
            this.ClientSize = new Size(320, 47);
            this.Controls.Add(this.pbProgress);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FrmProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
