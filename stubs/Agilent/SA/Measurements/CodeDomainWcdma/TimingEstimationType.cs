// Stand-in for the host's W-CDMA code domain timing estimation choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum TimingEstimationType {
        ChByCh,
        Global,
    }
}
