// Stand-in for the host's result window numbers of the Bluetooth in-band spurious screen, as its container's CurrentWindow gives them: 1 the RF envelope (time axis), 3 the spectrum (frequency axis).
namespace Agilent.SA.Measurements.IbspMeasurement {
    public static class ResultWindow {
        public const int RfPacketTiming = 1;
        public const int SlotTime = 3;
    }
}
