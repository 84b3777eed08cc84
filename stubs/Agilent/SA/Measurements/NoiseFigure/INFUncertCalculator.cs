// Stand-in for the engine's noise figure uncertainty calculator: its settings, inputs, sweep and
// results, and the updates at the center or the selected frequency.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public interface INFUncertCalculator : IUncertCalcConfig {
        IUncertCalcFrequency CenterFreq { get; }
        IUncertCalcFrequency SelectedFreq { get; }
        IUncertCalcParameters Parameters { get; }
        IUncertCalcSweepParameters SweepParameters { get; }
        IUncertCalcResults Results { get; }
        void UpdateAtCenterFreq();
        void UpdateAtSelectedFreq();
    }
}
