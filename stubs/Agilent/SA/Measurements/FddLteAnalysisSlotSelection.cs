// Stand-in for the host's FddLteAnalysisSlotSelection enum: the FDD LTE analysis slots, valued from 127 on as the slot menu gives them.
namespace Agilent.SA.Measurements {
    public enum FddLteAnalysisSlotSelection {
        S0 = 127, S1, S2, S3, S4, S5, S6, S7, S8, S9,
        S10, S11, S12, S13, S14, S15, S16, S17, S18, S19
    }
}
