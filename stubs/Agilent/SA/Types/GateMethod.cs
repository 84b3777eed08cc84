// Stand-in for the host's GateMethod enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum GateMethod {
        LO,
        LevelTrigger,
        FFT,
        Video,
        FFTSweep,
        Delayed,
        Modulation,
        Fast,
        PreDetected,
        SingleGate = 5000,
        GateView = 5001,
        Pulse,
        PulseServo,
        Real,
    }
}
