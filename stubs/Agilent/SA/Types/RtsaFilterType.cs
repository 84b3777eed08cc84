// Stand-in for the host's RTSA window filter types: the choices the code names.
namespace Agilent.SA.Types {
    public enum RtsaFilterType {
        BlackmannHarris,
        Flat,
        Flattop,
        Gaussian,
        Hanning,
        Kaiser,
        Rectangular,
    }
}
