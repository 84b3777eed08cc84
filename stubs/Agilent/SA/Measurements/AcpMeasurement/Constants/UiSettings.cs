// Stand-in for the host's UI settings of the Bluetooth ACP screen (the marker function menu imports it; no setting is read).
namespace Agilent.SA.Measurements.AcpMeasurement.Constants {
    public static class UiSettings {
    }
}
