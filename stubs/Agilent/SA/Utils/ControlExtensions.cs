// Stand-in for the host's control extension: control.SafeBeginInvoke(method) runs the method on the control's UI thread (see ControlsHelper).
using System.Windows.Forms;

namespace Agilent.SA.Utils {
    public static class ControlExtensions {
        public static void SafeBeginInvoke(this Control control, MethodInvoker method) {
            ControlsHelper.SafeBeginInvoke(control, method);
        }

        /// <summary>The same, named from the method: method.SafeBeginInvoke(control).</summary>
        public static void SafeBeginInvoke(this MethodInvoker method, Control control) {
            ControlsHelper.SafeBeginInvoke(control, method);
        }
    }
}
