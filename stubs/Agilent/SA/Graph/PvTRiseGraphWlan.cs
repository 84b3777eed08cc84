// Stand-in for the host's WLAN power vs time rising edge graph: the rise graph of power vs time with its ramp-up lines (drawn while visible) and marker moves.
using System;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRiseGraphWlan : PvTRiseGraph {
        public event EventHandler SelectMarkerXChanged;

        public readonly VertDisplayLine RampUpStartLine = new VertDisplayLine();
        public readonly VertDisplayLine RampUpStopLine = new VertDisplayLine();

        /// <summary>Draws each visible ramp line at its time, where that lies on the axis.</summary>
        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            foreach (VertDisplayLine line in new[] { RampUpStartLine, RampUpStopLine })
                if (line.Visible && line.Value >= XStart && line.Value <= XStop) line.Draw(Coordinate, e.Graphics);
        }

        /// <summary>Tells the listeners that the selected marker was moved on the graph.</summary>
        public void RaiseSelectMarkerXChanged() { SelectMarkerXChanged?.Invoke(this, EventArgs.Empty); }
    }
}
