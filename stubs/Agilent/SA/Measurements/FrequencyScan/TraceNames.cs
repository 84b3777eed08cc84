// Stand-in for the host's trace names of the FrequencyScan measurement: its three traces (copy and exchange from and to).
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum TraceNames {
        Trace1,
        Trace2,
        Trace3,
    }
}
