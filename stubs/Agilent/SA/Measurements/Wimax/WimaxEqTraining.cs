// Stand-in for the host's WiMAX equalizer training enum: the choices the code names.
namespace Agilent.SA.Measurements.Wimax {
    public enum WimaxEqTraining {
        ChanEst,
        ChanEstData,
    }
}
