// Stand-in for the host's Bluetooth marker dictionary names.
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public static class CBluetoothNames {
        public const string MarkerFunctionType = "MarkerFunctionType";
        public const string MarkerBandSpan = "MarkerBandSpan";
        public const string MarkerBandLeft = "MarkerBandLeft";
        public const string MarkerBandRight = "MarkerBandRight";
    }
}
