// Stand-in for the host's ITimeFreqParameter: a value that is a frequency or a time, as its InternalUnit says.
using Agilent.SA.Types;

namespace Keysight.SA.Data {
    public interface ITimeFreqParameter : IDoubleParameter {
        Agilent.SA.Types.TimeFrequencyUnit InternalUnit { get; set; }
        event System.EventHandler FormattedValueChanged;
        string FormatString { get; set; }
        IAccuracy FrequencyAccuracy { get; set; }
        IAccuracy TimeAccuracy { get; set; }
        Precision FrequencyPrecision { get; set; }
    }
}
