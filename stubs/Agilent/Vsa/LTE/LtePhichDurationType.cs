// Stand-in for the VSA LTE library's PHICH duration enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePhichDurationType {
        Auto,
        Normal,
        Extended,
    }
}
