// Stand-in for the host's 1xEV-DO power vs time engine: the slot types and burst sync sources of its PvT_BurstSync parameter (Slot the idle slot, Auto burst search, Manual the GPS edge).
namespace Agilent.SA.Measurements.PvT1xev {
    public enum BurstSyncType {
        IdleSlot,
        ActiveSlot,
        BurstSearch,
        RisingEdgeOf1ppsGpsSignal,
        Slot = IdleSlot,
        Auto = BurstSearch,
        Manual = RisingEdgeOf1ppsGpsSignal,
    }
}
