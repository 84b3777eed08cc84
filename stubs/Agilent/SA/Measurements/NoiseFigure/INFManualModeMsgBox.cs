// Stand-in for the engine's manual-mode prompt: shown while the user switches the noise source by hand.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface INFManualModeMsgBox {
        NFDialogResult ShowMsg(string msg, bool isManualCal);
        void ContinueManualMode();
        void AbortManualMode();
    }
}
