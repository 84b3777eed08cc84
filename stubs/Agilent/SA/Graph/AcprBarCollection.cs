// Stand-in for the host's ACP bars of a graph: as many bars as set, drawn while visible, their powers taken in bar order.
using System.Collections.Generic;

namespace Agilent.SA.Graph {
    public class AcprBarCollection {
        private readonly List<AcprBar> _bars = new List<AcprBar>();

        public bool Visible { get; set; } = true;

        public int Count {
            get { return _bars.Count; }
            set {
                while (_bars.Count < value) _bars.Add(new AcprBar());
                if (_bars.Count > value) _bars.RemoveRange(value, _bars.Count - value);
            }
        }

        public AcprBar this[int index] { get { return _bars[index]; } }

        /// <summary>Sets each bar's power from powers, in bar order.</summary>
        public void UpdateBars(double[] powers) {
            for (int i = 0; i < powers.Length && i < _bars.Count; i++) _bars[i].Power = powers[i];
        }
    }
}
