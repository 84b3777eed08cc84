// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerAutoRfLevelRules: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerAutoRfLevelRules {
        IncludeMechanicalAttens,
        MinimizeNoise,
        AutoMechAtten,
        ExcludeMechAtten,
        IncludeMechAtten = IncludeMechanicalAttens,
    }
}
