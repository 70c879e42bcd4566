using System;
using System.IO;
using System.Threading;
using App;
using IxvaLix;
using Xunit;

namespace PellaNia.Tests
{
	/// <summary>監考廣播、子程序、MCI 播放與停靠視窗</summary>
	public class PartsTests
	{
		[Fact]
		public void AListeningClientInExamModeTakesTheProctorHost()
		{
			Run.Session("http://127.0.0.1:1", "軟體型態", "檢定", "廣播埠", Site.BeaconPort);
			Session.StatusDisplay = new App2.MainForm();
			NetworkBeacon proctor = new NetworkBeacon { StatusMessage = "http://127.0.0.1:9", BroadcastAddress = "127.0.0.1" };
			proctor.SetBroadcasting(true);
			for (int i = 0; i < 100 && Session.GetActiveHost() == ""; i++)
			{
				Thread.Sleep(50);
			}
			proctor.SetBroadcasting(false);
			Assert.Equal("http://127.0.0.1:9", Session.GetActiveHost());
			Assert.Equal("我是考生機：使用http://127.0.0.1:9", Session.StatusDisplay.statusMenuItem.Text);
			Session.SetActiveHost("");
			Session.StatusDisplay.Dispose();
			Session.StatusDisplay = null;
		}

		[Fact]
		public void CProcessFeedsStdinAndCollectsOutputWithinTheLimit()
		{
			CProcess p = new CProcess();
			p.StartInfo.FileName = "sh";
			p.StartInfo.Arguments = "-c \"cat; echo oops 1>&2; sleep 0.5; echo over\"";
			p.m_stdout_limit = 3;
			p.Start();
			p.ThreadReadStdinStart("a\nb\n");
			Assert.True(p.WaitForExit(10000));
			for (int i = 0; i < 100 && !(p.mok_stdout && p.mok_stderr); i++)
			{
				Thread.Sleep(20);
			}
			Assert.Equal("a\nb\n", p.m_stdout.ToString());
			Assert.Equal("oops\n", p.m_stderr.ToString());
			Assert.True(p.m_超出 > 0);
		}

		[Fact]
		public void MciDevicePlaysPausesAndSeeksThroughTheViewerPanel()
		{
			string file = Path.GetTempFileName();
			File.WriteAllBytes(file, new byte[160000]);
			ViewerPanel viewer = new ViewerPanel();
			Assert.False(viewer.Open(file + ".missing"));
			Assert.True(viewer.Open(file));
			MciDevice device = viewer.device;
			Assert.Equal("playing", device.Mode);
			Assert.Equal(10000, device.Length);
			device.Pause();
			Assert.Equal("paused", device.Mode);
			device.Position = 500;
			Assert.Equal(500, device.Position);
			device.TimeFormat = "time format ms";
			Assert.Equal("ms", device.TimeFormat);
			device.Speed = 1500;
			Assert.Equal(1500, device.Speed);
			viewer.Close();
			Assert.Equal("not ready", device.Mode);
			Assert.Equal(0, device.Speed);
		}

		[Fact]
		public void DockWindowsWriteTheWorkspaceContentToAFile()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pellania-art-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			MainProgram.XFG workspace = new MainProgram.XFG();
			workspace.Parse("<:工作 副檔名=.cpp><:內容>int main(){}</></>", false);
			App2.AppForms form = new App2.AppForms { workspace = workspace.GetNodeByKey("工作") };
			form.OnLinkOpened(dir, "a", "");
			form.OpenInBrowser(dir, "b", "");
			Assert.Equal("int main(){}", File.ReadAllText(Path.Combine(dir, "a.cpp")));
			Assert.Equal("int main(){}", File.ReadAllText(Path.Combine(dir, "b.cpp")));
		}
	}
}
