// Stand-in for the host's MaxMixerLevelRule enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum MaxMixerLevelRule {
        Normal,
        TOI,
        Compression
    }
}
