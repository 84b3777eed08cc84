// Stand-in for the host's marker readout of a graph: two lines of text at its top right.
namespace Agilent.SA.Graph.ChannelPower {
    public class MarkerReadOut {
        public TextDisplay FirstLineText { get; set; } = new TextDisplay("", "");
        public TextDisplay SecondLineText { get; set; } = new TextDisplay("", "");
    }
}
