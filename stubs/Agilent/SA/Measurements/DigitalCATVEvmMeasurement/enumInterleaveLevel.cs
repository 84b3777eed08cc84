// Stand-in for the host's digital cable EVM interleaving level.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum enumInterleaveLevel {
        Level1,
        Level2,
    }
}
