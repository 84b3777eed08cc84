// Stand-in for the host's AutoIfGainState enum: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum AutoIfGainState {
        High,
        Low,
        FollowSignal,
        HighGainForLowNoise = High,
        LowGainForLargeSignal = Low,
        Enable,
        HighGain,
        LowGain,
    }
}
