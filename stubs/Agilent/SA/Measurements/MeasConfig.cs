// Stand-in for the engine's measurement configuration, set by the measurement stand-in for its mode.
namespace Agilent.SA.Measurements {
    public class MeasConfig : IMeasConfig {
        public bool UseCFStep { get; set; }
        public bool SupportAmpcor { get; set; }
    }
}
