// Stand-in for the host's power calibration envelope graph: the RF envelope over time with the measured steps' time bars shaded
// over it; draws as the draw engine graph does, its time axis in seconds.
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IQEnvelopePCalGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public IQEnvelopePCalGraph() : base(1) {
            XUnit = "s";
            PointsAtX = true;
        }

        /// <summary>The time bars, one a step; only the visible ones are drawn.</summary>
        public PowerCalBarGraph[] TimeBars { get; set; } = new PowerCalBarGraph[0];

        /// <summary>The number of samples, as the parameter formats it.</summary>
        public new string NumOfSamplesText { get; set; }

        protected override void OnDrawBeforeData(DrawTraceEventArgs e) {
            CoordMap map = Coordinate;
            foreach (PowerCalBarGraph bar in TimeBars) {
                if (bar == null || !bar.Visible) continue;
                float x1 = map.XTransformFloat(bar.XStart), x2 = map.XTransformFloat(bar.XStop);
                int top = map.VertIntRange.RangeBegin, bottom = map.VertIntRange.RangeEnd;
                using (Brush brush = new SolidBrush(bar.BarPassColor))
                    e.Graphics.FillRectangle(brush, System.Math.Min(x1, x2), top, System.Math.Abs(x2 - x1), bottom - top);
            }
        }
    }
}
