using System.IO;
using System.Reflection;
using IxvaLix;
using MainProgram;
using Xunit;

namespace PellaNia.Tests
{
	/// <summary>設定：XFG 格式、Para、設定包、試題設定與時差</summary>
	public class SettingsTests
	{
		[Fact]
		public void XfgIsWrittenAndParsedAgain()
		{
			XFG xfg = new XFG();
			xfg.Parse("<:名稱>瘋狂程設</><:區 a=1><:子>值</></><://註解\n><:/* 區塊 <:x>不算</> <:*/>", false);
			Assert.Equal("瘋狂程設", xfg["名稱"]);
			Assert.Equal("值", xfg.GetNodeByKey("區")["子"]);
			Assert.Equal("1", xfg.GetNodeByKey("區").m_att["a"]);
			Assert.Null(xfg["x"]);
			string file = Path.GetTempFileName();
			xfg.WriteXFG(file);
			XFG again = new XFG();
			again.ParseFile(file, false);
			Assert.Equal("瘋狂程設", again["名稱"]);
			Assert.Equal("值", again.GetNodeByKey("區")["子"]);
			Assert.Equal("1", again.GetNodeByKey("區").m_att["a"]);
		}

		[Fact]
		public void ParaSetIsSavedIntoTheArchiveAndReadBack()
		{
			string dir = Run.NewFolder("http://127.0.0.1:1");
			Frenzy frenzy = new Frenzy();
			frenzy.Open("PellaNia.spk", dir + "\\CFData");
			Assert.Equal("網路", (string)frenzy.p_軟體型態);
			frenzy.p_軟體型態.Value = "檢定";
			frenzy.p_過期址.Value = "不存在的鍵不會加入";
			frenzy.Save(dir + "\\PellaNia.spk");
			Frenzy again = new Frenzy();
			again.Open("PellaNia.spk", dir + "\\CFData");
			Assert.Equal("檢定", (string)again.p_軟體型態);
			Assert.Equal("瘋狂程設", (string)again.p_軟體名稱);
		}

		static void Offsets(int start, int end)
		{
			typeof(Session).GetField("startOffset", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, start);
			typeof(Session).GetField("endOffset", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, end);
		}

		[Fact]
		public void QuestionTimesOverrideTheSettingsAndTakeTheirOwnOffsets()
		{
			Run.Session("http://127.0.0.1:1", "學生考試開始", "12/1/2026 8:00:00 AM", "學生考試結束", "12/1/2026 10:00:00 AM");
			AppSettings q = new AppSettings();
			q.Parse("<:題目名稱>題</><:考試開始>12/2/2026 9:00:00 AM</><:學生結束>12/2/2026 11:30:00 AM</><:限制網段>10.0.| 127.0.0.1</>", false);
			Offsets(0, 0);
			Assert.Equal("12/1/2026 8:00:00 AM", Session.GetExamStart(null));
			Assert.Equal("12/2/2026 9:00:00 AM", Session.GetExamStart(q));
			Assert.Equal("12/2/2026 9:00:00 AM", Session.GetStudentStart(q));
			Assert.Equal("12/1/2026 10:00:00 AM", Session.GetExamEnd(q));
			Assert.Equal("12/2/2026 11:30:00 AM", Session.GetStudentEnd(q));
			Assert.Equal("10.0.| 127.0.0.1", (string)q.p_限制網段);
			Offsets(10, 5);
			Assert.Equal("12/1/2026 8:10:00 AM", Session.GetExamStart(null));
			Assert.Equal("12/1/2026 10:05:00 AM", Session.GetExamEnd(null));
			Assert.Equal("", Session.ApplyTimeOffset("", 10));
			Offsets(0, 0);
		}
	}
}
