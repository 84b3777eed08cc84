// Stand-in for the digital demodulation engine's RefFilterType enum: the reference filters.
namespace Agilent.SA.Measurements.DemodDig {
    public enum RefFilterType {
        RaisedCosine,
        RootRaisedCosine,
        Gaussian,
        Rectangular,
        None,
        UserDefined1,
        Edge,
        Is95Baseband,
        HalfSine,
        Rectangular1Symbol,
        RaisedCosine3Symbol,
        SoqpskTg,
        RaisedCosine4Symbol,
    }
}
