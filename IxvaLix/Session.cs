using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App;
using App2;

namespace IxvaLix {
    public class Session {
        public static string BasePath;
        public static System.Text.Encoding UTF8 = new UTF8Encoding(false);
        public static System.Text.Encoding UTF8BOM = new UTF8Encoding(true);
        public static System.Text.Encoding BIG5 = System.Text.Encoding.GetEncoding("big5");
        public static System.Text.Encoding EC系統 = System.Text.Encoding.Default;
        public static CultureInfo EnglishCulture = CultureInfo.GetCultureInfo("en-US");
        public static TimeSpan ClockOffset = new TimeSpan();

        public static WFMain MainWindow;
        public static TimeSpan PendingOffset = new TimeSpan();
        private static DateTime lastSync = DateTime.Now.AddMinutes(-3);
        public static bool IsCodingOpen = false;
        private static NetworkBeacon beacon = new NetworkBeacon();
        public static int StartCount = 0;
        public static string BlockMode = "設定阻擋";
        public static string ServerMode = "固定伺服";
        private static int startOffset = 0;
        private static int endOffset = 0;
        public static int Retries = 5;
        public static bool AutoStart = false;
        public static string StatusText = "";
        public static string[] Tokens = null;
        public static string LastUrl = "";
        public static string BrowserUrl = "";
        public static string LastError = "";
        public static MainForm StatusDisplay;
        public static string ModuleId;
        public static string ItemId;
        public static ProfileSettings ServerSettings = new ProfileSettings();
        public static LocalStore LocalStore = new LocalStore();
        public static string UserAgentHeader = "User-Agent: PellaNia 0.0000" + "\r\n";
        public static bool s_同意授權 = false;

        /// <summary>
        /// 如何a.txt=在java編譯a.java，但newline為\r\n，換成\n
        /// </summary>
        /// <param name="路徑"></param>
        /// <param name="主機"></param>
        /// <returns></returns>
        public static string ResolveEncodingName(string 路徑, string 主機) {
            string 編碼 = "";

            if (路徑.EndsWith("in.stdin.txt") || 路徑.EndsWith("in.stdarg.txt")) {
                編碼 = "big5";
            }
            if (主機.StartsWith("PYTH:")) {
                if (路徑.EndsWith("in.stdin.txt") || 路徑.EndsWith("in.stdarg.txt")) {
                    編碼 = "big5";
                }

                if (路徑.EndsWith("out.stdout.txt")) {
                    編碼 = "big5";
                }

                if (路徑.EndsWith("out.stderr.txt")) {
                    編碼 = "big5";
                }

                if (路徑.EndsWith("main.src")) {
                    編碼 = "big5";
                }
            }

            if (主機.StartsWith("MSVC:") && 路徑.EndsWith("main.src")) {
                編碼 = "";
            }

            if (主機.StartsWith("JAVA:")) {
                if (路徑.EndsWith("main.src")) {
                    編碼 = "big5";
                }

                if (路徑.EndsWith("out.com.txt")) {
                    編碼 = "big5";
                }

                if (路徑.EndsWith("out.stderr.txt")) {
                    編碼 = "big5";
                }
            }
            if (主機.StartsWith("CCPP:Dev") && 路徑.EndsWith("main.src")) {
                編碼 = "";
            }
            return 編碼;
        }


        public static System.Text.Encoding ResolveEncoding(String 編碼, String 路徑, String 主機) {
            if (編碼 == "") {
                編碼 = Session.ResolveEncodingName(路徑, 主機);
            }

            System.Text.Encoding Encode;

            // 判斷要用哪種編碼來處理 不會事先知道用什麼編碼
            if (編碼 == "") {
                Encode = EC系統;
            } else if (編碼 == "UTF-8") {
                Encode = UTF8;
            } else if (編碼 == "UTF-8BOM") {
                Encode = UTF8BOM;
            } else {
                Encode = System.Text.Encoding.GetEncoding(編碼);
            }
            return Encode;
        }

        public static void Log(Object 訊息) {
            LogWithFrame(訊息, 2);
        }

