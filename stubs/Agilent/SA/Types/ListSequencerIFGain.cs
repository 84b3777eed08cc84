// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerIFGain: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerIFGain {
        LowGain,
        HighGain,
    }
}
