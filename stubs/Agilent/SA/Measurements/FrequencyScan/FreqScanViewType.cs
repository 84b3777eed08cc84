// Stand-in for the host's frequency scan view choices.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum FreqScanViewType {
        Trace,
        Trace_Plus_Results,
        Trace_Plus_Limits_Plus_Editor,
    }
}
