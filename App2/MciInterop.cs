/*
 * Dockable form wrapping one ViewerPanel that fills it; the panel is opened during setup and
 * closed on disposal or finalization.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace App2
{
public
class MciInterop : App.DockContentBase
{
	private System.ComponentModel.IContainer components = null;
	public App.ViewerPanel viewer;
	public
	MciInterop()
	{
		InitializeComponent();
	}
	~MciInterop()
	{
		viewer.Close();
	}
	protected override
	void Dispose(bool disposing)
	{
		if(disposing && (components != null))
		{
			components.Dispose();
		}
		// Explicit disposal closes the viewer here, and the finalizer closes it as well.
		if(disposing)
		{
			viewer.Close();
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
		this.viewer = new App.ViewerPanel();

		this.SuspendLayout();

		this.viewer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.viewer.Open(null);
		this.viewer.Location = new System.Drawing.Point(0, 0);
		this.viewer.Name = no.StringDecoder.Lx();
		this.viewer.Size = new System.Drawing.Size(799, 516);
		this.viewer.TabIndex = 0;

		this.ClientSize = new System.Drawing.Size(799, 516);
		this.Controls.Add(this.viewer);
		this.Font = new System.Drawing.Font(no.StringDecoder.StringEntry272(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
		this.HideOnClose = true;
		this.Name = no.StringDecoder.LY();

		this.ResumeLayout(false);
	}
	#endregion
}
}
