// Stand-in for the host's peak search mode: the highest peak, or the next peak (kept only).
namespace Agilent.SA.Vsa {
    public enum PeakSearchMode {
        Maximum,
        Next,
    }
}
