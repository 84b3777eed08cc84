// Stand-in for the host's names of the swept measurements' frequency parameters in a data dictionary.
namespace Agilent.SA.Measurements {
    public static class SteppedBaseParameterCatalog {
        public const string CenterFrequency = "Center Frequency";
        public const string CenterFrequencyAuto = "CenterFrequencyAuto";
    }
}
