// Stand-in for the host's Bluetooth in-band spurious marker traces: a marker is on the RF envelope or on the spectrum.
namespace Agilent.SA.Measurements.IbspMeasurement {
    public enum MarkerTrace {
        Envelope,
        Spectrum,
    }
}
