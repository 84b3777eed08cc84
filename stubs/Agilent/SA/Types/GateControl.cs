// Stand-in for the host's GateControl enum: the gate control modes the code names.
namespace Agilent.SA.Types {
    public enum GateControl {
        Delta,
        Advanced,
        LengthMode,
        StopMode,
        FixedPulseDelay = 5000,
        FixedPulseLength = 5001,
        GateStartStop,
        GateStartLength,
        Length = LengthMode,
        End = StopMode,
    }
}
