// Stand-in for the host's SpecFlatnessMeasInterval: the symbols the spectral flatness is measured over.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum SpecFlatnessMeasInterval {
        All, PreambleOnly,
    }
}
