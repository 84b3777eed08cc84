// Stand-in for the host's OFDM colour tables: the bright colours the symbol graphs draw each segment
// (burst, carrier group) in, shaded for dark themes and flat for light ones.
using System.Drawing;

namespace Agilent.SA.Graph.OfdmaUtilities {
    public class OfdmaColorUtilities {
        public static readonly Color[] BrightColors = {
            Color.Yellow, Color.Cyan, Color.Magenta, Color.Lime, Color.Orange, Color.DeepSkyBlue,
            Color.HotPink, Color.GreenYellow, Color.Gold, Color.Aquamarine, Color.Violet, Color.Coral,
        };

        public static readonly Color[] BrightColors3D = BrightColors;

        public static readonly Color[] BrightColorsFlat = {
            Color.Olive, Color.Teal, Color.Purple, Color.Green, Color.DarkOrange, Color.Blue,
            Color.MediumVioletRed, Color.OliveDrab, Color.DarkGoldenrod, Color.SeaGreen, Color.DarkViolet, Color.Firebrick,
        };

        /// <summary>The colour of the burst (or segment) numbered index, the bright colours taken in turn.</summary>
        public static Color GetColor(int index) { return BrightColors[((index % BrightColors.Length) + BrightColors.Length) % BrightColors.Length]; }
    }
}
