using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Web;
using System.Net;
using System.Drawing.Imaging;
using System.Security.Principal;
using System.ComponentModel;
using System.Threading;
using System.Globalization;
using WeifenLuo.WinFormsUI.Docking;
using IxvaLix;
using App2;
using no;
namespace App
{
    public class FindableWebBrowser : System.Windows.Forms.WebBrowser
    {
        mshtml.IHTMLTxtRange currentRange=null;
        public RefreshHandler refreshCallback;
        private System.ComponentModel.IContainer components = null;
        int zoom=100;
        string searchKey = StringDecoder.StringEntry7();

        int colorIndex=-1;
        string[] highlightColors={StringDecoder.StringEntry274(),StringDecoder.StringEntry275(),StringDecoder.StringEntry276(),StringDecoder.StringEntry277(),StringDecoder.StringEntry278()};

        string allowedPrefix = StringDecoder.StringEntry7();
        bool linkRewriteEnabled=true;
        public delegate void RefreshHandler();
        public FindableWebBrowser()
        {
            InitializeComponent();
            this.AllowWebBrowserDrop = false;
            this.IsWebBrowserContextMenuEnabled = false;
            this.WebBrowserShortcutsEnabled = false;
            this.ScriptErrorsSuppressed = true;//關閉IE javascript 解析錯誤訊息視窗
            this.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this__DocumentCompleted);
			this.PreviewKeyDown += new PreviewKeyDownEventHandler(this__PreviewKeyDown);
            Navigating += new WebBrowserNavigatingEventHandler(this__Navigating);
        }
        void this__PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            WebBrowser wb = (WebBrowser)sender;

