// Stand-in for the host's engineering math helpers.
using System;

namespace Agilent.TMFrameworkInternal {
    public static class EngMath {
        /// <summary>e to the power z.</summary>
        public static Complex Exp(Complex z) {
            double m = Math.Exp(z.Real);
            return new Complex(m * Math.Cos(z.Imag), m * Math.Sin(z.Imag));
        }
    }
}
