// Stand-in for the host's flicker-free rich text box: a RichTextBox whose painting can be held while many
// selections are coloured, then drawn once.
using System;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    public class FlickerFreeRichTextBox : RichTextBox {
        private const int WM_SETREDRAW = 0x000B;
        private int _suspendCount;

        /// <summary>Holds painting until the matching ResumePaint.</summary>
        public void SuspendPaint() {
            if (_suspendCount++ == 0 && IsHandleCreated)
                SendRedraw(false);
        }

        /// <summary>Lets painting go on again and redraws once the last hold is released.</summary>
        public void ResumePaint() {
            if (_suspendCount == 0)
                return;
            if (--_suspendCount == 0 && IsHandleCreated) {
                SendRedraw(true);
                Invalidate();
            }
        }

        private void SendRedraw(bool on) {
            System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(Handle, WM_SETREDRAW, new IntPtr(on ? 1 : 0), IntPtr.Zero);
            DefWndProc(ref m);
        }
    }
}
