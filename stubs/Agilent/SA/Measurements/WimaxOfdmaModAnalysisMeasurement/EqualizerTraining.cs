// Stand-in for the host's EqualizerTraining: what the equalizer is trained on.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum EqualizerTraining {
        PreambleOnly, PreambleAndPilots, PreambleAndData, UsePilots, UseData, NoEqualization,
    }
}
