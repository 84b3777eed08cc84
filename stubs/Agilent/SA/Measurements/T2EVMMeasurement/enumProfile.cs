// Stand-in for the host's enumProfile: the DVB-T2 profile, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumProfile {
        Lite,
        Base,
        T2BASE = Base,
    }
}
