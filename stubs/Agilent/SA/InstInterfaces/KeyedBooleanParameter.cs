// Stand-in for the host's KeyedBooleanParameter: an on/off setting per key.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class KeyedBooleanParameter : KeyedParameter {
        public KeyedBooleanParameter(string name, bool value) : base(name, n => new BooleanParameter(n, value)) {
        }
    }
}
