// Stand-in for the host's measurement configuration: what a measurement supports (set by the measurement).
namespace Agilent.SA.InstInterfaces {
    public class MeasConfig : IMeasConfig {
        public bool SupportAmpcor { get; set; }
    }
}
