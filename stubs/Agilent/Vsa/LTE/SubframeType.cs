// Stand-in for the VSA LTE library's subframe type enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum SubframeType {
        Downlink,
        Uplink,
        Special,
    }
}
