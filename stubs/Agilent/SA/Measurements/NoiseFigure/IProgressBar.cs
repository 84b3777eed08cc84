// Stand-in for the engine's view of a progress window of a noise figure step.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IProgressBar {
        void SetProgressMax(int max);
        void AdvanceProgressBar();
        void ResetProgressBar();
        void UpdateText();
    }
}
