// Stand-in for the host's APD limit methods: a limit on the disturbance level at a probability, or on the probability at a level.
namespace Agilent.SA.Measurements.Apd {
    public enum APDMethod {
        DisturbanceLevel,
        Probability,
        StatsCcdfVsDist,
        StatsCcdfVsPrblty,
        DT,
    }
}
