// Stand-in for the host's step provider of a numeric parameter: the size of one up/down step (or one knob detent) from a value.
namespace Keysight.SA.Data {
    public interface IStepProvider {
        double GetStep(double value);
    }
}
