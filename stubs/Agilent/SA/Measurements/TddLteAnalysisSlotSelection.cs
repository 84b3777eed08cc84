// Stand-in for the host's TddLteAnalysisSlotSelection enum: the TDD LTE analysis slots, valued from 127 on as the slot menu gives them.
namespace Agilent.SA.Measurements {
    public enum TddLteAnalysisSlotSelection {
        S0 = 127, S1, DwPTS1, UpPTS1, S4, S5, S6, S7, S8, S9,
        S10, S11, S12, S13, S14, S15, S16, S17, S18, S19,
        TS0,
        TS1,
        TS10,
        TS11,
        TS12,
        TS13,
        TS14,
        TS15,
        TS16,
        TS17,
        TS18,
        TS19,
        TS2,
        TS3,
        TS4,
        TS5,
        TS6,
        TS7,
        TS8,
        TS9,
    }
}
