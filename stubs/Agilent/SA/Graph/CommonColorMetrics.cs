// Stand-in for the host's theme colour set: the colours a display draws with under one theme.
using System.Drawing;

namespace Agilent.SA.Graph {
    public class CommonColorMetrics {
        public Color BackColor { get; set; }
        public Color NormalAnnotColor { get; set; }
        public Color GraticuleAnnotationColor { get; set; }
        public Color SelectColor { get; set; }
        public Color DetectorLabelBackgroundColor { get; set; }
        /// <summary>One colour a trace, trace 1 first.</summary>
        public Color[] TraceColors { get; set; }
    }
}
