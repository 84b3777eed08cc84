// Stand-in for the host's LTE PDSCH IQ reference generation mode.
namespace Agilent.SA.Measurements.Lte {
    public enum PdschIQReferenceGenerationMode {
        Demod,
        Decode,
        AllZeros,
    }
}
