// Stand-in for the host's IdenSlotFormat enum: the iDEN slot formats the measurement bar names.
namespace Agilent.SA.Measurements.Model.VSA {
    public enum IdenSlotFormat {
        InputRand,
        InputTimeslot,
        InputTimeslotE61,
        InputTimeslotNew61,
        InputTimeslotNew61Dup,
        InputWideband,
        OutputData,
        OutputVoice,
        OutputVoiceNew61,
        OverlaidPreamble,
        PreambleLoBank,
        DWBcast,
        DWPCh,
        DWPCpich,
        DWSCh,
        DWUCt,
        WCDMA,
        WFM,
        WFM_DIV2,
    }
}
