/*
 * Computes band-marker readings for one marker index from a spectrum trace: band power, power
 * density, averaged band power and band noise. The constructor only looks up parameter references
 * by string key in a shared data dictionary. DoBandCalculation then reads the band's left and
 * right frequencies and the helpers map them to trace bins through GetXPos. GetBandPower and
 * GetNoise then average those bins. Results are cached in fields and exposed through read-only
 * properties, so DoBandCalculation must run before they are read. It also sets the impedance and
 * noise-bandwidth factors that every conversion helper depends on, so the private helpers are only
 * meaningful after it has set them.
 */
using System;
using System.Diagnostics;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Tools;
using Agilent.SA.GraphInterfaces;
using System.Windows.Forms;
using Agilent.SA.SystemInternal;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.MeasPresentation;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.AverageStateFactory;
using Agilent.SA.Utils.Exceptions;
using Keysight.SA.Data;
using AverageType = Agilent.SA.Measurements.AverageStateFactory.AverageType;


namespace Agilent.SA.Measurements.ComplexSpectrum
{
    public class BandFunctionGenerator
    {
        /// <summary>
        /// Outputs of the last DoBandCalculation. On an early NaN exit the three band values become
        /// NaN, but _AvgBandPower keeps whatever the last successful GetBandPower stored.
        /// </summary>
        private double _BandPower;
        private double _BandDensity;
        private double _BandNoise;
        private double _AvgBandPower;
        /// <summary>
        /// Bin count of the most recent band walk; both GetBandPower and GetNoise overwrite it.
        /// </summary>
        private double _PtsInBand;


		/// <summary>
		/// Per-marker parameter arrays, indexed by the marker index passed to DoBandCalculation, so
		/// that index must be valid for each of them.
		/// </summary>
		private IDoubleParameterArray _MarkerYValue;
		private ITimeFreqParameterArray _MarkerXValueAbs;
		private IDoubleParameterArray _MarkerXPositionAbs;
		private IEnumParameterArray _MarkerTrace;
		private IEnumParameterArray _BandFunctionType;
		private ITimeFreqParameterArray _BandFunctionSpan;
		private ITimeFreqParameterArray _BandFunctionLeft;
		private ITimeFreqParameterArray _BandFunctionRight;
        private IFrequencyParameter _CenterFrequency;
        private IFrequencyParameter _Span;
        private IDoubleParameter _DeltaFreq;
        private IDoubleParameter _WindowZeropadRatio;
        private IDoubleParameter _ENBW;
        private IEnumParameter _AverageType;
        private IBooleanParameter _AverageState;
        private IIntParameter _AverageNumber;
        private IFrequencyParameter _ResBw;
        private IEnumParameter _FilterType;

        /// <summary>
        /// Trace buffers whose entries are treated as dBm per bin; the band walks index them
        /// directly by bin number.
        /// </summary>
        private NativeSingleListParameter _SpectrumTrace;
        private NativeSingleListParameter _AvgSpectrumTrace;
        private NativeSingleListParameter _ITrace;
        private NativeSingleListParameter _QTrace;
        private double[] _Trace;
        /// <summary>
        /// Set at the start of each DoBandCalculation and used by all four unit conversions,
        /// including those inside GetBandPower and GetNoise.
        /// </summary>
        private double _ImpedanceFactor;
        private double _NoiseBwFactor;


        /// <summary>
        /// Fetches parameter objects only; their Value properties are read later, on each
        /// calculation, so the latest values in the dictionary are used.
        /// </summary>
        public BandFunctionGenerator(IDataDictionary data)
        {

            _CenterFrequency = data.SafeGet<IFrequencyParameter>("SPEC_Used_CenterFrequency");
            _Span = data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");
            _DeltaFreq = data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaFreq");
            _WindowZeropadRatio = data.SafeGet<IDoubleParameter>("SPEC_Used_WindowZeropadRatio");
            _ENBW = data.SafeGet<IDoubleParameter>("SPEC_Used_ENBW");
            _AverageType = data.SafeGet<IEnumParameter>("Average Type");
            _AverageState = data.SafeGet<IBooleanParameter>("Average State");
            _AverageNumber = data.SafeGet<IIntParameter>("Average Number");
            _ResBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
            _FilterType = data.SafeGet<IEnumParameter>("SPEC_IFFilterShape");

            _BandFunctionSpan = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidth");
            _BandFunctionLeft = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandLeft");
            _BandFunctionRight = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRight");
            _BandFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");
            _MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
            _MarkerYValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
            _MarkerXPositionAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
            _MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            _SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            _AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
            _ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
            _QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
            _Trace = new double[0];



        }




