// Stand-in for the host's VSA FrequencyUnit enum: the demodulation frequency axis unit choices.
namespace Agilent.SA.Measurements.VSA {
    public enum FrequencyUnit {
        Hertz,
        KiloHertz,
    }
}
