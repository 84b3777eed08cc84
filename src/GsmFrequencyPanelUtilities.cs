using System;
using System.Globalization;
using System.Text;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Frequency helpers of the GSM screens: a frequency's digits grouped by three, and the ARFCN
    /// (absolute radio frequency channel number) of a carrier frequency.
    /// </summary>
    public class GsmFrequencyPanelUtilities
    {
        // Downlink bands: first channel, its frequency, the channel spacing, the last channel.
        private static readonly double[][] Bands =
        {
            new double[] { 1, 935.2e6, 200e3, 124 },      // P-GSM 900
            new double[] { 975, 925.2e6, 200e3, 1023 },   // E-GSM 900
            new double[] { 512, 1805.2e6, 200e3, 885 },   // DCS 1800
            new double[] { 128, 869.2e6, 200e3, 251 },    // GSM 850
            new double[] { 512, 1930.2e6, 200e3, 810 },   // PCS 1900
        };

        private readonly IDataDictionary m_data;

        public GsmFrequencyPanelUtilities(IDataDictionary data)
        {
            m_data = data;
        }

        /// <summary>"1234567890" reads "1 234 567 890"; a fraction after the point is kept as given.</summary>
        public string InsertSpaceEveryThreeDigit(string number)
        {
            if (string.IsNullOrEmpty(number))
                return number;
            int point = number.IndexOfAny(new[] { '.', ',' });
            string whole = point < 0 ? number : number.Substring(0, point);
            string rest = point < 0 ? "" : number.Substring(point);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < whole.Length; i++)
            {
                if (i > 0 && (whole.Length - i) % 3 == 0 && char.IsDigit(whole[i - 1]))
                    sb.Append(' ');
                sb.Append(whole[i]);
            }
            return sb.Append(rest).ToString();
        }

        /// <summary>The ARFCN of a downlink carrier frequency, or "---" when it is on no GSM channel.</summary>
        public string GetArfcnString(double frequency)
        {
            foreach (double[] band in Bands)
            {
                double channel = band[0] + (frequency - band[1]) / band[2];
                if (Math.Abs(channel - Math.Round(channel)) < 1e-6 && Math.Round(channel) >= band[0] && Math.Round(channel) <= band[3])
                    return ((int)Math.Round(channel)).ToString(CultureInfo.InvariantCulture);
            }
            return "---";
        }
    }
}
