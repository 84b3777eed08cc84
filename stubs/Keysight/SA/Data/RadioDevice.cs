// Stand-in for the host's RadioDevice enum: the choices the code names.
namespace Keysight.SA.Data {
    public enum RadioDevice {
        Ms,
        Bts,
        MS = Ms,
        BTS = Bts,
        BS,
        Diode = 3,
        FET = 4,
        Mobile = Ms,
        UE = Ms,
    }
}
