// Stand-in for the host's WLAN power vs time falling edge graph: the fall graph of power vs time with its ramp-down lines (drawn while visible) and marker moves.
using System;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTFallGraphWlan : PvTFallGraph {
        public event EventHandler SelectMarkerXChanged;

        public readonly VertDisplayLine RampDownStartLine = new VertDisplayLine();
        public readonly VertDisplayLine RampDownStopLine = new VertDisplayLine();

        /// <summary>Draws each visible ramp line at its time, where that lies on the axis.</summary>
        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            foreach (VertDisplayLine line in new[] { RampDownStartLine, RampDownStopLine })
                if (line.Visible && line.Value >= XStart && line.Value <= XStop) line.Draw(Coordinate, e.Graphics);
        }

        /// <summary>Tells the listeners that the selected marker was moved on the graph.</summary>
        public void RaiseSelectMarkerXChanged() { SelectMarkerXChanged?.Invoke(this, EventArgs.Empty); }
    }
}
