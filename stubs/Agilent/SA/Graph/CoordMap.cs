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

        /// <summary>The pixel rectangle the values are drawn in.</summary>
        public DrawRect DrawArea {
            get { return new DrawRect(_horzInt.RangeBegin, _vertInt.RangeBegin, _horzInt.RangeEnd - _horzInt.RangeBegin, _vertInt.RangeEnd - _vertInt.RangeBegin); }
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

        /// <summary>Share of the plot height kept clear below the bottom value, in percent; kept as set.</summary>
        public double BottomClipPercent { get; set; }

        /// <summary>Whether a linear or log y axis follows the scale type by itself; kept as set.</summary>
        public bool IsLinLogAuto { get; set; }

        /// <summary>Whether traces are clipped at the plot's top and bottom; kept as set.</summary>
        public bool VertClip { get; set; }

        /// <summary>The pixel of a trace point.</summary>
        public System.Drawing.PointF TransformStr(Agilent.SA.Graph.DrawEngine.PointDStr point) {
            return new System.Drawing.PointF(XTransformFloat(point.X), YTransformFloat(point.Y));
        }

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

        /// <summary>The pixel of x on an axis over the given range, linear or logarithmic.</summary>
        public int XTransform(double x, DoubleRange range, ScaleType scale) {
            double begin = range.RangeBegin, end = range.RangeEnd;
            bool log = (scale == ScaleType.Log || scale == ScaleType.Logarithmic || scale == ScaleType.LogSA || scale == ScaleType.LOGARITHMIC) && begin > 0 && end > 0 && x > 0;
            double f = log ? System.Math.Log(x / begin) / System.Math.Log(end / begin) : (end == begin ? 0 : (x - begin) / (end - begin));
            if (double.IsNaN(f) || double.IsInfinity(f)) f = 0;
            return (int)System.Math.Round(_horzInt.RangeBegin + f * (_horzInt.RangeEnd - _horzInt.RangeBegin));
        }

        public int YTransform(double y) {
            double span = _vertDouble.RangeEnd - _vertDouble.RangeBegin;
            if (span == 0)
                return _vertInt.RangeEnd;
            return (int)System.Math.Round(_vertInt.RangeEnd - (y - _vertDouble.RangeBegin) / span * (_vertInt.RangeEnd - _vertInt.RangeBegin));
        }

        /// <summary>The graph this map was taken from; the scale settings below are written to it.</summary>
        internal DisplayBase Owner { get; set; }

        /// <summary>The top line's value: the graph's y range keeps its divisions below it.</summary>
        public double ReferenceLvl {
            get { return Owner != null ? Owner.YTop : _vertDouble.RangeEnd; }
            set {
                if (Owner == null)
                    return;
                double perDiv = YScalePerDiv;
                Owner.YTop = value;
                Owner.YBottom = value - perDiv * System.Math.Max(1, Owner.YDivisions);
            }
        }

        /// <summary>The value of one y division: the graph's bottom moves to keep its top.</summary>
        public double YScalePerDiv {
            get {
                int div = Owner != null ? System.Math.Max(1, Owner.YDivisions) : 10;
                return (_vertDouble.RangeEnd - _vertDouble.RangeBegin) / div;
            }
            set {
                if (Owner != null)
                    Owner.YBottom = Owner.YTop - value * System.Math.Max(1, Owner.YDivisions);
            }
        }

        /// <summary>The number of Y divisions of the graph.</summary>
        public int YDivision {
            get { return Owner != null ? Owner.YDivisions : 10; }
            set { if (Owner != null) Owner.YDivisions = value; }
        }

        /// <summary>The lowest value a linear Y axis shows; kept as set.</summary>
        public double YMinLin { get; set; }

        /// <summary>The value of the y annotation at division line i, counted down from the top.</summary>
        public double GetYAnnotVal(int i) {
            int div = Owner != null ? System.Math.Max(1, Owner.YDivisions) : 10;
            return _vertDouble.RangeEnd - i * (_vertDouble.RangeEnd - _vertDouble.RangeBegin) / div;
        }

        public ScaleType XScale {
            get { return Owner != null ? Owner.XScaleType : ScaleType.Linear; }
            set { if (Owner != null) Owner.XScaleType = value; }
        }

        public ScaleType YScale {
            get { return Owner != null ? Owner.YScaleType : ScaleType.Linear; }
            set { if (Owner != null) Owner.YScaleType = value; }
        }
    }
}
