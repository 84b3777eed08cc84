// Stand-in for the host's 1xEV-DO rho displayed channel type.
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum Enum_RhoCdma1xev_Disp_DiaplayChannelType {
        Pilot,
        MAC,
        Data,
        Preamble,
        Overall1,
        Overall2,
    }
}
