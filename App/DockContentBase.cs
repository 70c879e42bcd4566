using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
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
        public MainProgram.XNode workspace;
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
            string extension = workspace.m_att[StringDecoder.StringEntry270()];
            MainProgram.XNode contentNode = workspace.GetNodeByKey(StringDecoder.StringEntry271());
			string content = StringDecoder.StringEntry7();
			if(contentNode!=null)
				content =contentNode.p_value;
			
			if(extension!=StringDecoder.StringEntry7())
			FileHelper.WriteText(content, art+StringDecoder.StringEntry19()+Name+extension, StringDecoder.StringEntry7(), Title);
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
}
