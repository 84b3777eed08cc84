// Stand-in for the host's strip chart choices: the traces to export (with All) or import into,
// the amplitude corrections (named by number in two spellings), and the kinds of data imported or
// exported.
namespace Agilent.SA.Measurements.StripChart {
    public enum SCHTraceWAll {
        One,
        Two,
        Three,
        All,
    }

    public enum SCHTraceWOAll {
        Trace1,
        Trace2,
        Trace3,
    }

    public enum SCHAmptdCorr {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Corr1 = One,
        Corr2 = Two,
        Corr3 = Three,
        Corr4 = Four,
        Corr5 = Five,
        Corr6 = Six,
        Corr7 = Seven,
        Corr8 = Eight,
    }

    public enum StripChartImportExportDataType {
        AmptdCorr,
        Trace,
        MeasResultData,
        AmplitudeCorrection = AmptdCorr,
    }
}
