// Stand-in for the host's frequency scan result trace holder: the settings of each range of the
// last scan (taken from the scan table when the scan ran) and how many of its points are measured.
namespace Agilent.SA.Measurements.FrequencyScan {
    public class FreqScanResultTraceHolder {
        public int[] RangeNum;
        public double[] RangeStartFreq;
        public double[] RangeStopFreq;
        public double[] RangeAtten;
        public bool[] RangeIntPreamp;
        public double[] RangeRBW;
        public bool[] RangeRBWMode;
        public double[] RangeMeasTime;
        public bool[] RangeMeasTimeMode;
        public double[] RangeStepSize;
        public bool[] RangeStepSizeMode;
        public double[] RangeScanTime;
        public bool[] RangeScanTimeMode;
        public int[] RangePoints;
        public bool[] RangeScanPointsMode;
        /// <summary>Which traces hold results.</summary>
        public bool[] TraceState = new bool[FreqScanMeasurement.TRACE_NUM];
        public int TotalNumberOfPoints;
        public int ValidTotalNumberOfPoints;
    }
}
