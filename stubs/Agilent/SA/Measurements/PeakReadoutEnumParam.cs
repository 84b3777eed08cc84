// Stand-in for the host's PeakReadoutEnumParam: which peaks the peak table reads out (a PkTblReadoutType setting); the modulation accuracy one derives from it.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class PeakReadoutEnumParam : EnumParameter<PkTblReadoutType> {
        public PeakReadoutEnumParam(string name, PkTblReadoutType value) : base(name, value) {
        }
    }
}
