// Stand-in for the host's 1xEV-DO reverse link demodulated bits phase of a channel: I and Q, I only or Q only.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum IQPhaseType {
        IQPHASE_TYPE_IQ,
        IQPHASE_TYPE_IPHASE,
        IQPHASE_TYPE_QPHASE,
    }
}
