// Stand-in for the host's TD-SCDMA power vs time limit mask choice: the predefined power amplifier mask or the standard's mask.
namespace Agilent.SA.Measurements.TdPvT {
    public enum MaskSelection {
        Standard,
        PredefinedPA,
    }
}
