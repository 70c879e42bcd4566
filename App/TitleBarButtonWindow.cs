using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
namespace App
{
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
}
