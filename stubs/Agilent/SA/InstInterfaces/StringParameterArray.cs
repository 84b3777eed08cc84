// Stand-in for the host's StringParameterArray: text settings by index.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class StringParameterArray : ParameterArray<StringParameter>, IStringParameterArray {
        public StringParameterArray(string name, int count, string value) : base(name, count, n => new StringParameter(n, value)) {
        }

        IStringParameter IStringParameterArray.this[int index] { get { return this[index]; } }
    }
}
