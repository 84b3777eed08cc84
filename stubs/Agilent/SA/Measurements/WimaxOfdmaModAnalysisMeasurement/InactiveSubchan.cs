// Stand-in for the host's InactiveSubchan: whether inactive subchannels count in the results.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum InactiveSubchan {
        Include, DoNotInclude,
    }
}
