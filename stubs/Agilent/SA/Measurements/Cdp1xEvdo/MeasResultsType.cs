// Stand-in for the host's 1xEV-DO code domain measurement types: power relative to the total or absolute, in log or linear units (the spellings the panels and graphs use for each).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum MeasResultsType {
        RelativeLog,
        RelativeLinear,
        AbsoluteLog,
        AbsoluteLinear,
        Power = RelativeLog,
        Log = RelativeLog,
        RHO = RelativeLog,
        P_CPICH = RelativeLog,
        Current = RelativeLinear,
        Linear = RelativeLinear,
        IQ_ERROR_POWER_RATIO = RelativeLinear,
        TestPoint = AbsoluteLog,
        EVM = AbsoluteLog,
        AbsRatio = AbsoluteLog,
        CHIP_POWER = AbsoluteLog,
        AbsRatioNoUnit = AbsoluteLinear,
    }
}
