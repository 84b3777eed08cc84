// Stand-in for the VSA LTE library's SRS MaxUpPTS switch enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteSRSMaxUpPTSEnable {
        MaxUpPTSOff,
        MaxUpPTSOn,
    }
}
