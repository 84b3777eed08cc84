// Stand-in for the engine's progress reporting of a noise figure step, which the presentation shows.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface INFProgressBarAdapter {
        void SetProgressBar(IProgressBar progressBar);
        void UpdateProgressBarMax(int max);
        void ShowProgressBar();
        void HideProgressBar();
        void HideProgressBar(IProgressBar progressBar);
        void StepProgressBar();
        void UpdateProgressBarText();
    }
}
