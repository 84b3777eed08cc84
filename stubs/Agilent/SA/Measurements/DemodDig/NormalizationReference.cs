// Stand-in for the digital demodulation engine's NormalizationReference enum: what the EVM is normalized to.
namespace Agilent.SA.Measurements.DemodDig {
    public enum NormalizationReference {
        ConstellationMaximum,
        ReferenceRms,
    }
}
