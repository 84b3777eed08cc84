// Stand-in for the host's RadioDevice enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum RadioDevice {
        Ms,
        Bts,
        MS = Ms,
        BTS = Bts,
        BS,
    }
}
