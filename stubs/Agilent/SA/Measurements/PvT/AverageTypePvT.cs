// Stand-in for the host's AverageTypePvT: the averaging types of power vs time.
namespace Agilent.SA.Measurements.PvT {
    public enum AverageTypePvT {
        PwrRms,
        LogVideo,
        RMS = PwrRms,
        Video = LogVideo,
        Logarithmic,
        Power,
        VIDEO,
    }
}
