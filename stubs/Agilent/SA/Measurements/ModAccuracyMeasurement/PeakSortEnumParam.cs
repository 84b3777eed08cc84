// Stand-in for the host's PeakSortEnumParam: the peak table's sort order (a PkSortType setting).
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement {
    public class PeakSortEnumParam : Agilent.SA.Measurements.PeakSortEnumParam {
        public PeakSortEnumParam(string name, PkSortType value) : base(name, value) {
        }
    }
}
