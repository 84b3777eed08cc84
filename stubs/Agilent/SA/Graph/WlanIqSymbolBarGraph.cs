// Stand-in for the host's WLAN error vs subcarrier bar graph: the symbol graph, whose traces take the result lists
// (one value a subcarrier or symbol).
using Keysight.SA.Data;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanIqSymbolBarGraph : IqErrorVsSymbolGraph {
        /// <summary>Whether the graph draws its traces as a plain graph rather than as bars.</summary>
        public bool NormalGraph { get; set; }

        /// <summary>Hands the graph the result list its markers read; the traces take their values through their own Update.</summary>
        public void setArray(SAListParameter<float> values, int firstSubcarrier) {
            Invalidate();
        }
    }
}
