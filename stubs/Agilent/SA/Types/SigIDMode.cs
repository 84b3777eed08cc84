// Stand-in for the host's SigIDMode enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum SigIDMode {
        Time,
        Analysis
    }
}
