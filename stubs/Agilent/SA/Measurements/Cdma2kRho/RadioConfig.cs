// Stand-in for the host's cdma2000 radio configuration: cdma2000 (RC3/RC4, the first configuration), IS-95
// (RC1/RC2) and the reverse link, with the other names the code gives them.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum RadioConfig {
        CDMA2000,
        IS95,
        Reverse,
        RC34 = CDMA2000,
        Config1 = CDMA2000,
        RC1 = IS95,
        Rev1x = Reverse,
    }
}
