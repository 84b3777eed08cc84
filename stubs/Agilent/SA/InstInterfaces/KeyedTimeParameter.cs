// Stand-in for the host's KeyedTimeParameter: a time setting (s) per key.
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class KeyedTimeParameter : KeyedParameter {
        public KeyedTimeParameter(string name, double value, double min, double max) : base(name, n => new TimeParameter(n, value, min, max)) {
        }
    }
}
