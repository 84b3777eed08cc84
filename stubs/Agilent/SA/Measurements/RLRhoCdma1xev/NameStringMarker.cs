// Stand-in for the host's 1xEV-DO reverse link rho name catalog of the marker graphs: the names the graphs carry, which the marker handler matches.
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public static class NameStringMarker {
        public const string GraphCodeDomainPower = "GraphCodeDomainPower";
        public const string GraphCompositeMagError = "GraphCompositeMagError";
        public const string GraphCompositePhaseError = "GraphCompositePhaseError";
        public const string GraphCompostieEvm = "GraphCompostieEvm";
        public const string GraphIqMeasuredPolar = "GraphIqMeasuredPolar";
    }
}
