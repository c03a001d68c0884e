/*
 * Keeps a WinForms browser in a borderless form over a WPF element. Each layout pass of the
 * element, and each move of its window, recomputes the form's screen bounds. The form is first
 * shown once the element has a presentation source, owned by that element's window, and
 * closeWindow detaches and disposes it.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Solredex.CC.WebBrowserHelper
{
    /// <summary>
    /// A WebBrowser in a borderless form, owned by the element's window and kept over the element.
    /// </summary>
    public class WebBrowserOverlayWF
    {
        FrameworkElement m_Target;
        Window m_Owner;
        Form m_Form = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false };

        public WebBrowser WebBrowser { get; private set; }

        public WebBrowserOverlayWF(FrameworkElement target)
        {
            m_Target = target;
            WebBrowser = new WebBrowser { Dock = DockStyle.Fill };
            m_Form.Controls.Add(WebBrowser);
            target.LayoutUpdated += this.target_LayoutUpdated;
        }

        void target_LayoutUpdated(object sender, EventArgs e)
        {
            // LayoutUpdated stays attached after closeWindow, so this check turns later passes
            // into no-ops.
            if (m_Form.IsDisposed || PresentationSource.FromVisual(m_Target) == null)
            {
                return;
            }
            if (m_Owner == null)
            {
                m_Owner = Window.GetWindow(m_Target);
                m_Owner.LocationChanged += this.target_LayoutUpdated;
                var owner = new NativeWindow();
                // Wrapping the WPF handle in a NativeWindow lets the form take that window as its
                // owner; the handle is released once Show returns.
                owner.AssignHandle(new WindowInteropHelper(m_Owner).Handle);
                m_Form.Show(owner);
                owner.ReleaseHandle();
            }
            var topLeft = m_Target.PointToScreen(new Point());
            // Both corners go through PointToScreen so that DPI scaling applies, and corners at
            // 100,200 and 500,500 give bounds of 100,200,400,300.
            var size = m_Target.PointToScreen(new Point(m_Target.ActualWidth, m_Target.ActualHeight)) - topLeft;
            m_Form.SetBounds((int)topLeft.X, (int)topLeft.Y, (int)size.X, (int)size.Y);
        }

        public void showWindow()
        {
            m_Form.Show();
        }

        public void hiddenWindow()
        {
            m_Form.Hide();
        }

        public void closeWindow()
        {
            if (m_Owner != null)
            {
                m_Owner.LocationChanged -= this.target_LayoutUpdated;
            }
            m_Form.Dispose();
        }
    }
}
