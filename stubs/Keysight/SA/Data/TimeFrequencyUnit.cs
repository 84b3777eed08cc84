// Stand-in for the host's x unit of a marker: time or frequency.
namespace Keysight.SA.Data {
    public enum TimeFrequencyUnit {
        Frequency,
        Time,
    }
}
