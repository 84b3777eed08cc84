// Stand-in for the host's 1xEV-DO MAC position measured: full slot, first or second half slot.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum MacPosition {
        FullSlot,
        FirstHalfSlot,
        SecondHalfSlot,
        SecondHalf = SecondHalfSlot,
    }
}
