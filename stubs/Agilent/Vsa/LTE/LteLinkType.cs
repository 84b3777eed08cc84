// Stand-in for the VSA LTE library's link direction enum: the choices the code names (numbered as the measurement's link type).
namespace Agilent.Vsa.LTE {
    public enum LteLinkType {
        Uplink,
        Downlink,
    }
}
