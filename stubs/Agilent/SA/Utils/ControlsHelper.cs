// Stand-in for the host's ControlsHelper: runs a delegate on a control's UI thread, or at once when the control has no window yet.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Utils {
    public static class ControlsHelper {
        /// <summary>The size text takes when drawn with font.</summary>
        public static System.Drawing.SizeF MeasureStringSize(System.Drawing.Graphics g, string text, System.Drawing.Font font) {
            return g.MeasureString(text ?? string.Empty, font);
        }

        public static void SafeBeginInvoke(Control control, MethodInvoker method) {
            SafeBeginInvoke(control, (Delegate)method);
        }

        public static void SafeBeginInvoke(Control control, Delegate method, params object[] args) {
            if (method == null)
                return;
            if (control != null && control.IsDisposed)
                return;
            if (control != null && control.IsHandleCreated) {
                control.BeginInvoke(method, args);
                return;
            }
            // A control without a window yet, called from another thread: the call goes to the thread of the
            // application's windows.
            Form main = System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null;
            if (main != null && main.IsHandleCreated && main.InvokeRequired) {
                main.BeginInvoke(method, args);
                return;
            }
            method.DynamicInvoke(args);
        }
    }
}
