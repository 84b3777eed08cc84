// Stand-in for the host's WLAN power vs time falling edge graph: the fall graph of power vs time with its ramp-down lines and marker moves.
using System;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTFallGraphWlan : PvTFallGraph {
        public event EventHandler SelectMarkerXChanged;

        public readonly VertDisplayLine RampDownStartLine = new VertDisplayLine();
        public readonly VertDisplayLine RampDownStopLine = new VertDisplayLine();

        /// <summary>Tells the listeners that the selected marker was moved on the graph.</summary>
        public void RaiseSelectMarkerXChanged() { SelectMarkerXChanged?.Invoke(this, EventArgs.Empty); }
    }
}
