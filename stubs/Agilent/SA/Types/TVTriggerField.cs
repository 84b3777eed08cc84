// Stand-in for the host's TVTriggerField enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum TVTriggerField {
        EntireFrame,
        Field1,
        Field2
    }
}
