// Stand-in for the host's help topics of the digital demodulation panels.
namespace Agilent.SA.APP.UI.Util {
    public enum SoftPanelHelpContexts {
        PA_AdvancedDemodSetuppanel_anchor = 22300,
        PA_BurstSyncSearch_anchor = 22301,
        PA_FSKDeviationReference_anchor = 22302,
        PA_PresetToStandardPanel_anchor = 22303,
        PA_adjust_anchor = 22304,
        PA_apskR2_anchor = 22305,
        PA_apskR3_anchor = 22306,
        PA_burstSearch_anchor = 22307,
        PA_cpmIndex_anchor = 22308,
        PA_lowSNR_anchor = 22309,
        PA_normalize_anchor = 22310,
        PA_rotate_anchor = 22311,
        PA_searchLen_anchor = 22312,
        PA_syncOffset_anchor = 22313,
        PA_syncPattern_anchor = 22314,
        PA_syncSearch_anchor = 22315,
    }
}
