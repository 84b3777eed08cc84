// Stand-in for the host's CMMB mode state factory: the choices of the CMMB mode's radio bandwidth and device type.
namespace Agilent.SA.Measurements {
    public class CMMBModeParamStateFactory {
        public enum enumRadioBW {
            BW8000kHz,
            BW2000kHz,
            MHz8 = BW8000kHz,
            MHz2 = BW2000kHz,
        }

        public enum enumDeviceType {
            Handset,
            BaseStaation,
            UE = Handset,
            BTS = BaseStaation,
        }
    }
}
