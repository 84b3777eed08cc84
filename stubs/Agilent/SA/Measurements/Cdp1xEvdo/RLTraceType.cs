// Stand-in for the host's 1xEV-DO reverse link code domain result traces by their place in the measurement's trace array (CdpRL1xEvdoMeasurement fills them there).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLTraceType {
        Cdp = 2,
        CodeClass = 3,
        SpreadCode = 4,
        CodeDomainError = 22,
    }
}
