// Stand-in for the host's marker peak search over a result trace: the index a peak search moves a marker to.
using System;

namespace Agilent.SA.Measurements {
    public static class MarkerPeakSearch {
        /// <summary>
        /// The index of the peak of the kind asked for, starting from the marker's index: the
        /// highest or lowest point, the next point higher or lower in value, or the next local
        /// peak to the left or right. A signed trace (unsignedTrace false) is searched by the size
        /// of its values. Where there is no such point, the marker stays.
        /// </summary>
        public static int FindPeakIndex(double[] trace, MarkerPeakSearchType type, int startIndex, bool unsignedTrace = true) {
            if (trace == null || trace.Length == 0) return 0;
            Func<int, double> v = i => unsignedTrace ? trace[i] : Math.Abs(trace[i]);
            int start = Math.Max(0, Math.Min(trace.Length - 1, startIndex)), best = start;
            switch (type) {
                case MarkerPeakSearchType.MinimumSearch:
                    best = 0;
                    for (int i = 1; i < trace.Length; i++) if (v(i) < v(best)) best = i;
                    return best;
                case MarkerPeakSearchType.NextHigher:
                case MarkerPeakSearchType.NextLower: {
                    bool higher = type == MarkerPeakSearchType.NextHigher;
                    int found = -1;
                    for (int i = 0; i < trace.Length; i++) {
                        bool beyond = higher ? v(i) > v(start) : v(i) < v(start);
                        if (beyond && (found < 0 || (higher ? v(i) < v(found) : v(i) > v(found)))) found = i;
                    }
                    return found < 0 ? start : found;
                }
                case MarkerPeakSearchType.NextPeakLeft:
                case MarkerPeakSearchType.NextPeakRight: {
                    int step = type == MarkerPeakSearchType.NextPeakLeft ? -1 : 1;
                    for (int i = start + step; i > 0 && i < trace.Length - 1; i += step)
                        if (v(i) > v(i - 1) && v(i) >= v(i + 1)) return i;
                    return start;
                }
                default:
                    best = 0;
                    for (int i = 1; i < trace.Length; i++) if (v(i) > v(best)) best = i;
                    return best;
            }
        }
    }
}
