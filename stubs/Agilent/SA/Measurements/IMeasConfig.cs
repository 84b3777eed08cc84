// Stand-in for the engine's measurement configuration: what the measurement's mode supports.
namespace Agilent.SA.Measurements {
    public interface IMeasConfig {
        bool UseCFStep { get; }
        bool SupportAmpcor { get; }
    }
}
