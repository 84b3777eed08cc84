// Stand-in for the host's WindowView: the result windows of the Bluetooth screens, numbered as their containers' CurrentWindow (1 the RF envelope, 3 the spectrum).
namespace Agilent.SA.Measurement {
    public enum WindowView {
        RF = 1,
        BluetoothAnalysis,
        FFT,
    }
}
