// Stand-in for the host's 1xEV-DO forward link code domain result traces by their place in the measurement's trace array (Cdp1xEvdoMeasurement fills them there).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum TRACE_INDEX {
        TRACE_CDP_TRACE = 2,
        TRACE_CODE_DISPLAY = 22,
        TRACE_CDX_MODULATION = 11,
    }
}