        public static void LogWithFrame(Object 訊息, int 層) {
            // ２回到呼叫它的那一行
            var frame = new StackFrame(層, true);
            //根據frame 得到行號，Method Name
            訊息 = "[" + frame.GetFileLineNumber() + "]" + frame.GetMethod().Name + ": " + 訊息;

            System.Diagnostics.Trace.WriteLine(訊息);
            System.Diagnostics.Trace.Flush();
        }

        //錯誤訊息顯示
        public static void ShowMessage(String msg, String 類別名) {
            LogWithFrame(類別名 + msg, 2);
            MessageBox.Show(msg, 類別名);
        }


        /// <summary> 錯誤訊息顯示 例如MessageBox.Show(訊息);</summary>

        public static void ShowMessage(String msg) {

            LogWithFrame(msg, 2);

            MessageBox.Show(msg);
        }



        /// <summary>
        /// 讀設定檔
        /// 開機相關作業
        /// </summary>
        public static void InitializeConfig() {
            string 本地目錄下的設定檔 = ToFullPath("\\PellaNia.spk");
            if (!File.Exists(本地目錄下的設定檔)) {
                throw new Exception("Missing program config.");
            }

            string 下載目錄下的設定檔 = EnsureDataPath("") + "\\PellaNia.spk";

            FileHelper.DeleteFile(下載目錄下的設定檔);

            File.Copy(本地目錄下的設定檔, 下載目錄下的設定檔);
            Session.ServerSettings.Open(下載目錄下的設定檔, EnsureDataPath(""));
            Globals.Initialize();
            string 軟網 = GetCurrentMode();
            if (軟網 == "網路") {

            } else if (軟網 == "單機") {

            } else if (軟網 == "檢定") {
                ApplyGuard();
            }
        }

        /// <summary> 遠端解題用.</summary>
        public static void ShowStatus() {
            if (StatusDisplay == null) {
                return;
            }

            if (Globals.DirectHost != "") {
                StatusDisplay.SetStatusText("我是考生機：直連" + Globals.DirectHost);
            } else if (beacon.StatusMessage != "") {
                StatusDisplay.SetStatusText("我是監考機：使用" + Globals.ProctorHost);
            } else if (beacon.LastPayload != "") {
                StatusDisplay.SetStatusText("我是考生機：使用" + beacon.LastPayload);
            } else {
                StatusDisplay.SetStatusText("我是原生機");
            }
        }

        public static string ApplyTimeOffset(string 字串, Int32 時差) {
            if (字串 == "" || 字串 == null) {
                return "";
            }

            DateTime n = Convert.ToDateTime(字串, EnglishCulture);
            n = n.AddMinutes(時差);
            return n.ToString(EnglishCulture);
        }

        public static string GetExamStart(AppSettings 試題) {

            string 開始日期 = Globals.GetSetting("學生考試開始");
            if (試題 != null && (String)試題.p_考試開始 != "") {
                開始日期 = (String)試題.p_考試開始;
            }

            return ApplyTimeOffset(開始日期, GetStartOffset());
        }

        public static string GetExamEnd(AppSettings 試題) {

            string 結束日期 = Globals.GetSetting("學生考試結束");
            if (試題 != null && (String)試題.p_考試結束 != "") {
                結束日期 = (String)試題.p_考試結束;
            }
            return ApplyTimeOffset(結束日期, GetEndOffset());
        }

        public static string GetStudentStart(AppSettings 試題) {

            string 開始日期 = Globals.GetSetting("學生考試開始");
            if (試題 != null && (String)試題.p_考試開始 != "") {
                開始日期 = (String)試題.p_考試開始;
            }

            if (試題 != null && (String)試題.p_學生開始 != "") {
                開始日期 = (String)試題.p_學生開始;
            }

            return ApplyTimeOffset(開始日期, GetStartOffset());
        }

        public static string GetStudentEnd(AppSettings 試題) {

            string 結束日期 = Globals.GetSetting("學生考試結束");
            if (試題 != null && (String)試題.p_考試結束 != "") {
                結束日期 = (String)試題.p_考試結束;
            }
            if (試題 != null && (String)試題.p_學生結束 != "") {
                結束日期 = (String)試題.p_學生結束;
            }
            return ApplyTimeOffset(結束日期, GetEndOffset());
        }

