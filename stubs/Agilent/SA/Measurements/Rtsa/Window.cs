// Stand-in for the host's RTSA window names: the names of the result windows, as ActiveWindowName holds them.
namespace Agilent.SA.Measurements.Rtsa {
    public static class Window {
        public const string PvtResultControl = "PvtResultControl";
        public const string RtsaResultControl = "RtsaResultControl";
        public const string SpectrogramResultControl = "SpectrogramResultControl";
    }
}