        public double BandPower
        {
            get
            {
                return _BandPower;
            }
        }

        public double BandDensity
        {
            get
            {
                return _BandDensity;
            }
        }

        public double BandNoise
        {
            get
            {
                return _BandNoise;
            }
        }

        /// <summary>
        /// Mean linear power of the band bins converted back to dBm, set as a side effect of
        /// GetBandPower rather than by DoBandCalculation itself.
        /// </summary>
        public double AvgBandPower
        {
            get
            {
                return _AvgBandPower;
            }
        }



        /// <summary>
        /// Fills BandPower, BandDensity and BandNoise for one marker. Example: with a FLATTOP
        /// filter and 1 kHz RBW the effective noise bandwidth is 1013 Hz. A mean bin power of 1e-6
        /// W then gives a density of about 9.87e-10 W/Hz. Over a 10 kHz band span that is about
        /// 9.87e-6 W of band power, each value converted to dBm at the end.
        /// </summary>
        public void DoBandCalculation(int index)
        {
            // Must come first because every dBm/watt/volt conversion adds or subtracts this
            // factor.
            _ImpedanceFactor = IoUtils.GetVoltsSqToDbmForInput();

            // Multiplier for the selected IF filter shape that turns RBW into the effective noise
            // bandwidth, used both for density here and for normalization in GetNoise.
            if ((ChannelFilterType)_FilterType.Value == ChannelFilterType.FLATTOP)
            {
                _NoiseBwFactor = 1.013;
            }
            else
            {
                _NoiseBwFactor = 1.0559;
            }



            double cfmins = _CenterFrequency.Value-_Span.Value/2;
            double cfplus = _CenterFrequency.Value+_Span.Value/2;
            double span = _BandFunctionSpan[index].Value;

            // A band reaching past either edge of the displayed span cannot be mapped onto trace
            // bins, so all three results become NaN.
            if (_BandFunctionLeft[index].Value < cfmins || _BandFunctionRight[index].Value > cfplus)
            {
                _BandPower = double.NaN;
                _BandDensity = double.NaN;
                _BandNoise = double.NaN;

                return;
            }


            double power = GetBandPower(index);

            // GetBandPower returns 0 when the right edge maps to a bin before the left edge, and
            // that case also yields NaN results.
            if (power == 0)
            {
                _BandPower = double.NaN;
                _BandDensity = double.NaN;
                _BandNoise = double.NaN;
                return;
            }

            double noiseBwFactor = _NoiseBwFactor * _ResBw.Value;

            // Mean bin power over the noise bandwidth gives watts per hertz; times the band span
            // it gives the total band power.
            double calculatedPowerDensity = power / noiseBwFactor;
            
            double calculatedPower = calculatedPowerDensity * span;


            // A zero ratio is written back as 1 into the shared parameter, so the change persists
            // beyond this call.
            if(_WindowZeropadRatio.Value == 0)
            {
                _WindowZeropadRatio.Value = 1;
            }

            _BandPower = ConvertWattToDBm( calculatedPower );

            
            if (span < _DeltaFreq.Value)
            {
                span = _DeltaFreq.Value;
            }

            if (span < 1)
            {
                span = 1;
            }
            
            _BandDensity = ConvertWattToDBm( calculatedPowerDensity );

            // GetNoise walks the same bins again, summing in the domain chosen by the average
            // type.
            _BandNoise = GetNoise(index);

			         
        }






