// Stand-in for the host's Bluetooth licence kinds.
namespace Agilent.SA.LogicalLicenseInterfaces {
    public enum BluetoothType {
        Basic,
        BRLicense,
        BR_EDR,
        EDRGFSK,
        Acp,
        Ibwa,
        MeasurementSync,
    }
}
