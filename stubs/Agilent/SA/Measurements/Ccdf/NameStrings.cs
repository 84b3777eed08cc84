// Stand-in for the host's CCDF name strings: the names of the CCDF measurement's settings and
// results in its data dictionary.
namespace Agilent.SA.Measurements.Ccdf {
    public static class NameStrings {
        public const string AveragePowDbm = "AveragePowDbm";
        public const string AveragePowPercent = "AveragePowPercent";
        public const string CurrentCounts = "CurrentCounts";
        public const string GaussTraceVisible = "GaussTraceVisible";
        public const string InformationBw = "InformationBw";
        public const string MeasCycles = "MeasCycles";
        public const string MeasInterval = "MeasInterval";
        public const string OneHundredthPerValue = "OneHundredthPerValue";
        public const string OnePerValue = "OnePerValue";
        public const string OneTenthPerValue = "OneTenthPerValue";
        public const string OneThousandthPerValue = "OneThousandthPerValue";
        public const string PeakAbsValue = "PeakAbsValue";
        public const string PeakRelValue = "PeakRelValue";
        public const string RefTraceVisible = "RefTraceVisible";
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string SlotNum = "SlotNum";
        public const string SlotStartTime = "SlotStartTime";
        public const string SlotViewDspMargin = "SlotViewDspMargin";
        public const string SlotViewSampleTime = "SlotViewSampleTime";
        public const string SlotViewState = "SlotViewState";
        public const string SlotWidthTime = "SlotWidthTime";
        public const string TargetCounts = "TargetCounts";
        public const string TenPerValue = "TenPerValue";
        public const string TenThousandthPerValue = "TenThousandthPerValue";
        public const string XScalePerDiv = "XScalePerDiv";
    }
}
