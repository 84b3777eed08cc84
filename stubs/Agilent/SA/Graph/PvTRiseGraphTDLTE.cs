// Stand-in for the host's PvTRiseGraphTDLTE: the TD-LTE rising edge graph of power vs time, drawn as the TD-SCDMA envelope graph draws (traces, markers, ramp lines).
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRiseGraphTDLTE : PvTRFEnvelopeGraphTDSCDMA {
        /// <summary>The IF bandwidth shown with the graph.</summary>
        public double IFBW { get; set; }
    }
}
