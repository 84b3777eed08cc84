// Stand-in for the host's PvTRiseGraphTDLTE: the TD-LTE rising edge graph of power vs time, drawn as the TD-SCDMA envelope graph draws (traces, markers, ramp lines), each point at its time, so that the axis the view sets shows the burst's rising edge.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRiseGraphTDLTE : PvTRFEnvelopeGraphTDSCDMA {
        public PvTRiseGraphTDLTE() {
            PointsAtX = true;
        }

        /// <summary>The IF bandwidth shown with the graph.</summary>
        public double IFBW { get; set; }
    }
}
