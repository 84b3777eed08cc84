// Stand-in for the host's PresetType enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum PresetType {
        Mode,
        Measurement,
        MeasurementMode,
        UserPreset,
        Factory,
        Instrument,
        MeasurementPreset,
        MeasPreset,
        MeasurementSetup, FlexCapability,
        FlexCapMeasPreset,
        AppDefault,
        SwitchToMeasurement,
        CurrentMode,
        Meas = 5000,
    }
}
