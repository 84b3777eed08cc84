// Stand-in for the host's GsmScpiHelp: the help topics of the GSM input settings (kept only).
namespace Agilent.SA.Measurements {
    public enum GsmScpiHelp {
        ConfigInputCarrierInterval = 41000,
        ConfigInputCarrierMenu = 41001,
        ConfigInputNumOfCarriersPowerPresence = 41002,
        ConfigInputSelectedCarrier = 41003,
        PresetTypeGSM = 41004,
        SenseConfCarrierFreqAllocation = 41005,
        SenseConfCarrierFreqAllocationNonContiguous = 41006,
        SenseConfCarrierFreqAllocationNonContiguousNumber = 41007,
        SenseConfCarrierFreqAllocationNonContiguousSeparation = 41008,
    }
}
