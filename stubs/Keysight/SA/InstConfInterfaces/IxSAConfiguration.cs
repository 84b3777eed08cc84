// Stand-in for the host's instrument configuration service: the configuration of the product family in use.
namespace Keysight.SA.InstConfInterfaces {
    public interface IxSAConfiguration {
        IFamilyConfig CurrentFamilyConfig { get; }
    }
}
