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
        us25 = Us25,
        E25us = Us25,
        J25US = Us25,
        us50 = Us50,
        E50us = Us50,
        J50US = Us50,
        us75 = Us75,
        E75us = Us75,
        J75US = Us75,
        us750 = Us750,
        E750us = Us750,
        J750US = Us750,
    }
}
