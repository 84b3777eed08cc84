// Stand-in for the host's digital cable EVM measurement and reference filter choice.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum MeasFilterType {
        None,
        RootRaisedCosine,
        Rectangular,
        Gaussian,
        LPF,
        MeasRootRaisedCosine = RootRaisedCosine,
        MeasRectangular = Rectangular,
        MeasGaussian = Gaussian,
        MeasLowPass = LPF,
    }
}
