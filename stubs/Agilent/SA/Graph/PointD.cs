// Stand-in for the host's PointD: a point of a graph in data units (x, y as doubles).
namespace Agilent.SA.Graph {
    public struct PointD {
        public double X;
        public double Y;

        public PointD(double x, double y) {
            X = x;
            Y = y;
        }
    }
}
