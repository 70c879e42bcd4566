using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App2;
using IxvaLix;
using Xunit;

namespace PellaNia.Tests
{
	/// <summary>主站連線、主視窗、撰題連結、選單與視窗清單</summary>
	public class ClientTests
	{
		[Fact]
		public void ServerClockAndQuestionComeFromTheSite()
		{
			using (Site site = new Site("--clock-offset 90"))
			{
				Run.Session(site.Url);
				Session.SyncClock();
				Assert.InRange(Session.ClockOffset.TotalMinutes, 88, 92);
				Assert.InRange((Globals.Now() - DateTime.Now).TotalMinutes, 88, 92);
				AppSettings q = new AppSettings();
				q.Parse(Globals.LoadQuestion("12"), false);
				Assert.Equal("A+B 問題", (string)q.p_題目名稱);
			}
		}

		[Fact]
		public void TheMainFormShowsEachNewNoticeFromTheSiteOnce()
		{
			string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pellania-site-" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(root);
			using (Site site = new Site("", root))
			{
				WFMain main = Start(site.Url);
				Action tick = () => Run.Call(typeof(MainForm), "NoticeTimer_Tick", Session.StatusDisplay, null, EventArgs.Empty);
				using (Dialogs dialogs = new Dialogs("ok", "ok"))
				{
					tick();
					System.IO.File.WriteAllText(root + "/notice.txt", "明天停機");
					tick();
					tick();
					System.IO.File.WriteAllText(root + "/notice.txt", "改為後天停機");
					tick();
					Assert.Equal(new[] { "明天停機", "改為後天停機" }, dialogs.Seen);
				}
				main.Close();
			}
		}

		[Fact]
		public void AnUnreachableSiteGivesTheFallbacks()
		{
			Run.Session("http://127.0.0.1:" + Site.FreePort());
			Session.ClockOffset = TimeSpan.FromHours(1);
			Session.SyncClock();
			Assert.Equal(TimeSpan.Zero, Session.ClockOffset);
			Assert.Equal("", Globals.LoadQuestion("12"));
			Assert.Equal("", Globals.GetNotice());
			Assert.Equal("", Globals.FetchStatusText("x", ""));
		}

		static WFMain Start(string site, params string[] changes)
		{
			string dir = Run.NewFolder(site, changes);
			// 第一次啟動：資料目錄 CFData 還不存在
			System.IO.Directory.Delete(System.IO.Path.Combine(dir, "CFData"), true);
			Session.ServerSettings = new ProfileSettings();
			WFMain.s_版本 = "瘋狂程設:" + site;
			WFMain main = new WFMain();
			main.FormClosed += (s, e) => Session.StatusDisplay.Dispose();
			main.Show();
			Application.DoEvents();
			return main;
		}

		[Fact]
		public void TheStartLoadsTheSettingsAndOpensTheMainFormWithTheRole()
		{
			using (Site site = new Site())
			{
				WFMain main = Start(site.Url, "學生考試結束", "12/31/2030 5:00:00 PM");
				Assert.Same(main, Session.MainWindow);
				Assert.Equal("網路", Session.GetCurrentMode());
				Assert.Equal(WFMain.s_版本, Session.StatusDisplay.Text);
				Assert.Equal("我是原生機", Session.StatusDisplay.statusMenuItem.Text);
				// 剩下 10 分 45 秒：分不進位
				Session.ClockOffset = new DateTime(2030, 12, 31, 17, 0, 0) - DateTime.Now - new TimeSpan(0, 10, 45);
				Run.Call(typeof(MainForm), "ClockTimer_Tick", Session.StatusDisplay, null, EventArgs.Empty);
				Assert.StartsWith("剩 10 分 4", Run.Field<ToolStripLabel>(Session.StatusDisplay, "elapsedLabel").Text);
				Session.ClockOffset = TimeSpan.Zero;
				// 重新載入幾次，一次載入完成仍只處理一次
				Session.StatusDisplay.LoadBrowserDocument();
				Session.StatusDisplay.LoadBrowserDocument();
				Delegate completed = (Delegate)typeof(WebBrowser).GetField("DocumentCompleted", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Session.StatusDisplay.Browser);
				Assert.Single(completed.GetInvocationList(), d => d.Method.Name == "Browser_DocumentCompleted");
				main.Close();
			}
		}

		[Fact]
		public void TheLauncherConsentReachesTheClient()
		{
			Run.NewFolder("http://127.0.0.1:1");
			Session.ServerSettings = new ProfileSettings();
			Type program = typeof(MainProgram.Frenzy).Assembly.GetType("MainProgram.Program");
			program.GetField("s_同意授權").SetValue(null, true);
			Session.s_同意授權 = false;
			bool seen = false;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) => { if (Session.MainWindow != null && Session.MainWindow.Visible) { seen = Session.s_同意授權; timer.Stop(); Session.MainWindow.Close(); } };
			timer.Start();
			Session.MainWindow = null;
			Run.Call(program, "LazyBinding", null, "瘋狂程設");
			Assert.True(seen);
			program.GetField("s_同意授權").SetValue(null, false);
		}

