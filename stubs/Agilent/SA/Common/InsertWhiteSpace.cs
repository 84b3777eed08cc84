// Stand-in for the host's readout formatter: groups the digits of the number in a text by threes ("1.50000 GHz" -> "1.500 00 GHz").
using System.Text;

namespace Agilent.SA.Common {
    public static class InsertWhiteSpace {
        /// <summary>
        /// Puts a space between each group of three digits of the first number in the text: the
        /// whole part grouped from the decimal point to the left, the fraction from it to the right.
        /// </summary>
        public static string Format(string text) {
            if (string.IsNullOrEmpty(text))
                return text;
            int start = 0;
            while (start < text.Length && !char.IsDigit(text[start]))
                start++;
            if (start == text.Length)
                return text;
            int point = start;
            while (point < text.Length && char.IsDigit(text[point]))
                point++;
            int end = point;
            bool hasFraction = point + 1 < text.Length && text[point] == '.' && char.IsDigit(text[point + 1]);
            if (hasFraction) {
                end = point + 1;
                while (end < text.Length && char.IsDigit(text[end]))
                    end++;
            }
            StringBuilder sb = new StringBuilder(text.Substring(0, start));
            string whole = text.Substring(start, point - start);
            for (int i = 0; i < whole.Length; i++) {
                if (i > 0 && (whole.Length - i) % 3 == 0)
                    sb.Append(' ');
                sb.Append(whole[i]);
            }
            if (hasFraction) {
                sb.Append('.');
                string fraction = text.Substring(point + 1, end - point - 1);
                for (int i = 0; i < fraction.Length; i++) {
                    if (i > 0 && i % 3 == 0)
                        sb.Append(' ');
                    sb.Append(fraction[i]);
                }
            }
            sb.Append(text.Substring(end));
            return sb.ToString();
        }
    }
}
