// Stand-in for the host's enumSpectrum: the DVB-T2 spectrum (normal or inverted), under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumSpectrum {
        Normal,
        Invert,
    }
}
