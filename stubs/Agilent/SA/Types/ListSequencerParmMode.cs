// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerParmMode: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerParmMode {
        Coupled,
        Fixed,
        List,
        Source,
    }
}
