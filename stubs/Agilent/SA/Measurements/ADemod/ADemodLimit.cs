// Stand-in for the engine's analog demod limit line: its points, whether it is on, and its points placed on the
// raw demod waveform's time axis.
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod {
    public class ADemodLimit {
        /// <summary>The points of a limit line.</summary>
        public class LimitLine : List<double> {
            public SAListValue<double> GetSAListValue() { return new SAListValue<double>(ToArray()); }
        }

        public bool On { get; set; }
        public LimitLine LimitLineX { get; } = new LimitLine();
        public LimitLine LimitLineY { get; } = new LimitLine();
        public LimitLine LimitLineXDisplay { get; } = new LimitLine();
        public LimitLine LimitLineYDisplay { get; } = new LimitLine();

        /// <summary>Copies the points that fall on the time axis (ten divisions of scalePerDiv placed at the reference)
        /// into the display lists.</summary>
        public void BuildLimitLineForDisplay(double xRef, double scalePerDiv, XRefPosition position,
            LimitLine x, LimitLine y, LimitLine xDisplay, LimitLine yDisplay) {
            double start = position == XRefPosition.Center ? xRef - 5 * scalePerDiv
                : position == XRefPosition.RightEdge ? xRef - 10 * scalePerDiv : xRef;
            double stop = start + 10 * scalePerDiv;
            xDisplay.Clear();
            yDisplay.Clear();
            for (int i = 0; i < x.Count && i < y.Count; i++) {
                if (x[i] < start || x[i] > stop) continue;
                xDisplay.Add(x[i]);
                yDisplay.Add(y[i]);
            }
        }
    }
}
