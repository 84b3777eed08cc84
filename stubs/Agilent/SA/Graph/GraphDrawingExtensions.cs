// Stand-in for the host graph's drawing setters called with arrays: a complex trace from double I/Q arrays, and the
// per-trace symbol types and colours of a draw order (kept as the first trace's, which the plain drawing uses).
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    public static class GraphDrawingExtensions {
        /// <summary>Takes the first length I/Q pairs of a complex trace.</summary>
        public static void UpdateComplexTrace(this BasicTrace trace, double start, double delta, double[] i, double[] q, int length) {
            int n = System.Math.Max(0, System.Math.Min(length, System.Math.Min(i.Length, q.Length)));
            double[] x = new double[n], y = new double[n];
            System.Array.Copy(i, x, n);
            System.Array.Copy(q, y, n);
            trace.XData = x;
            trace.Data = y;
            trace.NumValidPoints = n;
        }

        public static void SetSymTypes(this DrawOrder order, SymbolDrawType[] types) {
            order.SymType = types;
        }

        public static void SetSymColors(this DrawOrder order, Color[] colors) {
            if (colors.Length > 0) order.SymColor = colors[0];
        }

        public static void SetGraphType(this DrawOrder order, GraphDrawType[] types) {
            order.SymStateShape = types;
        }
    }
}
