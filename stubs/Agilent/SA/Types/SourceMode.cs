// Stand-in for the host's SourceMode enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum SourceMode {
        Off
    }
}
