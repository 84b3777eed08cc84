// Stand-in for the host graph's marker readout: the two lines (x and y of the selected marker) shown over the graph.
namespace Agilent.SA.Graph {
    public class MarkerReadOut {
        public MarkerReadOut() {
            FirstLineText = new TextDisplay("MarkerX", "s");
            SecondLineText = new TextDisplay("MarkerY", "dBm");
        }

        public TextDisplay FirstLineText { get; private set; }
        public TextDisplay SecondLineText { get; private set; }
    }
}
