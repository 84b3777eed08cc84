// Stand-in for the host graph's bar data: the bars of a code domain graph, each bar's code level (Bars), the
// level the widths are counted from (BarBase) and each bar's colour index (BarToColors).
namespace Agilent.SA.Graph {
    public class CData {
        private readonly System.Collections.Generic.List<CDataSet> _sets = new System.Collections.Generic.List<CDataSet>();

        /// <summary>How many data sets the graph holds.</summary>
        public int Count {
            get { return _sets.Count; }
            set {
                while (_sets.Count < value) _sets.Add(new CDataSet());
                if (_sets.Count > value) _sets.RemoveRange(value, _sets.Count - value);
            }
        }

        /// <summary>One data set: its values.</summary>
        public CDataSet this[int index] { get { return _sets[index]; } }

        public class CDataSet {
            public double[] DataAsSet { get; set; }
        }
        public short[] Bars { get; set; }
        public short BarBase { get; set; }
        public int[] BarToColors { get; set; }
    }
}
