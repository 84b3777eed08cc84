// Stand-in for the host's flexible capture sequence limits: how many acquisitions and analysis steps a sequence holds.
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public static class FlexCapConstants {
        public const int MAX_NUM_OF_ACQUISITIONS = 1000;
        public const int MAX_NUM_OF_ANALYSIS_STEPS = 1000;
    }
}
