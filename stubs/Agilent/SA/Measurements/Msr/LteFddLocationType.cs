// Stand-in for the host's LteFddLocationType: where an MSR test configuration puts the LTE FDD carrier, below or above the W-CDMA ones.
namespace Agilent.SA.Measurements.Msr {
    public enum LteFddLocationType {
        Lower,
        Upper,
    }
}
