// Stand-in for the host's 1xEV-DO name catalog of the forward link code domain's results: the data dictionary names,
// each the name under which a measurement stand-in holds it.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class NameStringResults {
        public const string TraceArray = "TraceArray";
        public const string TraceSymbolWidth = "TraceSymbolWidth";
    }
}
