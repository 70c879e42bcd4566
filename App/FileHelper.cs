using System;
using System.IO;

namespace App {
    public class FileHelper {
        // 刪除目錄與檔案
        public static void DeleteDirectory(string 路徑) {
            try {
                if (路徑 != null && 路徑 != "" && Directory.Exists(路徑)) {
                    Directory.Delete(路徑, true);
                }
            } catch (Exception ex) {
                IxvaLix.Session.Log("刪除目錄" + 路徑 + "發生錯誤！" + ex.ToString());
            }
        }
        public static void EnsureDirectory(String 路徑)//createDirectory
        {
            Directory.CreateDirectory(路徑);
        }
        public static void ResetDirectory(String 路徑)//createDirectoryReplace
        {
            DeleteDirectory(路徑);
            Directory.CreateDirectory(路徑);
        }
        public static void CreateDirectoryPath(String 路徑) {
            string[] 片段 = 路徑.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            var 目前路徑 = "";
            for (int i = 0; i < 片段.Length; i++) {
                if (i > 0) {
                    目前路徑 += "\\";
                }
                目前路徑 += 片段[i];
                if (i != 0 && i != 片段.Length - 1 && !Directory.Exists(目前路徑)) {
                    EnsureDirectory(目前路徑);
                }
            }
        }
        public static void DeleteFile(String 路徑) {
            try {
                if (路徑 != null && 路徑 != "" && File.Exists(路徑)) {
                    File.Delete(路徑);
                }
            } catch {
                IxvaLix.Session.Log("void 刪檔(String 路徑)");
            }
        }
        public static string WriteBytes(Byte[] Bytes, string 路徑) {
            using (BinaryWriter bin = new BinaryWriter(new FileStream(路徑, FileMode.Create))) {
                bin.Write(Bytes);
                bin.Flush();
                bin.Close();
            }
            return 路徑;
        }
        public static string WriteText(string 全部內容, string 路徑, string 編碼, string 主機) {
            System.Text.Encoding Encode = IxvaLix.Session.ResolveEncoding(編碼, 路徑, 主機);
            try {
                using (StreamWriter sw = new StreamWriter(路徑, false, Encode)) {
                    sw.Write(全部內容);
                    //關閉串流
                    sw.Flush();
                    sw.Close();
                }
            } catch (Exception ex) {
                IxvaLix.Session.Log("寫檔" + 路徑 + "發生錯誤！編碼:" + 編碼 + "，Encode:" + Encode.ToString() + ex.ToString());
                return "";
            }

            return 路徑;
        }
        public static string ReadText(String 路徑, out String 回傳內文, string 編碼, string 主機) {
            回傳內文 = "";
            System.Text.Encoding Encode = IxvaLix.Session.ResolveEncoding(編碼, 路徑, 主機);

            // 確定檔案存在
            if (!File.Exists(路徑)) {
                return "";
            }

            try {
                using (StreamReader sr = new StreamReader(路徑, Encode)) {
                    回傳內文 = sr.ReadToEnd();
                    sr.Close();
                }
            } catch (Exception ex) {
                IxvaLix.Session.Log("讀檔失敗(編碼:" + 編碼 + ",換行:" + 主機 + ")：" + 路徑 + "!" + ex.ToString());
                回傳內文 = "";
                return "";
            }
            return 回傳內文;
        }


        public static string ReadTextWithEncoding(string 路徑, string 編碼, string 主機) {
            string s;
            return ReadText(路徑, out s, 編碼, 主機);
        }

