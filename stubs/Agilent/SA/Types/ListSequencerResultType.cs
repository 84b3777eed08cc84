// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerResultType: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerResultType {
        Ertms,
    }
}
