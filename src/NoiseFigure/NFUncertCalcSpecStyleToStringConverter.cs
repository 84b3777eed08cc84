/*
 * Maps each uncertainty spec style enum value to a fixed display string for WPF binding, and maps
 * those strings back to enum values. Convert selects the string with a switch, and ConvertBack
 * compares the incoming string against the same static fields, so the two directions stay
 * consistent only while they share these fields. Round trip example: EightyFifth becomes "80th
 * %ile", and that string compares equal to EightyPercent and returns EightyFifth.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Converts a <see cref="NoiseFigureEnums.UncertCalcSpecStyle"/> to a string and vice-versa.
    /// </summary>
    public class NFUncertCalcSpecStyleToStringConverter : IValueConverter
    {
        /// <summary>
        /// These strings serve both as the displayed text and as the keys ConvertBack matches
        /// against, so changing one changes both directions at once.
        /// </summary>
        private static readonly String Maximum    = "Maximum";
        private static readonly String NightyFivePercent    = "95th %ile";
        private static readonly String EightyPercent    = "80th %ile";
        private static readonly String Median = "Median";
        private static readonly String Mean = "Mean";
        private static readonly String Fixed = "Fixed";

        /// <summary>
        /// Converts a spec style to a string.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast assumes the bound value is this enum; a value of any other type
            // makes the cast throw instead of returning a string.
            NoiseFigureEnums.UncertCalcSpecStyle specStyle = (NoiseFigureEnums.UncertCalcSpecStyle)value;
            // Stays empty when the value matches no case below, so an unlisted enum value displays
            // as an empty string.
            string retValue = string.Empty;

            switch (specStyle)
            {
                case NoiseFigureEnums.UncertCalcSpecStyle.Maximum:
                    retValue = Maximum;
                    break;
                case NoiseFigureEnums.UncertCalcSpecStyle.EightyFifth:
                    retValue = EightyPercent;
                    break;
                case NoiseFigureEnums.UncertCalcSpecStyle.NightyFifth:
                    retValue = NightyFivePercent;
                    break;
                case NoiseFigureEnums.UncertCalcSpecStyle.Mean:
                    retValue = Mean;
                    break;
                case NoiseFigureEnums.UncertCalcSpecStyle.Median:
                    retValue = Median;
                    break;
                case NoiseFigureEnums.UncertCalcSpecStyle.Fixed:
                    retValue = Fixed;
                    break;

            }
            return retValue;
        }

        /// <summary>
        /// Converts a string to a spec style.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Comparison is exact and case-sensitive, so only the precise text produced by Convert
            // maps back to a specific style.
            string val = (string)value;
            if (val == Maximum)
            {
                return NoiseFigureEnums.UncertCalcSpecStyle.Maximum;
            }
            if (val == Mean)
            {
                return NoiseFigureEnums.UncertCalcSpecStyle.Mean;
            }
            if (val == Median)
            {
                return NoiseFigureEnums.UncertCalcSpecStyle.Median;
            }
            if (val == NightyFivePercent)
            {
                return NoiseFigureEnums.UncertCalcSpecStyle.NightyFifth;
            }
            if (val == EightyPercent)
            {
                return NoiseFigureEnums.UncertCalcSpecStyle.EightyFifth;
            }
            // Any string that matches none of the above, including null and the empty string,
            // falls through to Fixed; "Fixed" itself reaches Fixed by this same path.
            return NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
        }
    }
}
