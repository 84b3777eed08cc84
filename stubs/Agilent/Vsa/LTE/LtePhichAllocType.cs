// Stand-in for the VSA LTE library's PHICH allocation (Ng) enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePhichAllocType {
        OneSixth,
        Half,
        One,
        Two,
    }
}
