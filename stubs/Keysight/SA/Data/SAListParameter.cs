// Stand-in for the host's SAListParameter<T>: a result parameter holding one array of values (a trace), raising its change events when a new array is set.
using System;

namespace Keysight.SA.Data {
    public class SAListParameter<T> : Parameter<T[]>, IParameter {
        public SAListParameter(string name, T[] value) : base(name, value ?? new T[0]) {
            DefaultValue = new T[0];
        }

        public SAListParameter(string name) : this(name, new T[0]) {
        }

        // The value a cleared trace holds.
        public T[] DefaultValue { get; set; }

        public override string FormattedValue { get { return Value.Length + " points"; } }
    }
}
