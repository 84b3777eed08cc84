// Stand-in for the host's waveform generator measurement method ids; the control that names it uses none of them.
namespace Agilent.SA.Measurements.DemodMeasUtil {
    public enum AWGMeasMethodId {
    }
}
