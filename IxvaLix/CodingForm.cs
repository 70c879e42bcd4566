using System.Drawing;
using System.Windows.Forms;

namespace IxvaLix {
    public class CodingDefinition {
        public AppSettings Settings = new AppSettings();
    }

    /// <summary>一道題目的撰題視窗：顯示主站給的試題</summary>
    public class CodingForm : Form {
        public CodingDefinition Definition = new CodingDefinition();
        public string ItemId;
        public TextBox 題目 = new TextBox();

        public CodingForm() {
            ItemId = Session.ItemId;
            Definition.Settings.Parse(Globals.LoadQuestion(ItemId), false);
            Text = (string)Definition.Settings.p_題目名稱;
            題目.Multiline = true;
            題目.ReadOnly = true;
            題目.ScrollBars = ScrollBars.Vertical;
            題目.Dock = DockStyle.Fill;
            題目.Text = (string)Definition.Settings.p_題目說明 + "\r\n\r\n" + (string)Definition.Settings.p_題目內容;
            ClientSize = new Size(640, 480);
            Controls.Add(題目);
        }
    }
}
