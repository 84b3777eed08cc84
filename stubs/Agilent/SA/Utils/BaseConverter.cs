// Stand-in for the host's digit-string base converter: rewrites a binary or hex digit string of any length in the
// other base, bit for bit.
using System;
using System.Text;

namespace Agilent.SA.Utils {
    public static class BaseConverter {
        /// <summary>
        /// Converts between base 2 and base 16. Binary to hex pads the bits on the left to whole hex digits; hex to
        /// binary gives four bits a digit, padded on the left to whole symbols of bitsPerSymbol bits. An empty string
        /// gives an empty string; a digit outside the base throws FormatException.
        /// </summary>
        public static string Convert(string value, int fromBase, int toBase, int bitsPerSymbol) {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            StringBuilder bits = new StringBuilder();
            foreach (char c in value) {
                int digit = System.Convert.ToInt32(c.ToString(), 16);
                if (digit >= fromBase) throw new FormatException("'" + c + "' is not a base " + fromBase + " digit");
                bits.Append(fromBase == 2 ? c.ToString() : System.Convert.ToString(digit, 2).PadLeft(4, '0'));
            }
            if (toBase == 2) {
                int symbol = Math.Max(1, bitsPerSymbol);
                int length = (bits.Length + symbol - 1) / symbol * symbol;
                return bits.ToString().PadLeft(length, '0');
            }
            string padded = bits.ToString().PadLeft((bits.Length + 3) / 4 * 4, '0');
            StringBuilder hex = new StringBuilder();
            for (int i = 0; i < padded.Length; i += 4)
                hex.Append(System.Convert.ToInt32(padded.Substring(i, 4), 2).ToString("X"));
            return hex.ToString();
        }
    }
}
