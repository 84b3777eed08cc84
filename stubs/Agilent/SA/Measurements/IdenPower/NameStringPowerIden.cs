// Stand-in for the host's iDEN power name strings: the data-dictionary keys of the measurement settings.
namespace Agilent.SA.Measurements.IdenPower {
    public static class NameStringPowerIden {
        public const string PowerFrom = "IdenPowerPowerFrom";
        public const string PresetToStd = "IdenPowerPresetToStd";
        public const string PresetView = "IdenPowerPresetView";
        public const string TestAcp = "IdenPowerTestAcp";
        public const string TestObw = "IdenPowerTestObw";
    }
}
