// Stand-in for the host's AutoIfGainState enum: the choices the code names.
namespace Agilent.SA.Measurements {
    public enum AutoIfGainState {
        High,
        Low,
        FollowSignal,
        Enable,
        HighGain,
        LowGain,
        AutoRestart,
        AutoFixed,
        ManualHighGain,
        HighGainForLowNoise = High,
        LowGainForLargeSignal = Low,
    }
}
