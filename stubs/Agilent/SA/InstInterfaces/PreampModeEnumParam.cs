// Stand-in for the host's PreampModeEnumParam: the internal preamp mode parameter, an enum parameter of PreampMode.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class PreampModeEnumParam : EnumParameter<PreampMode> {
        public PreampModeEnumParam(string name, PreampMode value) : base(name, value) {
        }
    }
}
