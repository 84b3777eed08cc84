// Stand-in for the host's VSA name strings: the data-dictionary keys of the application-wide settings (playback, export and import).
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringApp {
        public const string DispInTrace = "DispInTrace";
        public const string ExportTraceNum = "ExportTraceNum";
        public const string ImportRegNum = "ImportRegNum";
        public const string IncludeTraceHdr = "IncludeTraceHdr";
        public const string PlaybackEnabled = "PlaybackEnabled";
        public const string VxaAFPEnabled = "VxaAFPEnabled";
    }
}
