// Stand-in for the host graph's scale settings: the y range, the x data range and the axis styles (either draw engine's enums).
namespace Agilent.SA.Graph {
    public class CScale {
        public double YMax { get; set; } = 10;
        public double YMin { get; set; }
        public double XDataMax { get; set; } = 1;
        public double XDataMin { get; set; }
        public object XStyle { get; set; }
        public object YStyle { get; set; }
        public object LimitData { get; set; }
        public object YCoordinate { get; set; }
        public bool IsAvgCalc { get; set; }
    }
}
