// Stand-in for the host's logical licence handler: the licence state of a named feature.
namespace Agilent.SA.LicenseHandlerInterfaces {
    public interface ILogicalLicenseHandler : ILicenseHandler {
        LicenseInfo GetLicenseInfo(string feature);
    }
}
