// Stand-in for the host's RbwShape enum: the choices the code names.
namespace Agilent.SA.Application {
    public enum RbwShape {
        FlatTop,
        Channel,
        Gaussian,
        Flattop
    }
}
