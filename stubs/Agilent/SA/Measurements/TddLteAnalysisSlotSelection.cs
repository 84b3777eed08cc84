// Stand-in for the host's TddLteAnalysisSlotSelection enum: the TDD LTE analysis slots, valued from 127 on as the slot menu gives them,
// and the slots TS0 ... TS19 valued by their number, as the power vs time slot table counts them.
namespace Agilent.SA.Measurements {
    public enum TddLteAnalysisSlotSelection {
        S0 = 127, S1, DwPTS1, UpPTS1, S4, S5, S6, S7, S8, S9,
        S10, S11, S12, S13, S14, S15, S16, S17, S18, S19,
        TS0 = 0,
        TS1 = 1,
        TS10 = 10,
        TS11 = 11,
        TS12 = 12,
        TS13 = 13,
        TS14 = 14,
        TS15 = 15,
        TS16 = 16,
        TS17 = 17,
        TS18 = 18,
        TS19 = 19,
        TS2 = 2,
        TS3 = 3,
        TS4 = 4,
        TS5 = 5,
        TS6 = 6,
        TS7 = 7,
        TS8 = 8,
        TS9 = 9,
    }
}
