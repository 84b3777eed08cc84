// Stand-in for the host's OFDMA burst of a zone map: the cells (symbol, subchannel pairs) it takes,
// its kind, modulation and colour, and the outline drawn round its cells (UpdatePerimeter).
using System.Drawing;
using Agilent.SA.Graph.WiMaxOfdmaEnums;

namespace Agilent.SA.Graph {
    public class OfdmaBurst {
        public bool Active { get; set; }
        public BurstAllocType AllocType { get; set; }
        public int ColorIndex { get; set; }
        public DataModFmt DataModFmt { get; set; }
        public WrapType WrapType { get; set; }
        /// <summary>Cell i of the burst is (Symbols[i], Subchannels[i]).</summary>
        public int[] Symbols { get; set; }
        public int[] Subchannels { get; set; }
        /// <summary>The bounding box of the burst's cells, in symbols (X) and subchannels (Y).</summary>
        public Rectangle Perimeter { get; private set; }

        public void UpdatePerimeter() {
            if (Symbols == null || Subchannels == null || Symbols.Length == 0 || Subchannels.Length == 0) { Perimeter = Rectangle.Empty; return; }
            int x0 = int.MaxValue, x1 = int.MinValue, y0 = int.MaxValue, y1 = int.MinValue;
            for (int i = 0; i < Symbols.Length && i < Subchannels.Length; i++) {
                x0 = System.Math.Min(x0, Symbols[i]); x1 = System.Math.Max(x1, Symbols[i]);
                y0 = System.Math.Min(y0, Subchannels[i]); y1 = System.Math.Max(y1, Subchannels[i]);
            }
            Perimeter = Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }
    }
}
