// Stand-in for the host's cdma2000 link of a result: forward (base station) or reverse (mobile).
namespace Agilent.SA.Measurements.Cdma2kRho {
    public enum MeasResultsType {
        FwdLink,
        RevLink,
    }
}
