// Stand-in for the host's 1xEV-DO reverse link rho name catalog of the display settings: the parts of the code span settings' names.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public static class NameStringDisplay {
        public const string CodeSpan = "CodeSpan";
        public const string StartCodeNumber = "StartCodeNumber";
        public const string StopCodeNumber = "StopCodeNumber";
    }
}
