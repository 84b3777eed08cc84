// Stand-in for the host's IntParameterArray: integer settings by index, each within the limits.
namespace Keysight.SA.Data {
    public class IntParameterArray : ParameterArray<IntParameter>, IIntParameterArray {
        public IntParameterArray(string name, int count, int value, int min, int max) : base(name, count, n => new IntParameter(n, value, min, max)) {
        }

        /// <summary>An empty array.</summary>
        public IntParameterArray() : this("", 0, 0, 0, 0) {
        }

        IIntParameter IIntParameterArray.this[int index] { get { return this[index]; } }

        public new System.Collections.Generic.IList<int> Value {
            get {
                int[] values = new int[Size];
                for (int i = 0; i < values.Length; i++) values[i] = this[i].Value;
                return values;
            }
        }
    }
}
