// Stand-in for the analog demodulation (VSA) measurement's parameter names: the dictionary names its screen and panels read.
namespace Agilent.SA.Measurements.DemodAna {
    public static class NameStringAnDemod {
        public const string AMUnits = "AnDemodAMUnits";
        public const string AutoFreq = "AnDemodAutoFreq";
        public const string AutoPhase = "AnDemodAutoPhase";
        public const string DemodType = "AnDemodDemodType";
        public const string PresetView = "AnDemodPresetView";
    }
}
