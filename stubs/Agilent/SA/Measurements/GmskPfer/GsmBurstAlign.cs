// Stand-in for the host's GSM burst alignment: where the symbols sit in the burst (half a symbol off at the tail, or at the midamble).
namespace Agilent.SA.Measurements.GmskPfer {
    public enum GsmBurstAlign {
        TAIL,
        EXTRASTART,
        Midamble,
        Middle,
        SyncWord,
    }
}
