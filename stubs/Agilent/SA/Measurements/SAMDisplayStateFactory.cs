// Stand-in for the host's summary (SAM) display state factory: the views a summary measurement shows.
namespace Agilent.SA.Measurements {
    public static class SAMDisplayStateFactory {
        public enum ViewSelect {
            Measurement,
            Parameter,
            ResultMetrics,
            Summary = Measurement,
            Result = ResultMetrics,
        }
    }
}
