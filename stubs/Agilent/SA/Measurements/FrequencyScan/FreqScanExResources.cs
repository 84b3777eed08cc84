// Stand-in for the host's frequency scan resources: the help topic numbers of the measurement result panels.
namespace Agilent.SA.Measurements.FrequencyScan {
    public static class FreqScanExResources {
        public enum InternalHelpID {
            MeasResult = 33600,
            MeasResultAmpCorr,
            MeasResultInclScanTable,
            MeasResultInclSignalList,
            MeasResultLimit,
            MeasResultOutputFormat,
            MeasResultScreen,
            MeasResultTrace,
            MeasResultTraceData,
            MeasResultTraceEditHeader,
            MeasResultTraceHeader,
            MeasResultTraceSetting,
        }
    }
}
