// Stand-in for the host's result trace holder: how many points the trace has and how many are valid.
namespace Agilent.SA.Measurements.Acpr {
    public interface IXYPairResultTraceHolder {
        int NumberOfPoints { get; }
        int ValidNumberOfPoints { get; }
    }
}
