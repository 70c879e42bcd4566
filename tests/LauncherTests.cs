using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MainProgram;
using Xunit;

namespace PellaNia.Tests
{
	/// <summary>啟動程式 MainProgram.Program：版本、設定檔、更新檢查、單機期限</summary>
	public class LauncherTests
	{
		static Type Program = typeof(Frenzy).Assembly.GetType("MainProgram.Program");

		static Frenzy OpenSettings(string dir)
		{
			Frenzy frenzy = new Frenzy();
			Program.GetField("s_frenzy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, frenzy);
			frenzy.Open("PellaNia.spk", dir + "\\CFData");
			Program.GetField("s_檢查更新").SetValue(null, true);
			return frenzy;
		}

		static Process Start(string dir, string args)
		{
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PellaNia.exe"), Path.Combine(dir, "PellaNia.exe"), true);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WeifenLuo.WinFormsUI.Docking.dll"), Path.Combine(dir, "WeifenLuo.WinFormsUI.Docking.dll"), true);
			ProcessStartInfo info = new ProcessStartInfo("mono", "PellaNia.exe " + args) { WorkingDirectory = dir, UseShellExecute = false };
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			return Process.Start(info);
		}

		[Fact]
		public void VersionFlagWritesTheVersionFile()
		{
			string dir = Run.NewFolder("http://127.0.0.1:1");
			Process p = Start(dir, "--version");
			Assert.True(p.WaitForExit(60000));
			Assert.Equal("<:EXEVER>3.1123<:>\r\n", File.ReadAllText(Path.Combine(dir, "PellaNia.exe.ver.php")));
		}

		[Fact]
		public void ConfOverrideIsSavedBackIntoTheSettingsArchiveAndTheMainWindowGetsTheTitle()
		{
			string dir = Run.NewFolder("http://127.0.0.1:1");
			File.WriteAllText(Path.Combine(dir, "PellaNia.conf"), "<:軟體名稱>考場版</>");
			Process p = Start(dir, "");
			string trace = "";
			for (int i = 0; i < 600 && !trace.Contains("進入LazyBinding"); i++)
			{
				Thread.Sleep(100);
				string file = Directory.GetFiles(dir, "trace-*.txt").FirstOrDefault();
				trace = file == null ? "" : File.ReadAllText(file);
			}
			p.Kill();
			Assert.Contains("進入LazyBinding(考場版:", trace);
			Frenzy saved = new Frenzy();
			saved.Open("PellaNia.spk", dir + "\\CFData");
			Assert.Equal("考場版", (string)saved.p_軟體名稱);
		}

		[Fact]
		public void VersionCheckStopsWhenTheSiteIsDown()
		{
			string dir = Run.NewFolder("http://127.0.0.1:" + Site.FreePort());
			OpenSettings(dir);
			using (Dialogs dialogs = new Dialogs("ok"))
			{
				Assert.Equal("", Run.Call(Program, "檢查版本", null));
				Assert.StartsWith("無法連到以下網站", dialogs.Seen.Single());
			}
		}

		[Fact]
		public void VersionCheckStopsOnANewerProgram()
		{
			using (Site site = new Site("--exever 9.99"))
			{
				OpenSettings(Run.NewFolder(site.Url));
				using (Dialogs dialogs = new Dialogs("ok"))
				{
					try
					{
						Assert.Equal("", Run.Call(Program, "檢查版本", null));
					}
					catch (System.ComponentModel.Win32Exception)
					{
						// 此機沒有瀏覽器可開下載頁
					}
					Assert.Contains("主程式已經從3.1123更新到9.99", dialogs.Seen[0]);
				}
			}
		}

		[Fact]
		public void VersionCheckDownloadsAndUnpacksANewPackageOnlyFromAnHttpsSite()
		{
			Run.NewFolder("http://127.0.0.1:1");
			string root = Path.Combine(Path.GetTempPath(), "pellania-site-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "pack"));
			File.WriteAllText(Path.Combine(root, "pack", "cpk-readme.txt"), "new package " + Guid.NewGuid());
			Obsato.ArchivePack("a -r \"" + root + "\\PellaNia.cpk\" *.*", Path.Combine(root, "pack"));
			// 程式旁的 .cpk 即執行目錄中的 .cpk
			string bin = Path.GetDirectoryName(typeof(Frenzy).Module.FullyQualifiedName);
			File.Delete(Path.Combine(bin, "PellaNia.cpk"));
			File.Delete(Path.Combine(bin, "cpk-readme.txt"));
			string Check(Site site, out string seen)
			{
				Run.NewFolder(site.Url);
				File.Copy("PellaNia.spk", Path.Combine(bin, "PellaNia.spk"), true);
				Directory.SetCurrentDirectory(bin);
				OpenSettings(bin);
				using (Dialogs dialogs = new Dialogs("ok"))
				{
					string title = "";
					try
					{
						title = (string)Run.Call(Program, "檢查版本", null);
					}
					catch (System.ComponentModel.Win32Exception)
					{
						// 此機沒有瀏覽器可開下載頁
					}
					seen = dialogs.Seen.Single();
					return title;
				}
			}
			using (Site site = new Site("", root))
			{
				// 明碼 http 的主站：不下載，也不展開
				Assert.Equal("", Check(site, out string seen));
				Assert.StartsWith("主站" + site.Url + "不是 https 網址", seen);
				Assert.False(File.Exists(Path.Combine(bin, "PellaNia.cpk")));
			}
			using (Site site = new Site("", root, true))
			{
				Assert.StartsWith("瘋狂程設:" + site.Url, Check(site, out string seen));
				Assert.StartsWith("即將從主站" + site.Url + "下載最新版", seen);
			}
			Assert.Equal(File.ReadAllText(Path.Combine(root, "pack", "cpk-readme.txt")), File.ReadAllText(Path.Combine(bin, "cpk-readme.txt")));
		}

		[Fact]
		public void StandaloneExpiryIsCheckedAndAnExpiredDateIsMarked()
		{
			string dir = Run.NewFolder("http://127.0.0.1:1", "軟體型態", "單機", "過期日", "1/1/2020", "過期址", "https://example.com/new");
			Directory.CreateDirectory(Path.Combine(dir, "pack2"));
			File.WriteAllText(Path.Combine(dir, "pack2", "tool.txt"), "tool");
			Obsato.ArchivePack("a -r \"" + dir + "\\PellaNia.cpk\" *.*", Path.Combine(dir, "pack2"));
			OpenSettings(dir);
			using (Dialogs dialogs = new Dialogs("ok"))
			{
				try
				{
					Assert.Equal("", Run.Call(Program, "LocalVersionControl", null));
				}
				catch (System.ComponentModel.Win32Exception)
				{
				}
				Assert.StartsWith("本軟體已過保存期限", dialogs.Seen.Single());
			}
			Assert.Equal("tool", File.ReadAllText(Path.Combine(dir, "tool.txt")));
			Frenzy saved = new Frenzy();
			saved.Open("PellaNia.spk", dir + "\\CFData");
			Assert.Equal("過期", (string)saved.p_過期日);
			// 標為過期之後，期限檢查不再通過
			OpenSettings(dir);
			Assert.Equal("", Run.Call(Program, "LocalVersionControl", null));
		}
	}
}
