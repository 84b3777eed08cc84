// Stand-in for the host's SwpTypeAutoRule enum: the choices the code names.
namespace Agilent.SA.InstInterfaces {
    public enum SwpTypeAutoRule {
        DynamicRange,
        Speed
    }
}
