// Stand-in for the host's power vs time average type: power (RMS) or log power (video) averaging.
namespace Agilent.SA.Measurements {
    public enum AverageTypePvT {
        RMS,
        Video,
        Logarithmic,
        Power,
        VIDEO,
        PwrAvg = RMS,
    }
}
