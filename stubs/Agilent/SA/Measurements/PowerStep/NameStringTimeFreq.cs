// Stand-in for the host's power step names of the time settings in the measurement's dictionary.
namespace Agilent.SA.Measurements.PowerStep {
    public static class NameStringTimeFreq {
        public const string CaptureTime = "CaptureTime";
        public const string SampleInterval = "SampleInterval";
        public const string StartTime = "StartTime";
        public const string StopTime = "StopTime";
    }
}
