// Stand-in for the host's ACP offset result: one offset pair's frequency, bandwidth, filter and the
// lower and upper powers (absolute, relative to the carrier, and as densities).
namespace Agilent.SA.Measurements.Acpr {
    public interface IOffsetResultsHolder {
        double OffsetFrequency { get; }
        double IntegBw { get; }
        string Filter { get; }
        double LowerDBc { get; }
        double LowerDBm { get; }
        double UpperDBc { get; }
        double UpperDBm { get; }
        double LowerAbsPsd { get; }
        double UpperAbsPsd { get; }
        double LowerRelPsdInDB { get; }
        double UpperRelPsdInDB { get; }
    }
}
