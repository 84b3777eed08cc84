// Stand-in for the host's Deemphasis enum: FM de-emphasis choices, in the order DeemphasisPanelInfo builds them from integers (Off, 25, 50, 75, 750 us).
namespace Agilent.SA.Types {
    public enum Deemphasis {
        Off,
        Us25,
        Us50,
        Us75,
        Us750,
        _25us = Us25,
        _50us = Us50,
        _75us = Us75,
        _750us = Us750,
        D25 = Us25,
        D50 = Us50,
        D75 = Us75,
        D750 = Us750,
    }
}
