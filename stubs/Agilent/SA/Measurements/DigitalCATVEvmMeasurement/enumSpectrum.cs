// Stand-in for the host's digital cable EVM spectrum orientation.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum enumSpectrum {
        normal,
        invert,
    }
}
