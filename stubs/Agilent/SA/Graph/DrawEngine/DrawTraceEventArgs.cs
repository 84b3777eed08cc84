// Stand-in for the host draw engine's paint hook arguments: the Graphics a display draws on in one pass.
using System;
using System.Drawing;

namespace Agilent.SA.Graph.DrawEngine {
    public class DrawTraceEventArgs : EventArgs {
        public DrawTraceEventArgs(Graphics graphics) {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }
    }
}
