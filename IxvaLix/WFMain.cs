using System;
using System.Windows.Forms;
using App2;

namespace IxvaLix {
    /// <summary>啟動程式所開的主視窗：載入設定後開出 MainForm</summary>
    public class WebActionForm : Form {
        public virtual string 接訊(string 訊息, string 參數) {
            return "";
        }
    }

    public class WFMain : Form {
        public static string s_版本 = "";

        public WFMain() {
            Session.InitializeConfig();
            Session.MainWindow = this;
            Text = s_版本;
            WindowState = FormWindowState.Minimized;
            Load += new EventHandler(WFMain_Load);
        }

        private void WFMain_Load(object sender, EventArgs e) {
            Session.StatusDisplay = new MainForm();
            Session.StatusDisplay.Text = s_版本;
            Session.StatusDisplay.Show();
            Session.ShowStatus();
            Session.StatusDisplay.LoadBrowserDocument();
        }
    }
}
