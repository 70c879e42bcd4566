using System.Diagnostics;
using System.IO;

namespace IxvaLix {
    /// <summary>工具選單：執行設定中的工具程式，或開啟管理程式</summary>
    public class ToolLauncher {
        public void Run() {
            string 工具 = Globals.GetSetting("工具程式");
            if (工具 == "") {
                Session.ShowMessage("未設定工具程式。");
                return;
            }
            Process.Start(工具);
        }

        public void Open() {
            string 管理程式 = Session.ToFullPath("PellaNiaManager.exe");
            if (!File.Exists(管理程式)) {
                Session.ShowMessage("找不到 " + 管理程式);
                return;
            }
            Process.Start(管理程式);
        }
    }
}
