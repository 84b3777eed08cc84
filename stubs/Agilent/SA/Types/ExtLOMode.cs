// Stand-in for the noise figure engine's ExtLOMode enum: how an external LO is run.
namespace Agilent.SA.Types {
    public enum ExtLOMode {
        Fixed,
        Swept,
        Internal,
        LO,
    }
}
