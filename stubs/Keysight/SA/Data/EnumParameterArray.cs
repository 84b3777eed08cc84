// Stand-in for the host's EnumParameterArray: enum settings by index.
using System;

namespace Keysight.SA.Data {
    public class EnumParameterArray : ParameterArray<EnumParameter>, IEnumParameterArray {
        public EnumParameterArray(string name, int count, Type enumType, object value) : base(name, count, n => new EnumParameter(n, enumType, value)) {
        }

        IEnumParameter IEnumParameterArray.this[int index] { get { return this[index]; } }
    }
}
