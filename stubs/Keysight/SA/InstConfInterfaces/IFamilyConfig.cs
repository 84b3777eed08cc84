// Stand-in for the host's product family configuration: which family the instrument is.
namespace Keysight.SA.InstConfInterfaces {
    public interface IFamilyConfig {
        ProductFamilyEnum ProductFamily { get; }
    }
}
