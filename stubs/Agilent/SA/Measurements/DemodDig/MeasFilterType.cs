// Stand-in for the digital demodulation engine's MeasFilterType enum: the measurement filters.
namespace Agilent.SA.Measurements.DemodDig {
    public enum MeasFilterType {
        RootRaisedCosine,
        RaisedCosine,
        Gaussian,
        Rectangular,
        None,
        UserDefined1,
        Edge,
        Is95BaseEq,
        LowPass,
    }
}
