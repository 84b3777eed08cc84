// Stand-in for the host's power step measurement type.
namespace Agilent.SA.Measurements.PowerStep {
    public enum MeasTypeEnum {
        SlotPower,
        PRACHPower,
        SlotPhase,
        RFEnvelopeOnly = SlotPower,
        PRACH = PRACHPower,
        Prach = PRACHPower,
        All = SlotPhase,
        Modulation = SlotPhase,
        MEM_POWER_STEP = SlotPhase,
    }
}
