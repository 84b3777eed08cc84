// Stand-in for the host's measurement configuration: what a measurement supports (set by the measurement).
namespace Agilent.SA.InstInterfaces {
    public class MeasConfig : Agilent.SA.Measurements.IMeasConfig {
        public bool UseCFStep { get; set; } = true;
        public bool SupportAmpcor { get; set; }
    }
}
