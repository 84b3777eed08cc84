// Stand-in for the host's reference position symbols of a graph: where the reference mark sits (0 left, 5 center, 10 right).
namespace Agilent.SA.Graph {
    public class RefPosSymbols {
        public int RefPosition { get; set; }
        public bool On { get; set; }
    }
}
