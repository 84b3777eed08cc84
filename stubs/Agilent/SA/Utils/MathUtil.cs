// Stand-in for the host's vector helpers of the I/Q graphs: the largest magnitude of an I/Q vector, and a vector divided by a coefficient.
namespace Agilent.SA.Utils {
    public static class MathUtil {
        public static double GetMaxMagnitude(double[] i, double[] q) {
            double max = 0;
            for (int k = 0; k < System.Math.Min(i.Length, q.Length); k++)
                max = System.Math.Max(max, System.Math.Sqrt(i[k] * i[k] + q[k] * q[k]));
            return max;
        }

        /// <summary>Divides each I and Q value by coeff (a zero coefficient leaves them as they are).</summary>
        public static void NormalizeVector(double coeff, double[] i, double[] q) {
            if (coeff == 0) return;
            for (int k = 0; k < i.Length; k++) i[k] /= coeff;
            for (int k = 0; k < q.Length; k++) q[k] /= coeff;
        }
    }
}
