// Stand-in for the host's list sequencer (sequence analyzer) setting ListSequencerMeasBitMap: one bit a measurement of a step.
namespace Agilent.SA.Types {
    [System.Flags]
    public enum ListSequencerMeasBitMap {
        Acp = 0x1,
        BasicDiscretePAvT = 0x2,
        BasicEvmMeasBitMap = 0x4,
        BasicIqData = 0x8,
        BasicPhaseFreqError = 0x10,
        BasicPower = 0x20,
        BasicPsdMeasBitMap = 0x40,
        BtIbem = 0x80,
        BtIbsp = 0x100,
        Cdp = 0x200,
        EdgeEvm = 0x400,
        GmskPfer = 0x800,
        LoopbackBer = 0x1000,
        MimoEvm = 0x2000,
        ModAcc = 0x4000,
        Obw = 0x8000,
        Orfs = 0x10000,
        PhaseDiscontinuity = 0x20000,
        Pvt = 0x40000,
        QpskEvm = 0x80000,
        Sem = 0x100000,
    }
}
