using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PellaNia.Tests
{
	/// <summary>測試用：stubs/server 的主站替代品，開在 127.0.0.1 的空埠</summary>
	public class Site : IDisposable
	{
		public readonly int Port = FreePort();
		/// <summary>檢定模式收聽監考機的埠（收聽只開一次，各測試共用）</summary>
		public static readonly string BeaconPort = FreePort().ToString();
		public readonly string Root;
		private readonly Process server;
		private readonly bool https;

		/// <summary>https 為真時以測試自簽的憑證開 https，本測試程序只信任這張憑證</summary>
		public Site(string extra = "", string root = null, bool https = false)
		{
			Root = root ?? Path.Combine(Repo, "stubs", "server", "data");
			this.https = https;
			if (https)
			{
				extra += $" --cert \"{Certificate.Value}\"";
			}
			server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Repo, "stubs", "server", "server.py")}\" --port {Port} --root \"{Root}\" {extra}")
			{ UseShellExecute = false, RedirectStandardOutput = true });
			server.StandardOutput.ReadLine();
		}

		public string Url => (https ? "https" : "http") + "://127.0.0.1:" + Port;

		static readonly Lazy<string> Certificate = new Lazy<string>(() =>
		{
			string dir = Path.Combine(Path.GetTempPath(), "pellania-tls-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -keyout key.pem -out cert.pem")
			{ WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
			string thumbprint = new X509Certificate2(Path.Combine(dir, "cert.pem")).Thumbprint;
			ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, errors) => new X509Certificate2(cert).Thumbprint == thumbprint;
			File.WriteAllText(Path.Combine(dir, "site.pem"), File.ReadAllText(Path.Combine(dir, "cert.pem")) + File.ReadAllText(Path.Combine(dir, "key.pem")));
			return Path.Combine(dir, "site.pem");
		});

		public void Dispose()
		{
			server.Kill();
			server.WaitForExit();
		}

		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public static string Repo
		{
			get
			{
				string d = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(d, "PellaNia.csproj")))
				{
					d = Path.GetDirectoryName(d.TrimEnd('/'));
				}
				return d;
			}
		}
	}

	public static class Run
	{
		/// <summary>Mono 照字面在 PATH 中找 .\PellaNia.Archive.exe（同 stubs/start.sh）</summary>
		static Run()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pellania-archiver-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string exe = Path.Combine(dir, "PellaNia.Archive.exe");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PellaNia.Archive.exe"), exe);
			Process.Start("ln", $"-s \"{exe}\" \"{Path.Combine(dir, ".\\PellaNia.Archive.exe")}\"").WaitForExit();
			Process.Start("chmod", $"+x \"{exe}\"").WaitForExit();
			Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
		}

		/// <summary>新的執行目錄（含封包程式），設定檔 main.cfg 指向 site 並包成 PellaNia.spk，再開給 Session</summary>
		public static string NewFolder(string site, params string[] changes)
		{
			string dir = Path.Combine(Path.GetTempPath(), "pellania-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "pack"));
			Directory.CreateDirectory(Path.Combine(dir, "CFData"));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PellaNia.Archive.exe"), Path.Combine(dir, "PellaNia.Archive.exe"));
			string cfg = File.ReadAllText(Path.Combine(Site.Repo, "main.cfg")).Replace("http://127.0.0.1:8123", site);
			for (int i = 0; i + 1 < changes.Length; i += 2)
			{
				cfg = System.Text.RegularExpressions.Regex.Replace(cfg, "<:" + changes[i] + ">[^<]*</>", "<:" + changes[i] + ">" + changes[i + 1] + "</>");
			}
			File.WriteAllText(Path.Combine(dir, "pack", "main.cfg"), cfg);
			Directory.SetCurrentDirectory(dir);
			MainProgram.Obsato.ArchivePack("a -r \"" + dir + "\\PellaNia.spk\" *.*", Path.Combine(dir, "pack"));
			return dir;
		}

		/// <summary>載入設定，如 WFMain 所做</summary>
		public static string Session(string site, params string[] changes)
		{
			string dir = NewFolder(site, changes);
			IxvaLix.Session.ServerSettings = new IxvaLix.ProfileSettings();
			IxvaLix.Session.InitializeConfig();
			return dir;
		}

		public static object Call(Type type, string method, object target, params object[] args)
		{
			try
			{
				return type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}
	}

	/// <summary>在這個執行緒上依序回答跳出的訊息框與輸入框，記下訊息</summary>
	public class Dialogs : IDisposable
	{
		public readonly List<string> Seen = new List<string>();
		private readonly Queue<string> answers;
		private readonly Timer timer = new Timer { Interval = 50 };

		public Dialogs(params string[] answers)
		{
			this.answers = new Queue<string>(answers);
			timer.Tick += (s, e) => Answer();
			timer.Start();
		}

		private void Answer()
		{
			foreach (Form f in new List<Form>(Application.OpenForms.Count > 0 ? FormsOf() : new Form[0]))
			{
				if (!f.Modal || f.Tag as string == "answered")
				{
					continue;
				}
				f.Tag = "answered";
				string answer = answers.Count > 0 ? answers.Dequeue() : null;
				if (f is IxvaLix.InputDialog input)
				{
					Seen.Add(input.Controls[0].Text);
					input.輸入框.Text = answer ?? "";
					f.DialogResult = answer == null ? DialogResult.Cancel : DialogResult.OK;
				}
				else
				{
					Seen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
					f.DialogResult = answer == "no" ? DialogResult.No : answer == "cancel" ? DialogResult.Cancel : answer == "ok" ? DialogResult.OK : DialogResult.Yes;
				}
			}
		}

		private static IEnumerable<Form> FormsOf()
		{
			foreach (Form f in Application.OpenForms)
			{
				yield return f;
			}
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
