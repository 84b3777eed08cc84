// Stand-in for the host's RadioDevice enum: the choices the code names; the base station's names (BS, Base, Bts, ...) are one value.
namespace Agilent.SA.Types {
    public enum RadioDevice {
        Ms,
        Bts,
        Diode = 3,
        FET = 4,
        MS = Ms,
        BS = Bts,
        BTS = Bts,
        Base = Bts,
        Mobile = Ms,
        BASE = Bts,
        BaseStation = Bts,
        RpBs = Bts,
        UE = Ms,
        Bs = Bts,
        WCdmaBS = Bts,
        BTSPath = Bts,
        TX = Bts,
        Downlink = Bts,
    }
}
