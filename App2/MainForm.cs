/*
 * Main full-screen shell window of the program. It hosts the inherited Browser control and a top
 * menu strip of time labels, a progress bar, a status item and menus, plus a second strip listing
 * open CodingForm windows. Three Windows Forms timers drive it: syncTimer pushes host, status,
 * last URL, login and user values into the loaded page each second, noticeTimer polls
 * Globals.GetNotice every ten seconds, and clockTimer refreshes the clock, start and end labels
 * and progress bar each second. A reload hides the browser and navigates; DocumentCompleted then
 * clears the sentValues cache, refetches status and last URL, and pushes everything at once.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using App;
using IxvaLix;
using no;

namespace App2
{
	/// <summary>
	/// Builds on BrowserForm, whose Browser and MainMenu members the constructor and handlers use.
	/// Most state lives in the Session and Globals statics; the form itself keeps only the push
	/// cache, the last notice and two launchers.
	/// </summary>
	public class MainForm : BrowserForm
	{
		private System.ComponentModel.IContainer 	 components;
		private System.Windows.Forms.MenuStrip 	 mainMenuStrip;
		private System.Windows.Forms.Timer 	 clockTimer;
		public System.Windows.Forms.ToolStripLabel 	 startTimeLabel;
		public System.Windows.Forms.ToolStripLabel 	 endTimeLabel;
		public System.Windows.Forms.ToolStripLabel 	 elapsedLabel;
		public System.Windows.Forms.ToolStripProgressBar 	 progressBar;
		public System.Windows.Forms.ToolStripLabel 	 iconLabel;
		private System.Windows.Forms.ToolStripMenuItem 	 exitMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 launcherMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 settingsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem 	 toolMenuItem;
		private System.Windows.Forms.ToolStripSeparator 	 separator2;
		private System.Windows.Forms.ToolStripSeparator 	 separator3;
		private System.Windows.Forms.ToolStripMenuItem 	 reloadMenuItem;
		private System.Windows.Forms.ToolStripSeparator 	 separator1;
		private System.Windows.Forms.ToolStripMenuItem 	 loginMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem 	 loginMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem 	 protectedShortcutMenuItem;
		/// <summary>
		/// Its text and background colour are set through SetStatusText.
		/// </summary>
		public System.Windows.Forms.ToolStripMenuItem 	 statusMenuItem;
		public System.Windows.Forms.ToolStripLabel 	 remainingTimeLabel;
		public System.Windows.Forms.ToolStripLabel 	 clockLabel;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem 	 windowsMenuItem;
		/// <summary>
		/// Second strip, emptied and refilled with one item per window by RebuildWindowMenu.
		/// </summary>
		private System.Windows.Forms.MenuStrip 	 windowMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem 	 windowMenuTitle;
		private System.Windows.Forms.ToolStripMenuItem 	 linkMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 shortcutMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem 	 runModeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 runModeAMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 runModeBMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 runModeCMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 runModeDMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 runModeEMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 	 runModeClearMenuItem;

		#region 構造フェース

		public MainForm ()
		{
			// Every later step in the constructor touches menu fields, which are null until
			// InitializeComponent has run.
			this.InitializeComponent ();

			this.linkMenuItem.Visible  = false;

			this.MainMenu.Visible  = false;

			// With FormBorderStyle.None set in InitializeComponent, maximizing makes the form
			// cover the screen, and it stays off the taskbar.
			this.TopMost  = false;

			this.ShowInTaskbar  = false;

			this.WindowState  = System.Windows.Forms.FormWindowState.Maximized;


			// The Tick handler is attached before enabling; Windows Forms timers only tick once
			// the message loop runs, so the one-second interval set just after is in force by the
			// first tick.
			this.syncTimer.Tick += new System.EventHandler ( this.SyncTimer_Tick );

			this.syncTimer.Enabled  = true;

			this.syncTimer.Interval  = 1000;


			// noticeTimer drives NoticeTimer_Tick every ten seconds.
			this.noticeTimer.Tick += new System.EventHandler ( this.NoticeTimer_Tick );

			this.noticeTimer.Enabled  = true;

			this.noticeTimer.Interval  = 10000;


			this.Browser.BringToFront ();

			this.Browser.ClearState ();

			// The browser asks for a reload through refreshCallback, which takes the same path as
			// the reload menu item.
			this.Browser.refreshCallback = new FindableWebBrowser.RefreshHandler ( this.OnRefreshRequested );



			// DesktopManager.LoadKey runs only when DesignMode is false.
			if ( ! this.DesignMode )
			{
				DesktopManager.LoadKey ();
			}

			// Unless the current mode equals the StringEntry169 value, eleven items are hidden:
			// shortcuts 1 to 4, both login items, reload, the protected shortcut, tool, launcher
			// and status. Shortcuts 5 to 8 stay visible in every mode.
			if ( Session.GetCurrentMode ()  != StringDecoder.StringEntry169 ())
			{
				this.shortcutMenuItem1.Visible  = false;
				this.shortcutMenuItem2.Visible  = false;
				this.shortcutMenuItem3.Visible  = false;
				this.shortcutMenuItem4.Visible  = false;
				this.loginMenuItem1.Visible  = false;
				this.loginMenuItem2.Visible  = false;
				this.reloadMenuItem.Visible  = false;
				this.protectedShortcutMenuItem.Visible  = false;
				this.toolMenuItem.Visible  = false;
				this.launcherMenuItem.Visible  = false;
				this.statusMenuItem.Visible  = false;
			}

		}
		#endregion


		#region 変数



		/// <summary>
		/// Created without the components container, so Dispose disposes it explicitly.
		/// </summary>
		private System.Windows.Forms.Timer noticeTimer = new System.Windows.Forms.Timer ();


		/// <summary>
		/// Also outside the components container, and disposed explicitly as well.
		/// </summary>
		private System.Windows.Forms.Timer syncTimer = new System.Windows.Forms.Timer ();


		/// <summary>
		/// NoticeTimer_Tick shows a notice only when it differs from this value, so each notice
		/// appears once until a different one arrives.
		/// </summary>
		private string lastNotice = StringDecoder.StringEntry7 ();


		/// <summary>
		/// Last value pushed into the page per key, so that SyncTimer_Tick invokes a script only on
		/// change. A missing key reads as null, so after Clear any non-null value differs from the
		/// cache and is sent again.
		/// </summary>
		private Hashtable 	 sentValues =

		new Hashtable ();


		/// <summary>
		/// Run by the tool menu item.
		/// </summary>
		private ToolLauncher primaryLauncher = new ToolLauncher ();


		/// <summary>
		/// Opened by the launcher menu item.
		/// </summary>
		private ToolLauncher secondaryLauncher = new ToolLauncher ();
		#endregion

		#region ＱＣ

		/// <summary>
		/// Undoes the constructor's hiding of both login items.
		/// </summary>
		public void ShowLoginItems ()
		{
			this.SetLoginItemsVisible ( true );
		}

		public void SetLoginItemsVisible ( bool 	 visible )
		{
			this.loginMenuItem1.Visible  = visible;
			this.loginMenuItem2.Visible  = visible;
		}

		/// <summary>
		/// Sets the status text and colours the background by prefix: light red for the
		/// StringEntry1268 value, white for the StringEntry1269 value, and light green otherwise.
		/// An unchanged text returns at once. A call from another thread is re-sent through Invoke
		/// with StatusCallback, so the control is written only on its own thread.
		/// </summary>
		public void SetStatusText ( string 	 text )
		{
			if ( text == this.statusMenuItem.Text )
			{
				return ;
			}

			if ( this.InvokeRequired )
			{
				// Invoke blocks until the UI thread has run the call, after which this thread
				// returns without touching the control.
				this.Invoke ( new StatusCallback ( this.SetStatusText ), new object [] { text } );
				return ;
			}

			this.statusMenuItem.Text  = text;

			// The first matching prefix wins, so a text starting with both values gets the red
			// background.
			if ( text.StartsWith ( StringDecoder.StringEntry1268 ()))
			{
				this.statusMenuItem.BackColor  = System.Drawing.Color.FromArgb ( 255, 200, 200 );
				return ;
			}

			if ( text.StartsWith ( StringDecoder.StringEntry1269 ()))
			{
				this.statusMenuItem.BackColor  = System.Drawing.Color.FromArgb ( 255, 255, 255 );
				return ;
			}

			this.statusMenuItem.BackColor  = System.Drawing.Color.FromArgb ( 200, 255, 200 );
		}

		/// <summary>
		/// Override of the base member; it ignores both arguments and always returns the
		/// StringEntry7 value.
		/// </summary>
		public override string 接訊 ( string 	 message , string 	 argument )
		{
			return StringDecoder.StringEntry7 ();
		}

		/// <summary>
		/// Target of Browser.refreshCallback; it passes nulls because ReloadMenuItem_Click reads
		/// neither argument.
		/// </summary>
		private void OnRefreshRequested ()
		{
			this.ReloadMenuItem_Click ( null , null );
		}

		/// <summary>
		/// Empty handler wired to Load in InitializeComponent.
		/// </summary>
		private void MainForm_Load ( object 	 sender , System.EventArgs e )
		{
		}
		/// <summary>
		/// Empty handler wired to Activated in InitializeComponent.
		/// </summary>
		private void MainForm_Activated ( object 	 sender , System.EventArgs e )
		{
		}
		private void ReloadMenuItem_Click ( object 	 sender , System.EventArgs e )
		{

			this.LoadBrowserDocument ();
		}



		/// <summary>
		/// Starts a reload. Off the UI thread it re-enters through ReloadBrowserDocument via
		/// Invoke. On the UI thread it hides the browser and navigates with Globals.Navigate,
		/// leaving Browser_DocumentCompleted to show the browser again.
		/// </summary>
		public void LoadBrowserDocument ()
		{
			if ( this.InvokeRequired )
			{
				this.Invoke (

				new System.Windows.Forms.MethodInvoker ( this.ReloadBrowserDocument ));
				return ;
			}
			// Removing before adding keeps a single subscription from this method however often
			// the page reloads; removing a handler that is not attached does nothing.
			this.Browser.DocumentCompleted -= new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler ( this.Browser_DocumentCompleted );
			this.Browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler ( this.Browser_DocumentCompleted );
			// Kept hidden until Browser_DocumentCompleted has pushed the current values, so the
			// page appears only with them in place.
			this.Browser.Visible  = false;




			Globals.Navigate ( Session.StatusDisplay.Browser, Session.BrowserUrl, StringDecoder.StringEntry7 ());
		}
		/// <summary>
		/// Runs after a page loads. The cache is cleared so every value counts as new, and status
		/// and last URL are fetched on this thread. SyncTimer_Tick is then called straight away to
		/// push them, before the browser becomes visible and its document click hook is set.
		/// </summary>
		private void Browser_DocumentCompleted ( object 	 sender , System.Windows.Forms.WebBrowserDocumentCompletedEventArgs 	 e )
		{
			this.sentValues.Clear ();


			//一度データを読み込む
			Session.StatusText  = Globals.FetchStatusText ( Session.BrowserUrl, StringDecoder.StringEntry7 ());

			Session.LastUrl  = Globals.FetchLastUrl ( Session.BrowserUrl, StringDecoder.StringEntry7 ());


			//転送内容を設定
			this.SyncTimer_Tick ( null , null );

			this.Browser.Visible  = true;

			this.Browser.HookDocumentClick ();

		}
		/// <summary>
		/// Thread entry point for Session.RunInSta in SyncTimer_Tick; it refetches the status text
		/// from Session.BrowserUrl and stores it on Session.
		/// </summary>
		private void FetchStatusText ()
		{
			Session.StatusText  = Globals.FetchStatusText ( Session.BrowserUrl, StringDecoder.StringEntry7 ());
		}
		/// <summary>
		/// Same as FetchStatusText, for the last URL.
		/// </summary>
		private void FetchLastUrl ()
		{
			Session.LastUrl  = Globals.FetchLastUrl ( Session.BrowserUrl, StringDecoder.StringEntry7 ());
		}



		/// <summary>
		/// Also handed to Session.RunInSta. Any exception from CloseAll is logged after the
		/// StringEntry8 text rather than rethrown.
		/// </summary>
		private void CloseAllApps ()
		{
			try
			{
				DesktopManager.CloseAll ();

			}
			catch ( System.Exception ex )
			{
				Session.Log ( StringDecoder.StringEntry8 () + ex.ToString ());
			}
		}
		/// <summary>
		/// Acts only on a notice that is not the StringEntry7 value and differs from lastNotice: it
		/// hides all coding windows and shows the notice in a message box. Any exception, including
		/// one from HideAllWindows, is logged.
		/// </summary>
		private void NoticeTimer_Tick ( object 	 sender , System.EventArgs e )
		{
			try
			{
				string notice =Globals.GetNotice ();


				if ( notice  != StringDecoder.StringEntry7 () && this.lastNotice  != notice )
				{
					// Stored before the modal box opens. The Windows Forms timer keeps ticking
					// while the box pumps messages, and a tick that sees the same notice then does
					// nothing.
					this.lastNotice  = notice;
					this.HideAllWindows ();


					System.Windows.Forms.MessageBox.Show ( this.lastNotice );


				}
			}
			catch ( System.Exception ex )
			{
				Session.Log ( ex.ToString ());
			}
		}
		/// <summary>
		/// Runs every second and once after each page load. It first keeps Session.StatusText and
		/// Session.LastUrl in step with the time window around the start text. It then pushes host,
		/// status, last URL, login text and user id into the page, each only when it differs from
		/// sentValues. Any exception, such as a start text that does not parse, is logged with the
		/// StringEntry1288 text and ends the tick.
		/// </summary>
		private void SyncTimer_Tick ( object 	 sender , System.EventArgs e )
		{
			try
			{
				// Clock syncing runs on every tick when the guard mode is not the StringEntry7
				// value, even when there is no page to push to.
				if ( Session.GetGuardMode () != StringDecoder.StringEntry7 ())
				{
					Session.SyncClockAsync ();
				}

				// URLが無ければ何もしない
				if ( this.Browser.Document  == null )
				{
					return ;
				}


				// A page at the StringEntry329 URL receives no values.
				if ( this.Browser.Url.ToString () == StringDecoder.StringEntry329 ())
				{
					return ;
				}


				string startText =Session.GetExamStart ( null );
				// Fixed mode is on only when the StringEntry1270 setting equals the StringEntry429
				// value.
				bool fixedMode =Globals.GetSetting ( StringDecoder.StringEntry1270 ()) == StringDecoder.StringEntry429 ();


				// Without a start text nothing at all is pushed, not even the host value.
				if ( startText == StringDecoder.StringEntry7 ())
				{
					return ;
				}

				// In fixed mode the time window is ignored; missing values are fetched and never
				// cleared.
				if ( fixedMode )
				{
					if ( Session.StatusText == StringDecoder.StringEntry7 ())
					{
						Session.RunInSta ( new System.Threading.ThreadStart ( this.FetchStatusText ));
					}

					if ( Session.LastUrl == StringDecoder.StringEntry7 ())
					{
						Session.RunInSta ( new System.Threading.ThreadStart ( this.FetchLastUrl ));
					}
				}
					else
				{
					// The start text is parsed with the culture named by StringEntry104.
					System.DateTime start =Convert.ToDateTime ( startText, System.Globalization.CultureInfo.GetCultureInfo ( StringDecoder.StringEntry104 ()));

					// This sets three phases: before start minus ten minutes, the ten minutes up
					// to start, and from start on. With start at 10:00, a tick at 9:45 falls in
					// the first, 9:55 in the second and 10:05 in the third.
					System.DateTime beforeStart =start.AddMinutes (-10 );


					// In the first phase the last URL is cleared. Status is cleared when the user
					// id is the StringEntry7 value; otherwise it is fetched while missing.
					if ( Globals.Now () < beforeStart )
					{
						Session.LastUrl  = StringDecoder.StringEntry7 ();

						if ( Globals.UserId == StringDecoder.StringEntry7 ())
						{
							Session.StatusText  = StringDecoder.StringEntry7 ();
						}
							else
						{ 
							if ( Session.StatusText == StringDecoder.StringEntry7 ())
							{
								Session.RunInSta ( new System.Threading.ThreadStart ( this.FetchStatusText ));
							}
						}
					}
					else if ( Globals.Now () < start )
					{
						// In the second phase both values are cleared and all applications are
						// closed, on every tick of these ten minutes.
						Session.LastUrl  = StringDecoder.StringEntry7 ();
						Session.StatusText  = StringDecoder.StringEntry7 ();


						Session.RunInSta ( new System.Threading.ThreadStart ( this.CloseAllApps ));
					}
						else
					{
						// In the third phase status is cleared on every tick, and the last URL is
						// fetched while missing.
						Session.StatusText  = StringDecoder.StringEntry7 ();

						if ( Session.LastUrl == StringDecoder.StringEntry7 ())
						{
							Session.RunInSta ( new System.Threading.ThreadStart ( this.FetchLastUrl ));
						}
					}
				}



				// Stays the StringEntry7 value without a session key. Otherwise it joins user id,
				// user name, session key and Globals.GetToken() between fixed StringDecoder
				// pieces.
				string loginText =StringDecoder.StringEntry7 ();

				if ( Globals.SessionKey  != StringDecoder.StringEntry7 ())
				{
					loginText  = StringDecoder.StringEntry1271 () + Globals.UserId + StringDecoder.StringEntry1272 () + Globals.UserName + StringDecoder.StringEntry1273 () + Globals.SessionKey + StringDecoder.StringEntry1274 () + Globals.GetToken () + StringDecoder.StringEntry1275 ();
				}


				// Rebuilt on each tick but pushed only when it changes.
				string hostText =StringDecoder.StringEntry1276 () + Session.GetActiveHost ();

				// Each block below follows one pattern: compare with the cached value, call the
				// StringEntry1278 page script with a field name and the value, then record the
				// value. The record is made even when InvokePageScript only logged a failure. A
				// failed push is therefore retried only after the value changes or the cache is
				// cleared.
				if ( hostText  != ( string ) this.sentValues [StringDecoder.StringEntry1277 ()])
				{
					this.InvokePageScript ( StringDecoder.StringEntry1278 (), StringDecoder.StringEntry1279 (), hostText );
					this.sentValues [StringDecoder.StringEntry1277 ()]  = hostText;
				}

				if ( Session.StatusText  != ( string ) this.sentValues [StringDecoder.StringEntry1280 ()])
				{
					this.InvokePageScript ( StringDecoder.StringEntry1278 (), StringDecoder.StringEntry1281 (), Session.StatusText );
					this.sentValues [StringDecoder.StringEntry1280 ()]  = Session.StatusText;
				}

				if ( Session.LastUrl  != ( string ) this.sentValues [StringDecoder.StringEntry1282 ()])
				{
					string url =Session.LastUrl;

					// Without a session key the page gets the StringEntry1283 value in place of
					// the stored URL, and that substitute is what gets cached.
					if ( Globals.SessionKey == StringDecoder.StringEntry7 ())
					{
						url  = StringDecoder.StringEntry1283 ();
					}

					this.InvokePageScript ( StringDecoder.StringEntry1278 (), StringDecoder.StringEntry1284 (), url );
					this.sentValues [StringDecoder.StringEntry1282 ()]  = url;
				}

				if ( loginText  != ( string ) this.sentValues [StringDecoder.StringEntry1285 ()])
				{
					this.InvokePageScript ( StringDecoder.StringEntry1278 (), StringDecoder.StringEntry1286 (), loginText );
					this.sentValues [StringDecoder.StringEntry1285 ()]  = loginText;
				}

				// The user id goes through a different script, StringEntry1287, with the id as
				// first argument and the StringEntry67 value as second; here the cache is written
				// before the call.
				if ( Globals.UserId  != ( string ) this.sentValues [StringDecoder.StringEntry120 ()])
				{
					string scriptName =StringDecoder.StringEntry1287 ();
					this.sentValues [StringDecoder.StringEntry120 ()]  = Globals.UserId;
					this.InvokePageScript ( scriptName, Globals.UserId, StringDecoder.StringEntry67 ());
				}
			}
			catch
			{
				Session.Log ( StringDecoder.StringEntry1288 ());
			}
		}



		/// <summary>
		/// Calls a named script function in the loaded document with exactly two arguments, name
		/// then value. Any failure, including a null Document, is logged with the StringEntry856
		/// text and swallowed, so callers cannot tell success from failure.
		/// </summary>
		private void InvokePageScript ( string 	 scriptName , string 	 name , string 	 value )
		{
			object [] args =new object [2];
			args [0]  = name;
			args [1]  = value;


			try
			{
				this.Browser.Document.InvokeScript ( scriptName, args );
			}
			catch
			{

				Session.Log ( StringDecoder.StringEntry856 ());
			}
		}




		/// <summary>
		/// Fills the StringEntry1289 pattern with month, day, hour and minute; used for the start
		/// and end labels.
		/// </summary>
		private string FormatShort ( System.DateTime 	 time )
		{
			return String.Format ( StringDecoder.StringEntry1289 (),

			time.Month, time.Day, time.Hour, time.Minute );
		}




		/// <summary>
		/// Like FormatShort plus seconds, using the StringEntry1290 pattern; used for the clock
		/// label.
		/// </summary>
		private string FormatLong ( System.DateTime 	 time )
		{
			return String.Format ( StringDecoder.StringEntry1290 (),

			time.Month, time.Day, time.Hour, time.Minute, time.Second );
		}



		/// <summary>
		/// Runs each second. The clock label is always updated. The rest needs both a start and an
		/// end text that are neither null nor the StringEntry7 value, each parsed with the
		/// StringEntry104 culture. A parse failure is logged and leaves the labels after the
		/// failing step unchanged.
		/// </summary>
		private void ClockTimer_Tick ( object 	 sender , System.EventArgs e )
		{
			try
			{

				this.clockLabel.Text  = this.FormatLong ( Globals.Now ());


					string startText =Session.GetExamStart ( null );


				if ( startText == null  || startText ==StringDecoder.StringEntry7 ())
				{
					return ;
				}



					string endText =Session.GetExamEnd ( null );


				if ( endText == null  || endText ==StringDecoder.StringEntry7 ())
				{
					return ;
				}


				System.DateTime start =Convert.ToDateTime ( startText, System.Globalization.CultureInfo.GetCultureInfo ( StringDecoder.StringEntry104 ()));
				this.startTimeLabel.Text  = this.FormatShort ( start );

				// Time left until start; it turns negative once start has passed.
				System.TimeSpan remaining =start - Globals.Now ();

				System.DateTime end =Convert.ToDateTime ( endText, System.Globalization.CultureInfo.GetCultureInfo ( StringDecoder.StringEntry104 ()));
				this.endTimeLabel.Text  = this.FormatShort ( end );

				// Despite the name, this is the time left until end, not the time since start.
				System.TimeSpan elapsed =end - Globals.Now ();



				// 分秒をセットする
				if ( remaining.TotalMinutes < 0)
				{
					// Once start has passed, the remaining-time label shows the StringEntry7
					// value.
					this.remainingTimeLabel.Text  =StringDecoder.StringEntry7 ();
				}
				else
				{
					// Whole minutes plus the seconds part. At 12 minutes 30 seconds before start,
					// TotalMinutes is 12.5, so 12 and 30 are shown around the StringEntry604 and
					// StringEntry1291 pieces.
					this.remainingTimeLabel.Text  = ( ( int ) remaining.TotalMinutes ).ToString () +

					StringDecoder.StringEntry604 () +  remaining.Seconds.ToString () + StringDecoder.StringEntry1291 ();
				}

				// 持続時間
				this.elapsedLabel.Text  = String.Format ( StringDecoder.StringEntry1292 (),

				( ( int ) elapsed.TotalMinutes ).ToString (), elapsed.Seconds );



				// 差を求める。
				System.TimeSpan span =end - start;


				// %を求める。
				int percent =0;

				// The bar shows the share of the span still left before end, not the share used.
				// With start 10:00 and end 11:00, a tick at 10:15 gives 45 minutes left of a
				// 60-minute span, and 45*100/60 is 75. A zero or negative span leaves 0 and avoids
				// dividing by zero.
				if ( span.Ticks > 0)
				{
					percent  = ( int ) ( elapsed.Ticks * 100 / span.Ticks );
				}

				// Before start the share exceeds 100: at 9:50 it is 70*100/60, or 116. After end
				// it is negative. Both are clamped to 0 through 100, since setting Value outside
				// the bar's Minimum and Maximum throws.
				if ( percent  < 0)
				{
					percent  = 0;
				}

				if ( percent  > 100)
				{
					percent  = 100;
				}


				// セットする。
				this.progressBar.Value  = percent ;
			}
			catch ( System.Exception ex )
			{
				Session.Log ( ex.ToString ());
			}
		}


		/// <summary>
		/// Hidden in the constructor. It launches the StringEntry1293 setting only when that
		/// setting is not the StringEntry7 value.
		/// </summary>
		private void LinkMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			string target =Globals.GetSetting ( StringDecoder.StringEntry1293 ());

			if ( target != StringDecoder.StringEntry7 ())
			{
				BrowserForm.Launch ( StringDecoder.StringEntry1293 (), target, StringDecoder.StringEntry7 ());
			}
		}
		/// <summary>
		/// The outcome depends on the StringEntry167 setting. With the StringEntry169 value the
		/// user confirms, all apps close, DesktopManager exits, and the process named by the
		/// StringEntry1293 setting starts. With any value other than StringEntry1294,
		/// StringEntry1295 or StringEntry168, it exits at once with no prompt and no CloseAll. For
		/// those three values it confirms with another message, then closes all and exits.
		/// </summary>
		private void ExitMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			string mode =Globals.GetSetting ( StringDecoder.StringEntry167 ());

			if ( mode ==StringDecoder.StringEntry169 ())
			{
				if ( System.Windows.Forms.MessageBox.Show ( StringDecoder.StringEntry1296 (), StringDecoder.StringEntry1297 (), System.Windows.Forms.MessageBoxButtons.YesNo ) == System.Windows.Forms.DialogResult.Yes )
				{
					DesktopManager.CloseAll ();
					DesktopManager.Exit ();

					System.Diagnostics.Process.Start ( Globals.GetSetting ( StringDecoder.StringEntry1293 ()));
				}
				return ;
			}

			if ( mode !=StringDecoder.StringEntry1294 () && mode !=StringDecoder.StringEntry1295 () && mode !=StringDecoder.StringEntry168 ())
			{
				DesktopManager.Exit ();
				return ;
			}

			if ( System.Windows.Forms.MessageBox.Show ( StringDecoder.StringEntry1298 (), StringDecoder.StringEntry1297 (), System.Windows.Forms.MessageBoxButtons.YesNo ) == System.Windows.Forms.DialogResult.Yes )
			{
				DesktopManager.CloseAll ();
				DesktopManager.Exit ();
			}
		}

		/// <summary>
		/// Refuses only when the current mode is the StringEntry169 value and the active host is
		/// the StringEntry7 value, after showing a message; every other case allows the launch.
		/// </summary>
		private bool CanCreateShortcut ()
		{
			if ( Session.GetCurrentMode () ==StringDecoder.StringEntry169 () && Session.GetActiveHost ()==StringDecoder.StringEntry7 ())
			{
				Session.ShowMessage ( StringDecoder.StringEntry1299 ());
				return false;
			}
				else
			{
				return true;
			}
		}






		private void ToolMenuItem_Click ( object 	 sender , System.EventArgs e )
		{

			this.primaryLauncher.Run ();
		}
		private void LauncherMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			this.secondaryLauncher.Open ();
		}

		/// <summary>
		/// Root for shortcut paths: the active host in the StringEntry169 mode, the server's p_共享目錄
		/// value in the StringEntry175 mode, and the StringEntry7 value in any other mode.
		/// </summary>
		private string GetShareRoot ()
		{
			string mode =Session.GetCurrentMode ();

			if ( mode ==StringDecoder.StringEntry169 ())
			{
				return Session.GetActiveHost ();
			} 
				else
			if ( mode ==StringDecoder.StringEntry175 ())
			{
				return Session.ServerSettings.p_共享目錄.Value;
			}
				else
			{
				return StringDecoder.StringEntry7 ();
			}
		}


		/// <summary>
		/// Each shortcut handler checks CanCreateShortcut, then launches with a name,
		/// GetShareRoot() plus a fixed suffix, and the share root again as the third argument.
		/// </summary>
		private void ShortcutMenuItem1_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				BrowserForm.Launch ( StringDecoder.StringEntry1300 (), this.GetShareRoot () +StringDecoder.StringEntry1301 (), this.GetShareRoot ());
			}

		}
		private void ShortcutMenuItem2_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				BrowserForm.Launch ( StringDecoder.StringEntry1302 (), this.GetShareRoot () + StringDecoder.StringEntry1303 (), this.GetShareRoot ());
			}
		}
		private void ShortcutMenuItem3_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				BrowserForm.Launch ( StringDecoder.StringEntry1304 (), this.GetShareRoot () + StringDecoder.StringEntry1305 (), this.GetShareRoot ());
			}
		}
		private void ShortcutMenuItem4_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				// Here the path ends with FileHelper.HashText of the user id, so it depends on who
				// is signed in, and the third argument is the active host rather than the share
				// root.
				BrowserForm.Launch ( StringDecoder.StringEntry1306 (), this.GetShareRoot () + StringDecoder.StringEntry1307 () + FileHelper.HashText ( Globals.UserId ), Session.GetActiveHost ());
			}

		}
		private void ShortcutMenuItem7_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				// Items 7 and 8 use fixed strings with no share root but still go through
				// CanCreateShortcut.
				BrowserForm.Launch ( StringDecoder.StringEntry1308 (), StringDecoder.StringEntry1309 (), StringDecoder.StringEntry1310 ());
			}
		}


		private void ShortcutMenuItem6_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				BrowserForm.Launch ( StringDecoder.StringEntry1314 (), this.GetShareRoot () + StringDecoder.StringEntry1315 (), this.GetShareRoot ());
			}

		}
		private void ShortcutMenuItem5_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				BrowserForm.Launch ( StringDecoder.StringEntry1316 (), this.GetShareRoot () + StringDecoder.StringEntry1317 (), this.GetShareRoot ());
			}
		}
		private void ShortcutMenuItem8_Click ( object 	 sender , System.EventArgs e )
		{
			if ( this.CanCreateShortcut ())
			{
				BrowserForm.Launch ( StringDecoder.StringEntry1318 (), StringDecoder.StringEntry1319 (), StringDecoder.StringEntry1320 ());
			}
		}



		/// <summary>
		/// No host or session check is made; outside the StringEntry169 mode the login items are
		/// hidden by the constructor.
		/// </summary>
		private void LoginMenuItem1_Click ( object 	 sender , System.EventArgs e )
		{
			string target =Globals.GetSetting ( StringDecoder.StringEntry1321 ());
			BrowserForm.Launch ( StringDecoder.StringEntry1321 (), target, StringDecoder.StringEntry7 ());
		}
		private void LoginMenuItem2_Click ( object 	 sender , System.EventArgs e )
		{
			// A new GUID is appended after the StringEntry29 value on each click, so no two
			// launches share a target string.
			string id =System.Guid.NewGuid ().ToString ();
			string target =Globals.GetSetting ( StringDecoder.StringEntry288 ());
			BrowserForm.Launch ( StringDecoder.StringEntry288 (), target + StringDecoder.StringEntry29 () + id, target );
		}


		/// <summary>
		/// Needs a session key first, then a password check against the proctor and emergency
		/// passwords. Only then does it launch the active host plus the StringEntry1325 value.
		/// </summary>
		private void ProtectedShortcutMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			if ( Globals.SessionKey ==StringDecoder.StringEntry7 ())
			{
				Session.ShowMessage ( StringDecoder.StringEntry1322 ());
				return ;
			} 


			if ( ! InputDialog.VerifyPasswordNoTitle ( StringDecoder.StringEntry1323 (), Session.GetProctorPassword (), Session.GetEmergencyPassword ()))
			{
				return ;
			}

			BrowserForm.Launch ( StringDecoder.StringEntry1324 (), Session.GetActiveHost () +StringDecoder.StringEntry1325 (), StringDecoder.StringEntry7 ());
		}



		/// <summary>
		/// Hides each DesktopManager window on its own thread through Invoke, which waits for each
		/// hide before moving to the next window.
		/// </summary>
		private void HideAllWindows ()
		{
			foreach ( CodingForm window in DesktopManager.GetWindows ())
			{
				window.Invoke ( new System.Windows.Forms.MethodInvoker ( () => window.Hide () ));
			}
		}



		/// <summary>
		/// Shared click handler for both window lists. The clicked item's Tag holds its CodingForm,
		/// which is shown, activated and raised on its own thread.
		/// </summary>
		private void WindowMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			System.Windows.Forms.ToolStripMenuItem item =( System.Windows.Forms.ToolStripMenuItem ) sender;
			CodingForm window =( CodingForm ) item.Tag;

			window.Invoke ( new System.Windows.Forms.MethodInvoker ( () =>
			{
				window.Show ();
				window.Activate ();
				window.BringToFront ();
			} ));
		}



		/// <summary>
		/// Rebuilds both window lists from DesktopManager.GetWindows(): the dropdown under
		/// windowsMenuItem and the coloured windowMenuStrip. Clearing the strip also drops
		/// windowMenuTitle, so a fresh title item is added on each rebuild.
		/// </summary>
		public void RebuildWindowMenu ()
		{
			this.windowMenuStrip.BackColor  = System.Drawing.Color.DarkCyan;

			this.windowsMenuItem.DropDownItems.Clear ();
			this.windowMenuStrip.Items.Clear ();


			System.Windows.Forms.ToolStripMenuItem title =new System.Windows.Forms.ToolStripMenuItem ();

			title.Text  = StringDecoder.StringEntry1326 ();
			title.Height  = 100;

			title.BackColor  = System.Drawing.Color.LightBlue;
			title.ForeColor  = System.Drawing.Color.Black;
			this.windowMenuStrip.Items.Add ( title );



			foreach ( CodingForm window in DesktopManager.GetWindows ())
			{
				// アプリケーションを登録する
				try
				{
					// Each window gets two items, each built in its own try, so a window whose
					// settings cannot be read is logged and left out of that list without stopping
					// the loop.
					System.Windows.Forms.ToolStripMenuItem item =new System.Windows.Forms.ToolStripMenuItem ();

					item.Tag  = window;
					// Text and tooltip come from p_題目名稱 and p_題目說明; the cast throws if either
					// holds a non-string value.
					item.Text  = ( string ) window.Definition.Settings.p_題目名稱;
					item.ToolTipText  = ( string ) window.Definition.Settings.p_題目說明;

					item.Click += new System.EventHandler ( this.WindowMenuItem_Click );

					this.windowsMenuItem.DropDownItems.Add ( item );
				}
				catch
				{
					Session.Log ( StringDecoder.StringEntry1327 ());
				}



				try
				{
					System.Windows.Forms.ToolStripMenuItem item =new System.Windows.Forms.ToolStripMenuItem ();

					item.Tag  = window;
					item.Text  = ( string ) window.Definition.Settings.p_題目名稱;
					item.ToolTipText  = ( string ) window.Definition.Settings.p_題目說明;

					item.Click += new System.EventHandler ( this.WindowMenuItem_Click );


					item.BackColor  = System.Drawing.Color.LightBlue;
					item.ForeColor  = System.Drawing.Color.Black;
					item.Height  = 100;

					this.windowMenuStrip.Items.Add ( item );
				}
				catch
				{
					Session.Log ( StringDecoder.StringEntry1328 () );
				}
			}

		}

		/// <summary>
		/// Checks the StringEntry1329 prompt against the student password, with the StringEntry7
		/// value as the second password.
		/// </summary>
		private bool VerifyStudentPassword ()
		{
			return

			InputDialog.VerifyPasswordNoTitle ( StringDecoder.StringEntry1329 (), Session.GetStudentPassword (), StringDecoder.StringEntry7 ());
		}

		/// <summary>
		/// Clearing the run mode needs no password, while setting one does.
		/// </summary>
		private void RunModeClearMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			Globals.RunMode = StringDecoder.StringEntry7 ();
			Session.ShowStatus ();
		}
		/// <summary>
		/// Handlers A to E differ only in the value stored: after the password check, each sets
		/// Globals.RunMode to its StringDecoder entry and calls Session.ShowStatus.
		/// </summary>
		private void RunModeAMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			if ( ! this.VerifyStudentPassword ())
			{
				return ;
			}

			Globals.RunMode = StringDecoder.StringEntry1205 ();
			Session.ShowStatus ();


		}
		private void RunModeBMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			if ( ! this.VerifyStudentPassword ())
			{
				return ;
			}

			Globals.RunMode  = StringDecoder.StringEntry1206 ();

			Session.ShowStatus ();


		}
		private void RunModeCMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			if ( ! this.VerifyStudentPassword ())
			{
				return ;
			}

			Globals.RunMode = StringDecoder.StringEntry1207 ();
			Session.ShowStatus ();


		}
		private void RunModeDMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			if ( ! this.VerifyStudentPassword ())
			{
				return ;
			}

			Globals.RunMode  = StringDecoder.StringEntry1208 ();

			Session.ShowStatus ();


		}
		private void RunModeEMenuItem_Click ( object 	 sender , System.EventArgs e )
		{
			if ( ! this.VerifyStudentPassword ())
			{
				return ;
			}

			Globals.RunMode  = StringDecoder.StringEntry1209 ();

			Session.ShowStatus ();


		}
		#endregion


		#region プロパティ
		/// <summary>
		/// components holds clockTimer, while noticeTimer and syncTimer were created outside it and
		/// are disposed next to it; all three are disposed only when components is not null.
		/// </summary>
		protected override void Dispose ( bool 	 disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose ();
				this.noticeTimer.Dispose ();
				this.syncTimer.Dispose ();
			}

			base.Dispose ( disposing );
		}
		/// <summary>
		/// Creates every item, applies names and resources, wires click handlers and enables
		/// clockTimer. All of this happens between SuspendLayout and ResumeLayout, so the strips
		/// lay out once at the end.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
			// Local item placed between the start and end labels; nothing else refers to it.
			System.Windows.Forms.ToolStripLabel rangeLabel;
			System.ComponentModel.ComponentResourceManager resources =new System.ComponentModel.ComponentResourceManager ( typeof ( MainForm ));
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip ();
			this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.shortcutMenuItem1 = new System.Windows.Forms.ToolStripMenuItem ();
			this.loginMenuItem1 = new System.Windows.Forms.ToolStripMenuItem ();
			this.loginMenuItem2 = new System.Windows.Forms.ToolStripMenuItem ();
			this.linkMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.separator1 = new System.Windows.Forms.ToolStripSeparator ();
			this.shortcutMenuItem2 = new System.Windows.Forms.ToolStripMenuItem ();
			this.shortcutMenuItem3 = new System.Windows.Forms.ToolStripMenuItem ();
			this.shortcutMenuItem4 = new System.Windows.Forms.ToolStripMenuItem ();
			this.separator2 = new System.Windows.Forms.ToolStripSeparator ();
			this.shortcutMenuItem5 = new System.Windows.Forms.ToolStripMenuItem ();
			this.shortcutMenuItem6 = new System.Windows.Forms.ToolStripMenuItem ();
			this.shortcutMenuItem7 = new System.Windows.Forms.ToolStripMenuItem ();
			this.shortcutMenuItem8 = new System.Windows.Forms.ToolStripMenuItem ();
			this.separator3 = new System.Windows.Forms.ToolStripSeparator ();
			this.reloadMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.protectedShortcutMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.toolMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.startTimeLabel = new System.Windows.Forms.ToolStripLabel ();
			this.endTimeLabel = new System.Windows.Forms.ToolStripLabel ();
			this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.elapsedLabel = new System.Windows.Forms.ToolStripLabel ();
			this.iconLabel = new System.Windows.Forms.ToolStripLabel ();
			this.progressBar = new System.Windows.Forms.ToolStripProgressBar ();
			this.remainingTimeLabel = new System.Windows.Forms.ToolStripLabel ();
			this.launcherMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.clockLabel = new System.Windows.Forms.ToolStripLabel ();
			this.statusMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.windowsMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.runModeMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.runModeAMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.runModeBMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.runModeCMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.runModeDMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.runModeEMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this.runModeClearMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			// The only timer placed in components, so disposing components also disposes it.
			this.clockTimer = new System.Windows.Forms.Timer ( this.components );
			this.windowMenuStrip = new System.Windows.Forms.MenuStrip ();
			this.windowMenuTitle = new System.Windows.Forms.ToolStripMenuItem ();
			rangeLabel =new System.Windows.Forms.ToolStripLabel ();
			this.mainMenuStrip.SuspendLayout ();
			this.windowMenuStrip.SuspendLayout ();
			this.SuspendLayout ();
			rangeLabel.BackColor  = System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources ( rangeLabel, StringDecoder.StringEntry1330 ());
			rangeLabel.ForeColor  = System.Drawing.SystemColors.ControlText;
			rangeLabel.Margin  = new System.Windows.Forms.Padding ( 0);
			rangeLabel.Name  =StringDecoder.StringEntry1330 ();
			// Items in the main strip: settings, start, range, end, exit, elapsedLabel, icon, bar,
			// remainingTimeLabel, launcher, clock, status, windows and run mode.
			this.mainMenuStrip.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {this.settingsMenuItem, this.startTimeLabel, rangeLabel, this.endTimeLabel, this.exitMenuItem, this.elapsedLabel, this.iconLabel, this.progressBar, this.remainingTimeLabel, this.launcherMenuItem, this.clockLabel, this.statusMenuItem, this.windowsMenuItem, this.runModeMenuItem});
			resources.ApplyResources ( this.mainMenuStrip, StringDecoder.StringEntry649 () );
			this.mainMenuStrip.Name  =StringDecoder.StringEntry649 ();
			this.mainMenuStrip.RenderMode  = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.settingsMenuItem.BackColor  = System.Drawing.Color.FromArgb ( 230, 230, 255);
			// The settings dropdown is split by three separators, with shortcuts 5 to 8 after the
			// second.
			this.settingsMenuItem.DropDownItems.AddRange ( new System.Windows.Forms.ToolStripItem [] {this.shortcutMenuItem1, this.loginMenuItem1, this.loginMenuItem2, this.linkMenuItem, this.separator1, this.shortcutMenuItem2, this.shortcutMenuItem3, this.shortcutMenuItem4, this.separator2, this.shortcutMenuItem5, this.shortcutMenuItem6, this.shortcutMenuItem7, this.shortcutMenuItem8, this.separator3, this.reloadMenuItem, this.protectedShortcutMenuItem, this.toolMenuItem});
			this.settingsMenuItem.Name  =StringDecoder.StringEntry1331 ();
			resources.ApplyResources ( this.settingsMenuItem, StringDecoder.StringEntry1331 () );
			this.shortcutMenuItem1.Name  =StringDecoder.StringEntry1332 ();
			resources.ApplyResources ( this.shortcutMenuItem1, StringDecoder.StringEntry1332 () );
			this.shortcutMenuItem1.Click += new System.EventHandler ( this.ShortcutMenuItem1_Click );
			this.loginMenuItem1.Name  =StringDecoder.StringEntry1333 ();
			resources.ApplyResources ( this.loginMenuItem1, StringDecoder.StringEntry1333 () );
			this.loginMenuItem1.Click += new System.EventHandler ( this.LoginMenuItem1_Click );
			this.loginMenuItem2.Name  =StringDecoder.StringEntry1334 ();
			resources.ApplyResources ( this.loginMenuItem2, StringDecoder.StringEntry1334 () );
			this.loginMenuItem2.Click += new System.EventHandler ( this.LoginMenuItem2_Click );
			this.linkMenuItem.Name  =StringDecoder.StringEntry1335 ();
			resources.ApplyResources ( this.linkMenuItem, StringDecoder.StringEntry1335 () );
			this.linkMenuItem.Click += new System.EventHandler ( this.LinkMenuItem_Click );
			this.separator1.Name  =StringDecoder.StringEntry718 ();
			resources.ApplyResources ( this.separator1, StringDecoder.StringEntry718 () );
			this.shortcutMenuItem2.Name  =StringDecoder.StringEntry1336 ();
			resources.ApplyResources ( this.shortcutMenuItem2, StringDecoder.StringEntry1336 () );
			this.shortcutMenuItem2.Click += new System.EventHandler ( this.ShortcutMenuItem2_Click );
			this.shortcutMenuItem3.ForeColor  = System.Drawing.Color.Blue;
			this.shortcutMenuItem3.Name  =StringDecoder.StringEntry1337 ();
			resources.ApplyResources ( this.shortcutMenuItem3, StringDecoder.StringEntry1337 () );
			this.shortcutMenuItem3.Click += new System.EventHandler ( this.ShortcutMenuItem3_Click );
			this.shortcutMenuItem4.ForeColor  = System.Drawing.SystemColors.ControlDark;
			this.shortcutMenuItem4.Name  =StringDecoder.StringEntry1338 ();
			resources.ApplyResources ( this.shortcutMenuItem4, StringDecoder.StringEntry1338 () );
			this.shortcutMenuItem4.Click += new System.EventHandler ( this.ShortcutMenuItem4_Click );
			this.separator2.Name  =StringDecoder.StringEntry1339 ();
			resources.ApplyResources ( this.separator2, StringDecoder.StringEntry1339 () );
			this.shortcutMenuItem5.Name  =StringDecoder.StringEntry1340 ();
			resources.ApplyResources ( this.shortcutMenuItem5, StringDecoder.StringEntry1340 () );
			this.shortcutMenuItem5.Click += new System.EventHandler ( this.ShortcutMenuItem5_Click );
			this.shortcutMenuItem6.Name  =StringDecoder.StringEntry1341 ();
			resources.ApplyResources ( this.shortcutMenuItem6, StringDecoder.StringEntry1341 () );
			this.shortcutMenuItem6.Click += new System.EventHandler ( this.ShortcutMenuItem6_Click );
			this.shortcutMenuItem7.Name  =StringDecoder.StringEntry1342 ();
			resources.ApplyResources ( this.shortcutMenuItem7, StringDecoder.StringEntry1342 () );
			this.shortcutMenuItem7.Click += new System.EventHandler ( this.ShortcutMenuItem7_Click );
			this.shortcutMenuItem8.Name  =StringDecoder.StringEntry1343 ();
			resources.ApplyResources ( this.shortcutMenuItem8, StringDecoder.StringEntry1343 () );
			this.shortcutMenuItem8.Click += new System.EventHandler ( this.ShortcutMenuItem8_Click );
			this.separator3.Name  =StringDecoder.StringEntry1344 ();
			resources.ApplyResources ( this.separator3, StringDecoder.StringEntry1344 () );
			this.reloadMenuItem.BackColor  = System.Drawing.SystemColors.Control;
			this.reloadMenuItem.Name  =StringDecoder.StringEntry1345 ();
			resources.ApplyResources ( this.reloadMenuItem, StringDecoder.StringEntry1345 () );
			this.reloadMenuItem.Click += new System.EventHandler ( this.ReloadMenuItem_Click );
			this.protectedShortcutMenuItem.Name  =StringDecoder.StringEntry1346 ();
			resources.ApplyResources ( this.protectedShortcutMenuItem, StringDecoder.StringEntry1346 () );
			this.protectedShortcutMenuItem.Click += new System.EventHandler ( this.ProtectedShortcutMenuItem_Click );
			this.toolMenuItem.BackColor  = System.Drawing.SystemColors.Control;
			this.toolMenuItem.Name  =StringDecoder.StringEntry1347 ();
			resources.ApplyResources ( this.toolMenuItem, StringDecoder.StringEntry1347 () );
			this.toolMenuItem.Click += new System.EventHandler ( this.ToolMenuItem_Click );
			this.startTimeLabel.BackColor  =System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources ( this.startTimeLabel, StringDecoder.StringEntry1348 () );
			this.startTimeLabel.ForeColor  =System.Drawing.SystemColors.ControlText;
			this.startTimeLabel.Margin =  new System.Windows.Forms.Padding(0);
			this.startTimeLabel.Name  =StringDecoder.StringEntry1348 ();
			this.endTimeLabel.BackColor  =System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources ( this.endTimeLabel, StringDecoder.StringEntry1349 () );
			this.endTimeLabel.ForeColor  =System.Drawing.SystemColors.ControlText;
			this.endTimeLabel.Margin =  new System.Windows.Forms.Padding(0);
			this.endTimeLabel.Name  =StringDecoder.StringEntry1349 ();
			this.exitMenuItem.Alignment  =System.Windows.Forms.ToolStripItemAlignment.Right;
			this.exitMenuItem.BackColor  =System.Drawing.SystemColors.ControlLightLight;
			this.exitMenuItem.BackgroundImage =  ImageResources.GetExitButton ();

			resources.ApplyResources ( this.exitMenuItem, StringDecoder.StringEntry1350 () );
			this.exitMenuItem.ForeColor  =System.Drawing.SystemColors.ControlText;
			this.exitMenuItem.Name  =StringDecoder.StringEntry1350 ();
			this.exitMenuItem.Click += new System.EventHandler ( this.ExitMenuItem_Click );
			this.elapsedLabel.Alignment  =System.Windows.Forms.ToolStripItemAlignment.Right;
			this.elapsedLabel.BackColor  =System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources ( this.elapsedLabel, StringDecoder.StringEntry1351 () );
			this.elapsedLabel.ForeColor  =System.Drawing.SystemColors.ControlText;
			this.elapsedLabel.Margin =  new System.Windows.Forms.Padding(0);
			this.elapsedLabel.Name  =StringDecoder.StringEntry1351 ();
			this.iconLabel.Alignment  =System.Windows.Forms.ToolStripItemAlignment.Right;
			this.iconLabel.BackColor  =System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources ( this.iconLabel, StringDecoder.StringEntry1352 () );
			this.iconLabel.ForeColor  =System.Drawing.SystemColors.ControlText;
			this.iconLabel.Image  =  ImageResources.GetIcon ();

			this.iconLabel.Margin =  new System.Windows.Forms.Padding(0);
			this.iconLabel.Name  =StringDecoder.StringEntry1352 ();
			this.progressBar.Alignment  =System.Windows.Forms.ToolStripItemAlignment.Right;
			this.progressBar.BackColor  = System.Drawing.Color.FromArgb ( 0, 0, 0);
			this.progressBar.ForeColor  = System.Drawing.Color.FromArgb ( 255, 255, 0);
			this.progressBar.Margin =  new System.Windows.Forms.Padding(0);
			this.progressBar.Name  =StringDecoder.StringEntry762 ();
			resources.ApplyResources ( this.progressBar, StringDecoder.StringEntry762 () );
			this.progressBar.Step  = 1;
			this.progressBar.Style  = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.remainingTimeLabel.Alignment  =System.Windows.Forms.ToolStripItemAlignment.Right;
			this.remainingTimeLabel.BackColor  =System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources ( this.remainingTimeLabel, StringDecoder.StringEntry1353 () );
			this.remainingTimeLabel.ForeColor  =System.Drawing.SystemColors.ControlText;
			this.remainingTimeLabel.Margin =  new System.Windows.Forms.Padding(0);
			this.remainingTimeLabel.Name  =StringDecoder.StringEntry1353 ();
			this.launcherMenuItem.BackColor  = System.Drawing.Color.FromArgb ( 255, 230, 230);
			this.launcherMenuItem.Name  =StringDecoder.StringEntry1354 ();
			resources.ApplyResources ( this.launcherMenuItem, StringDecoder.StringEntry1354 () );
			this.launcherMenuItem.Click += new System.EventHandler ( this.LauncherMenuItem_Click );
			this.clockLabel.BackColor  =System.Drawing.SystemColors.ControlLightLight;
			resources.ApplyResources ( this.clockLabel, StringDecoder.StringEntry1355 () );
			this.clockLabel.ForeColor  =System.Drawing.SystemColors.ControlText;
			this.clockLabel.Margin =  new System.Windows.Forms.Padding(0);
			this.clockLabel.Name  =StringDecoder.StringEntry1355 ();
			resources.ApplyResources ( this.statusMenuItem, StringDecoder.StringEntry1356 () );
			this.statusMenuItem.Name  =StringDecoder.StringEntry1356 () ;
			this.windowsMenuItem.Name  =StringDecoder.StringEntry1357 ();
			resources.ApplyResources ( this.windowsMenuItem, StringDecoder.StringEntry1357 () );
			// The clear item comes first, then modes A to E.
			this.runModeMenuItem.DropDownItems.AddRange ( new System.Windows.Forms.ToolStripItem [] {this.runModeClearMenuItem, this.runModeAMenuItem, this.runModeBMenuItem, this.runModeCMenuItem, this.runModeDMenuItem, this.runModeEMenuItem});
			this.runModeMenuItem.ForeColor  =System.Drawing.SystemColors.AppWorkspace;
			this.runModeMenuItem.Name  =StringDecoder.StringEntry1358 ();
			resources.ApplyResources ( this.runModeMenuItem, StringDecoder.StringEntry1358 () );
			this.runModeAMenuItem.ForeColor  = System.Drawing.SystemColors.AppWorkspace;
			this.runModeAMenuItem.Name  =StringDecoder.StringEntry1359 ();
			resources.ApplyResources ( this.runModeAMenuItem, StringDecoder.StringEntry1359 () );
			this.runModeAMenuItem.Click += new System.EventHandler ( this.RunModeAMenuItem_Click );
			this.runModeBMenuItem.ForeColor  = System.Drawing.SystemColors.AppWorkspace;
			this.runModeBMenuItem.Name  =StringDecoder.StringEntry1360 ();
			resources.ApplyResources ( this.runModeBMenuItem, StringDecoder.StringEntry1360 () );
			this.runModeBMenuItem.Click += new System.EventHandler ( this.RunModeBMenuItem_Click );
			this.runModeCMenuItem.ForeColor  = System.Drawing.SystemColors.AppWorkspace;
			this.runModeCMenuItem.Name  =StringDecoder.StringEntry1361 ();
			resources.ApplyResources ( this.runModeCMenuItem, StringDecoder.StringEntry1361 () );
			this.runModeCMenuItem.Click += new System.EventHandler ( this.RunModeCMenuItem_Click );
			this.runModeDMenuItem.ForeColor  = System.Drawing.SystemColors.AppWorkspace;
			this.runModeDMenuItem.Name  =StringDecoder.StringEntry1362 ();
			resources.ApplyResources ( this.runModeDMenuItem, StringDecoder.StringEntry1362 () );
			this.runModeDMenuItem.Click += new System.EventHandler ( this.RunModeDMenuItem_Click );
			this.runModeEMenuItem.ForeColor  = System.Drawing.SystemColors.AppWorkspace;
			this.runModeEMenuItem.Name  =StringDecoder.StringEntry1363 ();
			resources.ApplyResources ( this.runModeEMenuItem, StringDecoder.StringEntry1363 () );
			this.runModeEMenuItem.Click += new System.EventHandler ( this.RunModeEMenuItem_Click );
			this.runModeClearMenuItem.Name  =StringDecoder.StringEntry1364 ();
			resources.ApplyResources ( this.runModeClearMenuItem, StringDecoder.StringEntry1364 () );
			this.runModeClearMenuItem.Click += new System.EventHandler ( this.RunModeClearMenuItem_Click );
			// Enabled here, so ClockTimer_Tick starts ticking once the message loop runs.
			this.clockTimer.Enabled  = true;
			this.clockTimer.Interval  = 1000;
			this.clockTimer.Tick += new System.EventHandler ( this.ClockTimer_Tick );
			resources.ApplyResources ( this.windowMenuStrip, StringDecoder.StringEntry1365 () );
			this.windowMenuStrip.Items.AddRange ( new System.Windows.Forms.ToolStripItem [] {this.windowMenuTitle});
			this.windowMenuStrip.Name  =StringDecoder.StringEntry1365 ();
			this.windowMenuTitle.Name  =StringDecoder.StringEntry1366 ();
			resources.ApplyResources ( this.windowMenuTitle, StringDecoder.StringEntry1366 () );
			resources.ApplyResources ( this, StringDecoder.StringEntry1367 () );
			this.AutoScaleMode =  System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add ( this.mainMenuStrip);
			this.Controls.Add ( this.windowMenuStrip);
			this.FormBorderStyle =  System.Windows.Forms.FormBorderStyle.None;
			this.MainMenuStrip =  this.mainMenuStrip;
			this.Name  =StringDecoder.StringEntry1368 ();
			this.Activated += new System.EventHandler ( this.MainForm_Activated );
			this.Load += new System.EventHandler ( this.MainForm_Load );
			// mainMenuStrip is moved to index 0 last, which pushes windowMenuStrip to index 1.
			this.Controls.SetChildIndex ( this.windowMenuStrip, 0);
			this.Controls.SetChildIndex ( this.mainMenuStrip, 0);
			this.mainMenuStrip.ResumeLayout ( false);
			this.mainMenuStrip.PerformLayout ();
			this.windowMenuStrip.ResumeLayout ( false);
			this.windowMenuStrip.PerformLayout ();
			this.ResumeLayout ( false);
			this.PerformLayout ();
		}
		#endregion
		#region コメント

		/// <summary>
		/// Target of the Invoke in LoadBrowserDocument; it runs LoadBrowserDocument again, now on
		/// the UI thread.
		/// </summary>
		private void ReloadBrowserDocument ()
		{
			this.LoadBrowserDocument ();

		}


		/// <summary>
		/// Matches SetStatusText's signature so the call can be re-sent through Invoke.
		/// </summary>
		private delegate void StatusCallback
			( string 	 text);
		#endregion
	}
}
