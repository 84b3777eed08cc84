// Stand-in for the host's LTE-Advanced component carrier configuration presets (the E-UTRA test configurations).
namespace Agilent.SA.Measurements.LteAdvCommon {
    public enum ComponentCarrierConfigPreset {
        ETC1,
        ETC2,
        ETC3,
    }
}
