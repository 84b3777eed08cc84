// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerBasicEvmModulationFormat: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum ListSequencerBasicEvmModulationFormat {
        OffsetQPSK,
        TwoLevelFSK,
    }
}
