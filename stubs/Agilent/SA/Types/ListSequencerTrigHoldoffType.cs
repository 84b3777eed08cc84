// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerTrigHoldoffType: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerTrigHoldoffType {
        Above,
        Below,
    }
}
