// Stand-in for the engine's configuration of the noise figure uncertainty calculator.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IUncertCalcConfig {
        /// <summary>On: the calculator takes the DUT and instrument settings from the measurement.</summary>
        IBooleanParameter AutomateSettings { get; }
    }
}
