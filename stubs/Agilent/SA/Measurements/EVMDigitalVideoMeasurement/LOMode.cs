// Stand-in for the host's DVB-T/H EVM phase noise optimization (the LO mode).
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum LOMode {
        FastTuning, CloseInPhaseNoise, WideOffsetPhaseNoise,
    }
}
