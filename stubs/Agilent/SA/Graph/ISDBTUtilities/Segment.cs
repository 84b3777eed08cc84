// Stand-in for the host's ISDB-T segment map entry: a run of Num segments (one unless set) from Position, its colour and state.
namespace Agilent.SA.Graph.ISDBTUtilities {
    public class Segment {
        public int Index { get; set; }
        public int Num { get; set; } = 1;
        public int Position { get; set; }
        public bool Active { get; set; }
        public bool Selected { get; set; }
        public int ColorIndex { get; set; }
    }
}
