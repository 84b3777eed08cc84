// Stand-in for the host's diagnostic visualizer: its trace window keeps the last trace it was asked to show
// (the stand-in opens no window).
namespace Agilent.SA.Dsp {
    public static class Visualizer {
        public static readonly TraceWindow Trace = new TraceWindow();

        public class TraceWindow {
            public object Shown { get; private set; }

            public void Show(object trace) { Shown = trace; }
        }
    }
}
