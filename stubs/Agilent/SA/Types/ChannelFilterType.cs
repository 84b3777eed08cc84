// Stand-in for the host's ChannelFilterType: the pre-FFT (IF) filter shapes, in the order of the engine's own.
namespace Agilent.SA.Types {
    public enum ChannelFilterType {
        Gaussian, Flattop, RaisedCosine, RootRaisedCosine, ShortNyquist, RootShortNyquist,
    }
}
