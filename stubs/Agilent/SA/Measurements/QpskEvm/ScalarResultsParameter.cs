// Stand-in for the host's QPSK EVM scalar result list: a list of doubles that reads both as a result
// list and as a list parameter.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.QpskEvm {
    public class ScalarResultsParameter : SAListParameter<double>, IListParameter {
        public ScalarResultsParameter(string name) : base(name) { }

        ParameterList IListParameter.Value {
            get {
                var list = new ParameterList(typeof(double));
                foreach (double v in Value) list.Add(v);
                return list;
            }
            set { ((IDataObject)this).Value = value == null ? null : (double[])value.ToArray(typeof(double)); }
        }

        public IParameter ElementType { get { return null; } }
    }
}
