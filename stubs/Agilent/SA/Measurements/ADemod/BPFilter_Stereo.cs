// Stand-in for the engine's FM stereo band pass filter choices.
namespace Agilent.SA.Measurements.ADemod {
    public enum BPFilter_Stereo {
        Off,
        CCITT,
        Aweighted,
    }
}
