// Stand-in for the VSA LTE library's precoding enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePrecodingType {
        None,
        Tm2,
        Tm3,
        Tm4,
        Tm6,
    }
}
