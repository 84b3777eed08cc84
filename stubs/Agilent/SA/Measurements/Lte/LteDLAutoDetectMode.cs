// Stand-in for the LTE measurements' downlink auto detect mode enum: the choices the code names.
namespace Agilent.SA.Measurements.Lte {
    public enum LteDLAutoDetectMode {
        PowerLevel,
        DecodedPdcch,
        DecodePDSCH,
        DecodeBCH,
        AnalyzerPowerBased = PowerLevel,
    }
}
