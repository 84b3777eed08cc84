// Stand-in for the host's names of the application's carrier frequency parameters in a data dictionary.
namespace Agilent.SA.Measurements {
    public static class AppParameterCatalog {
        public const string CenterFreqOffset = "CenterFreqOffset";
        public const string CarrierRefFreq = "CarrierRefFreq";
    }
}
