// Stand-in for the host's SwpTimeAutoRule enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum SwpTimeAutoRule {
        Normal,
        SAAccuracy,
        StimulusResponse
    }
}
