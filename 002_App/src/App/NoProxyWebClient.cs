using System.Net;
using System.Net.Configuration;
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
        }
    }
}
