using System.Net;
using System.Net.Configuration;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace App {
    public class NoProxyWebClient : WebClient {
        public NoProxyWebClient() {
            this.Proxy = null;

            System.Net.ServicePointManager.Expect100Continue = false;

            this.Encoding = Encoding.UTF8;

            this.Headers.Add(IxvaLix.Session.UserAgentHeader);

            HttpWebRequestElement config = new HttpWebRequestElement();
            config.UseUnsafeHeaderParsing = true;
            // 套用到本程序的 System.Net 設定（.NET Framework 沒有公開的 API；沒有這個欄位的執行環境則不變）
            object 設定 = typeof(SettingsSection).Assembly.GetType("System.Net.Configuration.SettingsSectionInternal")?.GetProperty("Section", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null, null);
            設定?.GetType().GetField("useUnsafeHeaderParsing", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(設定, config.UseUnsafeHeaderParsing);
        }
    }
}
