// Stand-in for the host's GateControl enum: how the gate is set, by a delay and length (Delta) or by start and stop lines (Advanced).
namespace Agilent.SA.Types {
    public enum GateControl {
        Delta,
        Advanced,
    }
}
