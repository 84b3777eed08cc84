// Stand-in for the host's VSA YUnitType enum: the Y unit preference choices.
namespace Agilent.SA.Measurements.VSA {
    public enum YUnitType {
        Auto,
        Peak,
        Rms,
        Power,
        MilliRms,
        Phase = 900,
        VectorRatioLinear = 901,
    }
}
