// Stand-in for the host's licence handler: the instrument's model number.
namespace Agilent.SA.LicenseHandlerInterfaces {
    public interface ILicenseHandler {
        string GetModelNumber();
    }
}
