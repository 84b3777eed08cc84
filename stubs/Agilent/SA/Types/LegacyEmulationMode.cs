// Stand-in for the host's LegacyEmulationMode enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum LegacyEmulationMode {
        Off
    }
}
