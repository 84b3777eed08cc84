// Stand-in for the host's KeyedEnumParameter: a choice of T per key (e.g. each LXI LAN event's detection).
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class KeyedEnumParameter<T> : KeyedParameter where T : struct {
        public KeyedEnumParameter(string name, T value) : base(name, n => new EnumParameter<T>(n, value)) {
        }
    }
}
