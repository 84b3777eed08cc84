// Stand-in for the host's key positions of the disturbance analyzer's panels (a position a key).
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public static class SoftFunctionPosition {
        public const int Position0 = 0;
        public const int Position1 = 1;
        public const int Position2 = 2;
        public const int Position3 = 3;
        public const int Position4 = 4;
        public const int Position5 = 5;
        public const int Position6 = 6;
    }
}
