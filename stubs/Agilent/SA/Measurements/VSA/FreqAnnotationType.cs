// Stand-in for the host's VSA FreqAnnotationType enum: the frequency annotation choices.
namespace Agilent.SA.Measurements.VSA {
    public enum FreqAnnotationType {
        CfSpan,
        StartStop,
    }
}
