// Stand-in for the host's PeakSortEnumParam: the peak table's sort order (a PkSortType setting); the modulation accuracy one derives from it.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class PeakSortEnumParam : EnumParameter<PkSortType> {
        public PeakSortEnumParam(string name, PkSortType value) : base(name, value) {
        }
    }
}
