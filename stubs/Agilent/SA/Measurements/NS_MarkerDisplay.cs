// Stand-in for the engine's keys of a marker's display data (one table a marker): x, y, I/Q values, mode, trace, band and reference.
namespace Agilent.SA.Measurements {
    public enum NS_MarkerDisplay {
        Xvalue,
        XvalueAbs,
        XposAbs,
        Yvalue,
        MarkerYDisplayValue,
        Ivalue,
        Qvalue,
        Mode,
        Trace,
        BandType,
        BandSpan,
        BandVal,
        RelativeTo,
        SelectedIndex,
        SelectedIndexTrace
    }
}
