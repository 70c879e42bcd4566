/*
 * Dockable form holding one web browser that fills it; a link event may write the link's details
 * to a file.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace App2
{
public
class AppForms : App.DockContentBase
{
	private System.ComponentModel.IContainer components = null;
	public App.FindableWebBrowser browser = new App.FindableWebBrowser();
	public
	AppForms()
	{
		InitializeComponent();
		this.Controls.Add(browser);
		// Turns off the browser's context menu and keyboard shortcuts, and hides script error
		// dialogs.
		browser.IsWebBrowserContextMenuEnabled = false;
		browser.WebBrowserShortcutsEnabled = false;
		browser.ScriptErrorsSuppressed = true;
		browser.Dock = DockStyle.Fill;
	}
	public override
	void OnLinkOpened(String tag, String text, String key)
	{
		String lang = workspace.m_att[no.StringDecoder.StringEntry270()];
		// Writes only when the attribute differs from StringEntry7. The text is the tag,
		// StringEntry19, the link text and the attribute, written under key to the path in the
		// StringEntry271 node's p_value.
		if(lang != no.StringDecoder.StringEntry7())
		{
			App.FileHelper.WriteText(workspace.GetNodeByKey(no.StringDecoder.StringEntry271()).p_value, tag + no.StringDecoder.StringEntry19() + text + lang, no.StringDecoder.StringEntry7(), key);
		}
	}
	protected override
	void Dispose(bool disposing)
	{
		if(disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#region Windows Form 設計工具產生的程式碼
	/// <summary>
	/// 此為設計工具所需的方法 - 請勿使用程式碼編輯器修改
	/// 這個方法的內容。
	/// </summary>
	private
	void InitializeComponent()
	{
		this.SuspendLayout();

		this.ClientSize = new System.Drawing.Size(292, 266);
		this.Name = no.StringDecoder.Ly();

		this.ResumeLayout(false);
	}
	#endregion
}
}
