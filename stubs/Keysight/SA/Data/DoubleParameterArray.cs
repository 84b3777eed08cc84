// Stand-in for the host's DoubleParameterArray: real-valued settings by index, each within the limits.
namespace Keysight.SA.Data {
    public class DoubleParameterArray : ParameterArray<DoubleParameter>, IDoubleParameterArray {
        public DoubleParameterArray(string name, int count, double value, double min, double max) : base(name, count, n => new DoubleParameter(n, value, min, max)) {
        }

        IDoubleParameter IDoubleParameterArray.this[int index] { get { return this[index]; } }
    }
}
