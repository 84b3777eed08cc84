// Stand-in for the host's RTSA resolution bandwidth choices: the choices the code names.
namespace Agilent.SA.Types {
    public enum RtsaBWType {
        Type1,
        Type2,
        Type3,
        Type4,
        Type5,
        Type6,
    }
}
