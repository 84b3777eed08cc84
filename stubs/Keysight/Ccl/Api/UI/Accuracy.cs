// Stand-in for the host's Accuracy: a display accuracy (AccuracyFactory makes them) that formats a number.
namespace Keysight.Ccl.Api.UI {
    public abstract class Accuracy : Keysight.SA.Data.IAccuracy {
        public abstract string Format(double value);
    }
}
