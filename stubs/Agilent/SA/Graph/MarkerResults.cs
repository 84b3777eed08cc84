// Stand-in for the host graph's marker results: the readout's two lines (the selected marker's x, then its y).
namespace Agilent.SA.Graph {
    public class MarkerResults {
        public TextDisplay FirstLineText { get; set; }
        public TextDisplay SecondLineText { get; set; }
        /// <summary>Whether the readout shows a delta (the marker's offset from its reference).</summary>
        public bool IsDelta { get; set; }
        public TextDisplay Result { get; } = new TextDisplay("", "");
    }
}