        /// <summary> 連到主機，對正伺服時間 </summary>
        public static void SyncClockAsync() {
            if ((DateTime.Now - lastSync).TotalMinutes < 3) {
                return;
            }

            lastSync = DateTime.Now;

            RunInSta(SyncClock);
        }

        /// <summary> 連到主機，對正伺服時間 </summary>
        public static void SyncClock() {
            try {
                ClockOffset = Convert.ToDateTime(Globals.RequestServer("frenzy-now.php", Guid.NewGuid().ToString()), EnglishCulture) - DateTime.Now;
            } catch {
                Log("Exception:監考機對時函");
                ClockOffset = new TimeSpan();
            }
        }

        public static void HandleCodingProtocol(String 協定) {
            if (!s_同意授權) {
                MainWindow.Activate();
                ShowMessage("請先同意授權後使用!");
                return;
            }

            String[] 任務陣列 = 協定.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            if (任務陣列.Length != 4) {
                ShowMessage("The length of the coding protocol is not 4");
                return;
            }

            int 與網站連接數 = 任務陣列[0].IndexOf(":");
            String s_與網站連接 = 任務陣列[0].Substring(與網站連接數 + 1);

            String s_與題庫連接 = (String)ServerSettings.p_伺服主站;
            s_與題庫連接 = s_與題庫連接.Replace("http://", "").Replace("https://", "");

            if (GetCurrentMode() == "網路" && !s_與題庫連接.Contains(s_與網站連接)) {
                ShowMessage("指令網站" + s_與網站連接 + "與軟體網站" + s_與題庫連接 + "不同，無法從網站啟動題目。請使用直接軟體啟動練習。");
                return;
            }

            String mid = 任務陣列[1];
            String iid = 任務陣列[2];
            String sid = 任務陣列[3];

            if (mid == "" || iid == "" || sid == "") {
                Session.ShowMessage("Coding protocol analysis error.");
                return;
            }

            Session.Log("coding=" + 協定);
            Session.Log("mid=" + mid);
            Session.Log("iid=" + iid);
            Session.Log("sid=" + sid);

            ModuleId = mid;
            ItemId = iid;
            Globals.StudentId = sid;

            string 試題內容 = Globals.LoadQuestion(ItemId);
            AppSettings 試題 = new AppSettings();
            試題.Parse(試題內容, false);
            string 限網設定 = 試題.p_限制網段.Value;
            if (限網設定.Trim() != "") {
                bool 符合 = false;
                string[] 限網陣列 = 限網設定.Split('|');
                string 本機IP = Globals.GetLocalIps();
                foreach (var 限網 in 限網陣列) {
                    string 網段 = 限網.Trim();
                    if (本機IP.Contains(網段)) {
                        符合 = true;
                        break;
                    }
                }
                if (!符合) {
                    Session.ShowMessage("本機IP(" + 本機IP + ")違反限網規定(" + 限網設定 + ")規定，請與監考人員聯絡!");
                    return;
                }
            }


            Thread T = new Thread(撰題);

            T.SetApartmentState(ApartmentState.STA);
            T.Start();
        }

        public static Boolean IsPortInUse(int a_portnum) {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] connections = properties.GetActiveTcpConnections();
            foreach (TcpConnectionInformation c in connections) {
                if (c.LocalEndPoint.Port == a_portnum) {
                    return true;
                }
            }
            return false;
        }

        public static Boolean IsVirtualMachine() {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
            using (ManagementObjectCollection 結果 = searcher.Get())
            foreach (ManagementObject obj in 結果) {
                string manufacturer = obj["Manufacturer"].ToString().ToLower();
                string model = obj["Model"].ToString();
                if (manufacturer == "microsoft corporation" || manufacturer.Contains("vmware") || model == "VirtualBox") {
                    return true; // 偵測到虛擬機，直接返回 true
                }
            }
            return false; // 沒有偵測到虛擬機，返回 false
        }

