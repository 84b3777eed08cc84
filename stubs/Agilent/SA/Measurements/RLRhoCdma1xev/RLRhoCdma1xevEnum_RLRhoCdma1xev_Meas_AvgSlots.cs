// Stand-in for the host's 1xEV-DO reverse link rho slots averaged: full slot, first or second half slot.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots {
        Fullslot,
        FirstHalfSlot,
        SecondHalfSlot,
        FULL = Fullslot,
        FULL_SLOT = Fullslot,
        FHALF = FirstHalfSlot,
        FIRST_HALF_SLOT = FirstHalfSlot,
        SHALF = SecondHalfSlot,
        SECOND_HALF_SLOT = SecondHalfSlot,
    }
}
