// Stand-in for the host's WindowEventArgs: the 1-based result window that is becoming active.
using System;

namespace Agilent.SA.Application.Controls {
    public class WindowEventArgs : EventArgs {
        public WindowEventArgs(int activeWindow) {
            ActiveWindow = activeWindow;
        }

        public int ActiveWindow { get; private set; }
    }
}
