// Stand-in for the host's RfBurstTriggerLevelType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum RfBurstTriggerLevelType {
        Absolute,
        Relative,
        Abs,
        Rel,
    }
}
