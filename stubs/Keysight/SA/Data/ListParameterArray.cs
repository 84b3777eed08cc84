// Stand-in for the host's ListParameterArray: list parameters by index, each with rows of itemType formatted like elementType.
using System;

namespace Keysight.SA.Data {
    public class ListParameterArray : ParameterArray<ListParameter>, IListParameterArray {
        public ListParameterArray(string name, int count, Type itemType, Func<IParameter> elementType) : base(name, count, n => new ListParameter(n, itemType, elementType())) {
        }

        IListParameter IListParameterArray.this[int index] { get { return this[index]; } }
    }
}
