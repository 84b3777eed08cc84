// Stand-in for the host's LTE PRS subframe count (N_PRS) enum: 1, 2, 4 or 6 consecutive subframes.
namespace Agilent.SA.Measurements.Lte {
    public enum LteNprs {
        One,
        Two,
        Four,
        Six,
    }
}
