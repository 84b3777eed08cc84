// Stand-in for the engine's LTE-Advanced TDD ACP state factory: the radio kind assumed on the adjacent channels.
namespace Agilent.SA.Measurements.Acpr {
    public static class LteAdvTDDAcprStateFactory {
        public enum AssumedAdjChannels {
            LTE,
            TDSCMA_1_28,
            TDSCMA_3_84,
            TDSCMA_7_68,
        }
    }
}
