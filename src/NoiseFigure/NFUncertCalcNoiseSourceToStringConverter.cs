/*
 * Converts between noise-source enum values and the display strings used in the view model's
 * NSOptions list, in both directions. Convert maps each known value to its string, and ConvertBack
 * maps each known string to its value, with Auto as the fallback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification = "Serialized names")]
    public class NFUncertCalcNoiseSourceToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast unboxes the value, so anything that is not this enum type throws
            // InvalidCastException instead of being converted.
            NoiseFigureEnums.UncertaintyCalcNoiseSource valueType = (NoiseFigureEnums.UncertaintyCalcNoiseSource)value;
            // An enum value not handled by the switch below is returned as an empty string.
            string stringToReturn = string.Empty;
            switch (valueType)
            {
                case NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto:
                    stringToReturn = Auto;
                    break;
                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346C:
                    stringToReturn = A346C;
                    break;
                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346B:
                    stringToReturn = A346B;
                    break;
                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346A:
                    stringToReturn = A346A;
                    break;
                case NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual:
                    stringToReturn = Manual;
                    break;
            }
            return stringToReturn;
        }

        /// <summary>
        /// Any string matching none of the four names below, including null or "Auto(SNS)", is
        /// returned as Auto.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
           CultureInfo culture)
        {
            string valueString = (string)value;
            if (valueString == A346A)
            {
                return NoiseFigureEnums.UncertaintyCalcNoiseSource.A346A;
            }
            else if (valueString == A346B)
            {
                return NoiseFigureEnums.UncertaintyCalcNoiseSource.A346B;
            }
            else if (valueString == A346C)
            {
                return NoiseFigureEnums.UncertaintyCalcNoiseSource.A346C;
            }
            else if (valueString == Manual)
            {
                return NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual;
            }
            else
            {
                return NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto;
            }
        }

        /// <summary>
        /// These static fields are set when the type is first used, before any conversion runs,
        /// even though they are declared after the methods.
        /// </summary>
        private static readonly string Auto = "Auto(SNS)";
        private static readonly string A346C = NoiseFigureEnums.UncertaintyCalcNoiseSource.A346C.ToString();
        private static readonly string A346B = NoiseFigureEnums.UncertaintyCalcNoiseSource.A346B.ToString();
        private static readonly string A346A = NoiseFigureEnums.UncertaintyCalcNoiseSource.A346A.ToString();
        private static readonly string Manual = NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual.ToString();
    }
}
