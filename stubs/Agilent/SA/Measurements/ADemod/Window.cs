// Stand-in for the engine's analog demod result window numbers (as MarkerUtil.Window gives them).
namespace Agilent.SA.Measurements.ADemod {
    public static class Window {
        public const int RF = 1;
        public const int Wfm = 2;
        public const int AF = 3;
        public const int Envelope = 4;
        public const int Demod = 5;
    }
}
