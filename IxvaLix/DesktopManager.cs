using System.Collections.Generic;
using System.Windows.Forms;
using App;
using App2;

namespace IxvaLix {
    /// <summary>練習桌與考試桌，及開啟中的撰題視窗</summary>
    public class DesktopManager {
        private static List<CodingForm> windows = new List<CodingForm>();
        private static bool examDesk = false;

        /// <summary>檢定模式下一開始就是考桌</summary>
        public static void LoadKey() {
            examDesk = Session.GetCurrentMode() == "檢定";
        }

        public static bool IsExamDesk() {
            return examDesk;
        }

        public static bool IsPracticeDesk() {
            return !examDesk;
        }

        public static void PrepareExamDesk() {
            examDesk = true;
        }

        public static void PreparePracticeDesk() {
            examDesk = false;
        }

        public static void PrepareCoding() {
            FileHelper.EnsureDirectory(Session.ToFullPath("MyCodes\\" + Session.ItemId));
        }

        public static CodingForm FindCodingForm(string 題號) {
            lock (windows) {
                return windows.Find(f => f.ItemId == 題號);
            }
        }

        public static void RegisterCodingForm(CodingForm f) {
            lock (windows) {
                windows.Add(f);
            }
            f.FormClosed += (s, e) => {
                lock (windows) {
                    windows.Remove(f);
                }
                RefreshMenu();
            };
            RefreshMenu();
        }

        private static void RefreshMenu() {
            MainForm 主畫面 = Session.StatusDisplay;
            if (主畫面 != null && 主畫面.IsHandleCreated) {
                主畫面.BeginInvoke(new MethodInvoker(主畫面.RebuildWindowMenu));
            }
        }

        public static CodingForm[] GetWindows() {
            lock (windows) {
                return windows.ToArray();
            }
        }

        public static void CloseAll() {
            foreach (CodingForm f in GetWindows()) {
                if (f.IsHandleCreated) {
                    f.Invoke(new MethodInvoker(f.Close));
                }
            }
        }

        public static void Exit() {
            Application.Exit();
        }
    }
}
