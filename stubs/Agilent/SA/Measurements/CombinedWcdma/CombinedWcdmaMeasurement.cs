// Stand-in for the host's combined W-CDMA (summary) measurement: the summary measurement's channel settings and
// results, the settings the common measurement bar reads, and the symbol view's choices: the view, interpolation
// and the X spacing of the symbol axes.
using Agilent.SA.InstInterfaces;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.CombinedWcdma {
    public class CombinedWcdmaMeasurement : SAMMeasurement {
        public CombinedWcdmaMeasurement() {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            Enum(d, "ViewSwitch", QpskEvm.ViewSelect.IQMeasured);
            Bool(d, "Interpolation", false);
            Double(d, "X Delta", 1, 0.125, 1);
            RememberPresets();
        }
    }
}
