// Stand-in for the host's BooleanParameterArray: on/off settings by index.
namespace Keysight.SA.Data {
    public class BooleanParameterArray : ParameterArray<BooleanParameter>, IBooleanParameterArray {
        public BooleanParameterArray(string name, int count, bool value) : base(name, count, n => new BooleanParameter(n, value)) {
        }

        IBooleanParameter IBooleanParameterArray.this[int index] { get { return this[index]; } }

        public new BooleanValues Value {
            get { var v = new System.Collections.Generic.List<IBooleanParameter>(); for (int i = 0; i < Size; i++) v.Add(this[i]); return new BooleanValues(v); }
        }
    }
}
