// Stand-in for the host's spurious emission enumerations: the view, the detectors of a range, the
// measurement type and the auto sweep time rules.
namespace Agilent.SA.Measurements.SpuriousEmission {
    /// <summary>The view: the spur results, the range table, or all ranges (the graph merges them).</summary>
    public enum ViewSelection {
        Results,
        RangeTable,
        AllRanges,
        Normal = Results,
        ShortResults = Results,
        Selected = RangeTable,
        RangeSetup = RangeTable,
        Merged = AllRanges,
        AllRangeResults = AllRanges,
    }

    public enum Detector1Selection {
        Normal,
        Average,
        Peak,
        Sample,
        NegativePeak,
    }

    /// <summary>The second detector of a range; off draws no second trace.</summary>
    public enum Detector2Selection {
        Off,
        Normal,
        RMS,
        Peak,
        Sample,
        NegativePeak,
    }

    public enum DetectorSelection {
        None,
        Normal,
        Average,
        Peak,
        Sample,
        NegativePeak,
    }

    public enum MeasTypeSelection {
        Examine,
        Full,
    }

    public enum AutoSweepTimeRulesSelection {
        NormalWide,
        AccuracyWide,
    }
}
