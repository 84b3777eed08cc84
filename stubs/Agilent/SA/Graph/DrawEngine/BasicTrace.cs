// Stand-in for the host draw engine's basic trace: the Xsa draw engine's trace (values, colour, state, the I/Q
// pairs of a complex trace), under this draw engine's name, with its points as x/y pairs and the font of its labels.
using System.Drawing;

namespace Agilent.SA.Graph.DrawEngine {
    public class BasicTrace : Xsa.Presentation.DrawEngineBase.BasicTrace {
        /// <summary>The points held, each its x and y value (the index where the trace has no x values); resized and
        /// written point by point.</summary>
        public RawTraceData RawData {
            get { return new RawTraceData(this); }
        }

        public BasicTrace() {
        }

        /// <summary>A trace of the graph <paramref name="parent"/> drawn in <paramref name="normalColor"/> (<paramref name="viewColor"/> while viewed), number <paramref name="index"/> there.</summary>
        public BasicTrace(Color normalColor, Color viewColor, Agilent.SA.Graph.DisplayBase parent, int index) {
            NormalColor = normalColor;
            ViewColor = viewColor;
            ParentDisplay = parent;
            Index = index;
        }

        /// <summary>The graph the trace belongs to, and its number there (-1 for none).</summary>
        public Agilent.SA.Graph.DisplayBase ParentDisplay { get; private set; }
        public int Index { get; private set; } = -1;

        /// <summary>Takes numPoints points of the x and y values, the first numValidPoints of them valid.</summary>
        public virtual void Update(double[] xPos, double[] yPos, int numPoints, int numValidPoints) {
            RawData.ReSize(numPoints);
            for (int i = 0; i < numValidPoints; i++) RawData.Update(i, xPos[i], yPos[i]);
            NumValidPoints = numValidPoints;
        }

        /// <summary>Draws the valid points joined by lines in the trace's colour.</summary>
        public virtual void Draw(Agilent.SA.Graph.CoordMap m, Graphics g) {
            if (!On || NumValidPoints < 2) return;
            using (Pen p = new Pen(CurrentColor))
                for (int i = 0; i < NumValidPoints - 1; i++)
                    g.DrawLine(p, m.TransformStr(RawData[i]), m.TransformStr(RawData[i + 1]));
        }

        public Agilent.SA.Graph.TraceDrawMode DrawMode { get; set; }

        /// <summary>Whether a trace of one point is drawn as a line across the graph; kept as set.</summary>
        public bool OnePointLine { get; set; }

        /// <summary>The font of the labels drawn beside the trace.</summary>
        public Font LabelFont { get; set; } = SystemFonts.DefaultFont;

        /// <summary>Takes a new trace: the y values at the x values.</summary>
        public void Update(double[] x, double[] y) {
            XData = x;
            Data = y;
            NumValidPoints = y == null ? 0 : y.Length;
        }
    }
}
