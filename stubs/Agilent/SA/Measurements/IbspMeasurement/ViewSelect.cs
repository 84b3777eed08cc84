// Stand-in for the host's Bluetooth in-band spurious view choices: the RF envelope (the split view with the metrics) or the spectrum.
namespace Agilent.SA.Measurements.IbspMeasurement {
    public enum ViewSelect {
        Ibsp,
        BluetoothDirection,
        RFEnvelope = Ibsp,
        Split = Ibsp,
        RfSpectrum = BluetoothDirection,
        SpectrumOnly = BluetoothDirection,
    }
}
