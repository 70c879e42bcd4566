/*
 * Runs a child process, collecting its standard output and error into capped buffers, and writes a
 * given text to its standard input on a separate thread. The output handlers track how far each
 * buffer and the private memory go over their limits, and set a flag when a stream ends.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace IxvaLix
{
public
class CProcess : FixedProcess
{
	public long m_超記 = 0;
	public long m_超出 = 0;
	public long m_超錯 = 0;
	public bool mok_stdout = false;
	public bool mok_stderr = false;
	public long m_memory_limit = 1*1024L*1024L*1024L; //1GB
	public long m_stdout_limit = 10*1024L*1024L; //10MB
	public long m_stderr_limit = 10*1024L*1024L; //10MB

	public String m_輸入編碼 = "";

	public StringBuilder m_stdout = new StringBuilder();
	public StringBuilder m_stderr = new StringBuilder();

	Thread thread = null;

	String stdin;

	public
	CProcess()
	{
		EhStdout += MyProcess_ehStdout;
		EhStderr += MyProcess_ehStderr;
	}
	private
	void MyProcess_ehStdout(Object sender, MyDataReceivedEventArgs e)
	{
		if(e.Data == null)
		{
			mok_stdout = true;
		}else
		{
			lock(m_stdout)
			{
				long delta;

				// The length is checked before appending, so a buffer can pass its limit by one
				// chunk. Once it is over, each later chunk is dropped and the same excess is
				// recorded again.
				delta = m_stdout.Length - m_stdout_limit;
				if(delta > 0)
				{
					m_超出 = delta;
					return;
				}
				m_stdout.Append(e.Data);
			}
			try
			{
				long delta;

				// Keeps the largest excess over the memory limit seen so far; any error while
				// reading the memory size is ignored.
				delta = PrivateMemorySize64 - m_memory_limit;
				if(delta > 0)
				{
					m_超記 = Math.Max(m_超記, delta);
				}
			}
			catch(Exception ex)
			{}
		}
	}
	private
	void MyProcess_ehStderr(Object sender, MyDataReceivedEventArgs e)
	{
		if(e.Data == null)
		{
			mok_stderr = true;
		}else
		{
			lock(m_stderr)
			{
				long delta;

				delta = m_stderr.Length - m_stderr_limit;
				if(delta > 0)
				{
					m_超錯 = delta;
					return;
				}
				m_stderr.Append(e.Data);
			}
			try
			{
				long delta;

				delta = PrivateMemorySize64 - m_memory_limit;
				if(delta > 0)
				{
					m_超記 = Math.Max(m_超記, delta);
				}
			}
			catch(Exception ex)
			{}
		}
	}
	public
	void ThreadReadStdinStart(in String stdin)
	{
		this.stdin = stdin;
		thread = new Thread(ThreadFunReadStdin);
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
	}
	private
	void ThreadFunReadStdin()
	{
		StreamWriter stream;

		// UTF8Encoding(false) writes no byte order mark, so the child gets none at the start of
		// its input.
		if(m_輸入編碼 == "UTF-8")
		{
			UTF8Encoding encoding = new UTF8Encoding(false);
			stream = new StreamWriter(StandardInput.BaseStream, encoding);
		}else
		{
			stream = StandardInput;
		}
		try
		{
			stream.AutoFlush = true;
			stream.Write(stdin);
		}catch(Exception ex)
		{}
		try
		{
			// Closing the writer closes the child's input stream, so the child sees the end of its
			// input.
			stream.Close();
		}catch(Exception ex)
		{}
	}
	public
	void ThreadReadStdinStop()
	{
		if(thread != null)
		{
			thread.Abort();
		}
	}
}
}
