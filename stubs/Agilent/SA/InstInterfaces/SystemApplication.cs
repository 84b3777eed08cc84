// Stand-in for the host's system application: the stand-in analyzer, which is no catalogued model.
namespace Agilent.SA.InstInterfaces {
    public class SystemApplication : ISystemApplication {
        public string Model { get; set; } = "Stand-in";
        public Agilent.SA.Utils.ProductFamily ProductFamily { get; set; } = Agilent.SA.LicenseHandlerInterfaces.ProductFamilyEnum.SA;
    }
}
