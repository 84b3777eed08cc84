// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerBasicDiscretePAvTMeasType: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerBasicDiscretePAvTMeasType {
        AmpPhase,
        Both,
        Step,
    }
}
