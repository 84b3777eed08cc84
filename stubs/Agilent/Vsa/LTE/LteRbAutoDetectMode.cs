// Stand-in for the VSA LTE library's resource block auto detect mode enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteRbAutoDetectMode {
        Power,
        DecodedPdcch,
        DecodePDSCH,
        Complete,
        AnalyzerPowerBased = Power,
    }
}
