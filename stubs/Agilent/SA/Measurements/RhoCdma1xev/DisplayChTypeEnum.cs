// Stand-in for the host's 1xEV-DO rho metrics channel type (the displayed channel type as the metrics read it).
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum DisplayChTypeEnum {
        Pilot,
        MAC,
        Data,
        Preamble,
        Overall1,
        Overall2,
    }
}
