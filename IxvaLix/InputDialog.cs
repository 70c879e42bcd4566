using System.Drawing;
using System.Windows.Forms;

namespace IxvaLix {
    /// <summary>確認、輸入文字與密碼的對話框</summary>
    public class InputDialog : Form {
        public TextBox 輸入框 = new TextBox();

        public InputDialog(string 提示, string 預設值, bool 密碼) {
            Label 標籤 = new Label();
            Button 確定 = new Button();
            Button 取消 = new Button();
            標籤.Text = 提示;
            標籤.SetBounds(12, 12, 360, 40);
            輸入框.Text = 預設值;
            輸入框.SetBounds(12, 56, 360, 24);
            輸入框.UseSystemPasswordChar = 密碼;
            確定.Text = "確定";
            確定.DialogResult = DialogResult.OK;
            確定.SetBounds(216, 90, 75, 26);
            取消.Text = "取消";
            取消.DialogResult = DialogResult.Cancel;
            取消.SetBounds(297, 90, 75, 26);
            Text = "瘋狂程設";
            ClientSize = new Size(384, 128);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            MinimizeBox = MaximizeBox = false;
            AcceptButton = 確定;
            CancelButton = 取消;
            Controls.AddRange(new Control[] { 標籤, 輸入框, 確定, 取消 });
        }

        /// <summary>輸入文字，取消時為 null</summary>
        public static string Ask(string 提示, string 預設值, bool 密碼) {
            using (InputDialog 對話框 = new InputDialog(提示, 預設值, 密碼)) {
                return 對話框.ShowDialog() == DialogResult.OK ? 對話框.輸入框.Text : null;
            }
        }

        public static bool Confirm(string 訊息) {
            return MessageBox.Show(訊息, "瘋狂程設", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public static string PromptMessage(string 提示) {
            return Ask(提示, "", false) ?? "";
        }

        /// <summary>修改一個值，取消時為空字串</summary>
        public static string PromptText(string 值) {
            return Ask("請修改：", 值, false) ?? "";
        }

        /// <summary>輸入的密碼符合非空的密碼或緊急密碼</summary>
        public static bool VerifyPasswordNoTitle(string 提示, string 密碼, string 緊急密碼) {
            string 輸入 = Ask(提示, "", true);
            if (輸入 == null) {
                return false;
            }
            if ((密碼 != "" && 輸入 == 密碼) || (緊急密碼 != "" && 輸入 == 緊急密碼)) {
                return true;
            }
            Session.ShowMessage("密碼錯誤！");
            return false;
        }
    }
}