		[Fact]
		public void ACodingLinkIsRefusedUntilEachRuleHoldsThenOpensAListedWindow()
		{
			using (Site site = new Site())
			{
				WFMain main = Start(site.Url);
				string host = site.Url.Substring(7);
				string[] links = { "coding:" + host + "/2/12/S001", "coding:" + host + "/2/12", "coding:other.example/2/12/S001", "coding:" + host + "/2/13/S001" };
				string[] refusals = { "請先同意授權後使用!", "The length of the coding protocol is not 4", "指令網站other.example與軟體網站", "違反限網規定" };
				for (int i = 0; i < links.Length; i++)
				{
					Session.s_同意授權 = i > 0;
					using (Dialogs dialogs = new Dialogs("ok"))
					{
						Session.HandleCodingProtocol(links[i]);
						Assert.Contains(refusals[i], dialogs.Seen.Single());
					}
				}
				Session.HandleCodingProtocol(links[0]);
				for (int i = 0; i < 200 && DesktopManager.GetWindows().Length == 0; i++)
				{
					Thread.Sleep(50);
				}
				CodingForm coding = DesktopManager.GetWindows().Single();
				Assert.Equal("A+B 問題", coding.Text);
				Assert.Equal("S001", Globals.StudentId);
				for (int i = 0; i < 100 && !coding.Visible; i++)
				{
					Thread.Sleep(50);
				}
				Application.DoEvents();
				ToolStripMenuItem windows = Run.Field<ToolStripMenuItem>(Session.StatusDisplay, "windowsMenuItem");
				Assert.Equal("A+B 問題", windows.DropDownItems.Cast<ToolStripItem>().Single().Text);
				DesktopManager.CloseAll();
				for (int i = 0; i < 100 && DesktopManager.GetWindows().Length > 0; i++)
				{
					Thread.Sleep(50);
				}
				Assert.Empty(DesktopManager.GetWindows());
				main.Close();
			}
		}

		[Fact]
		public void RunModesNeedTheStudentPassword()
		{
			WFMain main = Start("http://127.0.0.1:" + Site.FreePort());
			Globals.RunMode = "";
			using (Dialogs dialogs = new Dialogs("wrong", "ok"))
			{
				Run.Call(typeof(MainForm), "RunModeAMenuItem_Click", Session.StatusDisplay, null, EventArgs.Empty);
				Assert.Equal(new[] { "請輸入考生密碼", "密碼錯誤！" }, dialogs.Seen);
			}
			Assert.Equal("", Globals.RunMode);
			using (Dialogs dialogs = new Dialogs("student"))
			{
				Run.Call(typeof(MainForm), "RunModeCMenuItem_Click", Session.StatusDisplay, null, EventArgs.Empty);
			}
			Assert.Equal("C", Globals.RunMode);
			Run.Call(typeof(MainForm), "RunModeClearMenuItem_Click", Session.StatusDisplay, null, EventArgs.Empty);
			Assert.Equal("", Globals.RunMode);
			main.Close();
		}

		[Fact]
		public void ShortcutsAreRefusedWithoutAHostInExamMode()
		{
			WFMain main = Start("http://127.0.0.1:" + Site.FreePort(), "軟體型態", "檢定", "廣播埠", Site.BeaconPort);
			int before = Application.OpenForms.Count;
			using (Dialogs dialogs = new Dialogs("ok"))
			{
				Run.Call(typeof(MainForm), "ShortcutMenuItem1_Click", Session.StatusDisplay, null, EventArgs.Empty);
				Assert.Equal("尚未取得監考機位址，無法開啟。", dialogs.Seen.Single());
			}
			Session.SetActiveHost("http://127.0.0.1:1");
			Run.Call(typeof(MainForm), "ShortcutMenuItem2_Click", Session.StatusDisplay, null, EventArgs.Empty);
			BrowserForm opened = (BrowserForm)Application.OpenForms[before];
			Assert.Equal("繳交區", opened.Text);
			opened.Close();
			Session.SetActiveHost("");
			main.Close();
		}

		[Fact]
		public void TheBrowserSignsInTheSixFieldExamLinkAndRoutesCodingLinks()
		{
			using (Site site = new Site())
			{
				Run.Session(site.Url, "直連主機", site.Url);
				App.FindableWebBrowser browser = new App.FindableWebBrowser();
				Action<string> navigate = url => Run.Call(typeof(App.FindableWebBrowser), "this__Navigating", browser, browser, new WebBrowserNavigatingEventArgs(new Uri(url), ""));
				using (Dialogs dialogs = new Dialogs("ok"))
				{
					navigate("exm:S001,S001");
					Assert.Equal("考試登入資料必須有六欄。", dialogs.Seen.Single());
				}
				using (Dialogs dialogs = new Dialogs("wrong"))
				{
					navigate("exm:s001,s001,wang,k,r1,c");
					Assert.Equal(new[] { "考試已開始，請輸入監考密碼", "密碼錯誤！" }, dialogs.Seen);
				}
				Assert.Equal("", Globals.UserId);
				using (Dialogs dialogs = new Dialogs("proctor"))
				{
					navigate("exm:s001,s001,wang,k,r1,c");
				}
				Assert.Equal("S001", Globals.UserId);
				for (int i = 0; i < 100 && Globals.SessionKey == ""; i++)
				{
					Thread.Sleep(50);
				}
				Assert.Equal(32, Globals.SessionKey.Length);
				Session.s_同意授權 = false;
				Session.MainWindow = new WFMain();
				using (Dialogs dialogs = new Dialogs("ok"))
				{
					navigate("coding:" + site.Url.Substring(7) + "/2/12/S001");
					Assert.Equal("請先同意授權後使用!", dialogs.Seen.Single());
				}
				Session.MainWindow.Close();
			}
		}
	}
}
