// Stand-in for the engine's detector auto parameter of the framework: the dictionary name of the detector's auto state.
namespace Keysight.SA.InstInterfaces {
    public static class DetectorAuto {
        public const string DetectorAutoParamName = "Detector Auto";
    }
}
