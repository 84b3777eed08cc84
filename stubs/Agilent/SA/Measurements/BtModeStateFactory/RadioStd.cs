// Stand-in for the host's Bluetooth radio standards of the Bluetooth mode.
namespace Agilent.SA.Measurements.BtModeStateFactory {
    public enum RadioStd {
        BASIC,
        ENHANCED,
        LE,
        BLE_2M,
        BT4_LE_LR,
        WPAN_3_0,
        BDR = BASIC,
        BT_BR = BASIC,
        Bluetooth_BR = BASIC,
        CCBT_BasicRate = BASIC,
        BT_EDR = ENHANCED,
        Bluetooth_EDR = ENHANCED,
        CCBT_EDR = ENHANCED,
        BdrEdr = ENHANCED,
        Le = LE,
        BLE_1M = LE,
        CCBT_LowEnergy = LE,
        BR_1M = BASIC,
        EDR_2M = ENHANCED,
    }
}
