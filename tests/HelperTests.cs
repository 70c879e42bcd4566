using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using App;
using IxvaLix;
using Xunit;

namespace PellaNia.Tests
{
	/// <summary>FileHelper、ScoreRange、Session 的規則與網路用戶端</summary>
	public class HelperTests
	{
		[Fact]
		public void TextIsWrittenInTheEncodingThatTheHostNeeds()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pellania-enc-" + Guid.NewGuid().ToString("N"));
			FileHelper.EnsureDirectory(dir);
			FileHelper.WriteText("中文", dir + "/main.src", "", "JAVA:1.8");
			Assert.Equal(Session.BIG5.GetBytes("中文"), File.ReadAllBytes(dir + "/main.src"));
			Assert.Equal("中文", FileHelper.ReadTextWithEncoding(dir + "/main.src", "", "JAVA:1.8"));
			Assert.Equal("", Session.ResolveEncodingName("main.src", "MSVC:2019"));
			Assert.Equal("big5", Session.ResolveEncodingName("out.stdout.txt", "PYTH:3"));
			Assert.Equal("", Session.ResolveEncodingName("out.stdout.txt", "JAVA:1.8"));
			FileHelper.WriteText("中文", dir + "/u.txt", "UTF-8BOM", "");
			Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, new ArraySegment<byte>(File.ReadAllBytes(dir + "/u.txt"), 0, 3));
			Assert.Equal("", FileHelper.ReadTextWithEncoding(dir + "/none.txt", "", ""));
			FileHelper.DeleteDirectory(dir);
			Assert.False(Directory.Exists(dir));
		}

		[Fact]
		public void EncodingsAndHashesRoundTrip()
		{
			Assert.Equal("瘋狂程設", FileHelper.DecodeBase64(FileHelper.EncodeBase64("瘋狂程設")));
			byte[] data = Encoding.UTF8.GetBytes("abc 程設");
			byte[] delta = new byte[data.Length + 1];
			FileHelper.DeltaEncode(data, delta);
			byte[] nibbles = new byte[delta.Length * 2];
			FileHelper.EncodeNibbles(delta, nibbles);
			byte[] packed = new byte[nibbles.Length + 3];
			FileHelper.PrependHeader(nibbles, packed);
			Assert.Equal("enc", Encoding.ASCII.GetString(packed, 0, 3));
			Assert.Equal(data, FileHelper.UnpackPayload(packed));
			byte[] decoded = new byte[delta.Length];
			FileHelper.DecodeNibbles(nibbles, decoded);
			Assert.Equal(delta, decoded);
			Assert.Equal("?URI=a+b&sch=%e7%a8%8b", FileHelper.EncodePair("a b", "程"));
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FileHelper.HashText("abc"));
			Assert.NotEqual(FileHelper.HashText("abc"), FileHelper.HashWithSalt("abc"));
		}

		[Fact]
		public void HtmlIsNormalizedAndCodeIsStrippedOfComments()
		{
			string html = "<P>a</P>\r\n<td>b </td>";
			Assert.Equal("<br>a <td>b</td>", FileHelper.NormalizeKeywords(ref html));
			string code = "int a = 1; // note\nchar *s = \"// not a comment\"; /* block */ b";
			Assert.Equal("int a = 1; ◇char *s = \"// not a comment\"; ◇ b ", FileHelper.RemoveComments(code));
			Assert.Equal("x = \"○\"; c = ○; ◇", FileHelper.RemoveCommentsAndStrings("x = \"abc\"; c = 'd'; // e"));
			Assert.Equal("a ", FileHelper.StripCode("a<!-- hidden -->", false, true, false));
			Assert.Equal("x = a / b; ", FileHelper.RemoveComments("x = a / b;"));
		}

		[Fact]
		public void ScoreRangesDescribeAndJudgeTheScore()
		{
			ScoreRange r = new ScoreRange { Lower = 60, Upper = 80, Max = 100, Current = 70 };
			Assert.Equal("𝛥≥60分𝛥≤100分", r.DescribeRange());
			Assert.Equal("通過", r.GetRangeLabel());
			Assert.False(r.WasMatchedOutside());
			r.Current = 90;
			Assert.True(r.WasMatchedOutside());
			Assert.Equal("我得分大於檢定通過值", r.RangeStatus());
			Assert.Equal("未通過", r.GetRangeLabel());
			Assert.Equal("不給分", new ScoreRange { Max = 0 }.DescribeRange());
			Assert.Equal("5分", new ScoreRange { Lower = 5, Max = 5 }.DescribeRange());
			Assert.Equal("??", new ScoreRange { Upper = 1001 }.FormatUpper());
			Assert.Equal("我得分小於最低得分", new ScoreRange { Lower = 10, Current = 5 }.LowerStatus());
			RangeMap map = new RangeMap();
			map["a"] = r;
			Assert.False(map["a"].IsWithinRange());
		}

		[Fact]
		public void PasswordsComeFromTheSettings()
		{
			Run.Session("http://127.0.0.1:1");
			Assert.Equal("student", Session.GetStudentPassword());
			Assert.Equal("proctor", Session.GetProctorPassword());
			Assert.Equal("exam", Session.GetExamPassword());
			Assert.Equal("emergency", Session.GetEmergencyPassword());
			Assert.Equal("", Session.GetHostSetting());
		}

		[Fact]
		public void ProcessesAreFoundAndKilledByNamePrefix()
		{
			Process sleeper = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });
			Assert.True(Session.ProcessRunning("SLEE"));
			Session.KillProcessesStartingWith("slee");
			Assert.True(sleeper.WaitForExit(5000));
			Assert.False(Session.ProcessRunning("pellania-nothing"));
		}

		[Fact]
		public void APortWithAConnectionIsInUse()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			using (TcpClient client = new TcpClient("127.0.0.1", port))
			{
				Assert.True(Session.IsPortInUse(port));
			}
			listener.Stop();
		}

		[Fact]
		public void WebClientsFetchWithoutAProxyAndSendTheAgent()
		{
			HttpListener listener = new HttpListener();
			int port = Site.FreePort();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			string agent = null;
			Thread server = new Thread(() =>
			{
				for (int i = 0; i < 2; i++)
				{
					HttpListenerContext c = listener.GetContext();
					agent = agent ?? c.Request.UserAgent;
					byte[] body = Encoding.UTF8.GetBytes("你好" + i);
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			});
			server.Start();
			Assert.Equal("你好0", new NoProxyWebClient().DownloadString("http://127.0.0.1:" + port + "/a"));
			Assert.Equal("你好1", new MainProgram.MWebClient().DownloadString("http://127.0.0.1:" + port + "/b"));
			server.Join();
			listener.Stop();
			Assert.Equal("PellaNia 0.0000", agent);
			Assert.Null(new NoProxyWebClient().Proxy);
		}
	}
}
