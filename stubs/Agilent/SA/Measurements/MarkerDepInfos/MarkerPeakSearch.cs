// Stand-in for the host's marker peak search over a result trace: the index a peak search moves a marker to.
using System;

namespace Agilent.SA.Measurements.MarkerDepInfos {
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
                case MarkerPeakSearchType.LeftPeak:
                case MarkerPeakSearchType.RightPeak: {
                    int step = type == MarkerPeakSearchType.LeftPeak ? -1 : 1;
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

        /// <summary>
        /// The same search over a code domain trace, where each code (activeState above 0) spans
        /// symbolWidth bins of an aligned block: highest, lowest, next higher or lower among the
        /// active codes, or the next active code to the left or right of the marker's code. With
        /// no active code it searches the whole trace.
        /// </summary>
        public static int FindPeakIndexOvsfDomain(double[] trace, MarkerPeakSearchType type, int currentIndex, double[] activeState, double[] symbolWidth, bool flag) {
            if (trace == null || trace.Length == 0) return 0;
            Func<int, bool> active = i => activeState != null && i < activeState.Length && activeState[i] > 0.0;
            Func<int, int> blockStart = i => {
                int w = symbolWidth != null && i < symbolWidth.Length ? Math.Max(1, (int)symbolWidth[i]) : 1;
                return i / w * w;
            };
            int start = Math.Max(0, Math.Min(trace.Length - 1, currentIndex));
            bool anyActive = false;
            for (int i = 0; i < trace.Length && !anyActive; i++) anyActive = active(i);
            if (!anyActive) return FindPeakIndex(trace, type, currentIndex);
            switch (type) {
                case MarkerPeakSearchType.LeftPeak: {
                    for (int i = blockStart(start) - 1; i >= 0; i--)
                        if (active(i)) return blockStart(i);
                    return start;
                }
                case MarkerPeakSearchType.RightPeak: {
                    int w = symbolWidth != null && start < symbolWidth.Length ? Math.Max(1, (int)symbolWidth[start]) : 1;
                    for (int i = blockStart(start) + w; i < trace.Length; i++)
                        if (active(i)) return i;
                    return start;
                }
                case MarkerPeakSearchType.NextHigher:
                case MarkerPeakSearchType.NextLower: {
                    bool higher = type == MarkerPeakSearchType.NextHigher;
                    int found = -1;
                    for (int i = 0; i < trace.Length; i++) {
                        if (!active(i) || blockStart(i) == blockStart(start)) continue;
                        bool beyond = higher ? trace[i] > trace[start] : trace[i] < trace[start];
                        if (beyond && (found < 0 || (higher ? trace[i] < trace[found] : trace[i] > trace[found]))) found = i;
                    }
                    return found < 0 ? start : blockStart(found);
                }
                default: {
                    bool min = type == MarkerPeakSearchType.MinimumSearch;
                    int best = -1;
                    for (int i = 0; i < trace.Length; i++)
                        if (active(i) && (best < 0 || (min ? trace[i] < trace[best] : trace[i] > trace[best]))) best = i;
                    return blockStart(best);
                }
            }
        }
    }
}
