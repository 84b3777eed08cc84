// Stand-in for the host's AutoIfGainState enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum AutoIfGainState {
        High,
        Low
    }
}
