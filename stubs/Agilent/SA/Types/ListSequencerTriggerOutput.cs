// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerTriggerOutput: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerTriggerOutput {
        Internal,
        None,
    }
}
