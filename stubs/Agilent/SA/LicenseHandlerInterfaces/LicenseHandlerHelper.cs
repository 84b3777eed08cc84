// Stand-in for the host's licence handler access. There is no licence server: every feature is refused.
namespace Agilent.SA.LicenseHandlerInterfaces {
    public static class LicenseHandlerHelper {
        private static readonly ILogicalLicenseHandler Handler = new RefusingLicenseHandler();

        public static ILogicalLicenseHandler GetLicenseHandler() {
            return Handler;
        }

        private class RefusingLicenseHandler : ILogicalLicenseHandler {
            public string GetModelNumber() { return string.Empty; }

            public LicenseInfo GetLicenseInfo(string feature) { return new LicenseInfo(feature, false); }

            // Every feature stays refused, so no state ever changes.
            public void Subscribe(string feature, System.EventHandler handler) { }
        }
    }
}
