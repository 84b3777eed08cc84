// Stand-in for the host's VSA YUnitType enum: the Y unit preference choices.
namespace Agilent.SA.Measurements.VSA {
    public enum YUnitType {
        Auto,
        Peak,
        Rms,
        Power,
        MilliRms,
        Mixed,
        Log,
        LinSqrtPower,
        LinPower,
        CompressedLTE,
        LogPwr,
        Magnitude,
        PercentRmsError,
        Unknown,
        dbm,
        Phase = 900,
        VectorRatioLinear = 901,
        MagnitudeErrorPercent = 902,
        Decibels = 903,
        LINEAR = 904,
        PercentagePower = 905,
    }
}
