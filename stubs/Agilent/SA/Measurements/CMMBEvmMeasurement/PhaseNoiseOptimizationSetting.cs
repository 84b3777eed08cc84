// Stand-in for the host's CMMB EVM phase noise optimisation.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum PhaseNoiseOptimizationSetting {
        CloseIn,
        WideOffset,
        FastTune,
    }
}
