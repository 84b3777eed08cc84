// Stand-in for the host's Bluetooth ACP marker traces: a marker is on the RF envelope or on the spectrum.
namespace Agilent.SA.Measurements.AcpMeasurement {
    public enum MarkerTrace {
        Envelope,
        Spectrum,
        RFEnvelope = Envelope,
        RFSpec = Spectrum,
    }
}
