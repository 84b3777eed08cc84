// Stand-in for the host's PvTFallGraphTDLTE: the TD-LTE falling edge graph of power vs time, drawn as the TD-SCDMA envelope graph draws (traces, markers, ramp lines), each point at its time, so that the axis the view sets shows the burst's falling edge.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTFallGraphTDLTE : PvTRFEnvelopeGraphTDSCDMA {
        public PvTFallGraphTDLTE() {
            PointsAtX = true;
        }

        /// <summary>The IF bandwidth shown with the graph.</summary>
        public double IFBW { get; set; }
    }
}
