// Stand-in for the host's ISDB-T colour table: the colours of the segment map's layers and super segments.
using System.Drawing;

namespace Agilent.SA.Graph.ISDBTUtilities {
    public class ISDBTColorUtilities {
        private static readonly Color[] Colors = { Color.Gold, Color.DeepSkyBlue, Color.LimeGreen, Color.Orchid, Color.Tomato, Color.Cyan, Color.Orange, Color.SlateBlue };

        public static Color SegmentColor(int index) {
            return Colors[((index % Colors.Length) + Colors.Length) % Colors.Length];
        }
    }
}
