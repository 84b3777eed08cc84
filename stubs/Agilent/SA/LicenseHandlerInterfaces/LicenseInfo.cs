// Stand-in for the host's licence info: a feature's name and whether it is licensed.
namespace Agilent.SA.LicenseHandlerInterfaces {
    public class LicenseInfo {
        public LicenseInfo(string feature, bool state) {
            Feature = feature;
            State = state;
        }

        public string Feature { get; private set; }
        public bool State { get; private set; }
    }
}
