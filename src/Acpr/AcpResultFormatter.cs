/*
 * Turns ACP results into display strings. Amplitudes pass through one shared converter built from
 * the Y axis unit conversion parameter: a method sets its Value and then reads FormattedValue, so
 * these calls share that state and must not interleave. Frequencies go through
 * NumericStringFormatter as a four-digit number plus a unit string. The two row builders return
 * one row per input element, in input order, and an empty array for empty input.
 */
using System;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// The ACP results as the result table shows them: the carrier power and density reference in
    /// the Y axis unit, bandwidths in their frequency unit, and a row a carrier and an offset pair.
    /// </summary>
    public class AcpResultFormatter
    {
        private readonly IDataDictionary _data;
        private readonly IAcpResultsHolder _results;
        private readonly IAmplitudeUnitConverter _converter;

        public AcpResultFormatter(IDataDictionary data, IAcpResultsHolder results)
        {
            _data = data;
            _results = results;
            _converter = new AmplitudeUnitConverter(data.SafeGetIfExists<IAmplitudeParameter>("UnitConversionForYAxisUnit"));
        }

        public string CarrierPow(double totalCarrierPower)
        {
            _converter.Value = totalCarrierPower;
            // Both carrier power forms end in " /", including the fallback in
            // GetCarrierPowerValues.
            return _converter.FormattedValue + " /";
        }

        public string CarrierPsd()
        {
            _converter.Value = _results.PsdReference;
            return _converter.FormattedValue;
        }

        public double CarrierPowerHz(double totalCarrierWidth)
        {
            // The width is formatted to four digits and parsed back with the invariant culture, so
            // the number returned is the one shown. CarrierPowerHzUnit gives the unit for the same
            // width.
            return Double.Parse(NumericStringFormatter.ToFourDigitsString(totalCarrierWidth), System.Globalization.CultureInfo.InvariantCulture);
        }

        public string CarrierPowerHzUnit(double totalCarrierWidth)
        {
            return NumericStringFormatter.FreqUnitString(totalCarrierWidth);
        }

        /// <summary>A row a carrier; a carrier without a measured power shows its number with its own unit.</summary>
        public CarrierPowerValue[] GetCarrierPowerValues(ICarrierResultsHolder[] carrierResults)
        {
            CarrierPowerValue[] values = new CarrierPowerValue[carrierResults.Length];
            for (int i = 0; i < values.Length; i++)
            {
                ICarrierResultsHolder carrier = carrierResults[i];
                values[i] = new CarrierPowerValue();
                // The converter is used only for a real number, and only when the dictionary has
                // "Y Axis Unit". A NaN power or a missing unit falls back to the formatter's NaN
                // handling and the carrier's own ResultUnit.
                if (!double.IsNaN(carrier.ResultPower) && _data.Contains("Y Axis Unit"))
                    values[i].CarrierPower = CarrierPow(carrier.ResultPower);
                else
                    values[i].CarrierPower = String.Format("{0} {1} /", NumericStringFormatter.ToFourDigitsStringWithNanHandling(carrier.ResultPower, false), carrier.ResultUnit);
                // The bandwidth passes true for NaN handling, whereas the power above passes
                // false.
                values[i].IntegBW = String.Format("{0} {1}", NumericStringFormatter.ToFourDigitsStringWithNanHandling(carrier.IntegBW, true), NumericStringFormatter.FreqUnitString(carrier.IntegBW));
                values[i].Filter = carrier.Filter;
            }
            return values;
        }

        /// <summary>A row an offset pair: its frequency and bandwidth, and the lower and upper powers relative and absolute.</summary>
        public OffsetPowerValue[] GetOffsetPowerValues(IOffsetResultsHolder[] offsetResults)
        {
            OffsetPowerValue[] values = new OffsetPowerValue[offsetResults.Length];
            for (int i = 0; i < values.Length; i++)
            {
                IOffsetResultsHolder offset = offsetResults[i];
                values[i] = new OffsetPowerValue();
                // Offset frequency and bandwidth are formatted without the NaN handling that the
                // carrier rows use.
                values[i].OffsetFreq = String.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(offset.OffsetFrequency), NumericStringFormatter.FreqUnitString(offset.OffsetFrequency));
                values[i].IntegBW = String.Format("{0} {1}", NumericStringFormatter.ToFourDigitsString(offset.IntegBw), NumericStringFormatter.FreqUnitString(offset.IntegBw));
                // The four power columns are bare numbers with no unit appended.
                values[i].LowerDBc = NumericStringFormatter.ToFourDigitsString(offset.LowerDBc, false);
                values[i].LowerDBm = NumericStringFormatter.ToFourDigitsString(offset.LowerDBm, false);
                values[i].UpperDBc = NumericStringFormatter.ToFourDigitsString(offset.UpperDBc, false);
                values[i].UpperDBm = NumericStringFormatter.ToFourDigitsString(offset.UpperDBm, false);
                values[i].Filter = offset.Filter;
            }
            return values;
        }
    }
}
