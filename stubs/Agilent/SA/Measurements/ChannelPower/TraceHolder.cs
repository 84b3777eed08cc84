// Stand-in for the host's swept result trace holder: where the last result trace lies in frequency and how many of its points are valid.
namespace Agilent.SA.Measurements.ChannelPower {
    public class TraceHolder : GraphTraceHolder {
    }
}
