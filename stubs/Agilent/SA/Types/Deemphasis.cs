// Stand-in for the host's Deemphasis enum: FM de-emphasis choices, in the order DeemphasisPanelInfo builds them from integers (Off, 25, 50, 75, 750 us).
namespace Agilent.SA.Types {
    public enum Deemphasis {
        Off,
        Us25,
        Us50,
        Us75,
        Us750,
        _25us,
        _50us,
        _750us,
        _75us,
    }
}
