// Stand-in for the host's BwAndAverageType enum: how a measure-at-marker takes its bandwidth and averaging.
namespace Agilent.SA.Types {
    public enum BwAndAverageType {
        Autocoupled,
        AsSet
    }
}
