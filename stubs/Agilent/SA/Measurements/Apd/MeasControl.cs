// Stand-in for the host's APD measure choice: measure at every signal of the list, or at the marked ones.
namespace Agilent.SA.Measurements.Apd {
    public enum MeasControl {
        All,
        Marked,
    }
}
