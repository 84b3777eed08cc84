// Stand-in for the host's DVB-T/H EVM Y scale of the error traces (MER in dB or EVM in percent).
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum ScaleType {
        MER, EVM,
        Log = MER, scale_inLog = MER,
    }
}
