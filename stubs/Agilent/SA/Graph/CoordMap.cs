// Stand-in for the host's graph coordinate map: turns data x/y values into pixels of a plot rectangle.
namespace Agilent.SA.Graph {
    public class CoordMap {
        private readonly DoubleRange _horzDouble;
        private readonly DoubleRange _vertDouble;
        private readonly IntRange _horzInt;
        private readonly IntRange _vertInt;

        /// <summary>x runs from xStart (left) to xStop (right), y from yBottom (bottom) to yTop (top) of the pixel rectangle.</summary>
        public CoordMap(System.Drawing.Rectangle pixels, double xStart, double xStop, double yBottom, double yTop) {
            _horzDouble = new DoubleRange(xStart, xStop);
            _vertDouble = new DoubleRange(yBottom, yTop);
            _horzInt = new IntRange(pixels.Left, pixels.Right);
            _vertInt = new IntRange(pixels.Top, pixels.Bottom);
        }

        public DoubleRange HorzDoubleRange {
            get { return _horzDouble; }
        }

        public IntRange HorzIntRange {
            get { return _horzInt; }
        }

        public DoubleRange VertDoubleRange {
            get { return _vertDouble; }
        }

        /// <summary>Share of the plot height kept clear above the top value, in percent.</summary>
        public double TopClipPercent { get; set; }

        /// <summary>Whether traces are clipped at the plot's top and bottom; kept as set.</summary>
        public bool VertClip { get; set; }

        public float XTransformFloat(double x) {
            return XTransform(x);
        }

        public float YTransformFloat(double y) {
            return YTransform(y);
        }

        public IntRange VertIntRange {
            get { return _vertInt; }
        }

        public int XTransform(double x) {
            double span = _horzDouble.RangeEnd - _horzDouble.RangeBegin;
            if (span == 0)
                return _horzInt.RangeBegin;
            return (int)System.Math.Round(_horzInt.RangeBegin + (x - _horzDouble.RangeBegin) / span * (_horzInt.RangeEnd - _horzInt.RangeBegin));
        }

        /// <summary>Maps x within the given range (log or linear) to the map's pixel width.</summary>
        public int XTransform(double x, DoubleRange range, ScaleType scale) {
            double a = range.RangeBegin, b = range.RangeEnd;
            if (scale == ScaleType.Log && a > 0 && b > 0 && x > 0) {
                a = System.Math.Log10(a); b = System.Math.Log10(b); x = System.Math.Log10(x);
            }
            if (b == a)
                return _horzInt.RangeBegin;
            return (int)System.Math.Round(_horzInt.RangeBegin + (x - a) / (b - a) * (_horzInt.RangeEnd - _horzInt.RangeBegin));
        }

        public int YTransform(double y) {
            double span = _vertDouble.RangeEnd - _vertDouble.RangeBegin;
            if (span == 0)
                return _vertInt.RangeEnd;
            return (int)System.Math.Round(_vertInt.RangeEnd - (y - _vertDouble.RangeBegin) / span * (_vertInt.RangeEnd - _vertInt.RangeBegin));
        }
    }
}
