// Stand-in for the VSA LTE library's duplex mode enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteDuplexMode {
        Fdd,
        Tdd,
    }
}
