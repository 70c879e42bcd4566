using System;
using System.IO;
using System.Windows.Forms;

namespace App
{
public delegate void ClickEventHandler(object sender, EventArgs e);

/// <summary>ControlHostForm 所裝的文件區</summary>
public class DocumentView : RichTextBox
{
}

/// <summary>以 MciDevice 播放媒體檔的面板</summary>
public class ViewerPanel : Panel
{
	public MciDevice device = new MciDevice();
	public String file = "";

	public bool Open(String file)
	{
		Close();
		if(file == null || !File.Exists(file))
		{
			return false;
		}
		this.file = file;
		device.Alias = "viewer" + GetHashCode();
		if(device.SendCommand("open \"" + file + "\" alias " + device.Alias, new System.Text.StringBuilder(128), 128, IntPtr.Zero) != 0)
		{
			this.file = "";
			return false;
		}
		if(IsHandleCreated)
		{
			device.SetWindow(Handle);
		}
		device.Play();
		return true;
	}
	public void Close()
	{
		if(file != "")
		{
			device.Close();
			file = "";
		}
	}
}
}
