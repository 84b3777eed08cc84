// Stand-in for the host's WimaxOfdmaRadioStandard: the OFDMA radio standard, WiMAX or WiBro.
namespace Agilent.SA.Measurements {
    public enum WimaxOfdmaRadioStandard {
        WiMAX, WiBro, Wimax = WiMAX,
    }
}
