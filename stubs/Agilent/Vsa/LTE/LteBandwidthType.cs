// Stand-in for the VSA LTE library's channel bandwidth (resource blocks) enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteBandwidthType {
        Nrb_6,
        Nrb_15,
        Nrb_25,
        Nrb_50,
        Nrb_75,
        Nrb_100,
    }
}
