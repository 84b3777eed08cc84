// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerTriggerInput: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerTriggerInput {
        External1,
        External2,
        External3,
        External4,
        FrameStart,
        FreeRun,
        RfBurst,
        Video,
    }
}
