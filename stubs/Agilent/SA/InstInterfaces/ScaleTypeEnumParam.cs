// Stand-in for the host's ScaleTypeEnumParam: the Y scale type (Log, Lin) parameter, an enum parameter of ScaleType.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class ScaleTypeEnumParam : EnumParameter<ScaleType> {
        public ScaleTypeEnumParam(string name, ScaleType value) : base(name, value) {
        }
    }
}
