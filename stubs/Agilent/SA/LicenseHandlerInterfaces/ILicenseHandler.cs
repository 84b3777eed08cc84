// Stand-in for the host's licence handler: the instrument's model number.
namespace Agilent.SA.LicenseHandlerInterfaces {
    public interface ILicenseHandler {
        string GetModelNumber();
        /// <summary>Calls the handler when the feature's licence state changes.</summary>
        void Subscribe(string feature, System.EventHandler handler);
    }
}
