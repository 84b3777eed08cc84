namespace Agilent.SA.Measurements.Sem
{
    using System;
    using Keysight.SA.Data;

    /// <summary>
    /// Text helpers of the SEM result table: offset results with their units, and the checks of
    /// results the measurement has not made.
    /// </summary>
    internal static class SemUIUtils
    {
        /// <summary>The value the measurement gives a result it has not made.</summary>
        private const double InactiveValue = -999.0;

        /// <summary>Whether a result is not made (inactive value) or not a number.</summary>
        public static bool IsInactiveOrNaN(double value)
        {
            return double.IsNaN(value) || value == InactiveValue;
        }

        /// <summary>
        /// Takes frequency as the last shown value and names its unit, with a leading space
        /// (" MHz"), for a number written by NumericStringFormatter.ToFourDigitsString.
        /// </summary>
        public static void AddUnit(double frequency, ref double lastValue, ref string unit)
        {
            lastValue = frequency;
            unit = " " + NumericStringFormatter.FreqUnitString(frequency);
        }

        /// <summary>The Y axis unit as written after a result ("dBm", "dBmV", ...): the unit's display name.</summary>
        public static string GetUnitString(object unit)
        {
            return new AmplitudeUnitParameter("Y Axis Unit", (AntennaAmplitudeUnit)unit).FormattedValue;
        }

        /// <summary>
        /// A level in dBm converted to the Y axis unit by the unit conversion offset, two decimals,
        /// followed by the unit; "---" when the level is not made.
        /// </summary>
        public static string GetUnitTerminatedResult(IDoubleParameter level, IAmplitudeParameter unitConversion, IAmplitudeUnitParameter unit)
        {
            if (IsInactiveOrNaN(level.Value))
            {
                return "---";
            }
            double value = level.Value + (unitConversion == null ? 0 : unitConversion.Value);
            return value.ToString("N2") + " " + (unit == null ? "dBm" : GetUnitString(unit.Value));
        }
    }
}
