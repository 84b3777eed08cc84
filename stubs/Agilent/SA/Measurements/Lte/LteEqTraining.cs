// Stand-in for the LTE measurements' equalizer training enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteEqTraining {
        Off,
        Rs,
        RsData,
    }
}
