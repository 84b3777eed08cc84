// Stand-in for the host's hex entry helper: the character a digit or hex letter key types, and a
// hex text's value.
using System.Windows.Forms;

namespace Agilent.SA.Measurements {
    public static class HexDecimalUtility {
        /// <summary>"0".."9" for the digit keys (main row or keypad), "A".."F" for those letter keys, else "".</summary>
        public static string NumericKeyCodeToString(Keys key) {
            Keys code = key & Keys.KeyCode;
            if (code >= Keys.D0 && code <= Keys.D9) return ((char)('0' + (code - Keys.D0))).ToString();
            if (code >= Keys.NumPad0 && code <= Keys.NumPad9) return ((char)('0' + (code - Keys.NumPad0))).ToString();
            if (code >= Keys.A && code <= Keys.F) return ((char)('A' + (code - Keys.A))).ToString();
            return "";
        }

        /// <summary>The value of a hex text ("FF" is 255); an empty text is 0.</summary>
        public static int HexToDecimal(string hex) {
            return string.IsNullOrEmpty(hex) ? 0 : System.Convert.ToInt32(hex, 16);
        }

        /// <summary>The hex text of a value (255 is "FF", or "ff" when not upper case).</summary>
        public static string DecimalToHex(int value, bool upperCase) {
            return value.ToString(upperCase ? "X" : "x");
        }
    }
}
