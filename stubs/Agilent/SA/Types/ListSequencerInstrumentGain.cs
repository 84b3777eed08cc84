// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerInstrumentGain: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerInstrumentGain {
        High,
        HighPlus35dB,
        Low,
        Zero,
    }
}
