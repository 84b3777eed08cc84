// Stand-in for the host's WLAN power vs time RF envelope graph: the envelope graph of power vs time with its burst and ramp lines and marker moves.
using System;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraphWlan : PvTRFEnvelopeGraph {
        public event EventHandler SelectMarkerXChanged;

        public readonly VertDisplayLine BurstStartLine = new VertDisplayLine();
        public readonly VertDisplayLine BurstStopLine = new VertDisplayLine();
        public readonly VertDisplayLine RampUpStartLine = new VertDisplayLine();
        public readonly VertDisplayLine RampUpStopLine = new VertDisplayLine();
        public readonly VertDisplayLine RampDownStartLine = new VertDisplayLine();
        public readonly VertDisplayLine RampDownStopLine = new VertDisplayLine();

        /// <summary>Tells the listeners that the selected marker was moved on the graph.</summary>
        public void RaiseSelectMarkerXChanged() { SelectMarkerXChanged?.Invoke(this, EventArgs.Empty); }
    }
}
