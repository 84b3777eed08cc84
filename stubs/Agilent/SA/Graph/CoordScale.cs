// Stand-in for the host graph's coordinate scale (a graph's CScale): the data and axis limits and the
// axis styles the graph is set to; YMin and YMax move the graph's Y range.
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    public class CoordScale {
        private readonly DisplayBase _graph;

        public CoordScale(DisplayBase graph) {
            _graph = graph;
        }

        public bool IsAvgCalc { get; set; }
        public ScaleLimitType LimitData { get; set; }
        public double XDataMin { get; set; }
        public double XDataMax { get; set; }
        public double XAxisMin { get; set; }
        public double XAxisMax { get; set; }
        public XAxisType XStyle { get; set; }
        /// <summary>What the y axis coordinates are (either draw engine's enum, as given).</summary>
        public object YCoordinate { get; set; }
        public object YStyle { get; set; }
        public double YScaleFactor { get; set; } = 1.0;
        public double InputImpedance { get; set; } = 50.0;
        /// <summary>What the y values are and how peaks show (either draw engine's enum, as given).</summary>
        public object YBaseStyle { get; set; }
        public object YPeakStyle { get; set; }

        public double YMin {
            get { return _graph.YBottom; }
            set { _graph.YBottom = value; }
        }

        public double YMax {
            get { return _graph.YTop; }
            set { _graph.YTop = value; }
        }
    }
}
