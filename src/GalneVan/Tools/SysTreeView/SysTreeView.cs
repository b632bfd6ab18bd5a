/*
 * Makes a tree view draw through its own double-buffered paint path. OnPaint has the native
 * control print its client area into the buffer's device context, and background erase messages
 * are swallowed.
 */
using System;
using System.Windows.Forms;

namespace GalneVan.Tools.SysTreeView
{
    public class SysTreeView : TreeView
    {
        public SysTreeView()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_PRINTCLIENT = 0x0318;
        private const int PRF_CLIENT = 0x00000004;

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.GetStyle(ControlStyles.UserPaint))
            {
                Message m = new Message();
                m.HWnd = this.Handle;
                m.Msg = WM_PRINTCLIENT;
                // The HDC is borrowed from the Graphics and has to be released before base.OnPaint
                // uses that Graphics again.
                m.WParam = e.Graphics.GetHdc();
                m.LParam = (IntPtr)PRF_CLIENT;
                DefWndProc(ref m);
                e.Graphics.ReleaseHdc(m.WParam);
            }
            base.OnPaint(e);
        }

        private const int WM_PAINT = 0x000F;

        protected override void WndProc(ref Message aMessage)
        {
            switch (aMessage.Msg)
            {
                case WM_ERASEBKGND:
                    // Returning 1 reports the background as already erased, so the control skips
                    // clearing it before painting.
                    aMessage.Result = (System.IntPtr)1;
                    break;
                default:
                    base.WndProc(ref aMessage);
                    break;
            }
        }
    }
}
