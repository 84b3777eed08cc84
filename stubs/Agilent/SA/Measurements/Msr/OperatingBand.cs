// Stand-in for the engine's MSR operating band (the OperatingBand parameter's values): none, or an E-UTRA band.
namespace Agilent.SA.Measurements.Msr {
    public enum OperatingBand {
        None,
        Band1, Band2, Band3, Band4, Band5, Band6, Band7,
        Band8, Band9, Band10, Band11, Band12, Band13, Band14,
        Band17, Band18, Band19, Band20, Band21, Band22, Band23,
        Band24, Band25,
    }
}
