// Stand-in for the host's instrument configuration service: a signal analyzer (ProductFamilyEnum.SA).
namespace Keysight.SA.InstConfInterfaces {
    public class XSAConfiguration : IxSAConfiguration, IFamilyConfig {
        public IFamilyConfig CurrentFamilyConfig { get { return this; } }
        public ProductFamilyEnum ProductFamily { get; set; } = ProductFamilyEnum.SA;
    }
}
