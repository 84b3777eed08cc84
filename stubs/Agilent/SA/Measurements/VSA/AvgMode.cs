// Stand-in for the host's VSA AvgMode enum: the averaging mode choices.
namespace Agilent.SA.Measurements.VSA {
    public enum AvgMode {
        Repetitive,
        RepetitiveConventional,
        Exponential,
        Repeat,
    }
}
