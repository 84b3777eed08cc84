// Stand-in for the host's DVB-T/H EVM help topics of the Meas Setup menus.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum EnumAppHelpUrlMap {
        EVMMeasurementSetup = 41100, EVMMeasurementSetupAverageNumber, EVMMeasurementSetupAvergeMode, EVMMeasurementSetupAdvanced, EVMMeasurementSetupAutoTune,
        EVMMeasurementSetupDecode, EVMMeasurementSetupDemodulation, EVMMeasurementSetupEVMLogarithmic, FFTSize, FFTStartPosition, MeasurementPreset,
    }
}
