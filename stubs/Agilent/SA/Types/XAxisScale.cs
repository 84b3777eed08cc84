// Stand-in for the host's XAxisScale enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum XAxisScale {
        Log,
        Linear
    }
}
