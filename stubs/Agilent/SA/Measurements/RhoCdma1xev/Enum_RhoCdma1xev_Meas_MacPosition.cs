// Stand-in for the host's 1xEV-DO rho MAC position: full slot, first or second half slot (the spellings the metrics and panels use for each).
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum Enum_RhoCdma1xev_Meas_MacPosition {
        FullSlot,
        FirstHalf,
        SecondHalf,
        Full = FullSlot,
        full = FullSlot,
        EnumFullMAC = FullSlot,
        HalfSlot1 = FirstHalf,
        first = FirstHalf,
        EnumMAC1 = FirstHalf,
        LastHalf = SecondHalf,
        HalfSlot2 = SecondHalf,
        second = SecondHalf,
        EnumMAC2 = SecondHalf,
    }
}
