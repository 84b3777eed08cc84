// Stand-in for the host's complex number: a real and an imaginary part.
namespace Agilent.TMFrameworkInternal {
    public struct Complex {
        public double Real;
        public double Imag;

        public Complex(double real, double imag) {
            Real = real;
            Imag = imag;
        }

        public static Complex operator *(Complex a, Complex b) {
            return new Complex(a.Real * b.Real - a.Imag * b.Imag, a.Real * b.Imag + a.Imag * b.Real);
        }
    }
}
