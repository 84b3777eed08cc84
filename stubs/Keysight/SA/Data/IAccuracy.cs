// Stand-in for the host's display accuracy of a number: how many digits a parameter shows.
namespace Keysight.SA.Data {
    public interface IAccuracy {
        string Format(double value);
    }
}