            bool isShrotCut = false;
                if ((e.KeyData & Keys.Alt) == Keys.Alt)
                    isShrotCut = true;
            switch (e.KeyData)
            {
                case Keys.Delete:
                case Keys.Control:
                case Keys.Space|Keys.Control:
				case Keys.Space|Keys.Shift:
				case Keys.Shift:
				case Keys.A | Keys.Control:
				case Keys.C | Keys.Control:
				case Keys.V | Keys.Control:
                    isShrotCut = true;
                    break;
                case Keys.Add | Keys.Control:
                    zoom = (int)(zoom * 1.1);
                    try
                    {
                        wb.Document.Body.Style = StringDecoder.StringEntry279() + zoom.ToString() + StringDecoder.StringEntry280();
                    }
                    catch 
                    {
                        Session.Log(StringDecoder.StringEntry281());
                    }
                    break;
                case Keys.Subtract | Keys.Control:
                    zoom = (int)(zoom / 1.1);
                    try
                    {
                        wb.Document.Body.Style = StringDecoder.StringEntry279() + zoom.ToString() + StringDecoder.StringEntry280();
                    }
                    catch
                    {
                        Session.Log(StringDecoder.StringEntry281());
                    }
                    break;
                case Keys.NumPad0 | Keys.Control:
                    zoom = 100;
                    try
                    {
                        wb.Document.Body.Style = StringDecoder.StringEntry279() + zoom.ToString() + StringDecoder.StringEntry280();
                    }
                    catch
                    {
                        Session.Log(StringDecoder.StringEntry281());
                    }
                    break;
                case Keys.F3: 
                case Keys.N | Keys.Control:
                    ContinueSearch();
                    break;
                case Keys.F|Keys.Control:
                    
                    SearchClipboard();
                    break;
            }
			if (wb.WebBrowserShortcutsEnabled != isShrotCut)
                 wb.WebBrowserShortcutsEnabled = isShrotCut;

        }
		
		void HighlightAll(string key,string spancolor)
	{
		mshtml.IHTMLSelectionObject selection = ((mshtml.IHTMLDocument2)Document.DomDocument).selection;
		selection.empty();
		currentRange= (mshtml.IHTMLTxtRange)selection.createRange();
		while(currentRange.findText(key, 1000000000, 0))
        {
          currentRange.pasteHTML(StringDecoder.StringEntry282()+spancolor+StringDecoder.StringEntry62()+key+StringDecoder.StringEntry283());
        }
	} 
	public bool SearchClipboard()
	{
        string key = InputDialog.PromptMessage(StringDecoder.StringEntry284());
        if (key == StringDecoder.StringEntry7())
            return false;
		return SearchFor(key);
	}
	public bool SearchFor(string key)
	{
        try
        {
            searchKey= key;
            colorIndex++;
            colorIndex=colorIndex%5;
            HighlightAll(searchKey, highlightColors[colorIndex]);
		    mshtml.IHTMLSelectionObject selection = ((mshtml.IHTMLDocument2)Document.DomDocument).selection;
		    selection.empty();
    		currentRange = (mshtml.IHTMLTxtRange)selection.createRange();
    		return ContinueSearch();
        }
        catch(Exception)
        {
            Session.Log(string.Format(StringDecoder.StringEntry285(), key));
        }
        return false;
	}
		
		public bool ContinueSearch()
		{
            if(searchKey==StringDecoder.StringEntry7())
                return SearchClipboard();
			try{
            if(currentRange ==null)return false;
            currentRange.collapse(false);
           
			if(currentRange.findText(searchKey, 1000000000, 0))
			{
			currentRange.select();
			currentRange.scrollIntoView(true);
            return true;
			}

            }
			catch(Exception)
			{
                Session.Log(string.Format(StringDecoder.StringEntry286(), searchKey));
			}
			return false;
		}
		
		public void ClearState(){}
        void this__DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            searchKey = StringDecoder.StringEntry7();
            colorIndex = -1;

            string urlS = e.Url.ToString();
            if (urlS == StringDecoder.StringEntry287())
            {
                urlS = Globals.GetSetting(StringDecoder.StringEntry288());
                this.Navigate(urlS);
                return;
            }
            HtmlElement he = Document.GetElementById(StringDecoder.StringEntry289());
            if (he != null)
            {
                string nowF = string.Format(StringDecoder.StringEntry290(), DateTime.Now.Hour, DateTime.Now.Minute);
                he.SetAttribute(StringDecoder.StringEntry291(), Globals.ExamRoom + StringDecoder.StringEntry100() + Globals.ExamName + StringDecoder.StringEntry100() + Globals.ExamSeat + StringDecoder.StringEntry292() + nowF + StringDecoder.StringEntry293());
                he.SetAttribute(StringDecoder.StringEntry294(), StringDecoder.StringEntry295());
            }
            Document.InvokeScript(StringDecoder.StringEntry296());
            this.HookDocumentClick();
        }
        public void HookDocumentClick()
        {
            Document.Click -= new HtmlElementEventHandler(this_Doc_openUrl);
            Document.Click += new HtmlElementEventHandler(this_Doc_openUrl);
        }
        void readCookie()
        {
            try
            { 
                string result = StringDecoder.StringEntry7();
                string[] ms = Document.Cookie.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < ms.Length; i++)
                {
                    int index = ms[i].IndexOf(StringDecoder.StringEntry297());
                    if (index != -1)
                    {
                        result = ms[i].Substring(index + 10);
                    }
                }
                Globals.Cookie = result;
            }
            catch
            {
                Session.Log(StringDecoder.StringEntry298());
            }
        }
        public void NavigateTo(string url)
        {
            NavigateWithReferrer(url, url);
        }
        public void NavigateWithReferrer(string url, string refer)
        {
            allowedPrefix = refer;
            Navigate(url);
        }
        string FilterKey(string key)
        {
            return key.ToUpper().Replace(StringDecoder.StringEntry71(), StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry299(), StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry300(), StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry69(), StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry19(), StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry66(), StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry68(), StringDecoder.StringEntry7());
        }
        void this__Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

            string refUrl = e.Url.ToString();
            Session.Log(refUrl);
            
            bool NavigateBack = false;
            if (allowedPrefix != StringDecoder.StringEntry7() && !refUrl.StartsWith(allowedPrefix))
            {
                NavigateBack = true;
                if (Url.ToString().StartsWith(StringDecoder.StringEntry301()) || Url.ToString().StartsWith(StringDecoder.StringEntry302()))
                {
                    if (refUrl.ToLower().Contains(Url.LocalPath.ToLower()))
                        NavigateBack = false;
                }
            }
            if (refUrl == Globals.GetSetting(StringDecoder.StringEntry288()))
                NavigateBack = false;
            if (refUrl.StartsWith(StringDecoder.StringEntry303()) && refUrl.EndsWith(StringDecoder.StringEntry218()))
                NavigateBack = false;
            if (NavigateBack)
            {
                e.Cancel = true;
                return;
            }
            if (refUrl.StartsWith(StringDecoder.StringEntry217()) && (refUrl.EndsWith(StringDecoder.StringEntry218())))
            {
                e.Cancel = true;
                Globals.Navigate(this, refUrl, StringDecoder.StringEntry7());
                return;
            }
            string refUrlupper = refUrl.ToUpper();
            if (refUrl == StringDecoder.StringEntry213() + Globals.LocalPage.Replace(StringDecoder.StringEntry19(),StringDecoder.StringEntry70()))
            {
                e.Cancel = true;
                return;
            }

            string fromAdvid = StringDecoder.StringEntry7();
            string advidKey = StringDecoder.StringEntry304();
            if (refUrl.Contains(advidKey))
            {
                int first = refUrl.IndexOf(advidKey) + advidKey.Length;
                int end = refUrl.IndexOf(',', first);
                if (end < 0)
                    end = refUrl.Length;
                fromAdvid = refUrl.Substring(first, end - first).Replace(StringDecoder.StringEntry68(),StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry66(),StringDecoder.StringEntry7());
            }
            if (refUrl.Contains(StringDecoder.StringEntry305()))
            {
                e.Cancel = true;
                if (!LocalStore.HasRecord())
                {
                    Session.BrowserUrl = fromAdvid;
                    LocalStore.Clear();
                    this.readCookie();
                    Globals.SignInWithCookie();
                    if (Globals.GetSetting(StringDecoder.StringEntry161()).StartsWith(StringDecoder.StringEntry166()))
                    {
                        e.Cancel = false;
                        LocalStore.Save();
                        Session.StatusDisplay.ReturnToBrowserUrl();
                    }
                }
                return;
            }
            else if (refUrlupper.StartsWith(StringDecoder.StringEntry306()))
            {
                e.Cancel = true;
                string[] fields = refUrlupper.Substring(4).Split(new string[] { StringDecoder.StringEntry307() }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length != 6)
                {
                    
                    Session.ShowMessage(StringDecoder.StringEntry308());
                    return;
                }
                try
                {
                    
                    Session.Log(StringDecoder.StringEntry309());
                    bool needCheck=true;
                    string id=FilterKey(fields[0]);
                    string seat=FilterKey(fields[1]);

                    string name=FilterKey(fields[2]);

                    string key=FilterKey(fields[3]);
                    string room=FilterKey(fields[4]);
                    string subject = FilterKey(fields[5]);
                    
                    if (id.ToLower() == StringDecoder.StringEntry310())
                    {
                        needCheck = false;
                        seat = StringDecoder.StringEntry311() + seat;
                        id = Globals.NewId();
                        name = StringDecoder.StringEntry311() + name;
                        key = StringDecoder.StringEntry311() + key;
                        room = StringDecoder.StringEntry311() + room;
                        subject = StringDecoder.StringEntry311() + subject;
                    }
                    else if(id==Session.GetExamPassword())
                    {
                        needCheck = false;
                        string prefix=Session.GetExamPassword().Substring(0,1)+StringDecoder.StringEntry6();
                        seat=prefix+seat;
                        id = prefix + Globals.NewId();
                        key = prefix + subject+ name;
                        name = prefix + name;
                    }
                    else if (id.StartsWith(StringDecoder.StringEntry312(), StringComparison.Ordinal))
                    {
                        needCheck = true;
                        key = subject + name;
                    }
                    if (needCheck)
                    {           
                        if(id==StringDecoder.StringEntry313())
                        {
                            if (!InputDialog.VerifyPasswordNoTitle(StringDecoder.StringEntry314(),Session.GetProctorPassword(),Session.GetEmergencyPassword()))
                            {
                                return;
                            }
                            string enteredId;
                            while (true)
                            {
                                enteredId = InputDialog.PromptMessage(StringDecoder.StringEntry315()).Trim();
                                if (enteredId == StringDecoder.StringEntry7())
                                {
                                    return;
                                }
                                if (Globals.CheckId(ref enteredId))
                                    break;
                            }
                            id = enteredId;
                        }
                        else
                        {
                            if (!Globals.CheckId(ref id))
                            {
                                return;
                            }
                        }
                        string checkResult = Globals.CheckStudent(seat);
                        if (checkResult.Substring(0, 2) == StringDecoder.StringEntry316())
                        {
                            name = Globals.ExamName;
                            key = Globals.ExamKey;
                            room = Globals.ExamRoom;
                        }
                        else if (id.Substring(0, 4) == StringDecoder.StringEntry312())
                        {
                            checkResult = StringDecoder.StringEntry316();
                        }
                        if (checkResult.Substring(0, 2) != StringDecoder.StringEntry316() && !InputDialog.VerifyPasswordNoTitle(checkResult.Substring(2) + StringDecoder.StringEntry317(), StringDecoder.StringEntry7(), Session.GetEmergencyPassword()))
                        {
                            return;
                        }


                        Globals.GetSetting(StringDecoder.StringEntry149());
                        if (Globals.Now() > Convert.ToDateTime(Session.GetExamStart(null), CultureInfo.GetCultureInfo(StringDecoder.StringEntry104())))
                        {
                            if (!InputDialog.VerifyPasswordNoTitle(StringDecoder.StringEntry318(), Session.GetProctorPassword(), Session.GetEmergencyPassword()))
                            {
                                return;
                            }
                        }
                        string reply = StringDecoder.StringEntry7();
                        try
                        { 
                            reply = Globals.Fetch(Session.GetActiveHost() + StringDecoder.StringEntry319() + id + StringDecoder.StringEntry320() + seat + StringDecoder.StringEntry321() + name+ StringDecoder.StringEntry322()+ room, StringDecoder.StringEntry7());
                        }
                        catch(Exception)
                        {
                            reply = StringDecoder.StringEntry7();
                        }
                       
                        reply=reply.Trim();
                        if (!reply.Contains(StringDecoder.StringEntry323()))
                        if (!InputDialog.VerifyPasswordNoTitle(StringDecoder.StringEntry324(), StringDecoder.StringEntry7(), Session.GetEmergencyPassword()))
                        {
                              
                            return;
                        }
                    }
                    Globals.ExamId = id;

                    Globals.ExamSeat = seat;
                    Globals.ExamName = name;
                    Globals.ExamKey = key;
                    
                    Globals.ExamRoom = room;
                    Globals.ExamSubject = subject;
                    
                    Globals.ApplySignIn();

                    Session.RunInSta(new ThreadStart(Globals.SignInExam));
                    Session.Log(StringDecoder.StringEntry325());
                }
                catch (Exception ex)
                {
                    Session.ShowMessage(ex.ToString());
                }
                return;
            }
            else if (refUrl.Contains(StringDecoder.StringEntry326()))
            {
                if (Session.GetCurrentMode() == StringDecoder.StringEntry175() && refUrl.Contains(StringDecoder.StringEntry327()))
                {
                    string addurl = StringDecoder.StringEntry7();
                    if (!refUrl.Contains(StringDecoder.StringEntry145()))
                    {
                        addurl += FileHelper.EncodePair(StringDecoder.StringEntry145(), LocalStore.ReadUser()) + StringDecoder.StringEntry328() + LocalStore.ReadUser();
                    }
                    if (!refUrl.Contains(StringDecoder.StringEntry146()))
                    {
                        addurl += FileHelper.EncodePair(StringDecoder.StringEntry146(), Session.GetCurrentMode()) + StringDecoder.StringEntry220() + Session.GetCurrentMode();
                    }
                    if (addurl != StringDecoder.StringEntry7())
                    {
                        if (!refUrl.Contains(StringDecoder.StringEntry233()))
                        {
                            refUrl = refUrl + StringDecoder.StringEntry233();
                        }
                        e.Cancel = true;
                        Navigate(refUrl + addurl);
                    }
                }
                return;
            }
            else if (refUrl.Contains(StringDecoder.StringEntry301()))
            {
                return;
            }
            else if (refUrl.Contains(StringDecoder.StringEntry329()))
            {
                return;
            }
            string t = (string)Session.ServerSettings.p_撰題協定;
            t = t.Replace(StringDecoder.StringEntry326(),StringDecoder.StringEntry7());
            if(Session.GetCurrentMode()!=StringDecoder.StringEntry175())
                t = StringDecoder.StringEntry330() ;
            if (e.Url.ToString().IndexOf(t + StringDecoder.StringEntry100()) > -1)
            {
                e.Cancel = true;
                Session.HandleCodingProtocol(e.Url.ToString());
            }
        }
        void this_Doc_openUrl(object sender, HtmlElementEventArgs e) // webbrowser1_Click
        {
            try
            {
                if (!e.ReturnValue) return;
                HtmlElement element = Document.ActiveElement;
                bool pageOpen = FeatureFlags.LinkEditing.IsOn();
                if (linkRewriteEnabled &&pageOpen )
                {
                    string tag = element.TagName;
                    string ovalue = element.GetAttribute(StringDecoder.StringEntry294());
                    if (tag.ToLower()==StringDecoder.StringEntry331()||tag.ToLower()==StringDecoder.StringEntry332())
                    {
                        if (ovalue.ToLower() != StringDecoder.StringEntry295())
                        {
                            string HrefV = InputDialog.PromptText(element.GetAttribute(StringDecoder.StringEntry291()));
                            if (HrefV != StringDecoder.StringEntry7())
                            {
                                element.SetAttribute(StringDecoder.StringEntry291(), HrefV);
                            }
                        }
                    }
                }
                string operName = element.GetAttribute(StringDecoder.StringEntry333());
                string oper = element.GetAttribute(StringDecoder.StringEntry334());
                string name = element.GetAttribute(StringDecoder.StringEntry335());
                if (operName == null || StringDecoder.StringEntry7() == operName)
                {
                    return;
                }
                   
                e.BubbleEvent = false;
				e.ReturnValue=false;
                if (operName == StringDecoder.StringEntry336())
                {
                }
                else if (operName == StringDecoder.StringEntry337())
                {
                    Session.HandleCodingProtocol(oper);
                }
				else if (operName == StringDecoder.StringEntry338())
				{
					BrowserForm.Launch(name, Session.GetActiveHost()+StringDecoder.StringEntry70()+oper, Session.GetActiveHost());
				}
             else
                 {
                   Session.Log(operName + StringDecoder.StringEntry71() + oper);
                   this.RouteOperation(operName, oper);
                 }
            }
            catch
            {
                Session.Log(StringDecoder.StringEntry339());
            }
        }
        string RouteOperation(string operName, string oper)
        {
            for (Type contain = Parent.GetType(); contain != null; contain = contain.BaseType)
            {
                if (contain == typeof(BaseUserControl))
                {
                    return ((BaseUserControl)Parent).ResolveText(operName, oper);
                }
                if (contain == typeof(DockContentBase))
                {
                    return ((DockContentBase)Parent).ResolveText(operName, oper);
                }
                if (contain == typeof(IxvaLix.WebActionForm))
                {
                    return ((IxvaLix.WebActionForm)Parent).接訊(operName, oper);
                }
            }
            return StringDecoder.StringEntry7();

        }
		
		
		public override bool PreProcessMessage(ref Message m)
		{
		 if (m.Msg == 0x101)
            {
                if (m.WParam.ToInt32() == ((int)Keys.F5))
                {
					if(refreshCallback!=null)
					refreshCallback();
					else
					Refresh(WebBrowserRefreshOption.Completely);
		              return true;
                }
            }
            return base.PreProcessMessage(ref m);
		}
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AllowWebBrowserDrop = false;
            this.CausesValidation = false;
            this.IsWebBrowserContextMenuEnabled = false;
            this.ScriptErrorsSuppressed = true;
            this.WebBrowserShortcutsEnabled = false;
            this.ResumeLayout(false);
        }
    }
}
