// Stand-in for the host's draw order of a graph: the order in which its traces are drawn, their colours and a bar graph's bar colours and look.
namespace Agilent.SA.Graph {
    public class DrawOrder {
        /// <summary>The traces in the order drawn; a new graph's, its first trace.</summary>
        public int[] Order { get; set; } = { 0 };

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
        /// <summary>The colour of each bar colour index (BarToColors), set one by one.</summary>
        public System.Drawing.Color[] Color { get; } = new System.Drawing.Color[16];
        public void SetBarColors(System.Drawing.Color[] colors) { BarColors = colors; }

        private DrawEngine.GraphDrawType[] _graphTypes = new DrawEngine.GraphDrawType[0];

        /// <summary>How many traces the graph has (the length of the graph type array); set by the graph.</summary>
        public System.Func<int> TraceCount { get; set; }

        /// <summary>How each trace is drawn (lines or points), one entry a trace; lines until set.</summary>
        public void GetGraphType(out DrawEngine.GraphDrawType[] types) {
            int count = System.Math.Max(_graphTypes.Length, TraceCount == null ? 0 : TraceCount());
            types = new DrawEngine.GraphDrawType[count];
            for (int i = 0; i < count; i++)
                types[i] = i < _graphTypes.Length ? _graphTypes[i] : DrawEngine.GraphDrawType.Lines;
        }

        public void SetGraphType(DrawEngine.GraphDrawType[] types) {
            _graphTypes = types == null ? new DrawEngine.GraphDrawType[0] : (DrawEngine.GraphDrawType[])types.Clone();
        }

        /// <summary>Whether trace index is set to be drawn as points only (points, dots or segment points).</summary>
        public bool IsPoints(int index) {
            return index < _graphTypes.Length && (_graphTypes[index] == DrawEngine.GraphDrawType.Points || _graphTypes[index] == DrawEngine.GraphDrawType.Dot || _graphTypes[index] == DrawEngine.GraphDrawType.Segpoint);
        }
        public float SymStateSize { get; set; }
        /// <summary>Whether the traces are drawn as their symbols alone, without lines.</summary>
        public bool IsOnlySymbols { get; set; }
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

    }
}
