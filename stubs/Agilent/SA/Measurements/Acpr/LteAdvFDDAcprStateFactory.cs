// Stand-in for the engine's LTE-Advanced FDD ACP state factory: the radio kind assumed on the adjacent channels.
namespace Agilent.SA.Measurements.Acpr {
    public static class LteAdvFDDAcprStateFactory {
        public enum AssumedAdjChannels {
            LTE,
            WCDMA,
        }
    }
}
