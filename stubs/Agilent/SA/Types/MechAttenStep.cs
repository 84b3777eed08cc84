// Stand-in for the host's MechAttenStep enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum MechAttenStep {
        Two,
        Ten
    }
}
