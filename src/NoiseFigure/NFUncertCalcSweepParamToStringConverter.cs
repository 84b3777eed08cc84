using System;
using System.Windows.Data;
using System.Globalization;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// This converter takes the corresponding quantity to sweep as an enum to a string 
    /// for display, and vice versa.
    /// </summary>
    public class NFUncertCalcSweepParamToStringConverter : IValueConverter
    {
        static private readonly string DutNF = "DUT NF";
        static private readonly string DutGain = "DUT Gain";
        static private readonly string DutInputMatch = "DUT Input Match";
        static private readonly string DutOutputMatch = "DUT Output Match";

        #region IValueConverter Members
        /// <summary>
        /// Converts an enum to a string for panel display
        /// </summary>
        /// <param name="value">The sweep parameter type</param>
        /// <param name="targetType">Target type (not used)</param>
        /// <param name="parameter">Parameters (not used)</param>
        /// <param name="culture">Culture (not used)</param>
        /// <returns>string here</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Value must be the enum, a boxed int throws on unboxing. An enum value outside the
            // four cases gives an empty string.
            NoiseFigureEnums.UncertaintyCalcSweepParamType type = (NoiseFigureEnums.UncertaintyCalcSweepParamType)value;
            string desc = string.Empty;
            switch (type)
            {
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNf:
                    desc = DutNF;
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:
                    desc = DutGain;
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                    desc = DutInputMatch;
                    break;
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    desc = DutOutputMatch;
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Converts a string to a enum for the model.
        /// </summary>
        /// <param name="value">The sweep parameter type string</param>
        /// <param name="targetType">Target type (not used)</param>
        /// <param name="parameter">Parameters (not used)</param>
        /// <param name="culture">Culture (not used)</param>
        /// <returns>enum value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string desc = (string)value;

            if (desc == DutNF)
            {
                return NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNf;
            }
            else if (desc == DutGain)
            {
                return NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain;
            }
            else if (desc == DutInputMatch)
            {
                return NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch;
            }
            else
            {
                return NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch;
            }
        }

        #endregion
    }
}
