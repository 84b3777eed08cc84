// Stand-in for the host's amplitude correction helpers: whether a measurement's configuration takes amplitude corrections.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public static class AmplitudeCorrectionUtilities {
        public static bool IsAmplitudeCorrectionEnabled(Agilent.SA.Measurements.IMeasConfig config) {
            return config != null && config.SupportAmpcor;
        }
    }
}
