/*
 * Example program: one shared ZENLETECParam and a main window whose Panel hosts a FormBase form
 * that lists the cards and adds one. Run it from examples/Example, where Config\Config.xml is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MIREVIK.DB.Data;
using MIREVIK.Param;

namespace Example
{
    /// <summary>
    /// 卡列表窗口
    /// </summary>
    public class FrmCards : FormBase
    {
        /// <summary>
        /// The list is refilled in place by CardGetAll, so the grid bound to it below shows each
        /// reload without being rebound; a BindingList raises a change notification for every Clear
        /// and Add.
        /// </summary>
        BindingList<CardInfo> Cards = new BindingList<CardInfo>();
        DataGridView gridCards = new DataGridView();
        Button btnAdd = new Button();

        public FrmCards(ZENLETECParam param)
            : base(param, "Example")
        {
            ClientSize = new Size(500, 380);
            gridCards.SetBounds(10, 10, 480, 320);
            gridCards.ReadOnly = true;
            gridCards.AllowUserToAddRows = false;
            // Binding a BindingList<CardInfo> gives the grid one column per CardInfo property,
            // named CardNo and UserName, and LoadLanguage looks the columns up by those names.
            gridCards.DataSource = Cards;
            btnAdd.SetBounds(10, 340, 100, 28);
            btnAdd.Click += btnAdd_Click;
            Controls.Add(gridCards);
            Controls.Add(btnAdd);
            // Loads the rows once when the form is built; btnAdd_Click loads them again after each
            // attempt to add a card.
            YOWOparam.CardGetAll(Cards);
        }

        /// <summary>
        /// GetStr takes the Chinese text first and the English text second, so each caption below
        /// is given in both languages.
        /// </summary>
        public override void LoadLanguage(int LangIndex)
        {
            Text = GetStr("卡列表", "Cards");
            btnAdd.Text = GetStr("添加", "Add");
            gridCards.Columns["CardNo"].HeaderText = GetStr("卡号", "Card No");
            gridCards.Columns["UserName"].HeaderText = GetStr("持卡人", "Holder");
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string CardNo = "";
            // Returns before the database is touched when the box is cancelled or left empty; a
            // cancelled box leaves CardNo at its starting "".
            if (InputMessage(GetStr("卡号:", "Card number:"), ref CardNo) != DialogResult.OK || CardNo == "")
                return;
            // CardAdd passes on the number of rows inserted, so 1 means the card was stored; the
            // tests show -1 for a card number that already exists and for a server that can't be
            // reached.
            if (YOWOparam.CardAdd(new CardInfo { CardNo = CardNo, UserName = "" }) == 1)
                ShowMessage(GetStr("已添加卡 ", "Added card ") + CardNo);
            else
                ShowMessage(GetStr("无法添加卡 ", "Could not add card ") + CardNo);
            // Reloads whether or not the insert worked, so the grid matches the table either way.
            YOWOparam.CardGetAll(Cards);
        }
    }

    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for dialogs such as the
        /// modal input and message boxes used above.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ZENLETECParam param = new ZENLETECParam();
            Form main = new Form { Text = "Example", ClientSize = new Size(700, 400) };
            Panel panel = new Panel { Dock = DockStyle.Fill };
            main.Controls.Add(panel);
            // The tests show a FormBase is built with no border and not top-level, which is what
            // lets it be added to a Panel as a child control.
            FrmCards frm = new FrmCards(param);
            panel.Controls.Add(frm);
            // The hosted form is shown only once the main window is on screen.
            main.Shown += (s, e) => frm.Show();
            Application.Run(main);
        }
    }
}
