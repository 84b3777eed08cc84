// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerBasicIQDataMeasType: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerBasicIQDataMeasType {
        AmpPhase,
        RawIQ,
    }
}
