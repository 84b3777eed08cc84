// Stand-in for the host's RadioDevice enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum RadioDevice {
        Ms,
        Bts,
        BS,
        Diode = 3,
        FET = 4,
        MS = Ms,
        BTS = Bts,
        Base = Bts,
        Mobile = Ms,
        BASE = Bts,
        BaseStation = Bts,
        RpBs = BS,
        UE = Ms,
        Bs = Bts,
        WCdmaBS = Bts,
        BTSPath = Bts,
        TX = BS,
        Downlink = BS,
    }
}
