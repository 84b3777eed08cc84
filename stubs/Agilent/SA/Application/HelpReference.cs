// Stand-in for the host's help-context numbers of the Meas Setup keys (HelpReference).
namespace Agilent.SA.Application {
    public enum HelpReference {
        MeasureKey = 5300,
        AverageKey = 5301,
        AverageTypeKey = 5302,
        NdBKey = 5303,
        PhaseNoiseOptBtn = 5304,
        AdcDitherKey = 5305,
        LimitsKey = 5306,
        SweptIFGainKey = 5307,
        IFGainKey = 5308,
        AnalogDemodKey = 5309,
        NoiseSource = 5310,
        GPSARestoreDefaults = 5311
    }
}
