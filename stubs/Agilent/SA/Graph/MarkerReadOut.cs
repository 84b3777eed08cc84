// Stand-in for the host's marker readout of a graph: two text lines (the marker's x and y) shown in the graph's corner.
namespace Agilent.SA.Graph {
    public class MarkerReadOut {
        public TextDisplay FirstLineText { get; } = new TextDisplay("X", "");
        public TextDisplay SecondLineText { get; } = new TextDisplay("Y", "");
    }
}
