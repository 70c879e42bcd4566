using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace IxvaLix {
    public class MyDataReceivedEventArgs : EventArgs {
        public string Data;

        public MyDataReceivedEventArgs(string data) {
            Data = data;
        }
    }

    /// <summary>輸出與錯誤照原樣逐塊以事件送出（結束時 Data 為 null）的 Process</summary>
    public class FixedProcess : Process {
        public event EventHandler<MyDataReceivedEventArgs> EhStdout;
        public event EventHandler<MyDataReceivedEventArgs> EhStderr;

        public FixedProcess() {
            StartInfo.UseShellExecute = false;
            StartInfo.CreateNoWindow = true;
            StartInfo.RedirectStandardInput = true;
            StartInfo.RedirectStandardOutput = true;
            StartInfo.RedirectStandardError = true;
        }

        public new bool Start() {
            bool 已啟動 = base.Start();
            讀取(StandardOutput, 資料 => EhStdout?.Invoke(this, new MyDataReceivedEventArgs(資料)));
            讀取(StandardError, 資料 => EhStderr?.Invoke(this, new MyDataReceivedEventArgs(資料)));
            return 已啟動;
        }

        // 在背景執行緒讀到一塊就送一塊，換行原樣保留
        void 讀取(StreamReader reader, Action<string> 送出) {
            Thread thread = new Thread(() => {
                char[] buffer = new char[4096];
                int n;
                while ((n = reader.Read(buffer, 0, buffer.Length)) > 0) {
                    送出(new string(buffer, 0, n));
                }
                送出(null);
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
