// Stand-in for the host's marker results of a graph.
namespace Agilent.SA.Graph.ChannelPower {
    public class MarkerResults {
        public SelectMarkerText SelectMarkerText { get; } = new SelectMarkerText();
        /// <summary>Whether the readout is shown and whether it reads as a delta.</summary>
        public bool IsVisible { get; set; }
        public bool IsDelta { get; set; }
        /// <summary>The readout's first line (the marker's X) and the line of its reference's band function.</summary>
        public TextDisplay FirstLine { get; } = new TextDisplay("", "");
        public SelectMarkerText SecondLineRef { get; } = new SelectMarkerText();
    }
}
