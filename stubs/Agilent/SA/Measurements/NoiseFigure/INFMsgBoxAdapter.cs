// Stand-in for the engine's prompts of a noise figure measurement, which the presentation shows.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface INFMsgBoxAdapter {
        NFDialogResult ShowCalMessage();
        NFDialogResult ShowDelUserCalMessage();
        NFDialogResult ShowPreselMessage();
        NFDialogResult ShowManualModeMessage(INFManualModeMsgBox manualModeMsgBox);
        NFDialogResult ShowManualCompletedMessage();
        void ManualModeCont(INFManualModeMsgBox manualModeMsgBox);
        void ManualModeAbort(INFManualModeMsgBox manualModeMsgBox);
    }
}
