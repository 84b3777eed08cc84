// Stand-in for the host's LTE measurement bar name strings: the data-dictionary keys of the I and Q external gains.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringSharedMeasBarLte {
        public const string BbiqExtIGain = "BbiqExtIGain";
        public const string BbiqExtQGain = "BbiqExtQGain";
    }
}
