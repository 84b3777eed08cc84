// Stand-in for the host's ControlsHelper: runs a delegate on a control's UI thread, or at once when the control has no window yet.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Utils {
    public static class ControlsHelper {
        /// <summary>Runs the delegate on the control's UI thread and waits for it, at most timeout ms.</summary>
        public static void SafeInvoke(Control control, Delegate method, int timeout) {
            if (method == null || (control != null && control.IsDisposed))
                return;
            if (control == null || !control.IsHandleCreated || !control.InvokeRequired) {
                method.DynamicInvoke();
                return;
            }
            IAsyncResult r = control.BeginInvoke(method);
            r.AsyncWaitHandle.WaitOne(timeout);
        }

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
                // A queued call that fails is reported, as the host's window thread would (the queue itself drops it).
                control.BeginInvoke(new MethodInvoker(() => {
                    try { method.DynamicInvoke(args); } catch (System.Reflection.TargetInvocationException e) { Console.Error.WriteLine("error: queued call: " + e.InnerException); }
                }));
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
