// Stand-in for the host's RadioDevice enum: the choices the code names.
namespace Keysight.SA.Data {
    public enum RadioDevice {
        Ms,
        Bts,
        MS = Ms,
        BTS = Bts,
        BS,
        Base = Bts,
        Mobile = Ms,
        BASE = Bts,
        BaseStation = Bts,
        RpBs = BS,
    }
}
