// Stand-in for the host's KeyedIntParameter: an integer setting per key (made by the given factory, e.g. a DateParameter for the alarm date).
using System;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class KeyedIntParameter : KeyedParameter {
        public KeyedIntParameter(string name, Func<string, IIntParameter> create) : base(name, create) {
        }
    }
}
