// Stand-in for the host's detector kinds of the Bluetooth in-band spurious measurement: average or peak.
namespace Agilent.SA.Measurements.IbspMeasurement {
    public enum DetectType {
        Average,
        Peak,
    }
}
