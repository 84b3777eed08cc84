// Stand-in for the host's draw order of a graph: the order in which its traces are drawn.
namespace Agilent.SA.Graph {
    public class DrawOrder {
        public int[] Order { get; set; }
        /// <summary>The symbol, colour and size the points are drawn with (either engine's enum, as given).</summary>
        public object SymType { get; set; }
        public System.Drawing.Color SymColor { get; set; }
        public int ShapeSize { get; set; }
        public object SymStateShape { get; set; }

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

        /// <summary>Whether trace index is set to be drawn as points only.</summary>
        public bool IsPoints(int index) {
            return index < _graphTypes.Length && _graphTypes[index] == DrawEngine.GraphDrawType.Points;
        }
    }
}
