// Stand-in for the host's 1xEV-DO rho limit presets.
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum Enum_RhoCdma1xev_Meas_LimitsPreset {
        ActiveNormal,
        ActiveSevere,
        IdleNormal,
        IdleSevere,
    }
}
