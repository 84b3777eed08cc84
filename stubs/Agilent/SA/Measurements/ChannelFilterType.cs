// Stand-in for the engine's ChannelFilterType: the I/Q measurements' IF filter shapes.
namespace Agilent.SA.Measurements {
    public enum ChannelFilterType {
        Gaussian, Flattop, RaisedCosine, RootRaisedCosine, ShortNyquist, RootShortNyquist,
        FLATTOP = Flattop,
    }
}
