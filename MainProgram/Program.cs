/*
 * Starts the desktop program. It reads command-line switches, checks the starting folder, sets up
 * a trace log and working folders, and loads settings from the spk file through s_frenzy, with an
 * optional conf file overlaid on top. It then picks a check by s_軟體型態 and, only if that check
 * returns a nonempty title, runs the WFMain form. The online check (檢查版本) finds a reachable host,
 * compares its EXEVER and CPKMD5 with this build and the local cpk, and downloads a new cpk only
 * from an https host. Both checks extract the cpk through 壓包展開, and an empty string from any step
 * means stop.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Security.Cryptography;     //for MD5 
using System.Globalization;
using System.Text.RegularExpressions;
using IxvaLix;

namespace MainProgram
{
    static class Program
    {
        /// <summary>
        /// Compared as a plain string with the server's EXEVER, so any difference, newer or older,
        /// blocks startup; --version also writes it out.
        /// </summary>
        const string s_exever = "3.1123";  //[0]
        /// <summary>
        /// Main compares this against three literal values; any other value leaves the title empty
        /// and the program exits without a window.
        /// </summary>
        public static string s_軟體型態 { get { return (string)s_frenzy.p_軟體型態; } }  //[3]
        /// <summary>
        /// Shared settings object: opened in Main, reopened after the conf copy, read by both
        /// checks and saved by LocalVersionControl when it marks expiry.
        /// </summary>
        static Frenzy s_frenzy = new Frenzy();
        /// <summary>
        /// Filled only when a conf file exists; for each key, the first node's value is copied into
        /// s_frenzy.
        /// </summary>
        static XFG s_conf = new XFG();

        /// <summary>
        /// Set by --agree-licenses and handed to IxvaLix.Session in LazyBinding.
        /// </summary>
        public static bool s_同意授權 = false;
        /// <summary>
        /// Cleared by --no-upgrade or by an obsato.pass or conf file in the starting folder. When
        /// false, 檢查版本 skips all network work and 壓包展開 accepts a missing cpk.
        /// </summary>
        public static bool s_檢查更新 = true;
        public static string s_題址 = "";


        [STAThread]
        static void Main()
        {
            try
            {
                // Index 0 is the program path, so scanning starts at 1; --version returns at once
                // and ignores every other switch.
                string[] cla = Environment.GetCommandLineArgs();
                for (int t = 1; t < cla.Length; t++)
                {
                    if (cla[t] == "--version")
                    {
                        // "UTF-8" selects Obsato's BOM-less encoding; the file lands in the
                        // current directory.
                        Obsato.string2file("<:EXEVER>" + s_exever + "<:>\r\n", "PellaNia.exe.ver.php", "UTF-8", "");
                        return;
                    }
                    if (cla[t] == "--agree-licenses")
                    {
                        s_同意授權 = true;
                    }
                    if (cla[t] == "--no-upgrade")
                    {
                        s_檢查更新 = false;
                    }
                }                
                // Desktop stays the starting folder even after the current directory changes
                // below, so the trace, conf and spk copy paths all use it.
                string Desktop = Directory.GetCurrentDirectory();
                // Takes the last path segment, e.g. "C:\" gives index 2 and an empty name, while a
                // path ending in "\Desktop" gives "Desktop"; both are refused below.
                int nLastIDex = Desktop.LastIndexOf('\\');
                string DesktopName = Desktop.Substring(nLastIDex + 1);
                if (File.Exists(Desktop + "\\obsato.pass"))
                {
                    s_檢查更新 = false;
                }
                if (File.Exists(Desktop + "\\PellaNia.conf"))
                {
                    s_檢查更新 = false;
                }
                if (DesktopName == "" || DesktopName == "Desktop")
                {
                    MessageBox.Show("請將瘋狂程設軟體放於 C:\\PellaNia@... 中，以避免一些無謂的錯誤。");
                    return;
                }
                DateTime dtNow = DateTime.Now;
                // The log name stamps four-digit year then two-digit month, day, hour, minute and
                // second, so each start gets its own file unless two starts share a second.
                TextWriterTraceListener myTextListener = new TextWriterTraceListener(File.CreateText(Desktop + "\\trace-" +
                    string.Format("{0:0000}{1:00}{2:00}-{3:00}{4:00}{5:00}.txt",
                    dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, dtNow.Second)));
                Trace.Listeners.Add(myTextListener);
                // Without AutoFlush, lines written before a crash could stay buffered and be lost.
                Trace.AutoFlush = true;
                Trace.WriteLine("開始羅");
                Directory.CreateDirectory("MyCodes");
                Directory.CreateDirectory("Submits");
                Directory.CreateDirectory("www");
                // CFData is emptied on every start; a failed delete is only logged and
                // CreateDirectory still runs. 壓包展開 later extracts its check copy here.
                if (Directory.Exists("CFData"))
                {
                    try { Directory.Delete("CFData", true); }
                    catch { Trace.WriteLine("EX:CFData"); }
                }
                Directory.CreateDirectory("CFData");
                try
                {
                    // When the program path holds a backslash, relative names such as the spk, the
                    // cpk and the archive tool resolve beside the executable.
                    String full_exe_path = Environment.GetCommandLineArgs()[0];
                    if (full_exe_path.Contains("\\"))
                    {
                        full_exe_path = full_exe_path.Substring(0, full_exe_path.LastIndexOf('\\'));
                        Directory.SetCurrentDirectory(full_exe_path);
                    }
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);                    
                    clearCookies();
                    s_frenzy.Open("PellaNia.spk", Desktop + "\\CFData");
                    // The conf values go into s_frenzy in memory, and the merged result is saved
                    // to a separate conf.spk, leaving the spk untouched during the check.
                    if (File.Exists(Desktop + "\\PellaNia.conf"))
                    {
                        s_conf.ParseFile(Desktop + "\\PellaNia.conf", false);
                        foreach (KeyValuePair<string, XNodes> kp in s_conf)
                        {
                            s_frenzy.SetValueByKey(kp.Key, kp.Value[0].p_value);
                        }
                        File.Copy(Desktop + "\\PellaNia.spk", Desktop + "\\PellaNia.conf.spk", true);
                        s_frenzy.Save(Desktop + "\\PellaNia.conf.spk");
                    }
                    Trace.WriteLine("準備檢查版本");
                    String title = "";
                    if (s_軟體型態 == "網路") title = 檢查版本();
                    if (s_軟體型態 == "單機") title = LocalVersionControl();
                    if (s_軟體型態 == "檢定") title = 檢查版本();
                    // Copying conf.spk over spk and reopening makes the on-disk spk carry the conf
                    // values for later starts.
                    if (File.Exists(Desktop + "\\PellaNia.conf.spk"))
                    {
                        File.Copy(Desktop + "\\PellaNia.conf.spk", Desktop + "\\PellaNia.spk", true);
                        s_frenzy.Open("PellaNia.spk", Desktop + "\\CFData");
                    }
                    // An empty title means a check failed, was declined or hit an unknown mode, so
                    // the program ends with only a trace line.
                    if (title == "")
                    {
                        Trace.WriteLine("s_軟體型態 為空");
                        return;
                    }
                    try { LazyBinding(title); }
                    catch (Exception e) { Trace.WriteLine(e.ToString()); }
                }
                catch (Exception e) { Trace.WriteLine(e.ToString()); }
            }
            catch (Exception e)
            {
                // Only failures before the inner try, such as log or folder setup, reach this
                // dialog; later ones go only to the trace.
                MessageBox.Show(e.ToString());
            }
        }
        /// <summary>
        /// Returns 32 lowercase hex characters (16 bytes, two each), or "" for a missing file, so
        /// two missing files compare equal.
        /// </summary>
        private static String md5file(String fn)
        {
            if (!File.Exists(fn)) return "";
            FileStream file = new FileStream(fn, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(file);
            file.Close();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Removes cookie files whose path contains the lowercase program name, skipping any
        /// index.dat; all errors are only logged.
        /// </summary>
        static void clearCookies()
        {
            try
            {
                var files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
                foreach (String file in files)
                {
                    if (file.ToLower().IndexOf("index.dat") == -1 && file.Contains("pellania"))
                        File.Delete(file);
                }
            }
            catch { Trace.WriteLine("EX:ClearCookies"); }
        }
        /// <summary>
        /// Returns a title for WFMain or "" to stop. The host list, version reply, local cpk hash
        /// and user choices decide whether to continue, download or send the user to the download
        /// page.
        /// </summary>
        static String 檢查版本()
        {
            string Desktop = Directory.GetCurrentDirectory();
            string Site = "";
            string SiteVer = "";
            XFG frenzyver = new XFG();
            // Replaces the last three characters with "cpk", e.g. "C:\app\Main.exe" becomes
            // "C:\app\Main.cpk". csx is the full path for hashing and download; cmx is the bare
            // name for 壓包展開.
            Module m = Assembly.GetExecutingAssembly().GetModules()[0];
            string cs = m.FullyQualifiedName;
            string cm = m.Name;
            string csx = cs.Substring(0, cs.Length - 3) + "cpk";
            string cmx = cm.Substring(0, cm.Length - 3) + "cpk";
            string csv = s_frenzy.p_伺服主站.Value;
            // isfg skips the shuffle, forces a fixed version URL and tolerates a failed version
            // POST.
            bool isfg = csv.Contains("update-mirror.example");

            if (s_檢查更新)
            {

                MWebClient wc = new MWebClient();
                wc.Headers.Add("Content-Type:   application/x-www-form-urlencoded\r\n");
                //檢查遠端版本，SET: {檢查更新網址(frenzy_version.php) 下載更新網址(cpk_url)}, 有版本才更新，查不到版本就用LOCAL版本，不用更新!
                String[] cpks =csv.Split(new char[]{' ','\t','\r','\n'}, StringSplitOptions.RemoveEmptyEntries);
                if (!isfg)
                {
                    // Each pair with k ≥ t swaps on a coin flip seeded from a fresh GUID, so the
                    // first host tried varies between runs.
                    Random rndt = new Random(Guid.NewGuid().GetHashCode());
                    for (int t = 0; t < cpks.Length; t++)
                        for (int k = t; k < cpks.Length; k++)
                            if (rndt.Next(0, 2) == 0)
                            {
                                string tempsw = cpks[t];
                                cpks[t] = cpks[k];
                                cpks[k] = tempsw;
                            }
                }
                // Cycles through the hosts twice, e.g. three hosts visit indices 0,1,2,0,1,2. The
                // first to answer a HEAD within 10 s wins, and Site keeps that host for the
                // download URLs.
                for (int t = 0; t < cpks.Length * 2; t++)
                {
                    Site = cpks[t % cpks.Length].Trim();
                    // The GUID query makes every URL unique, so no cache can return an earlier
                    // reply.
                    string mSite = Site + "/frenzy-version.php?" + Guid.NewGuid().ToString();
                    if (試取(mSite,10000))
                    {
                        SiteVer = mSite; break;
                    }
                }
                if (SiteVer == "")
                {
                    MessageBox.Show("無法連到以下網站" + csv + "，可以使用瀏覽器判斷是否可連上。");
                    return "";
                }
                // Site still names the probed host, so download links below use it, not this URL.
                if (isfg) SiteVer = "http://update-mirror.example/frenzy-version.php?" + Guid.NewGuid().ToString();
                string ExeVer = s_exever;
                string FrenzyExeMD5 = md5file(csx);
                string Result = "";
                try
                {
                    // Any exception is treated the same as an empty reply.
                    Result = wc.UploadString(SiteVer, "POST", "");
                }
                catch (Exception) { Result = ""; }
                // With isfg, a failed POST leaves frenzyver empty and startup continues on the
                // local files; otherwise the program stops.
                if (Result == "")
                {
                    if (isfg)
                    {
                        MessageBox.Show("無法聯網檢查最新版" + SiteVer + "，仍使用本版本。");
                    }
                    else
                    {
                        MessageBox.Show("無法連上伺服器。程式即將關閉!");
                        return "";
                    }
                }
                else
                {
                    // The raw reply is kept in ver.txt, and only EXEVER, CPKMD5 and CPKLWT are
                    // read from it.
                    Obsato.string2file(Result, "ver.txt", "UTF-8", "");
                    frenzyver.Parse(Result, false);
                    String CFExeVer = frenzyver["EXEVER"];
                    String CFFrenzyExeMD5 = frenzyver["CPKMD5"];
                    if (ExeVer != CFExeVer)
                    {
                        MessageBox.Show(s_frenzy.p_軟體名稱 + " 主程式已經從" + ExeVer + "更新到" + CFExeVer + "，\r\n請上主站 " + Site + " 下載最新主程式。");
                        Process.Start(Site + "/download-page.php");
                        return "";
                    }


                    // Runs only when hashes differ; a missing local cpk hashes to "" and so always
                    // differs.
                    if (FrenzyExeMD5 != CFFrenzyExeMD5 && !Site.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {   //明碼 http 傳來的 MD5 與 CPK 都可能被竄改，只從 https 主站下載
                        MessageBox.Show("主站" + Site + "不是 https 網址，無法安全下載最新版CPK插件!\r\n請連上主站下載完整軟體包ZIP。", "瘋狂程設", System.Windows.Forms.MessageBoxButtons.OK);
                        Process.Start(Site + "/download-page.php");
                        return "";
                    }
                    // Cancel skips the download and continues with the current cpk. After a
                    // download the file is hashed again, and a mismatch still stops startup.
                    if (FrenzyExeMD5 != CFFrenzyExeMD5 && DialogResult.OK == MessageBox.Show("即將從主站" + Site + "下載最新版瘋狂程設軟體，\r\n\r\n" +
                        "對於本程式及下載軟體之執行，瘋狂程設作者及第三方作者均不做任何擔保，\r\n" +
                        "使用者應自行負擔程式執行的風險，使用者放棄任何求償的權利。\r\n" +
                        "使用者應事先將重要資料備分，以免遺失。", "瘋狂程設", MessageBoxButtons.OKCancel))
                    {
                        wc.DownloadFile(Site + "/download-cpk.php?" + Guid.NewGuid().ToString(), csx);
                        FrenzyExeMD5 = md5file(csx);
                        if (CFFrenzyExeMD5 != FrenzyExeMD5)
                        {
                            MessageBox.Show("從主站" + Site + "下載最新版CPK插件失敗!\r\n請連上主站下載完整軟體包ZIP。", "瘋狂程設", System.Windows.Forms.MessageBoxButtons.OK);
                            Process.Start(Site + "/download-page.php");
                            return "";
                        }
                    }
                }
            }
            // Runs even when update checks are off; then a missing cpk is accepted and Site and
            // frenzyver stay empty in the title.
            if (!壓包展開(cmx))
            {
                return "";
            }
            // Joins the software name, chosen host, runtime version and the server's CPKLWT value.
            string title = ((String)s_frenzy.p_軟體名稱) + ":" + Site + "：版本" + Environment.Version + "：" + frenzyver["CPKLWT"];
            Trace.WriteLine(title);
            return title;
        }
        /// <summary>
        /// Extracts the named cpk into the current directory, then again into a fresh GUID folder
        /// under CFData. Each top-level file of the second copy must match the first by MD5. Any
        /// mismatch or exception gives false.
        /// </summary>
        static bool 壓包展開(string cfn)
        {
            try
            {
                string Desktop = Directory.GetCurrentDirectory();
                string csx = Desktop + "\\" + cfn;
                // The manager process is stopped before extraction; whether the kill succeeded is
                // not checked.
                Program.KillProcess("PellaNiaManager");
                if (!File.Exists(csx))
                {
                    if (s_檢查更新)
                    {
                        MessageBox.Show(csx + "必須存在。");
                        Trace.WriteLine(csx + "不存在。");
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                string cmdinfo = "", dest = Desktop;
                cmdinfo = "x -y -r -o\"" + dest + "\" \"" + Desktop + "\\" + cfn + "\"";


                Obsato.ArchivePack(cmdinfo);
                string bcheck = Desktop + "\\CFData\\" + Guid.NewGuid().ToString();
                Obsato.mkdirall(bcheck);

                cmdinfo = "x -y -r -o\"" + bcheck + "\" \"" + Desktop + "\\" + cfn + "\"";
                Obsato.ArchivePack(cmdinfo);
                Trace.WriteLine("壓包展開M" + cmdinfo);
                // GetFiles is not recursive, so only top-level files are compared; files in
                // subfolders go unchecked.
                string[] files = Directory.GetFiles(bcheck);
                Trace.WriteLine("壓包展開B");
                foreach (string file0 in files)
                {
                    string file = file0;
                    int sp = file.LastIndexOf('\\');
                    if (sp >= 0) file = file.Substring(sp + 1);
                    if (md5file(dest + "\\" + file) != md5file(bcheck + "\\" + file))
                    {
                        MessageBox.Show("重要檔案" + file + "解壓失敗,程式即將停止");
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Matches the exact process name. Returns true if none remain right away or after one
        /// second, and false otherwise or on any exception.
        /// </summary>
        public static bool KillProcess(String name)
        {
            try
            {
                foreach (Process pepe in Process.GetProcessesByName(name))
                    pepe.Kill();
                if (Process.GetProcessesByName(name).Length == 0) return true;
                Thread.Sleep(1000);
                if (Process.GetProcessesByName(name).Length == 0) return true;
            }
            catch { Trace.WriteLine("EX:KillProcess"); }
            return false;
        }
        /// <summary>
        /// Sends a HEAD request with the given timeout in milliseconds. A response that GetResponse
        /// returns counts as reachable; a WebException, including HTTP error statuses, gives false.
        /// Other exceptions, such as a malformed URL, reach the caller.
        /// </summary>
        static Boolean 試取(String url, int ms)
        {
            HttpWebResponse response = null;
            try
            {
                WebRequest request = WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = ms;
                response = (HttpWebResponse)request.GetResponse();
                response.Close();
                return true;
            }
            catch (WebException Wex)
            {
                Trace.WriteLine("EX:試取:" + Wex.ToString());
                if (response != null) response.Close();
                return false;                
            }
        }
        /// <summary>
        /// Extracts the cpk, then checks the expiry value. The literal marker stops at once without
        /// parsing; otherwise the value is parsed as an en-US date, and a format error reaches
        /// Main's catch.
        /// </summary>
        private static String LocalVersionControl()
        {
            String Desktop = Directory.GetCurrentDirectory();
            if (!壓包展開("PellaNia.cpk")) return "";
            string line = (String)s_frenzy.p_過期日;
            if (line == "過期") return "";
            DateTime dt = Convert.ToDateTime(line, CultureInfo.GetCultureInfo("en-US"));
            if (DateTime.Now < dt)
                return s_frenzy.p_軟體名稱 + line.Replace("/", "").Substring(2, 4);
            // Saving the marker makes every later start stop at the literal check; the page shown
            // uses p_過期址, or p_伺服主站 if that is empty.
            s_frenzy.p_過期日.Value = "過期";
            s_frenzy.Save(Desktop + "\\PellaNia.spk");
            string line2 = (String)s_frenzy.p_過期址;
            if(line2=="")line2= (String)s_frenzy.p_伺服主站;
            MessageBox.Show("本軟體已過保存期限，請上官網提取新貨。\r\n" + line2);
            Process.Start(line2);
            return "";
        }
        /// <summary>
        /// Runs WFMain up to five times. A throw from Application.Run is logged and a new form is
        /// started, while a normal close breaks out; e.g. two throws then a normal close make three
        /// forms in all.
        /// </summary>
        private static void LazyBinding(String title)
        {
            Trace.WriteLine("進入LazyBinding(" + title + ")");
            IxvaLix.Session.s_同意授權 = s_同意授權;
            IxvaLix.WFMain.s_版本 = title;
            for (int t = 0; t < 5; t++)
            {
                try
                {
                    Application.Run(new IxvaLix.WFMain());
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Application.Run(new IxvaLix.WFMain())-" + e.ToString());
                    continue;
                }
                break;
            }
        }
        private static String 本檔()
        {
            string CLFN = Environment.GetCommandLineArgs()[0];
            if (CLFN.IndexOf(':') == -1) CLFN = Directory.GetCurrentDirectory() + "\\" + CLFN;
            return CLFN.Replace(".vshost", "");
        }

    }
    /// <summary>
    /// No proxy and UTF-8 strings. The Expect100Continue setting is process-wide, so it affects
    /// every later request, not just this client.
    /// </summary>
    public class MWebClient : WebClient
    {
        public MWebClient()
        {
            this.Proxy = null;
            System.Net.ServicePointManager.Expect100Continue = false;
            this.Encoding = Encoding.UTF8;
        }
    }
    public class Obsato
    {
        public static void rmdir(string folder)
        {
            try
            {
                if (folder != null && folder != "" && Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            catch { Trace.WriteLine("EX:rmdir"); }
        }
        public static void mkdir(string folder)
        {
            Directory.CreateDirectory(folder);
        }
        public static void rmkdir(string folder)
        {
            rmdir(folder);
            Directory.CreateDirectory(folder);
        }
        /// <summary>
        /// Rebuilds the path with backslashes and creates each level except the first segment, e.g.
        /// "C:\a\b" checks "C:\a" then "C:\a\b". Leading separators are dropped, so "\a\b" becomes
        /// the relative "a\b".
        /// </summary>
        public static void mkdirall(string fd)
        {
            string[] sp = fd.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            string cfd = "";
            for (int t = 0; t < sp.Length; t++)
            {
                if (t > 0) cfd += "\\";
                cfd += sp[t];
                if (t != 0 && !Directory.Exists(cfd)) mkdir(cfd);
            }
        }
        /// <summary>
        /// Same walk, but the last segment is taken as a file name, e.g. "C:\a\b\f.txt" creates
        /// only "C:\a" and "C:\a\b".
        /// </summary>
        public static void mkalldir(string dfn)
        {
            string[] sp = dfn.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            string cfd = "";
            for (int t = 0; t < sp.Length; t++)
            {
                if (t > 0) cfd += "\\";
                cfd += sp[t];
                if (t != 0 && t != sp.Length - 1 && !Directory.Exists(cfd)) mkdir(cfd);
            }
        }
        /// <summary>
        /// Kills every process whose name starts with the given text. An exception ends the loop,
        /// so later matches survive, and the result is false in every case.
        /// </summary>
        public static bool KillProcess(string name)
        {
            try
            {
                foreach (Process pepe in Process.GetProcesses())
                    if (pepe.ProcessName.StartsWith(name))
                        pepe.Kill();
            }
            catch { Trace.WriteLine("EX:KillProcess"); }
            return false;
        }
        /// <summary>
        /// "UTF-8" in string2file selects this BOM-less encoding, and "UTF-8BOM" the next one.
        /// </summary>
        static System.Text.Encoding UTF8 = new System.Text.UTF8Encoding(false);     //BOM 再掉吧
        static System.Text.Encoding UTF8BOM = new System.Text.UTF8Encoding(true);
        static System.Text.Encoding BIG5 = System.Text.Encoding.GetEncoding("big5");
        /// <summary>
        /// Runs the archive tool from the current directory with a fixed first argument, no window,
        /// and working folder afilepath. If the tool is still running after 100 s, reading ExitCode
        /// throws, which 壓包展開 turns into false.
        /// </summary>
        public static int ArchivePack(string cmd, string afilepath = ".")
        {
            string progName = ".\\PellaNia.Archive.exe";
            using (Process open = new Process
            {
                StartInfo =
                        {
                            FileName = progName,
                            Arguments = " <ARCHIVE_KEY> " + cmd,
                            WorkingDirectory = afilepath,
                            UseShellExecute = false,
                            CreateNoWindow = true
                        }
            })
            {
                open.Start();
                open.WaitForExit(100000);
                return open.ExitCode;
            }
        }
        /// <summary>
        /// Same effect as rmkdir: a failed delete is logged and creation still runs.
        /// </summary>
        public static void CreateCleanDirectory(string folder)
        {
            DeleteDirectory(folder);
            Directory.CreateDirectory(folder);
        }
        public static void DeleteDirectory(string folder)
        {
            try
            {
                if (folder != null && folder != "" && Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            catch { Trace.WriteLine("EX:DeleteDirectory"); }
        }
        public static void CreateDirectory(string folder)
        {
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// An empty code means big5; "UTF-8" and "UTF-8BOM" map to the fields above, and any other
        /// name goes to Encoding.GetEncoding. The file is overwritten, not appended, and fn is
        /// returned.
        /// </summary>
        public static string string2file(string data, string fn, string code, string 機譯)
        {
            if (code == "") code = "big5";
            Encoding EC;
            if (code == "UTF-8") EC = UTF8;
            else if (code == "UTF-8BOM") EC = UTF8BOM;
            else EC = Encoding.GetEncoding(code);
            Trace.WriteLine("編碼SFP:" + code + "-" + EC.ToString());
            StreamWriter SW = new StreamWriter(fn, false, EC);
            SW.Write(data);
            SW.Flush();
            SW.Close();
            SW.Dispose();
            return fn;
        }
        /// <summary>
        /// A missing file, unknown encoding name or read error all return "", the same as an empty
        /// file.
        /// </summary>
        public static string file2string(string fn, string code)
        {
            try
            {
                StreamReader sr = new StreamReader(fn, Encoding.GetEncoding(code));
                String data = sr.ReadToEnd();
                sr.Close();
                return data;
            }
            catch { Trace.WriteLine("EX:file2string"); }
            return "";
        }
    }
}
