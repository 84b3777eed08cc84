// Stand-in for the host's power step result view.
namespace Agilent.SA.Measurements.PowerStep {
    public enum EnumViewType {
        PowerAndModulation,
        SlotPwr,
        SlotPwrTable,
        PhaseError,
        Spectrum,
        AllSlot = PowerAndModulation,
        Summary = SlotPwr,
        Prach = SlotPwrTable,
        PhaseErr = PhaseError,
    }
}
