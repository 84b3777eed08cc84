// Stand-in for the host's SAListParameter<T>: a result list that the measurement writes and the views read.
using System.Collections.Generic;

namespace Keysight.SA.Data {
    public class SAListParameter<T> : Parameter<SAListValue<T>> {
        public SAListParameter(string name) : base(name, new SAListValue<T>()) {
        }

        public SAListParameter(string name, IEnumerable<T> values) : base(name, new SAListValue<T>(values)) {
        }

        public override string FormattedValue { get { return Value.Length + " points"; } }

        protected override SAListValue<T> FromObject(object value) {
            IEnumerable<T> items = value as IEnumerable<T>;
            return value as SAListValue<T> ?? new SAListValue<T>(items);
        }
    }
}
