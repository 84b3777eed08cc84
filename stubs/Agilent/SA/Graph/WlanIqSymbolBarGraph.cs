// Stand-in for the host's WLAN error vs subcarrier bar graph: the symbol graph, whose first trace takes a result
// list, one value a subcarrier from the given first subcarrier.
using Keysight.SA.Data;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanIqSymbolBarGraph : IqErrorVsSymbolGraph {
        /// <summary>Whether the graph draws its traces as a plain graph rather than as bars.</summary>
        public bool NormalGraph { get; set; }

        public void setArray(SAListParameter<float> values, int firstSubcarrier) {
            float[] v = values == null ? new float[0] : (float[])values.Value;
            double[] x = new double[v.Length], y = new double[v.Length];
            for (int i = 0; i < v.Length; i++) {
                x[i] = firstSubcarrier + i;
                y[i] = v[i];
            }
            Traces[0].Update(x, y);
            Invalidate();
        }
    }
}
