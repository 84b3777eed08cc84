// Stand-in for the host's WLAN in-band spurious marker traces: a marker is on the RF envelope or on the spectrum.
namespace Agilent.SA.Measurements.WlanIbspMeasurement {
    public enum MarkerTrace {
        RfEnvelope,
        RfSpectrum,
        TRACE_1 = RfEnvelope,
        TRACE_2 = RfSpectrum,
    }
}
