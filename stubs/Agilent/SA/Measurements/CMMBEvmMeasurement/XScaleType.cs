// Stand-in for the host's CMMB EVM subcarrier trace X scale (subcarrier or frequency).
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum XScaleType {
        Subcarrier,
        Freq,
        Carrier = Subcarrier,
        SUBCARR = Subcarrier,
        MERvsCarrier = Subcarrier,
    }
}
