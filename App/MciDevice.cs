/*
 * Wraps one MCI device, named by an alias, around the Windows mciSendString call from winmm.dll.
 * Every control method and property builds a command string by joining no.StringDecoder values
 * with the current alias and sends it through the private SendCommand overloads. Queries read the
 * text reply from a 512-character buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace App
{
public
class MciDevice
{
	private String alias;

	/// <summary>
	/// Returns the MCI error code, which is zero on success, and writes the reply text into
	/// returnString up to capacity characters.
	/// </summary>
	[DllImport("winmm.dll", EntryPoint="mciSendString")]
	private
	static extern
	int mciSendString(String command, StringBuilder returnString, int capacity, IntPtr hwndCallback);
	public long SendCommand(String command, StringBuilder returnString, int capacity, IntPtr hwndCallback)
	{
		return mciSendString(command, returnString, capacity, hwndCallback);
	}
	/// <summary>
	/// Passes the builder's Capacity as the buffer size, so a reply is cut to what the builder can
	/// hold.
	/// </summary>
	private long SendCommand(String command, StringBuilder returnString)
	{
		return mciSendString(
			command, returnString, returnString.Capacity, IntPtr.Zero
		);
	}
	/// <summary>
	/// Used for commands whose reply is not read; the 512-character buffer is thrown away.
	/// </summary>
	private long SendCommand(String command)
	{
		StringBuilder returnString = new StringBuilder(512);
		return this.SendCommand(command, returnString);
	}
	public String Alias
	{
		get
		{
			return alias;
		}
		set
		{
			// Stores the value with the StringEntry66 text on both sides, so the getter returns
			// the wrapped form and not the value that was set.
			alias = no.StringDecoder.StringEntry66()+value+no.StringDecoder.StringEntry66();
		}
	}
	public void SetWindow(IntPtr handle)
	{
		// A zero handle sends no command.
		if(handle == IntPtr.Zero)
		{
			return;
		}
		this.SendCommand(
			no.StringDecoder.Dy()+alias+no.StringDecoder.DZ()+handle.ToString()
		);
	}
	public void Play()
	{
		this.SendCommand(
			no.StringDecoder.Dz()+alias
		);
	}
	public void Stop()
	{
		this.SendCommand(
			no.StringDecoder.dA()+alias
		);
	}
	public void Pause()
	{
		this.SendCommand(
			no.StringDecoder.da()+alias
		);
	}
	public void Resume()
	{
		this.SendCommand(
			no.StringDecoder.dB()+alias
		);
	}
	public void Close()
	{
		this.SendCommand(
			no.StringDecoder.db()+alias
		);
	}
	public void PlayLoop()
	{
		// Sends the same command start as Play, with dC appended after the alias.
		this.SendCommand(
			no.StringDecoder.Dz()+alias+no.StringDecoder.dC()
		);
	}
	public int Length
	{
		get
		{
			StringBuilder result = new StringBuilder(512);
			this.SendCommand(
				no.StringDecoder.dc()+alias+no.StringDecoder.dD(), result
			);
			// When the reply equals StringEntry7 the result is 0; any other reply that is not a
			// whole number makes Convert.ToInt32 throw.
			if(no.StringDecoder.StringEntry7() == result.ToString())
			{
				return 0;
			}
			return Convert.ToInt32(result.ToString());
		}
	}
	public int Position
	{
		get
		{
			StringBuilder result = new StringBuilder(512);
			this.SendCommand(
				no.StringDecoder.dc()+alias+no.StringDecoder.dd(), result
			);
			if(no.StringDecoder.StringEntry7() == result.ToString())
			{
				return 0;
			}
			return Convert.ToInt32(result.ToString());
		}
		set
		{
			this.SendCommand(
				no.StringDecoder.dE()+alias+no.StringDecoder.de()+value.ToString()
			);
		}
	}
	public String TimeFormat
	{
		get
		{
			StringBuilder result = new StringBuilder(512);
			this.SendCommand(
				no.StringDecoder.dc()+alias+no.StringDecoder.dF(), result
			);
			// Returns the reply text as is, without checking the result code.
			return result.ToString();
		}
		set
		{
			this.SendCommand(
				no.StringDecoder.df()+alias+no.StringDecoder.StringEntry71()+value
			);
		}
	}
	public int Speed
	{
		get
		{
			StringBuilder result = new StringBuilder(512);
			this.SendCommand(
				no.StringDecoder.dc()+alias+no.StringDecoder.dG(), result
			);
			if(no.StringDecoder.StringEntry7() == result.ToString())
			{
				return 0;
			}
			return Convert.ToInt32(result.ToString());
		}
		set
		{
			this.SendCommand(
				no.StringDecoder.df()+alias+no.StringDecoder.dg()+value.ToString()
			);
		}
	}
	public String Mode
	{
		get
		{
			StringBuilder result = new StringBuilder(512);
			this.SendCommand(
				no.StringDecoder.dc()+alias+no.StringDecoder.dH(), result
			);
			return result.ToString();
		}
	}
}
}
