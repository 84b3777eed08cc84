// Stand-in for the host's ScanSequence choices of the FrequencyScan measurement: what a run does (scan, search, remeasure, in the orders the panels offer).
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum ScanSequence {
        ScanOnly,
        SearchOnly,
        SearchMeasure,
        ScanSearch,
        ScanSearchMeasure,
        ScanMeasureSearchMeasure,
        ManualRemeasure,
        Range,
        Run,
        Swept,
        Scan = ScanOnly,
        Search = SearchOnly,
        ScanThenSearch = ScanSearch,
        Remeasure = ManualRemeasure,
        // The names the panels test for a plain scan run (one range, scanning only).
        Measurement = ScanOnly,
        Total = ScanOnly,
        All = ScanOnly,
        RangesInParallel = ScanOnly,
        RangeNumberOnly = ScanOnly,
    }
}
