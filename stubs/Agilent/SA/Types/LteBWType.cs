// Stand-in for the host's LteBWType enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum LteBWType {
        LteNbIot,
        Bw10MHz,
        Bw15MHz,
        Bw1p4MHz,
        Bw20MHz,
        Bw3MHz,
        Bw5MHz,
        None_OpenLoop,
    }
}
