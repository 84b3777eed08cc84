// Stand-in for the host's MsrFormatParamSet: which of a radio format's three parameter sets a carrier uses.
namespace Agilent.SA.Measurements.Msr {
    public enum MsrFormatParamSet {
        Pset1,
        Pset2,
        Pset3,
    }
}
