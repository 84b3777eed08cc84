// Stand-in for the VSA data library's data vector: a block of points, real or complex. A register's
// values (real numbers) are such a vector.
namespace TallalorVsaDataLib {
    public class VsaDataVector {
        public VsaDataVector(double[] values, bool complex) {
            Values = values;
            Complex = complex;
        }

        public double[] Values { get; private set; }
        public bool Complex { get; private set; }
        /// <summary>The count of points (complex points take two values).</summary>
        public int Points { get { return Complex ? Values.Length / 2 : Values.Length; } }

        public static implicit operator VsaDataVector(double[] values) {
            return values == null ? null : new VsaDataVector(values, false);
        }
    }
}
