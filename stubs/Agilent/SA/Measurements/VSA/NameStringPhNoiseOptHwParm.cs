// Stand-in for the host's VSA name strings: the data-dictionary keys of the phase noise optimization settings.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringPhNoiseOptHwParm {
        public const string PhaseNoiseOptDualLoop = "PhaseNoiseOptDualLoop";
    }
}