        /// <summary>
        /// 讀取檔案(byte)
        /// </summary>
        /// <param name="路徑"></param>
        /// <returns></returns>
        public static Byte[] ReadAllBytes(String 路徑) {
            try {
                using (FileStream fileStream = new FileStream(路徑, FileMode.Open, FileAccess.Read)) {
                    BinaryReader b = new BinaryReader(fileStream);
                    Byte[] Bytes = b.ReadBytes((Int32)fileStream.Length);
                    b.Close();
                    return Bytes;
                }
            } catch {
                IxvaLix.Session.Log("讀取檔案(byte)發生錯誤！");
                return new Byte[0];
            }
        }
        public static String EncodeBase64(String 字串) {
            byte[] bytearr = System.Text.Encoding.UTF8.GetBytes(字串);
            return System.Convert.ToBase64String(bytearr);
        }
        public static String DecodeBase64(String 字串) {
            byte[] bytearr = System.Convert.FromBase64String(字串);
            return System.Text.Encoding.UTF8.GetString(bytearr);
        }
        public static void EncodeNibbles(Byte[] 陣列, Byte[] 陣列1)// 訊息編碼
        {
            for (int i = 0; i < 陣列.Length; ++i) {
                Int32 j = 陣列[i] & 15;
                陣列1[2 * i] = (byte)(j + 65);
                j = (陣列[i] >> 4) & 15;
                陣列1[2 * i + 1] = (byte)(j + 65);
            }
        }
        public static void DecodeNibbles(Byte[] 陣列, Byte[] 陣列1)// 訊息解碼
        {
            for (int i = 0; i < 陣列.Length / 2; ++i) {
                Int32 j = 陣列[2 * i];
                Int32 k = 陣列[2 * i + 1];
                陣列1[i] = (Byte)((j - 65) + ((k - 65) << 4));
            }
        }
        public static void DeltaEncode(Byte[] 陣列, Byte[] 陣列1)// 差分
        {
            Byte baseValue = 10;
            陣列1[0] = baseValue;
            for (int i = 1; i < 陣列1.Length; i++) {
                陣列1[i] = (Byte)(陣列1[i - 1] + 陣列[i - 1]);
            }
        }
        public static void DeltaDecode(Byte[] 陣列, Byte[] 陣列1)// 倒差分
        {
            for (int i = 0; i < 陣列1.Length; i++) {
                陣列1[i] = (byte)(陣列[i + 1] - 陣列[i]);
            }
        }
        public static void PrependHeader(Byte[] 陣列, Byte[] 陣列1)// 加箭頭
        {
            陣列1[0] = 101;
            陣列1[1] = 110;
            陣列1[2] = 99;
            for (int i = 3; i < 陣列1.Length; i++) {
                陣列1[i] = 陣列[i - 3];
            }
        }
        public static void StripHeader(Byte[] 陣列, Byte[] 陣列1)// 去箭頭
        {
            for (int i = 0; i < 陣列1.Length; i++) {
                陣列1[i] = 陣列[i + 3];
            }
        }
        public static Byte[] PassThrough(Byte[] 位元陣列)// 編碼內容
        {
            return 位元陣列;
        }
        public static Byte[] UnpackPayload(Byte[] 位元陣列) {//解回去
            byte[] B3 = new byte[位元陣列.Length - 3];
            StripHeader(位元陣列, B3);
            byte[] B2 = new byte[B3.Length / 2];
            DecodeNibbles(B3, B2);
            byte[] B1 = new byte[B2.Length - 1];
            DeltaDecode(B2, B1);
            return B1;
        }
        public static string EncodePair(string URI, string str1)//UrlEncode
        {
            return "?URI=" + System.Web.HttpUtility.UrlEncode(PassThrough(System.Text.Encoding.UTF8.GetBytes(URI))) + "&sch=" + System.Web.HttpUtility.UrlEncode(PassThrough(System.Text.Encoding.UTF8.GetBytes(str1)));
        }
        public static string NormalizeKeywords(ref string html) {
            string[] TAGs = { "html", "head", "frameset", "body", "form", "table", "tbody", "tr", "td", "center", "h1", "center", "style", "script" };
            html = html.Replace("\r", "").Replace("\n", " ").Replace("\t", " ");
            html = html.Replace("</P>", "");
            html = html.Replace("<P>", "<br>");
            html = html.Replace("</p>", "");
            html = html.Replace("<p>", "<br>");
            html = html.Replace("</font>", "");
            html = html.Replace("<font>", "<br>");
            for (int i = 0; i < TAGs.Length; i++) {
                html = html.Replace("\x20</" + TAGs[i] + ">", "</" + TAGs[i] + ">");
            }
            return html;
        }

