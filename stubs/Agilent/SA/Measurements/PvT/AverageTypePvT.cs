// Stand-in for the host's AverageTypePvT: the averaging types of power vs time.
namespace Agilent.SA.Measurements.PvT {
    public enum AverageTypePvT {
        PwrRms,
        LogVideo,
        Logarithmic,
        Power,
        VIDEO,
        RMS = PwrRms,
        Video = LogVideo,
    }
}
