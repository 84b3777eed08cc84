// Stand-in for the host's digital cable EVM reference filter choice, in the order of the Ref Filter menu's keys.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum RefFilterType {
        None,
        RootRaisedCosine,
        Gaussian,
        Rectangular,
        LowPass,
    }
}
