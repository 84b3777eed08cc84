// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerDiscretePAvTFilterType: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerDiscretePAvTFilterType {
        Common,
        ExtremelyNarrow,
        Narrow,
        VeryNarrow,
        Wide,
    }
}
