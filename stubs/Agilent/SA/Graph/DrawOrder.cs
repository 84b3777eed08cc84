// Stand-in for the host's draw order of a graph: the order in which its traces are drawn.
namespace Agilent.SA.Graph {
    public class DrawOrder {
        public int[] Order { get; set; }
        /// <summary>The symbol, colour and size the points are drawn with (either engine's enum, as given).</summary>
        public object SymType { get; set; }
        public System.Drawing.Color SymColor { get; set; }
        public int ShapeSize { get; set; }
        public object SymStateShape { get; set; }
        public float SymStateSize { get; set; }
        /// <summary>The width of the trace lines, and the colour and width of the average line.</summary>
        public float[] LineWidth { get; set; } = { 1f };
        public System.Drawing.Color AvgColor { get; set; } = System.Drawing.Color.White;
        public float AvgLineWidth { get; set; } = 1f;
        /// <summary>The colours the segments of a trace are drawn in.</summary>
        public System.Drawing.Color[] SegColors { get; private set; } = new System.Drawing.Color[0];

        public void SetSegColors(System.Drawing.Color[] colors) {
            SegColors = colors ?? new System.Drawing.Color[0];
        }

        public void SetSymTypes(Xsa.Presentation.DrawEngineBase.SymbolDrawType[] types) {
            SymType = types;
        }

        public void SetGraphType(Xsa.Presentation.DrawEngineBase.GraphDrawType[] types) {
            SymStateShape = types;
        }

        public void SetSymTypes(Agilent.SA.Graph.DrawEngine.SymbolDrawType[] types) {
            SymType = types;
        }

        public void SetGraphType(Agilent.SA.Graph.DrawEngine.GraphDrawType[] types) {
            SymStateShape = types;
        }
    }
}
