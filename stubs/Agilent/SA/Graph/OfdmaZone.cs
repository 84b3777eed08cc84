// Stand-in for the host's OFDMA zone of a frame: where it lies (symbol offset and length), its
// subchannels, the bursts in it and the cells where bursts collide.
using System.Collections;

namespace Agilent.SA.Graph {
    public class OfdmaZone {
        public ArrayList Bursts { get; } = new ArrayList();
        public int Index { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; } = true;
        public WiMaxOfdmaEnums.AmcType AmcType { get; set; }
        public int LastSymInFrame { get; set; }
        public int MaxOccupiedSubch { get; set; }
        public int NumSubchannels { get; set; }
        public int PermBase { get; set; }
        public int SymbolLength { get; set; }
        public int SymbolOffset { get; set; }
        public int[] CollidedSymbols { get; set; } = new int[0];
        public int[] CollidedSubchannels { get; set; } = new int[0];
    }
}
