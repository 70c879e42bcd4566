using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace IxvaLix {
    /// <summary>
    /// 監考機以 UDP 廣播自己的主機位址，考生機收聽後以之為主機。
    /// 位址與埠號取自設定「廣播位址」「廣播埠」。
    /// </summary>
    public class NetworkBeacon {
        public string StatusMessage = "";
        public string LastPayload = "";
        public string BroadcastAddress = "";
        private volatile bool broadcasting = false;
        private Thread sender, listener;

        private int Port() {
            int 埠 = 0;
            int.TryParse(Globals.GetSetting("廣播埠"), out 埠);
            return 埠 > 0 ? 埠 : 7500;
        }

        public void SetBroadcasting(bool 廣播) {
            lock (this) {
                broadcasting = 廣播;
                if (廣播 && sender == null) {
                    sender = new Thread(Broadcast);
                    sender.IsBackground = true;
                    sender.Start();
                }
            }
        }

        private void Broadcast() {
            using (UdpClient udp = new UdpClient()) {
                udp.EnableBroadcast = true;
                while (true) {
                    // 停止與清除 sender 一起做，重新開啟時不會落在舊執行緒正要離開之際
                    lock (this) {
                        if (!broadcasting) {
                            sender = null;
                            break;
                        }
                    }
                    try {
                        if (BroadcastAddress == "") {
                            BroadcastAddress = Globals.GetSetting("廣播位址");
                        }
                        string 位址 = BroadcastAddress == "" ? "255.255.255.255" : BroadcastAddress;
                        byte[] 資料 = Encoding.UTF8.GetBytes(StatusMessage);
                        udp.Send(資料, 資料.Length, 位址, Port());
                    } catch (Exception ex) {
                        Session.Log("廣播失敗:" + ex.Message);
                    }
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>開始收聽監考機</summary>
        public void Start() {
            if (listener != null) {
                return;
            }
            listener = new Thread(Listen);
            listener.IsBackground = true;
            listener.Start();
        }

        private void Listen() {
            UdpClient udp = new UdpClient();
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.Client.Bind(new IPEndPoint(IPAddress.Any, Port()));
            while (true) {
                IPEndPoint 來源 = new IPEndPoint(IPAddress.Any, 0);
                string 主機 = Encoding.UTF8.GetString(udp.Receive(ref 來源));
                if (主機 != "" && 主機 != LastPayload) {
                    LastPayload = 主機;
                    Session.ShowStatus();
                }
            }
        }
    }
}
