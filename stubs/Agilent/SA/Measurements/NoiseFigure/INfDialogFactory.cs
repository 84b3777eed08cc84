// Stand-in for the engine's source of the noise figure progress windows and manual-mode prompt.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface INfDialogFactory {
        object[] GetProgressBars();
        INFManualModeMsgBox GetManualModeMsgBox();
    }
}
