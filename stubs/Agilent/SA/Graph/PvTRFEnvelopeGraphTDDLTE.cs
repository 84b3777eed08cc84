// Stand-in for the host's PvTRFEnvelopeGraphTDDLTE: the TD-LTE power vs time graph (RF envelope, hold and limit traces, markers, lines), as the TD-SCDMA one draws it, with its time per sample text.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraphTDDLTE : PvTRFEnvelopeGraphTDSCDMA {
        public TextDisplay TimePerSampleTextDisplay { get; } = new TextDisplay("Time/Sample", "s");
    }
}
