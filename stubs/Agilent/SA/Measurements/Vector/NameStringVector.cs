// Stand-in for the vector measurement's parameter names: the dictionary names the vector screen reads.
namespace Agilent.SA.Measurements.Vector {
    public static class NameStringVector {
        public const string PresetView = "VectorPresetView";
    }
}
