// Stand-in for the host's power step result view.
namespace Agilent.SA.Measurements.PowerStep {
    public enum EnumViewType {
        AllSlot,
        PhaseErr,
        PhaseError,
        PowerAndModulation,
        Prach,
        SlotPwr,
        SlotPwrTable,
        Spectrum,
        Summary,
    }
}
