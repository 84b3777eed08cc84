// Stand-in for the host's math helpers: the extremes of a result array.
namespace Agilent.SA.Utils {
    public static class MathUtilities {
        /// <summary>The largest value (0 for no values).</summary>
        public static double Max(double[] values) {
            if (values == null || values.Length == 0) return 0;
            double max = values[0];
            foreach (double v in values) if (v > max) max = v;
            return max;
        }

        /// <summary>The largest value (0 for no values).</summary>
        public static int Max(int[] values) {
            if (values == null || values.Length == 0) return 0;
            int max = values[0];
            foreach (int v in values) if (v > max) max = v;
            return max;
        }

        /// <summary>The value furthest from zero: the minimum or the maximum, whichever is larger in size.</summary>
        public static double MinOrMax(double[] values) {
            if (values == null || values.Length == 0) return 0;
            double min = values[0], max = values[0];
            foreach (double v in values) { if (v < min) min = v; if (v > max) max = v; }
            return System.Math.Abs(min) > System.Math.Abs(max) ? min : max;
        }
    }
}
