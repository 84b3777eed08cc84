// Stand-in for the host's APD limit method as the limit table editor names it: DT, the disturbance level method
// (the first method, as the measurement's APD Method holds it).
namespace Agilent.SA.Measurements {
    public enum APDMethod {
        DT,
    }
}
