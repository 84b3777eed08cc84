// Stand-in for the engine's MSR intermodulation interferer side: below or above the carriers.
namespace Agilent.SA.Measurements.Msr {
    public enum InterferenceOffsetSide {
        Negative,
        Positive,
    }
}
