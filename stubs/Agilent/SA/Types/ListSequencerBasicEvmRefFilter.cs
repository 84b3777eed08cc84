// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerBasicEvmRefFilter: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerBasicEvmRefFilter {
        Gaussian,
        HalfSine,
        RaisedCosine,
        Rectangular,
        RootRaisedCosine,
    }
}
