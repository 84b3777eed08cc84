// Stand-in for the host's list power step result calculation: each step's RMS, maximum or minimum power.
namespace Agilent.SA.Measurements.ListPowerStep {
    public enum CalcType {
        Rms,
        Max,
        Min,
    }
}
