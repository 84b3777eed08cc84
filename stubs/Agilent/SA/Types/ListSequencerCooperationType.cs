// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerCooperationType: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerCooperationType {
        Averaging,
        Base,
        Integration,
        IntraBand,
        Lower,
        None,
        Normal,
        Primary,
        Range,
        SingleCarrier,
        SwitchMimo,
        Upper,
    }
}
