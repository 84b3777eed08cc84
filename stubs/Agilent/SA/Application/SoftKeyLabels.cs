// Stand-in for the host's soft key label numbers (the help contexts of the shared marker menu's keys).
namespace Agilent.SA.Application {
    public static class SoftKeyLabels {
        public const int MARKER = 45739;
        public const int NORMAL = 45740;
        public const int CF_STEP = 45741;
        public const int OFFSET = 45742;
        public const int CONTINUOUS = 45743;
        public const int OFF = 45744;
        public const int MKR_OFF = 45745;
        public const int BACK = 45746;
    }
}
