// Stand-in for the host's digital cable EVM BER count point (before or after Reed-Solomon decoding).
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum BERCountType {
        BeforeRs,
        AfterRs,
    }
}
