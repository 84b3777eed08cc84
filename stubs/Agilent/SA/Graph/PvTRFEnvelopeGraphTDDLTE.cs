// Stand-in for the host's PvTRFEnvelopeGraphTDDLTE: the TD-LTE power vs time graph (RF envelope, hold and limit traces, markers, lines), as the TD-SCDMA one draws it, each point at its time, with its time per sample text.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraphTDDLTE : PvTRFEnvelopeGraphTDSCDMA {
        public PvTRFEnvelopeGraphTDDLTE() {
            PointsAtX = true;
        }

        public TextDisplay TimePerSampleTextDisplay { get; } = new TextDisplay("Time/Sample", "s");
    }
}
