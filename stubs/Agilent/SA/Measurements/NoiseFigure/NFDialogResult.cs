// Stand-in for the engine's answer of a noise figure prompt: OK goes on, Cancel stops the step.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum NFDialogResult {
        OK,
        Cancel
    }
}
