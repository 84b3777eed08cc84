// Stand-in for the host's OrfsRfEnvelopeGraph: the ORFS single offset RF envelope graph (power at the offset over the time of the burst) with the
// start and stop lines of the measured sections of the burst; draws as the draw engine graph does.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class OrfsRfEnvelopeGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public OrfsRfEnvelopeGraph() : base(2) {
        }

        public VertDisplayLine FormerSectionStartLine { get; } = new VertDisplayLine();
        public VertDisplayLine FormerSectionStopLine { get; } = new VertDisplayLine();
        public VertDisplayLine LatterSectionStartLine { get; } = new VertDisplayLine();
        public VertDisplayLine LatterSectionStopLine { get; } = new VertDisplayLine();
    }
}
