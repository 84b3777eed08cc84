// Stand-in for the host's DVB-T/H EVM bit error count point.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumBERCountType {
        HPBeforeViterbi, HPBeforeRS, LPBeforeViterbi, LPBeforeRS,
    }
}
