// Stand-in for the host's unit of the W-CDMA rho time offset result: chips or seconds.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum TimeOffsetUnit {
        Chip,
        Second,
        sec = Second,
        Chips = Chip,
    }
}
