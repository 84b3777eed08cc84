// Stand-in for the host's SpecFlatnessOffset: the spectral flatness limit offsets.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum SpecFlatnessOffset {
        A, B, C, D, E, F, PosA, PosB, PosC, NegA, NegB, NegC,
    }
}
