// Stand-in for the host's unit of the cdma2000 time offset result: seconds or chips.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum TimeOffsetUnit {
        Seconds,
        STATUnit_Chips,
    }
}