        /// <summary>
        /// Returns the mean linear power in watts of the band's bins on the marker's trace and
        /// stores its dBm form in _AvgBandPower. It returns NaN for a null or empty trace, an
        /// unknown trace type, or an out-of-range bin. It returns 0 when the right edge maps before
        /// the left.
        /// </summary>
        private double GetBandPower(int index)
        {
            double ret = 0;

            int tracePoints = 0;
            eBandFunctionType functionType = (eBandFunctionType)_BandFunctionType[index].Value;
            MarkerTraceType traceType = (MarkerTraceType)_MarkerTrace[index].Value;

            // Both traces must hold data even though only the one selected by the marker is read.
            if(_SpectrumTrace.Value == null || _SpectrumTrace.Value.Length <= 0)
            {
                return double.NaN;
            }

            if (_AvgSpectrumTrace.Value == null || _AvgSpectrumTrace.Value.Length <= 0)
            {
                return double.NaN;
            }


            // The selected trace's length sets the bin count used for frequency-to-bin mapping and
            // for the index clamps.
            if (traceType == MarkerTraceType.Actual)
            {
                tracePoints = _SpectrumTrace.Value.Length;
            }
            else if (traceType == MarkerTraceType.Average)
            {
                tracePoints = _AvgSpectrumTrace.Value.Length;
            }
            else
            {
                return double.NaN;
            }

            //Convert (band_left,band_right) from abs freq value when marker is marked
            int leftPos = GetXPos(_BandFunctionLeft[index].Value, tracePoints);
            int rightPos = GetXPos(_BandFunctionRight[index].Value, tracePoints);



            // Reversed edges return 0, which DoBandCalculation turns into NaN results.
            if (rightPos < leftPos)
            {
                return 0.0;
            }
            if(rightPos > tracePoints || leftPos < 0)
            {
                return double.NaN;
            }

            double sum = 0;
            double avg = 0;

            int icCorrection = 1;
            // With the 1-based loop, lastPoint - icCorrection + 1 = right - left + 1 bins are
            // summed. For example, left 10 and right 12 reads indices 10 through 12, and the last
            // index is clamped to the trace end.
            int lastPoint = rightPos - leftPos + icCorrection;
            _PtsInBand = lastPoint - icCorrection + 1;

            if (_PtsInBand < 0)
            {
                _PtsInBand = 1;
            }

            double xVal;

            for (int tracePos = icCorrection; tracePos <= lastPoint; tracePos++)
            {

                xVal = (double)(tracePos + leftPos - 1);
                
                // The clamps keep the index inside the array.
                if (xVal < 0)
                {
                    xVal = 0;
                }
                
                if (xVal > tracePoints - 1)
                {
                    xVal = tracePoints - 1;
                }




                double traceVal = 0;
                double wattsVal = 0;

                if (traceType == MarkerTraceType.Average )
                {
                    traceVal = System.Convert.ToDouble(_AvgSpectrumTrace.Value[(int)xVal]);
                }
                else
                {
                    traceVal = System.Convert.ToDouble(_SpectrumTrace.Value[(int)xVal]);
                }


                // Each bin is converted from dBm to watts before summing, so the mean is a linear
                // power average, not a mean of dB values.
                wattsVal = ConvertDbmToWatt(traceVal);
                sum += wattsVal;
            }

            // The divisor matches the number of loop iterations, so the mean covers every band
            // bin.
            int stf = lastPoint - icCorrection + 1;

            if (stf <= 0)
            {
                return double.NaN;
            }


            avg = sum / stf;


            // The dBm form goes to the AvgBandPower property while the caller receives the linear
            // watts value.
            _AvgBandPower = ConvertWattToDBm(avg);
            ret = avg;

            return ret;
        }






