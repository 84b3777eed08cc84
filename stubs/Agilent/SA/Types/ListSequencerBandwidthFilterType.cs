// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerBandwidthFilterType: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerBandwidthFilterType {
        FlatTop,
        Gaussian,
        RRCNotDefined,
        RootRaisedCosine,
        ShortNyquist,
    }
}
