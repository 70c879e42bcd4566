using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using App;

namespace IxvaLix {
    /// <summary>
    /// 與主站的連線、設定值與登入狀態（MainForm 與 FindableWebBrowser 共用）
    /// </summary>
    public class Globals {
        public static string DirectHost = "";
        public static string ExamIp = "";
        public static string StudentId = "";
        public static string RunMode = "";
        public static string SessionKey = "";
        public static string UserId = "";
        public static string UserName = "";
        public static string Cookie = "";
        public static string LocalPage = "";
        // 考試登入的六個欄位
        public static string ExamId = "", ExamSeat = "", ExamName = "", ExamKey = "", ExamRoom = "", ExamSubject = "";

        public static string ProctorHost {
            get { return Session.GetGuardMode(); }
        }

        public static void Initialize() {
            DirectHost = (string)Session.ServerSettings.p_直連主機;
            LocalPage = Session.ToFullPath("www\\index.htm");
            SessionKey = UserId = UserName = Cookie = RunMode = "";
        }

        public static string GetSetting(string 鍵) {
            string 值 = Session.ServerSettings.ExtractValueByKey(鍵);
            return 值 == null ? "" : 值.Trim();
        }

        /// <summary>主站網址（伺服主站的第一個）</summary>
        public static string Site() {
            string[] 站台 = ((string)Session.ServerSettings.p_伺服主站).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return 站台.Length == 0 ? "" : 站台[0].TrimEnd('/');
        }

        public static string Fetch(string 網址, string 參數) {
            if (參數 != "") {
                網址 += (網址.Contains("?") ? "&" : "?") + 參數;
            }
            using (NoProxyWebClient wc = new NoProxyWebClient()) {
                return wc.DownloadString(網址);
            }
        }

        public static string RequestServer(string 頁面, string 參數) {
            return Fetch(Site() + "/" + 頁面, 參數);
        }

        /// <summary>向主站要求，連不上時給空字串</summary>
        private static string TryRequest(string 頁面, string 參數) {
            try {
                return RequestServer(頁面, 參數).Trim();
            } catch (Exception ex) {
                Session.Log(頁面 + ":" + ex.Message);
                return "";
            }
        }

        public static string LoadQuestion(string 題號) {
            return TryRequest("question.php", "id=" + Uri.EscapeDataString(題號));
        }

        public static string GetNotice() {
            return TryRequest("notice.php", Guid.NewGuid().ToString());
        }

        public static string FetchStatusText(string 網址, string 參數) {
            return TryRequest("status.php", "url=" + Uri.EscapeDataString(網址) + "&user=" + Uri.EscapeDataString(UserId) + 參數);
        }

        public static string FetchLastUrl(string 網址, string 參數) {
            return TryRequest("lasturl.php", "user=" + Uri.EscapeDataString(UserId) + 參數);
        }

        public static DateTime Now() {
            return DateTime.Now + Session.ClockOffset;
        }

        public static string GetToken() {
            return FileHelper.HashWithSalt(SessionKey + UserId);
        }

        public static string GetLocalIps() {
            string 位址 = "";
            foreach (NetworkInterface 介面 in NetworkInterface.GetAllNetworkInterfaces()) {
                foreach (UnicastIPAddressInformation 資訊 in 介面.GetIPProperties().UnicastAddresses) {
                    if (資訊.Address.AddressFamily == AddressFamily.InterNetwork) {
                        位址 += 資訊.Address.ToString() + " ";
                    }
                }
            }
            return 位址.Trim();
        }

        public static void ResetBrowser() {
            Session.StatusText = "";
            Session.LastUrl = "";
        }

        /// <summary>瀏覽主站頁面，帶上登入金鑰；referrer 之外的網址不得前往</summary>
        public static void Navigate(FindableWebBrowser 瀏覽器, string 網址, string 來源) {
            if (網址 == "") {
                網址 = Site() + "/index.php";
            }
            if (SessionKey != "") {
                網址 += (網址.Contains("?") ? "&" : "?") + "key=" + SessionKey;
            }
            瀏覽器.NavigateWithReferrer(網址, 來源);
        }

        public static bool CheckId(ref string 編號) {
            編號 = 編號.Trim().ToUpper();
            if (編號.Length >= 4) {
                return true;
            }
            Session.ShowMessage("考生編號 " + 編號 + " 不正確。");
            return false;
        }

        /// <summary>兩字判定（OK 或其他）加說明</summary>
        public static string CheckStudent(string 編號) {
            string 結果 = TryRequest("exam-check.php", "id=" + Uri.EscapeDataString(編號));
            return 結果.Length < 2 ? "NG無法確認考生" : 結果;
        }

        public static string NewId() {
            return Now().ToString("MMddHHmmss");
        }

        public static void ApplySignIn() {
            UserId = ExamId;
            UserName = ExamName;
            SessionKey = "";
        }

        public static void SignInExam() {
            SessionKey = TryRequest("exam-signin.php", "id=" + Uri.EscapeDataString(ExamId) + "&seat=" + Uri.EscapeDataString(ExamSeat)
                + "&name=" + Uri.EscapeDataString(ExamName) + "&key=" + Uri.EscapeDataString(ExamKey)
                + "&room=" + Uri.EscapeDataString(ExamRoom) + "&subject=" + Uri.EscapeDataString(ExamSubject));
            Session.ShowStatus();
        }

        /// <summary>以瀏覽器的 SESSIONID 向主站確認登入者</summary>
        public static void SignInWithCookie() {
            MainProgram.XFG 登入者 = new MainProgram.XFG();
            登入者.Parse(TryRequest("whoami.php", "sid=" + Uri.EscapeDataString(Cookie)), false);
            UserId = 登入者.ExtractValueByKey("帳號") ?? "";
            UserName = 登入者.ExtractValueByKey("姓名") ?? "";
            SessionKey = UserId == "" ? "" : Cookie;
        }
    }
}
