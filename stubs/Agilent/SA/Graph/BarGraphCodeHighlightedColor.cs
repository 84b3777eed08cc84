// Stand-in for the host's colour choice of a code domain bar: the code's own colour, or the selected (marked) code's.
namespace Agilent.SA.Graph {
    public enum BarGraphCodeHighlightedColor {
        Same,
        Selected,
    }
}
