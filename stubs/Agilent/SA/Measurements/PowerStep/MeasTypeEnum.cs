// Stand-in for the host's power step measurement type.
namespace Agilent.SA.Measurements.PowerStep {
    public enum MeasTypeEnum {
        All,
        MEM_POWER_STEP,
        Modulation,
        PRACH,
        PRACHPower,
        Prach,
        RFEnvelopeOnly,
        SlotPhase,
        SlotPower,
    }
}
