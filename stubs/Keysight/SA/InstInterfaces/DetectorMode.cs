// Stand-in for the engine's detector parameter of the framework: the dictionary name of a measurement's detector.
namespace Keysight.SA.InstInterfaces {
    public static class DetectorMode {
        public const string DetectorParamName = "Detector";
    }
}
