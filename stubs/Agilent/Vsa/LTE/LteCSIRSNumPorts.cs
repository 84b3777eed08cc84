// Stand-in for the VSA LTE library's CSI-RS port count enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteCSIRSNumPorts {
        One,
        Two,
        Four,
        Eight,
    }
}
