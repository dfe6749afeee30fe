/*
 * FormBase's window helpers: message, input and progress boxes, hosting in a Panel, ShowDialogEx
 * and key shortcuts. A modal box is answered from a timer that finds it in Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MIREVIK.Param.Tests
{
    public class FormTests
    {
        readonly ZENLETECParam param;

        public FormTests()
        {
            TestForm.EnterNewDir();
            param = new ZENLETECParam();
        }

        /// <summary>
        /// Must be called before the modal call it answers: that call blocks, but its message loop
        /// keeps this timer ticking every 100 ms.
        /// </summary>
        static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form counts, so one that is built but not yet shown is passed
                // over until a later tick.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                // Disposed before act runs, so each registration answers one box only.
                timer.Dispose();
                act(f);
            };
            timer.Start();
        }

        /// <summary>
        /// Searches child controls recursively, since FrmMsgBox puts its buttons inside a panel.
        /// </summary>
        static IEnumerable<Button> Buttons(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => x is Button ? new[] { (Button)x } : Buttons(x));
        }

        [Fact]
        public void MessageBoxReturnsClickedButton()
        {
            string[] captions = null;
            // For YesNo the buttons come in the order Yes, No, so the last is No; the window title
            // is recorded after the captions.
            WhenShown<FrmMsgBox>(f => { captions = Buttons(f).Select(b => b.Text).Concat(new[] { f.Text }).ToArray(); Buttons(f).Last().PerformClick(); });
            Assert.Equal(DialogResult.No, FormBase.ShowMessageBox("Delete?", MessageBoxButtons.YesNo, 1));
            Assert.Equal(new[] { "Yes", "No", "Message" }, captions);

            WhenShown<FrmMsgBox>(f => { captions = Buttons(f).Select(b => b.Text).ToArray(); Buttons(f).First().PerformClick(); });
            // Language 0 gives Chinese captions, and clicking the first button returns Yes.
            Assert.Equal(DialogResult.Yes, FormBase.ShowMessageBox("删除?", MessageBoxButtons.YesNo, 0));
            Assert.Equal(new[] { "是", "否" }, captions);

            param.Language = 1;
            WhenShown<FrmMsgBox>(f => { captions = Buttons(f).Select(b => b.Text).ToArray(); Buttons(f).Last().PerformClick(); });
            // The instance ShowMessage takes its language from param.Language, set to 1 above.
            Assert.Equal(DialogResult.No, new TestForm(param).ShowMessage("Delete?", MessageBoxButtons.YesNo));
            Assert.Equal(new[] { "Yes", "No" }, captions);
        }

        [Fact]
        public void InputMessage()
        {
            string msg = "old";
            // Cancel leaves the ref value unchanged even though text was typed.
            WhenShown<FrmInputBox>(f => { f.edtInput.Text = "zzz"; f.CancelButton.PerformClick(); });
            Assert.Equal(DialogResult.Cancel, FormBase.InputMessage("Card?", ref msg));
            Assert.Equal("old", msg);

            // OK stores the typed text with surrounding spaces trimmed.
            WhenShown<FrmInputBox>(f => { f.edtInput.Text = "  A01 "; f.AcceptButton.PerformClick(); });
            Assert.Equal(DialogResult.OK, FormBase.InputMessage("Card?", ref msg));
            Assert.Equal("A01", msg);
        }

        [Fact]
        public void Progress()
        {
            using (FormBase host = new FormBase())
            {
                host.Show();
                host.ShowProgress();
                // Single checks that ShowProgress opened exactly one progress window, and it is
                // modeless, so the test goes on at once.
                FrmProgress pg = Application.OpenForms.OfType<FrmProgress>().Single();
                host.SetProgress(60);
                Assert.Equal(60, pg.Progress);
                host.CloseProgress();
                // CloseProgress disposes the window rather than only hiding it.
                Assert.True(pg.IsDisposed);
            }
        }

        [Fact]
        public void HostedInPanel()
        {
            param.Language = 0;
            using (Form main = new Form { ClientSize = new System.Drawing.Size(900, 600) })
            {
                Panel panel = new Panel { Width = 800, Height = 500 };
                main.Controls.Add(panel);
                TestForm f = new TestForm(param);
                // Building the form is enough to make it borderless and not top-level, ready to
                // sit in a Panel.
                Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
                Assert.False(f.TopLevel);
                panel.Controls.Add(f);
                main.Show();
                f.Show();
                Application.DoEvents();
                // Once shown in an 800-wide panel, the form is centred horizontally: Left is (800
                // - Width) / 2.
                Assert.Equal((800 - f.Width) / 2, f.Left);
                Assert.Equal(0, f.LoadedLanguage);
            }
        }

        [Fact]
        public void ShowDialogEx()
        {
            TestForm f = new TestForm(param);
            bool topLevel = false;
            FormBorderStyle border = FormBorderStyle.None;
            WhenShown<TestForm>(x => { topLevel = x.TopLevel; border = x.FormBorderStyle; x.Close(); });
            // Blocks until the timer closes the form; during the dialog the form is top-level with
            // a sizable border.
            f.ShowDialogEx();
            Assert.True(topLevel);
            Assert.Equal(FormBorderStyle.Sizable, border);
        }

        [Fact]
        public void KeyShortcut()
        {
            TestForm f = new TestForm(param);
            // F5 is handled and reported true, while F6 is not.
            Assert.True(f.PressKey(Keys.F5));
            Assert.False(f.PressKey(Keys.F6));
        }
    }
}
