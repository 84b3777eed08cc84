// Stand-in for the host graph's bar data: the bars of a code domain graph, each bar's code level (Bars), the
// level the widths are counted from (BarBase) and each bar's colour index (BarToColors).
namespace Agilent.SA.Graph {
    public class CData {
        private readonly System.Collections.Generic.List<CDataSet> _sets = new System.Collections.Generic.List<CDataSet>();

        private readonly SymbolData _mirror;

        public CData() { }

        /// <summary>Bar data whose sets' values the graph's symbol data also shows (DataAsSet of the same trace).</summary>
        public CData(SymbolData mirror) { _mirror = mirror; }

        /// <summary>How many data sets the graph holds.</summary>
        public int Count {
            get { return _sets.Count; }
            set {
                while (_sets.Count < value) _sets.Add(new CDataSet { Mirror = _mirror == null ? null : _mirror[_sets.Count] });
                if (_sets.Count > value) _sets.RemoveRange(value, _sets.Count - value);
            }
        }

        /// <summary>One data set: its values.</summary>
        public CDataSet this[int index] { get { return _sets[index]; } }

        public class CDataSet {
            public double[] DataAsSet { get; set; }
            internal TraceDataSettings Mirror;
            /// <summary>The number of points of the set that are valid.</summary>
            public int SegCount { get; set; }
            /// <summary>Whether the set's points are placed by their X values rather than by index.</summary>
            public bool IsXScaled { get; set; }
            /// <summary>The X value of the first point and the step between points.</summary>
            public double XFirst { get; set; }
            public double XDelta { get; set; } = 1;

            /// <summary>Takes the first <paramref name="count"/> values from <paramref name="offset"/> on as the set's data.</summary>
            public void DataSet(double[] data, bool isXScaled, bool append, int count) {
                DataSet(data, isXScaled, append, count, 0);
            }

            public void DataSet(double[] data, bool isXScaled, bool append, int count, int offset) {
                double[] set = new double[System.Math.Max(0, System.Math.Min(count, data.Length - offset))];
                System.Array.Copy(data, offset, set, 0, set.Length);
                DataAsSet = set;
                if (Mirror != null) Mirror.DataAsSet = set;
                IsXScaled = isXScaled;
            }

        }
        public short[] Bars { get; set; }
        private short _pointsPerSymbol = 1, _xPointsPerSymbol = 1;
        /// <summary>How many trace points make one symbol (the graph's symbol data's, where it mirrors one).</summary>
        public short PointsPerSymbol {
            get { return _mirror != null ? _mirror.PointsPerSymbol : _pointsPerSymbol; }
            set { if (_mirror != null) _mirror.PointsPerSymbol = value; else _pointsPerSymbol = value; }
        }
        public short XPointsPerSymbol {
            get { return _mirror != null ? _mirror.XPointsPerSymbol : _xPointsPerSymbol; }
            set { if (_mirror != null) _mirror.XPointsPerSymbol = value; else _xPointsPerSymbol = value; }
        }
        public short BarBase { get; set; }
        public int[] BarToColors { get; set; }
    }
}
