// Stand-in for the host's IMeasConfig: what a measurement supports.
namespace Agilent.SA.InstInterfaces {
    public interface IMeasConfig {
        /// <summary>Whether the measurement applies amplitude corrections.</summary>
        bool SupportAmpcor { get; }
    }
}
