// Stand-in for the VSA LTE library's PRACH cyclic shift set enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePrachCyclicShiftSetType {
        Unrestricted,
        Restricted,
    }
}
