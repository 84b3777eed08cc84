// Stand-in for the host's PARAMETER_ARRAY_INDEX: the trace views' slots in the MIMO scale parameter names.
namespace Agilent.SA.Measurements.WlanEvmMimo {
    public enum PARAMETER_ARRAY_INDEX {
        FrequencyResponse=0, EqualizerImpulseResponse=3, FFTandSEM=5,
    }
}
