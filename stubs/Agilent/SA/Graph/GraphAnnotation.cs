// Stand-in for the host's graph annotation: the x axis annotation items (bandwidths, frequency offset) a result can show or hide.
namespace Agilent.SA.Graph {
    public class GraphAnnotation {
        public XAxisAnnotation XAxis { get; } = new XAxisAnnotation();
    }

    public class XAxisAnnotation {
        public TextDisplay Vbw { get; } = new TextDisplay("VBW", "");
        public TextDisplay Rbw { get; } = new TextDisplay("Res BW", "");
        public TextDisplay FreqOffset { get; } = new TextDisplay("Freq Offset", "") { Visible = false };
        // The x axis's left and right annotation (centre and span, or start and stop).
        public TextDisplay X1 { get; } = new TextDisplay("", "");
        public TextDisplay X2 { get; } = new TextDisplay("", "");
    }
}
