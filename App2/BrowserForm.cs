using System.Windows.Forms;
using App;
using IxvaLix;

namespace App2
{
	/// <summary>裝一個 FindableWebBrowser 的視窗</summary>
	public class BrowserForm : WebActionForm
	{
		public FindableWebBrowser Browser = new FindableWebBrowser ();
		public MenuStrip MainMenu = new MenuStrip ();

		public BrowserForm ()
		{
			this.Browser.Dock = DockStyle.Fill;
			this.Controls.Add ( this.Browser );
			this.Controls.Add ( this.MainMenu );
		}

		/// <summary>登入後回到登入前要去的頁面</summary>
		public void ReturnToBrowserUrl ()
		{
			if ( this.InvokeRequired )
			{
				this.Invoke ( new MethodInvoker ( this.ReturnToBrowserUrl ));
				return ;
			}
			Globals.Navigate ( this.Browser, Session.BrowserUrl, "" );
		}

		/// <summary>開一個只能在 referrer 之下瀏覽的視窗</summary>
		public static BrowserForm Launch ( string name , string url , string referrer )
		{
			BrowserForm form = new BrowserForm ();
			form.Text = name;
			form.Show ();
			form.Browser.NavigateWithReferrer ( url, referrer );
			return form;
		}
	}

	public class ImageResources
	{
		public static System.Drawing.Bitmap GetExitButton ()
		{
			return PellaNia.Properties.Resources.ExitButton;
		}

		public static System.Drawing.Bitmap GetIcon ()
		{
			return PellaNia.Properties.Resources.Icon;
		}
	}
}
