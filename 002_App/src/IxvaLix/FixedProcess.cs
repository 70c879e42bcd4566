using System;
using System.Diagnostics;

namespace IxvaLix {
    public class MyDataReceivedEventArgs : EventArgs {
        public string Data;

        public MyDataReceivedEventArgs(string data) {
            Data = data;
        }
    }

    /// <summary>輸出與錯誤逐行以事件送出（結束時 Data 為 null）的 Process</summary>
    public class FixedProcess : Process {
        public event EventHandler<MyDataReceivedEventArgs> EhStdout;
        public event EventHandler<MyDataReceivedEventArgs> EhStderr;

        public FixedProcess() {
            StartInfo.UseShellExecute = false;
            StartInfo.CreateNoWindow = true;
            StartInfo.RedirectStandardInput = true;
            StartInfo.RedirectStandardOutput = true;
            StartInfo.RedirectStandardError = true;
            OutputDataReceived += (s, e) => EhStdout?.Invoke(this, new MyDataReceivedEventArgs(e.Data));
            ErrorDataReceived += (s, e) => EhStderr?.Invoke(this, new MyDataReceivedEventArgs(e.Data));
        }

        public new bool Start() {
            bool 已啟動 = base.Start();
            BeginOutputReadLine();
            BeginErrorReadLine();
            return 已啟動;
        }
    }
}
