// Stand-in for the host's SweptIFGainEnumParam: the swept IF gain (Low, High) parameter, an enum parameter of LowHigh.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class SweptIFGainEnumParam : EnumParameter<LowHigh> {
        public SweptIFGainEnumParam(string name, LowHigh value) : base(name, value) {
        }
    }
}
