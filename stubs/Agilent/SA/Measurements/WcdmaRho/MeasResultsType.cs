// Stand-in for the host's W-CDMA rho MeasResultsType choices.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum MeasResultsType {
        Abs,
        RelOrSpecLimit,
    }
}