        public static string RemoveComments(string s) {
            return StripCode(s, false, true, false);
        }
        public static string RemoveCommentsAndStrings(string s) {
            return StripCode(s, true, true, true);
        }
        public static string StripCode(string str, bool replaceTAGs, bool multiLines, bool keepStr) {
            //移除html註解
            str = System.Text.RegularExpressions.Regex.Replace(str, "<!--.*?-->", "");
            string retval = "";
            try {
                str = str.Trim() + "\x20";
                if (replaceTAGs) {
                    str = str.Replace("<br>", "");
                }

                for (int x = 0; x < str.Length; x++) {
                    bool closed = false;
                    switch (str[x]) {
                        case '"':
                            retval += "\"";
                            if (keepStr) {
                                retval += "○";
                            }

                            while (!closed && ++x < str.Length) {
                                switch (str[x]) {
                                    case '\\':
                                        if (keepStr) {
                                            retval += @"\";
                                            x++; //don't check the next char
                                        } else {
                                            retval += str.Substring(x++, 2); //add both chars
                                        }
                                        break;
                                    case '"':
                                        retval += "\"";
                                        closed = true;
                                        break;
                                    default:
                                        if (keepStr) {
                                            retval = retval ?? "";
                                        } else {
                                            retval += str.Substring(x, 1);
                                        }
                                        break;
                                }
                            }

                            break;
                        case '\'':
                            retval += "";
                            if (keepStr) {
                                retval += "○";
                            }

                            while (!closed && ++x < str.Length) {
                                switch (str[x]) {
                                    case '\\':
                                        if (keepStr) {
                                            retval += @"\";
                                            x++; //don't check the next char
                                        } else {
                                            retval += str.Substring(x++, 2); //add both chars
                                        }
                                        break;
                                    case '\'':
                                        retval += "";
                                        closed = true;
                                        break;
                                    case '\n':
                                        retval += "";
                                        closed = true;
                                        break;
                                    default:
                                        if (keepStr) {
                                            retval = retval ?? "";
                                        } else {
                                            retval += str.Substring(x, 1);
                                        }
                                        break;
                                }
                            }

                            break;
                        default:
                            if (multiLines && str[x] == '/') {
                                if ((++x) < str.Length) {
                                    switch (str[x]) {
                                        case '/': {

                                                retval += "◇";
                                                while (++x < str.Length && str[x] != '\n') {

                                                }

                                                break;
                                            }
                                        case '*': { //multiple lines
                                                retval += "◇";
                                                x += 2; //to avoid like this: /*/    <= invalid comment

                                                while (x < str.Length && (str[x - 1] != '*' || str[x] != '/')) {
                                                    x++;
                                                }

                                                break;
                                            }
                                        default:
                                            retval += "/" + str[x];
                                            break;
                                    }
                                }
                            } else {
                                retval += str[x];
                            }

                            break;
                    }
                }
            } catch (Exception ex) {
                IxvaLix.Session.Log("function RemoveCommentsAndStrings: " + ex.ToString());
            }
            return retval;
        }

        public static string HashWithSalt(string s) {
            return ComputeMd5Hex(IxvaLix.Session.UTF8.GetBytes("I8 Co@」" + s));
        }

        public static string HashText(String s) {
            return ComputeMd5Hex(IxvaLix.Session.UTF8.GetBytes(s));
        }
        public static string ComputeMd5Hex(byte[] data) {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(data);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; ++i) {
                sb.Append(hash[i].ToString("x2"));
            }

            return sb.ToString();
        }
    }
}
