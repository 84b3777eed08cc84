// Stand-in for the host's draw order of a graph: the order in which its traces are drawn, their colours and a bar graph's bar colours and look.
namespace Agilent.SA.Graph {
    public class DrawOrder {
        public int[] Order { get; set; }

        /// <summary>The colours the alternate (limit-failing) points are drawn in.</summary>
        public System.Drawing.Color[] AltColor { get; private set; } = { System.Drawing.Color.Red };

        public void SetAltColors(System.Drawing.Color[] colors) {
            AltColor = colors;
        }
        /// <summary>The symbol, colour and size the points are drawn with (either engine's enum, as given).</summary>
        public object SymType { get; set; }
        public System.Drawing.Color SymColor { get; set; }
        public int ShapeSize { get; set; }
        public object SymStateShape { get; set; }

        /// <summary>The traces' colours, their alternate colours and the bars' colours.</summary>
        public System.Drawing.Color[] Colors { get; private set; }
        public System.Drawing.Color[] AltColors { get; private set; }
        public System.Drawing.Color[] BarColors { get; private set; }
        /// <summary>How the bars are drawn (either engine's enum, as given).</summary>
        public object BarType { get; set; }

        public void SetColor(System.Drawing.Color[] colors) { Colors = colors; }
        public void SetBarColors(System.Drawing.Color[] colors) { BarColors = colors; }
    }
}
