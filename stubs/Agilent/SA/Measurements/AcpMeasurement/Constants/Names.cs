// Stand-in for the host's names of the Bluetooth ACP measurement's marker band parameters: each name is the key of its array in the measurement's data dictionary.
namespace Agilent.SA.Measurements.AcpMeasurement.Constants {
    public static class Names {
        public const string MarkerFunctionType = "MarkerFunctionType";
        public const string MarkerBandSpan = "MarkerBandSpan";
        public const string MarkerBandLeft = "MarkerBandLeft";
        public const string MarkerBandRight = "MarkerBandRight";
    }
}
