// Stand-in for the host's 1xEV-DO code domain measurement types: power relative to the total or absolute, in log or linear units (the spellings the panels and graphs use for each: the marker readout's Power in dBm and Current in W, the I/Q bar graph's Log in dBm and Linear in mW absolute; its AbsRatio in dB and the readout's EVM relative).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum MeasResultsType {
        RelativeLog,
        RelativeLinear,
        AbsoluteLog,
        AbsoluteLinear,
        Power = AbsoluteLog,
        Log = AbsoluteLog,
        RHO = RelativeLog,
        P_CPICH = RelativeLog,
        Current = AbsoluteLinear,
        Linear = AbsoluteLinear,
        IQ_ERROR_POWER_RATIO = RelativeLinear,
        TestPoint = RelativeLinear,
        EVM = RelativeLog,
        AbsRatio = RelativeLog,
        CHIP_POWER = AbsoluteLog,
        AbsRatioNoUnit = RelativeLinear,
    }
}
