// Stand-in for the engine's configuration of the noise figure uncertainty calculator.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IUncertCalcConfig {
        /// <summary>On: the calculator takes the DUT and instrument settings from the measurement.</summary>
        IBooleanParameter AutomateSettings { get; }
        /// <summary>The kinds of DUT, noise source, instrument and external preamplifier the calculator assumes.</summary>
        IEnumParameter DUT { get; }
        IEnumParameter NoiseSource { get; }
        IEnumParameter Instrument { get; }
        IEnumParameter ExtPreamp { get; }
        /// <summary>The frequencies the noise source and instrument figures are taken at.</summary>
        IFrequencyParameter NoiseSourceFreq { get; }
        IFrequencyParameter InstrumentFreq { get; }
        /// <summary>Whether the settings are taken from the measurement, and its change.</summary>
        bool AutomationValid { get; }
        event System.EventHandler AutomationValidChangedEvent;
    }
}