        /// <summary>
        /// 檢查是否有按阻擋
        /// </summary>

        public static string CheckBlockRule() {
            if (!DesktopManager.IsExamDesk()) {
                return "";
            }

            if (Session.GetCurrentMode() == "網路" || Session.GetCurrentMode() == "檢定") {
                return "";
            }


            if (Session.BlockMode == "取消阻擋") {
            } else {
                return "";
            }
            return "";
        }

        private static void 撰題() {
            try {
                Boolean 是練桌 = DesktopManager.IsPracticeDesk();
                Boolean 是考桌 = DesktopManager.IsExamDesk();

                if (是練桌) {
                    IxvaLix.Session.Log("練桌");
                } else {
                    IxvaLix.Session.Log("非練桌");
                }
                if (是考桌) {
                    IxvaLix.Session.Log("考桌");
                } else {
                    IxvaLix.Session.Log("非考桌");
                }

                if (Session.ModuleId == "1") {
                    DesktopManager.PrepareExamDesk();
                    string msg = Session.CheckBlockRule();
                    if (msg != "") {
                        Session.ShowMessage(msg);
                        return;
                    }
                }



                if (Session.IsCodingOpen && !InputDialog.Confirm("目前還有其他題目在開啟中，你要強硬開啟嗎?")) {
                    return;
                }

                Session.IsCodingOpen = true;


                Session.Log("s_mid=" + Session.ModuleId);
                CodingForm fe;
                //************************** 四種選擇 ******************************
                // 1、0題、練桌
                // 2、0題、考桌
                // 3、其他、練桌
                // 4、其他、考桌

                //練、0
                if (Session.ModuleId == "0" & 是練桌) {
                    DesktopManager.PreparePracticeDesk();
                    IxvaLix.Session.Log("GOOD");
                    fe = new CodingForm();
                    Session.IsCodingOpen = false;
                    try {
                        Application.Run(fe);
                    } catch (Exception e) {
                        Session.Log("f=new IxvaLix.WFQizCoding();Application.Run(f)" + e.ToString());
                    }
                    return;
                }

                if (Session.ModuleId == "0" & 是考桌) {
                    Session.IsCodingOpen = false;
                    Session.ShowMessage("評量模式下，不開練習。");
                    return;
                }


                //開始進行撰題精靈流程
                DesktopManager.PrepareCoding();
                CodingForm f;

                if (是練桌) {
                    Globals.ResetBrowser();
                    Globals.Navigate(Session.StatusDisplay.Browser, Session.BrowserUrl, "");
                }

                f = DesktopManager.FindCodingForm(Session.ItemId);

                if (f != null) {
                    if (!InputDialog.Confirm("已有相同題目在撰寫中，你要開啟新題嗎?")) {

                        f.Invoke(new MethodInvoker(

                        delegate () {
                            f.Activate();
                            f.BringToFront();
                        }));
                        Session.IsCodingOpen = false;
                        return;
                    }
                }
                f = new CodingForm();
                DesktopManager.RegisterCodingForm(f);

                Session.IsCodingOpen = false;
                try {
                    Application.Run(f);
                } catch (Exception e) {
                    Session.Log("f=new IxvaLix.WFQizCoding();MDesktop.入考串(f);G.s_開題中=false;" + e.ToString());
                }
            } catch (Exception e) {
                Session.Log("void 開題()" + e.ToString());
            }
        }

        public static string GetActiveHost() {
            if (Globals.DirectHost != "") {
                return Globals.DirectHost;
            }

            return beacon.LastPayload;
        }
        public static void SetActiveHost(string 主機) {
            beacon.LastPayload = 主機;
        }
        public static string GetBackupHost() {
            return beacon.BroadcastAddress;
        }
        public static void SetBackupHost(string 廣播位址) {
            beacon.BroadcastAddress = 廣播位址;
        }

        public static string GetGuardMode() {
            return beacon.StatusMessage;
        }
        public static void SetGuardMode(string 監考主機) {

            if (監考主機 == "") {
                beacon.SetBroadcasting(false);

                beacon.StatusMessage = 監考主機;
            } else {
                beacon.StatusMessage = 監考主機;
                beacon.SetBroadcasting(true);
            }
            Session.ShowStatus();
        }

