// Stand-in for the host draw engine's trace point: its x and y values.
namespace Agilent.SA.Graph.DrawEngine {
    public struct PointDStr {
        public PointDStr(double x, double y) {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}
