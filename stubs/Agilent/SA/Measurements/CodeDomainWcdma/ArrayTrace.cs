// Stand-in for the host's W-CDMA code domain result array places that a graph names: the I/Q symbol pairs.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum ArrayTrace {
        ResultSymbolData = 8,
    }
}
