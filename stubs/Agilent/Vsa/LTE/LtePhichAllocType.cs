// Stand-in for the VSA LTE library's PHICH allocation (Ng) enum: auto detect and the four Ng values.
namespace Agilent.Vsa.LTE {
    public enum LtePhichAllocType {
        Auto,
        OneSixth,
        Half,
        One,
        Two,
    }
}
