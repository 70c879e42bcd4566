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
    public class PlainDockForm : DockContentBase
    {
        private System.ComponentModel.IContainer components = null;
        public PlainDockForm()
        {
            InitializeComponent();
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = StringDecoder.IL();
        }
    }

    public class ControlHostForm : DockContentBase
    {
        private System.ComponentModel.IContainer components = null;
        public DocumentView View = new DocumentView();
        public ControlHostForm()
        {
            InitializeComponent();
            this.Controls.Add(View);
            View.Dock = DockStyle.Fill;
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = StringDecoder.Il();
        }
    }

    public class DockContentBase : DockContent
    {
        public MainProgram.XNode session;
        private System.ComponentModel.IContainer components = null;
        public DockContentBase()
        {
            InitializeComponent();
        }
        virtual public void OnLinkOpened(string art, string Name, string Title)
        {
        }
        virtual public void OnLinkClicked(string art, string Name, string Title)
        {
        }
        virtual public void OnTitleChanged(string art)
        {
        }
        virtual public void OnPathChanged(string art)
        {
        }
        public void OpenInBrowser(string art, string Name, string Title)
        {
            string m1on = session.m_att[StringDecoder.StringEntry270()];
            MainProgram.XNode v1 = session.GetNodeByKey(StringDecoder.StringEntry271());
			string nOn = StringDecoder.StringEntry7();
			if(v1!=null)
				nOn =v1.p_value;
			
			if(m1on!=StringDecoder.StringEntry7())
			FileHelper.WriteText(nOn, art+StringDecoder.StringEntry19()+Name+m1on, StringDecoder.StringEntry7(), Title);
        }
        virtual public string ResolveText(string Name, string num)
        {
            return StringDecoder.StringEntry7();
        }
        virtual public void OnNameChanged(string art)
        {
        }
        virtual public void OnCaptionChanged(string art)
        {
        }
        virtual public void OnUrlChanged(string Art)
        {
        }
        virtual public void OnFooterChanged(string Art)
        {
        }
        virtual public void OnStatusText(string Art)
        {
        }
        virtual public void OnDepthChanged(int Art)
        {
        }
        virtual public void OnTooltipChanged(string Art)
        {
        }

        virtual public void OnStateChanged(RangeMap Art, string Content)
        {
        }
        virtual public void OnActiveChanged(bool Name)
        {
        }
        virtual public void OnIconChanged(string Name)
        {
        }
        virtual public void OnKeyChanged(string Name)
        {
        }
        public virtual void OnMessage(string Name)
        {
        }
        virtual public int GetPosition()
        {
            return 0;
        }
        virtual public int GetLevel()
        {
            return 0;
        }
        virtual public string GetTitle()
        {
            return StringDecoder.StringEntry7();
        }
        virtual public string GetSubtitle()
        {
            return StringDecoder.StringEntry7();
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
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
            this.Font = new System.Drawing.Font(StringDecoder.StringEntry272(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.HideOnClose = true;
            this.Name = StringDecoder.StringEntry273();
            this.ResumeLayout(false);
        }
    }

    public class TitleBarButtonWindow : NativeWindow
    {
        [DllImport("user32", EntryPoint = "GetWindowDC")]
        public static extern int GetWindowDC(int hWnd);

        [DllImport("user32", EntryPoint = "ReleaseDC")]
        public static extern int ReleaseDC(int hWnd, int hDC);

        [DllImport("user32", EntryPoint = "SetCapture")]
        public static extern int SetCapture(int hwnd);

        [DllImport("user32", EntryPoint = "GetSystemMetrics")]
        public static extern int GetSystemMetrics(int Index);

        private Size wndSize;
        private Form wfrm;
        private const int TitleBarT = 6;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_ACTIVATE = 0x0006;
        private const int WM_PAINT = 0x000F;
        private const int NCWM_SIZE = 0x0005;
        private const int NCWM_NCPAINT = 0x0085;
        private const int NCWM_NCLBUTTONDOWN = 0x00A1;
        private const int SM_CXSIZE = 0x1E;//button width
        private int buttonWidth;// button width (working)
        private const int SM_CYSIZE = 0x1F;//title height
        private int titleHeight;// title height (working)
        public event ClickEventHandler Click;
        public TitleBarButtonWindow(Form ownerForm)
        {
            ownerForm.HandleCreated += new EventHandler(OnHandleCreated);
            ownerForm.HandleDestroyed += new EventHandler(OnHandleDestroyed);
            ownerForm.TextChanged += new EventHandler(OnTextChanged);
            wfrm = ownerForm;
            buttonWidth = GetSystemMetrics(SM_CXSIZE);
            titleHeight = GetSystemMetrics(SM_CYSIZE);
        }
        private void OnHandleCreated(object sender, EventArgs e)
        {
            AssignHandle(((Form)sender).Handle);
        }

        private void OnHandleDestroyed(object sender, EventArgs e)
        {
            ReleaseHandle();
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            DrawButton();
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_LBUTTONUP:
                    // title button entry
                    Point p = new Point((int)m.LParam) - new Size(wfrm.PointToClient(wfrm.Location));
                    if (HitTest(p.X, p.Y) && Click != null)
                        Click(this, new EventArgs());
                    break;
                case NCWM_NCLBUTTONDOWN:
                    Point t = new Point((int)m.LParam) - new Size(wfrm.Location);
                    if (HitTest(t.X, t.Y))
                        SetCapture((int)(wfrm.Handle));
                    break;
                case NCWM_SIZE: //window size changed
                    wndSize = new Size(new Point((int)m.LParam));
                    break;
            }
            if (m.Msg == WM_ACTIVATE || m.Msg == NCWM_SIZE || m.Msg == NCWM_NCPAINT || m.Msg == WM_PAINT)
            {
                DrawButton();
            }
            base.WndProc(ref m);
        }
        
        public bool HitTest(int x, int y)//in close button
        {
            x = x - (wndSize.Width - 4 * buttonWidth + 6);
            y = y - 6;
            if (x >= 0 && x <= buttonWidth)
                if (y >= 0 && y <= titleHeight)
                    return true;
            return false;
        }
        public void DrawButton()
        {
            int hdc = GetWindowDC((int)wfrm.Handle);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHdc((IntPtr)hdc))
            {
                int x = wndSize.Width - 4 * buttonWidth + 6;
                int y = TitleBarT;
                int w = buttonWidth - 2;
                int h = titleHeight - 4;
                Pen gray = SystemPens.ControlDark;
                Pen white = SystemPens.ControlLightLight;
                Pen black = SystemPens.ControlDarkDark;
                g.DrawLine(white, x, y, x + w - 1, y);
                g.DrawLine(gray, x + w - 2, y + 1, x + w - 2, y + h - 2);
                g.DrawLine(white, x, y, x, y + h - 1);
                g.DrawLine(gray, x + 1, y + h - 2, x + w - 2, y + h - 2);
                g.DrawLine(black, x + w - 1, y, x + w - 1, y + h - 1);
                g.DrawLine(black, x, y + h - 1, x + w - 1, y + h - 1);
                g.FillRectangle(SystemBrushes.Control, x + 1, y + 1, w - 3, h - 3);
                g.FillRectangle(SystemBrushes.ControlText, x + w * 0.5f, y + h * 0.6f, w * 0.15f, h * 0.15f);
            }
            ReleaseDC((int)wfrm.Handle, hdc);
        }
    }

    public class BaseUserControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        public BaseUserControl()
        {
            InitializeComponent();
        }
        virtual public string ResolveText(string Name, string num)
        {
            return StringDecoder.StringEntry7();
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
    class InternalPlaceholder
    {
        public InternalPlaceholder()
        {
        }
    }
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
            string tester = StringDecoder.StringEntry304();
            string frun = refUrl;
            if (frun.Contains(tester))
            {
                int first = frun.IndexOf(tester) + tester.Length;
                int end = frun.IndexOf(',', first);
                if (end < 0)
                    end = frun.Length;
                fromAdvid = frun.Substring(first, end - first).Replace(StringDecoder.StringEntry68(),StringDecoder.StringEntry7()).Replace(StringDecoder.StringEntry66(),StringDecoder.StringEntry7());
            }
            if (refUrl.Contains(StringDecoder.StringEntry305()))
            {
                e.Cancel = true;
                if (!LocalStore.F())
                {
                    Session.BrowserUrl = fromAdvid;
                    LocalStore.G();
                    this.readCookie();
                    Globals.SignInWithCookie();
                    if (Globals.GetSetting(StringDecoder.StringEntry161()).StartsWith(StringDecoder.StringEntry166()))
                    {
                        e.Cancel = false;
                        LocalStore.g();
                        Session.StatusDisplay.B();
                    }
                }
                return;
            }
            else if (refUrlupper.StartsWith(StringDecoder.StringEntry306()))
            {
                e.Cancel = true;
                string[] tsar = refUrlupper.Substring(4).Split(new string[] { StringDecoder.StringEntry307() }, StringSplitOptions.RemoveEmptyEntries);
                if (tsar.Length != 6)
                {
                    
                    Session.ShowMessage(StringDecoder.StringEntry308());
                    return;
                }
                try
                {
                    
                    Session.Log(StringDecoder.StringEntry309());
                    bool nowhave=true;
                    string first=FilterKey(tsar[0]);
                    string second=FilterKey(tsar[1]);

                    string third=FilterKey(tsar[2]);

                    string fourth=FilterKey(tsar[3]);
                    string fifth=FilterKey(tsar[4]);
                    string sixth = FilterKey(tsar[5]);
                    
                    if (first.ToLower() == StringDecoder.StringEntry310())
                    {
                        nowhave = false;
                        second = StringDecoder.StringEntry311() + second;
                        first = first = Globals.NewId();
                        third = StringDecoder.StringEntry311() + third;
                        fourth = StringDecoder.StringEntry311() + fourth;
                        fifth = StringDecoder.StringEntry311() + fifth;
                        sixth = StringDecoder.StringEntry311() + sixth;
                    }
                    else if(first==Session.GetExamPassword())
                    {
                        nowhave = false;
                        string headT=Session.GetExamPassword().Substring(0,1)+StringDecoder.StringEntry6();
                        second=headT+second;
                        first = first = headT + Globals.NewId();
                        fourth = headT + sixth+ third;
                        third = headT + third;
                    }
                    else if (first.StartsWith(StringDecoder.StringEntry312(), StringComparison.Ordinal))
                    {
                        nowhave = true;
                        fourth = sixth + third;
                    }
                    if (nowhave)
                    {           
                        if(first==StringDecoder.StringEntry313())
                        {
                            if (!InputDialog.VerifyPasswordNoTitle(StringDecoder.StringEntry314(),Session.GetProctorPassword(),Session.GetEmergencyPassword()))
                            {
                                return;
                            }
                            string aq;
                            while (true)
                            {
                                aq = InputDialog.PromptMessage(StringDecoder.StringEntry315()).Trim();
                                if (aq == StringDecoder.StringEntry7())
                                {
                                    return;
                                }
                                if (Globals.CheckId(ref aq))
                                    break;
                            }
                            first = aq;
                        }
                        else
                        {
                            if (!Globals.CheckId(ref first))
                            {
                                return;
                            }
                        }
                        string firstW = Globals.CheckStudent(second);
                        if (firstW.Substring(0, 2) == StringDecoder.StringEntry316())
                        {
                            third = Globals.ExamName;
                            fourth = Globals.ExamKey;
                            fifth = Globals.ExamRoom;
                        }
                        else if (first.Substring(0, 4) == StringDecoder.StringEntry312())
                        {
                            firstW = StringDecoder.StringEntry316();
                        }
                        if (firstW.Substring(0, 2) != StringDecoder.StringEntry316() && !InputDialog.VerifyPasswordNoTitle(firstW.Substring(2) + StringDecoder.StringEntry317(), StringDecoder.StringEntry7(), Session.GetEmergencyPassword()))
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
                        string networkInter = StringDecoder.StringEntry7();
                        try
                        { 
                            networkInter = Globals.Fetch(Session.GetActiveHost() + StringDecoder.StringEntry319() + first + StringDecoder.StringEntry320() + second + StringDecoder.StringEntry321() + third+ StringDecoder.StringEntry322()+ fifth, StringDecoder.StringEntry7());
                        }
                        catch(Exception)
                        {
                            networkInter = StringDecoder.StringEntry7();
                        }
                       
                        networkInter=networkInter.Trim();
                        if (!networkInter.Contains(StringDecoder.StringEntry323()))
                        if (!InputDialog.VerifyPasswordNoTitle(StringDecoder.StringEntry324(), StringDecoder.StringEntry7(), Session.GetEmergencyPassword()))
                        {
                              
                            return;
                        }
                    }
                    Globals.ExamId = first;

                    Globals.ExamSeat = second;
                    Globals.ExamName = third;
                    Globals.ExamKey = fourth;
                    
                    Globals.ExamRoom = fifth;
                    Globals.ExamSubject = sixth;
                    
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
                        addurl += FileHelper.EncodePair(StringDecoder.StringEntry145(), LocalStore.c()) + StringDecoder.StringEntry328() + LocalStore.c();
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
            string t = (string)Session.ServerSettings.A;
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
                bool pageOpen = FeatureFlags.AutoFill.E();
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
