// Stand-in for the host's SpectrumInversion: spectrum inversion.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum SpectrumInversion {
        Normal, Inverted,
    }
}
