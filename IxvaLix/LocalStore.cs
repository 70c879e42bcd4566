using System.IO;
using App;

namespace IxvaLix {
    /// <summary>本機的登入紀錄（CFData\LocalStore.txt，內容為登入者帳號）</summary>
    public class LocalStore {
        static string 紀錄檔() {
            return Session.EnsureDataPath("") + "\\LocalStore.txt";
        }

        /// <summary>已有登入紀錄</summary>
        public static bool HasRecord() {
            return File.Exists(紀錄檔());
        }

        /// <summary>清除登入紀錄</summary>
        public static void Clear() {
            FileHelper.DeleteFile(紀錄檔());
        }

        /// <summary>記下目前登入者</summary>
        public static void Save() {
            FileHelper.WriteText(Globals.UserId, 紀錄檔(), "UTF-8", "");
        }

        /// <summary>紀錄中的登入者</summary>
        public static string ReadUser() {
            return FileHelper.ReadTextWithEncoding(紀錄檔(), "UTF-8", "");
        }
    }
}
