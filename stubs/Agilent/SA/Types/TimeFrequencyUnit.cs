// Stand-in for the host's TimeFrequencyUnit enum: whether a time-or-frequency value is a frequency or a time.
namespace Agilent.SA.Types {
    public enum TimeFrequencyUnit {
        Frequency,
        Time
    }
}
