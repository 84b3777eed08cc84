// Stand-in for the host's W-CDMA rho remote command constants: the number of markers.
namespace Agilent.SA.Measurements.WcdmaRho {
    public static class SCPIStrings {
        public const int MAX_MARKER_NUM = CdmaDemodMeasurement.MarkerCount;
    }
}
