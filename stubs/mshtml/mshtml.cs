// 替代品：Windows 的 mshtml COM 介面（Microsoft.mshtml），此機無 COM 也無此程式庫。
// 只宣告 FindableWebBrowser 用到的成員；Mono 的 WebBrowser 不給 IHTMLDocument2，呼叫處會走例外分支。
using System.Runtime.InteropServices;

namespace mshtml
{
	[ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IHTMLDocument2
	{
		IHTMLSelectionObject selection { get; }
	}

	[ComImport, Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IHTMLSelectionObject
	{
		object createRange();
		void empty();
	}

	[ComImport, Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IHTMLTxtRange
	{
		void pasteHTML(string html);
		bool findText(string String, int count, int Flags);
		void collapse(bool Start);
		void select();
		void scrollIntoView(bool fStart);
	}
}