        public static void ApplyGuard() {
            beacon.Start();
        }

        public static string GetEmergencyPassword() {
            return Globals.GetSetting("緊急密碼");
        }



        public static string GetExamPassword() {
            return Globals.GetSetting("應考密碼");
        }

        public static string GetCurrentHost() {
            return Session.GetActiveHost();
        }

        public static void SetCurrentHost(string 值) {
            Session.SetActiveHost(值);
        }
        public static string GetProctorPassword() {
            return Globals.GetSetting("考官密碼");
        }

        public static string GetStudentPassword() {
            return Globals.GetSetting("考生密碼");
        }



        public static int GetStartOffset() {
            return startOffset;
        }

        public static void SetStartOffset(int 值) {
            if (Session.startOffset == 值) {
                return;
            }
            Session.startOffset = 值;
            StatusDisplay.LoadBrowserDocument();
        }
        public static int GetEndOffset() {
            return endOffset;
        }
        public static void SetEndOffset(int 值) {
            if (Session.endOffset == 值) {
                return;
            }
            Session.endOffset = 值;
            StatusDisplay.LoadBrowserDocument();
        }

        public static void RunInSta(ThreadStart 名稱) {
            Thread T = new Thread(名稱);
            T.SetApartmentState(ApartmentState.STA);
            T.Start();
        }




        //************************************* 伺服端才會用到 ***************************************************


        public static string GetHostForDisplay() {
            return Session.GetActiveHost();
        }

        public static void SetHostForDisplay(string 主機) {
            Session.SetActiveHost(主機);
        }

        /// <summary>試題的考試IP</summary>
        /// <param name="考試IP">考試IP</param>

        public static void SetExamIp(string 考試IP) {
            Globals.ExamIp = 考試IP;
        }

        public static void SetGuardModeAlias(string v) {
            Session.SetGuardMode(v);
        }

        public static string GetGuardModeAlias() {
            return Session.GetGuardMode();
        }

        public static void SetBackupHostAlias(string v) {
            Session.SetBackupHost(v);
        }

        public static string GetBackupHostAlias() {
            return Session.GetBackupHost();
        }



        //************************************* 監考機 兩個會用到用到 ***************************************************





        public static string GetHostSetting() {
            return (string)Session.ServerSettings.p_直連主機;
        }

        public static string GetCurrentMode() {
            return (string)Session.ServerSettings.p_軟體型態;
        }

        public static string ToFullPath(string 目錄) {
            if (目錄.Length > 0 && !目錄.StartsWith("\\")) {
                目錄 = "\\" + 目錄;
            }

            return Directory.GetCurrentDirectory() + 目錄;
        }
        public static string EnsureDataPath(string 目錄) {
            if (目錄.Length > 0 && !目錄.StartsWith("\\")) {
                目錄 = "\\" + 目錄;
            }

            目錄 = Directory.GetCurrentDirectory() + @"\CFData" + 目錄;
            FileHelper.EnsureDirectory(目錄);
            return 目錄;
        }

        public static Boolean KillProcessesStartingWith(string 處理程序名稱) {
            處理程序名稱 = 處理程序名稱.ToLower();
            foreach (Process process in Process.GetProcesses()) {
                try {
                    if (process.ProcessName.ToLower().StartsWith(處理程序名稱)) {
                        process.Kill();
                    }
                } catch {
                    Log("Exception:KillProcess：" + 處理程序名稱);
                }
            }
            return false;
        }

        public static Boolean ProcessRunning(string 處理程序名稱) {
            處理程序名稱 = 處理程序名稱.ToLower();
            try {
                foreach (Process process in Process.GetProcesses()) {
                    if (process.ProcessName.ToLower().StartsWith(處理程序名稱)) {
                        return true;
                    }
                }
            } catch {
                Log("Exception:ProcessThere：" + 處理程序名稱);
            }

            return false;
        }
    }


}
