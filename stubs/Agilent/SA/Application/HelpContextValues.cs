// Stand-in for the host's help topic numbers of the reverse link rho measurement setup keys: one a key, each its own number.
namespace Agilent.SA.Application {
    public enum HelpContextValues {
        AverageMode = 32001,
        AverageNumber,
        AvgSlots,
        RLRhoCdma1xev_Meas_ActiveCodeChan,
        RLRhoCdma1xev_Meas_ILongCodeMask,
        RLRhoCdma1xev_Meas_Limits,
        RLRhoCdma1xev_Meas_MeasOffset,
        RLRhoCdma1xev_Meas_MeasSetup_Advanced,
        RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_CaptureIntvlButton,
        RLRhoCdma1xev_Meas_QLongCodeMask,
        RLRhoCdma1xev_Meas_Spectrum,
        RLRhoCdma1xev_Meas_SyncStartSlot,
        RLRhoCdma1xev_Meas_SyncType,
        RLRhoCdma1xev_PanelInfo,
        SlotQpskEVMButton,
    }
}
