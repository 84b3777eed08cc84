// Stand-in for the host's WLAN spectrum emission mask measurement: the mask standards its limit keys name.
namespace Agilent.SA.Measurements.Sem {
    public class WlanSemMeasurement : SemMeasurement {
        public enum WLANLimitStandard {
            IEEE,
            ClassA,
            ClassB,
            ClassC,
            ClassD,
            SCH_1_2,
            SCH_1_2_2,
            SCH_4,
        }
    }
}
