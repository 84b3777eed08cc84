// Stand-in for the host's PconRfEnvelopeGraph: the power step RF envelope (chip power) graph; besides the common annotations it
// shows the access burst threshold and the detected preamble signature.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PconRfEnvelopeGraph : PconGraph {
        public TextDisplay PRACHThresholdText { get; } = new TextDisplay("PRACH Threshold", "dBm") { Visible = false };
        public TextDisplay PreambleSignatureText { get; } = new TextDisplay("Preamble Signature", "") { FormatType = "N0", Visible = false };

        protected override TextDisplay[] AnnotationItems() {
            System.Collections.Generic.List<TextDisplay> items = new System.Collections.Generic.List<TextDisplay>(base.AnnotationItems());
            items.Add(PRACHThresholdText);
            items.Add(PreambleSignatureText);
            return items.ToArray();
        }
    }
}
