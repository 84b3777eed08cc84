// Stand-in for the host's WiMAX result length choice enum: the choices the code names.
namespace Agilent.SA.Measurements.Wimax {
    public enum WimaxResLenSel {
        MAX,
        AVERAGE,
        COMPRESSED,
    }
}
