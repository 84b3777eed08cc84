// Stand-in for the host's PeakReadoutEnumParam: which peaks the peak table reads out (a PkTblReadoutType setting).
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement {
    public class PeakReadoutEnumParam : Agilent.SA.Measurements.PeakReadoutEnumParam {
        public PeakReadoutEnumParam(string name, PkTblReadoutType value) : base(name, value) {
        }
    }
}