        /// <summary>
        /// Estimates the band noise level per hertz in dBm from the same bins as GetBandPower. It
        /// keeps the same NaN and zero early returns but sums in the domain chosen by the
        /// measurement's average type.
        /// </summary>
        private double GetNoise(int index)
        {
            double ret = 0;


            int tracePoints = 0;
            eBandFunctionType functionType = (eBandFunctionType)_BandFunctionType[index].Value;
            MarkerTraceType traceType = (MarkerTraceType)_MarkerTrace[index].Value;
            // LogPower sums the dBm values directly, Voltage sums volts, and any other type sums
            // watts.
            AverageType averageType = (AverageType)_AverageType.Value;


            if (_SpectrumTrace.Value == null || _SpectrumTrace.Value.Length <= 0)
            {
                return double.NaN;
            }

            if (_AvgSpectrumTrace.Value == null || _AvgSpectrumTrace.Value.Length <= 0)
            {
                return double.NaN;
            }

            if (traceType == MarkerTraceType.Actual)
            {
                tracePoints = _SpectrumTrace.Value.Length;
            }
            else if (traceType == MarkerTraceType.Average)
            {
                tracePoints = _AvgSpectrumTrace.Value.Length;
            }
            else
            {
                return double.NaN;
            }

            //Convert (band_left,band_right) from abs freq value when marker is marked
            int leftPos = GetXPos(_BandFunctionLeft[index].Value, tracePoints);
            int rightPos = GetXPos(_BandFunctionRight[index].Value, tracePoints);



            if (rightPos < leftPos)
            {
                return 0.0;
            }
            if (rightPos > tracePoints || leftPos < 0)
            {
                return double.NaN;
            }


            double sum = 0;
            double avg = 0;

            int icCorrection = 1;
            int lastPoint = rightPos - leftPos + icCorrection;
            _PtsInBand = lastPoint - icCorrection + 1;


            if (_PtsInBand < 0)
            {
                _PtsInBand = 1;
            }

            double xVal;


            for (int tracePos = icCorrection; tracePos <= lastPoint; tracePos++)
            {

                xVal = (double)(tracePos + leftPos - 1);

                if (xVal < 0)
                {
                    xVal = 0;
                }

                if (xVal > tracePoints - 1)
                {
                    xVal = tracePoints - 1;
                }

                double traceVal = 0;


                if (traceType == MarkerTraceType.Average)
                {
                    traceVal = System.Convert.ToDouble(_AvgSpectrumTrace.Value[(int)xVal]);
                }
                else
                {
                    traceVal = System.Convert.ToDouble(_SpectrumTrace.Value[(int)xVal]);
                }

                if (averageType == AverageType.LogPower)
                {
                    sum += traceVal;
                }
                else if (averageType == AverageType.Voltage)
                {
                    sum += ConvertDbmToVolts(traceVal);
                }
                else
                {
                    sum += ConvertDbmToWatt(traceVal);
                }


            }

            int stf = lastPoint - icCorrection + 1;

            if (stf <= 0)
            {
                return double.NaN;
            }

            // Each branch brings the mean back to dBm; the LogPower and Voltage means also get a
            // fixed offset added, the power mean none.
            if (averageType == AverageType.LogPower)
            {
                avg = sum / stf;
                avg += 2.506; // LOG OFFSET
            }
            else if (averageType == AverageType.Voltage)
            {
                avg = ConvertVoltsToDbm(sum / stf);
                avg += 1.049; // VOLTAGE OFFSET
            }
            else
            {
                avg = ConvertWattToDBm(sum / stf);
            }

            // Subtracting 10*log10 of the effective noise bandwidth normalizes to 1 Hz. Example: a
            // -50 dBm mean with 1 kHz RBW and factor 1.0559 gives 10*log10(1055.9) ≈ 30.24, so
            // -80.24 is returned.
            double noiseBwFactor = _NoiseBwFactor * _ResBw.Value;
            ret = avg - 10 * Math.Log10(noiseBwFactor);



            return ret;
        }






        //Convert (band_left,band_right) from abs freq value when marker is marked
        private int GetXPos(double xVal, int tracePoints)
        {
            // Maps an absolute frequency linearly onto bins 0 to tracePoints-1 across the current
            // span. Example: center 1 GHz, span 10 MHz and 1001 points put 1.0025 GHz at
            // 1000*7.5e6/1e7 = 750. NaN or out-of-span frequencies return bin 0.
            int tempCtrPt = tracePoints / 2;

            int xPos = 0;

            double cf = _CenterFrequency.Value;
            double span = _Span.Value / 2;

            double cfMins = cf - span;
            double cfPlus = cf + span;

            if (double.IsNaN(xVal) || xVal < cfMins || xVal > cfPlus)
            {
                return 0;
            }

            try
            {
                // xpos = 0 when cfmins
                //        tracePoints-1 when cfplus
                xPos = ConvertUtil.SafeConvertToInt32(((tracePoints - 1) * (xVal - cfMins) / _Span.Value) );
            }
            catch (Exception e)
            {
                // A failed conversion is logged and bin 0 is returned.
                MessageLogger.Instance.Publish("GetXPos", EventLogEntryType.Error, e.Message);
            }



            return xPos;
        }





        /// <summary>
        /// Adds the impedance factor to 10*log10 of the input; zero input gives negative infinity
        /// and negative input gives NaN.
        /// </summary>
        private double ConvertWattToDBm(double input)
        {
            double ret = 10 * Math.Log10(input) + _ImpedanceFactor;

            return ret;
        }

        /// <summary>
        /// Inverse of ConvertWattToDBm, so a round trip returns the original dBm value.
        /// </summary>
        private double ConvertDbmToWatt(double input)
        {
            double ret = Math.Pow(10, (input - _ImpedanceFactor) / 10);

            return ret;
        }

        /// <summary>
        /// Voltage conversions use 20*log10 because power scales with voltage squared, and they
        /// share the same impedance factor.
        /// </summary>
        private double ConvertVoltsToDbm(double input)
        {
            double ret = 20 * Math.Log10(input) + _ImpedanceFactor;

            return ret;
        }

        private double ConvertDbmToVolts(double input)
        {
            double ret = Math.Pow(10, (input - _ImpedanceFactor) / 20);

            return ret;
        }

    }
}
