/*
 * Measures shoulder attenuation on a swept spectrum trace. A single call to CalShoulderAttenuation
 * converts center frequency, span, signal bandwidth and trace points into bin indices. It then
 * draws a straight line across a region 300 to 700 kHz outside each signal edge and moves a
 * parallel copy of that line up to the highest point of trace or line in that region. Each side's
 * attenuation is the parallel line's value at the region middle minus the trace value at the
 * signal edge, and the larger side becomes the final result. Every result, including the copied
 * outer parts of the trace, goes into fields read by the properties, so they hold values only
 * after that call and are overwritten by the next one.
 */
using System;

namespace Agilent.SA.Measurements.ChannelPower
{
	/// <summary>
	/// Keeps its arrays between calls and reallocates one only when the needed length changes, so
	/// the array properties hand out instances that a later call may overwrite in place.
	/// </summary>
	public class ChpShoulderAttenEngine
	{
        /// <summary>
        /// Also used as the middle offset of each shoulder region and as the inset from each signal
        /// edge where the copied outer trace parts end.
        /// </summary>
        private const double REDUNDANCY = 500000;    // the minimum measurement interval is 1MHz, so 0.5MHz is the redundancy descried in the following code
        /// <summary>
        /// Straight line between the trace values at the bins 700 kHz and 300 kHz below the lower
        /// signal edge, one entry per bin of that region.
        /// </summary>
        private double[] m_lowerShoulderLineArray = null;
        /// <summary>
        /// Same for the upper region, running from 300 kHz to 700 kHz above the upper edge.
        /// </summary>
        private double[] m_upperShoulderLineArray = null;
        /// <summary>
        /// Trace samples from index 0 up to the bin 0.5 MHz inside the lower signal edge,
        /// inclusive.
        /// </summary>
        private double[] m_leftViewSpecTrace = null;
        /// <summary>
        /// Trace samples from the bin 0.5 MHz inside the upper signal edge through the last trace
        /// point.
        /// </summary>
        private double[] m_rightViewSpecTrace = null;

        /// <summary>
        /// Per-side attenuation is the parallel line at the region middle minus the trace at the
        /// matching signal edge; the final value is the larger of the two.
        /// </summary>
        private double m_lowerShoulderAtten;
        private double m_upperShoulderAtten;
        private double m_finalShoulderAtten;
        /// <summary>
        /// Frequency and value of the highest point in each shoulder region, taken from the
        /// element-wise maximum of trace and shoulder line.
        /// </summary>
        private double m_lowerMaxPiontValueFreq;
        private double m_lowerMaxPiontValue;
        private double m_upperMaxPiontValueFreq;
        private double m_upperMaxPiontValue;

        /// <summary>
        /// Entry counts of the two shoulder lines, the rounded bin distance across each 400 kHz
        /// region.
        /// </summary>
        private int m_lowerArrayLength;
        private int m_upperArrayLength;
        /// <summary>
        /// Value counts of the two copied outer trace parts.
        /// </summary>
        private int m_leftViewSpecTraceLength;
        private int m_rightViewSpecTraceLength;

        /// <summary>
        /// Trace value and frequency at each signal edge, center minus or plus half the bandwidth;
        /// the LowerEdge and UpperEdge properties expose these.
        /// </summary>
        private double m_firstCarrierPowerValue;
        private double m_firstCarrierFreqValue;

        private double m_lastCarrierPowerValue;
        private double m_lastCarrierFreqValue;

        /// <summary>
        /// Begin, end and mid points of the lower parallel line, which has the shoulder line's
        /// slope but passes through the region's highest point; begin sits 700 kHz, mid 0.5 MHz and
        /// end 300 kHz below the lower edge.
        /// </summary>
        private double m_lowerParallelLineBeginFreqValue;
        private double m_lowerParallelLineBeginPowerValue;
        private double m_lowerParallelLineEndFreqValue;
        private double m_lowerParallelLineEndPowerValue;
        private double m_lowerParallelLineMidFreqValue;
        private double m_lowerParallelLineMidPowerValue;

        /// <summary>
        /// Upper counterpart, with begin at 300 kHz, mid at 0.5 MHz and end at 700 kHz above the
        /// upper edge.
        /// </summary>
        private double m_upperParallelLineBeginFreqValue;
        private double m_upperParallelLineBeginPowerValue;
        private double m_upperParallelLineEndFreqValue;
        private double m_upperParallelLineEndPowerValue;
        private double m_upperParallelLineMidFreqValue;
        private double m_upperParallelLineMidPowerValue;

        /// <summary>
        /// Frequency of the low-frequency end of each shoulder region: 700 kHz below the lower edge
        /// and 300 kHz above the upper edge.
        /// </summary>
        private double m_lowerShoulderStart;
        private double m_upperShoulderStart;

        /// <summary>
        /// Scratch arrays that hold, per bin, the larger of trace and shoulder line; kept between
        /// calls so same-length runs reuse them.
        /// </summary>
        private double[] lowerMixMaxArray = null;
        private double[] upperMixMaxArray = null;

        /// <summary>
        /// Returns the internal array itself, so its contents change on the next calculation when
        /// the length stays the same.
        /// </summary>
        public double[] LowerShoulderLineArray
        {
            get
            {
                return (m_lowerShoulderLineArray);
            }
        }

        public double[] UpperShoulderLineArray
        {
            get
            {
                return (m_upperShoulderLineArray);
            }
        }

        public double[] LeftViewSpecTrace
		{
			get
			{
				return (m_leftViewSpecTrace);
			}
		}

		public double[] RightViewSpecTrace
		{
			get
			{
				return (m_rightViewSpecTrace);
			}
		}

        public int LowerArrayLength
        {
            get
            {
                return (m_lowerArrayLength);
            }
        }

        public int UpperArrayLength
        {
            get
            {
                return (m_upperArrayLength);
            }
        }

		public int LeftViewSpecTraceLength
		{
			get
			{
				return (m_leftViewSpecTraceLength);
			}
		}

		public int RightViewSpecTraceLength
		{
			get
			{
				return (m_rightViewSpecTraceLength);
			}
		}

        public double LowerMaxPiontValueFreq
        {
            get
            {
                return (m_lowerMaxPiontValueFreq);
            }
        }

        public double LowerMaxPiontValue
        {
            get
            {
                return (m_lowerMaxPiontValue);
            }
        }

        public double UpperMaxPiontValueFreq
        {
            get
            {
                return (m_upperMaxPiontValueFreq);
            }
        }

        public double UpperMaxPiontValue
        {
            get
            {
                return (m_upperMaxPiontValue);
            }
        }

        public double LowerEdgePowerValue
        {
            get
            {
                return (m_firstCarrierPowerValue);
            }
        }

        public double LowerEdgeFreqValue
        {
            get
            {
                return (m_firstCarrierFreqValue);
            }
        }

        public double UpperEdgePowerValue
        {
            get
            {
                return (m_lastCarrierPowerValue);
            }
        }

        public double UpperEdgeFreqValue
        {
            get
            {
                return (m_lastCarrierFreqValue);
            }
        }

        public double LowerParallelLineBeginFreqValue
        {
            get
            {
                return (m_lowerParallelLineBeginFreqValue);
            }
        }

        public double LowerParallelLineBeginPowerValue
        {
            get
            {
                return (m_lowerParallelLineBeginPowerValue);
            }
        }

        public double LowerParallelLineEndFreqValue
        {
            get
            {
                return (m_lowerParallelLineEndFreqValue);
            }
        }

        public double LowerParallelLineEndPowerValue
        {
            get
            {
                return (m_lowerParallelLineEndPowerValue);
            }
        }

        public double LowerParallelLineMidFreqValue
        {
            get
            {
                return (m_lowerParallelLineMidFreqValue);
            }
        }

        public double LowerParallelLineMidPowerValue
        {
            get
            {
                return (m_lowerParallelLineMidPowerValue);
            }
        }

        public double UpperParallelLineBeginFreqValue
        {
            get
            {
                return (m_upperParallelLineBeginFreqValue);
            }
        }

        public double UpperParallelLineBeginPowerValue
        {
            get
            {
                return (m_upperParallelLineBeginPowerValue);
            }
        }

        public double UpperParallelLineEndFreqValue
        {
            get
            {
                return (m_upperParallelLineEndFreqValue);
            }
        }

        public double UpperParallelLineEndPowerValue
        {
            get
            {
                return (m_upperParallelLineEndPowerValue);
            }
        }

        public double UpperParallelLineMidFreqValue
        {
            get
            {
                return (m_upperParallelLineMidFreqValue);
            }
        }

        public double UpperParallelLineMidPowerValue
        {
            get
            {
                return (m_upperParallelLineMidPowerValue);
            }
        }

        public double LowerShoulderAtten
        {
            get
            {
                return (m_lowerShoulderAtten);
            }
        }

        public double UpperShoulderAtten
        {
            get
            {
                return (m_upperShoulderAtten);
            }
        }

        /// <summary>
        /// Larger of the lower and upper attenuation; the lower one on a tie.
        /// </summary>
        public double FinalShoulderAtten
        {
            get
            {
                return (m_finalShoulderAtten);
            }
        }

        public double LowerShoulderStartFreq
        {
            get
            {
                return (m_lowerShoulderStart);
            }
        }

        public double UpperShoulderStartFreq
        {
            get
            {
                return (m_upperShoulderStart);
            }
        }

         /// <summary>
         /// Sets nothing, so every property reads null or zero until CalShoulderAttenuation has
         /// run.
         /// </summary>
         public ChpShoulderAttenEngine()
		{
           
		}

        /// <summary>
        /// Requires numDataPoints above 1, a trace with at least numDataPoints entries, and a span
        /// wide enough that the bins 700 kHz outside both edges fall inside the trace; otherwise
        /// the array reads throw. Example used below: span 20 MHz, 1001 points and signalBW 8 MHz
        /// give 20 kHz per bin and a middle index of 500.
        /// </summary>
        public void CalShoulderAttenuation(double centerFreq, double span, double signalBW, int numDataPoints, double[] signalSpecTraceArray)
        {
            // Hz per bin; for the example, 20e6 / 1000 = 20 kHz.
            double freqValueIntervalSpec = span / (numDataPoints - 1);
            // Fractional middle index and its rounded-up bin: with 1001 points both are 500, and
            // with 1000 points they are 499.5 and 500.
            double midPointMath = (numDataPoints - 1) / 2.0;
            int midPointTraceDisp = (int)Math.Ceiling(midPointMath);

            // here, 2 pair of trace points are connected.
            // one is 700kHz from the edge, and the other one is 300kHz from the edge

            // 0.5MHz intervals are reserved, and the starting of shoulder line is 700kHz and 300kHz away from the edge for each shoulder
            double colBetCenterEdgeTrace = (signalBW / 2.0) / freqValueIntervalSpec;
            // Bin positions of the signal edges: 500 ∓ 4e6 / 2e4 gives 300 and 700.
            double colBetCenterFirstCarrTrace = midPointMath - colBetCenterEdgeTrace;
            double colBetCenterLastCarrTrace = midPointMath + colBetCenterEdgeTrace;
            int colFirstCarrTraceDisp = (int)Math.Ceiling(colBetCenterFirstCarrTrace);
            int colLastCarrTraceDisp = (int)Math.Ceiling(colBetCenterLastCarrTrace);

            // Bin distances from the center to the points 300 kHz and 700 kHz outside each edge:
            // 215 and 235 in the example.
            double colBetCenterEndPSTrace = ((signalBW / 2.0) + 300000) / freqValueIntervalSpec;
            double colBetCenterStartPSTrace = ((signalBW / 2.0) + 700000) / freqValueIntervalSpec;

            m_lowerShoulderStart = centerFreq - signalBW / 2.0 - 700000f;
            m_upperShoulderStart = centerFreq + signalBW / 2.0 + 300000f;

            // The lower region runs from bin 265 (700 kHz out) to bin 285 (300 kHz out), giving 20
            // entries; Math.Ceiling keeps both ends on whole bins.
            double colBetCenterStartOfLowerPSTrace = midPointMath - colBetCenterStartPSTrace;
            double colBetCenterEndOfLowerPSTrace = midPointMath - colBetCenterEndPSTrace;
            int colStartOfLowerPSTraceDisp = (int)Math.Ceiling(colBetCenterStartOfLowerPSTrace);
            int colEndOfLowerPSTraceDisp = (int)Math.Ceiling(colBetCenterEndOfLowerPSTrace);

            m_lowerArrayLength = colEndOfLowerPSTraceDisp - colStartOfLowerPSTraceDisp;

            // The upper region mirrors it, from bin 715 (300 kHz out) to bin 735 (700 kHz out),
            // again 20 entries.
            double colBetCenterEndOfUpperPSTrace = midPointMath + colBetCenterEndPSTrace;
            double colBetCenterStartOfUpperPSTrace = midPointMath + colBetCenterStartPSTrace;
            int colEndOfUpperPSTraceDisp = (int)Math.Ceiling(colBetCenterEndOfUpperPSTrace);
            int colStartOfUpperPSTraceDisp = (int)Math.Ceiling(colBetCenterStartOfUpperPSTrace);

            m_upperArrayLength = colStartOfUpperPSTraceDisp - colEndOfUpperPSTraceDisp;

            // the measurement interval must be an integer and the min value of it is 1MHz, so the min leaking quantity of the measuring point is 0.5MHz
            double colBetCenterSpecTraceLower = midPointMath - ((signalBW / 2.0) - REDUNDANCY) / freqValueIntervalSpec;
            // Bins 0.5 MHz inside each edge, 500 ∓ 175 giving 325 and 675; they bound the copied
            // outer trace parts at the end of the method.
            double colBetCenterSpecTraceUpper = midPointMath + ((signalBW / 2.0) - REDUNDANCY) / freqValueIntervalSpec;
            int colSpecTraceDispLower = (int)Math.Ceiling(colBetCenterSpecTraceLower);
            int colSpecTraceDispUpper = (int)Math.Ceiling(colBetCenterSpecTraceUpper);

            // here, the lower shoulder calibration curve is calculated
            if ((m_lowerShoulderLineArray == null) || (m_lowerShoulderLineArray.Length != m_lowerArrayLength))
            {
                m_lowerShoulderLineArray = new double[m_lowerArrayLength];
            }

            for (int i = 0; i < m_lowerArrayLength; i++)
            {
                m_lowerShoulderLineArray[i] = 1e+09;
            }

            // Endpoints come from the trace at the region's end bins, and the loop below fills a
            // straight line between them; the length must be at least 2, since the slope divides
            // by length minus 1 and the last index is length minus 1.
            m_lowerShoulderLineArray[0] = signalSpecTraceArray[colStartOfLowerPSTraceDisp];
            m_lowerShoulderLineArray[m_lowerArrayLength - 1] = signalSpecTraceArray[colEndOfLowerPSTraceDisp];
            // Slope per entry; for example, -60 at bin 265 and -50 at bin 285 over 20 entries give
            // 10 / 19 ≈ 0.526.
            double yValueInterval = (m_lowerShoulderLineArray[m_lowerArrayLength - 1] - m_lowerShoulderLineArray[0]) / (m_lowerArrayLength - 1);
            for (int j = 0; j < m_lowerArrayLength; j++)
            {
                m_lowerShoulderLineArray[j] = m_lowerShoulderLineArray[0] + j * yValueInterval;
            }

            if ((m_upperShoulderLineArray == null) || (m_upperShoulderLineArray.Length != m_upperArrayLength))
            {
                m_upperShoulderLineArray = new double[m_upperArrayLength];
            }

            for (int i = 0; i < m_upperArrayLength; i++)
            {
                m_upperShoulderLineArray[i] = 1e+09;
            }

            // The upper line starts at the 300 kHz bin and ends at the 700 kHz bin, so it runs
            // outward from the signal while the lower one runs inward.
            m_upperShoulderLineArray[0] = signalSpecTraceArray[colEndOfUpperPSTraceDisp];
            m_upperShoulderLineArray[m_upperArrayLength - 1] = signalSpecTraceArray[colStartOfUpperPSTraceDisp];
            double yValueIntervalUpper = (m_upperShoulderLineArray[m_upperArrayLength - 1] - m_upperShoulderLineArray[0]) / (m_upperArrayLength - 1);
            for (int j = 0; j < m_upperArrayLength; j++)
            {
                m_upperShoulderLineArray[j] = m_upperShoulderLineArray[0] + j * yValueIntervalUpper;
            }

            // list the signal trace and the calibration shoulder line within the region
            if ((lowerMixMaxArray == null) || (lowerMixMaxArray.Length != m_lowerArrayLength))
            {
                lowerMixMaxArray = new double[m_lowerArrayLength];
            }

            for (int i = 0; i < m_lowerArrayLength; i++)
            {
                lowerMixMaxArray[i] = 0.0;
            }

            // pick the max
            for (int i = 0; i < m_lowerArrayLength; i++)
            {
                // Entry i lines up with trace bin 265 + i in the example and keeps whichever of
                // trace and line is higher.
                if (signalSpecTraceArray[colStartOfLowerPSTraceDisp + i] >= m_lowerShoulderLineArray[i])
                {
                    lowerMixMaxArray[i] = signalSpecTraceArray[colStartOfLowerPSTraceDisp + i];
                }
                else
                {
                    lowerMixMaxArray[i] = m_lowerShoulderLineArray[i];
                }
            }

            // find out the max value in the trace-line array
            double maxLower = lowerMixMaxArray[0];
            // Largest value across the region; starting from entry 0 means a region of equal
            // values still yields that value.
            for (int i = 0; i < m_lowerArrayLength; i++)
            {
                if (maxLower <= lowerMixMaxArray[i])
                {
                    maxLower = lowerMixMaxArray[i];
                }
            }

            int sequenceNumberMaxLower = 0;
            // Takes the last entry equal to the maximum, so on a tie the lower side picks the
            // point nearest the signal edge.
            for (int i = 0; i < m_lowerArrayLength; i++)
            {
                if (lowerMixMaxArray[i] == maxLower)
                {
                    sequenceNumberMaxLower = i;
                }
            }

            int sequenceNumberLowerParallelLineBegin = 0;
            int sequenceNumberLowerParallelLineEnd = m_lowerArrayLength - 1;
            // The mid entry rounds up: 20 entries give ceil(19 / 2) = 10.
            int sequenceNumberLowerParallelLineMid = (int)Math.Ceiling((m_lowerArrayLength - 1) / 2.0);

            m_lowerParallelLineBeginFreqValue = centerFreq - signalBW / 2.0 - 700000f;
            // The parallel line keeps the shoulder slope and passes through the maximum, so entry
            // k has the value max + slope × (k − maxIndex); for example, max -45 at entry 5 with
            // slope 0.5 gives -47.5 at the begin and -42.5 at mid entry 10.
            m_lowerParallelLineBeginPowerValue = maxLower + yValueInterval * (sequenceNumberLowerParallelLineBegin - sequenceNumberMaxLower);

            m_lowerParallelLineEndFreqValue = centerFreq - signalBW / 2.0 - 300000f;
            m_lowerParallelLineEndPowerValue = maxLower + yValueInterval * (sequenceNumberLowerParallelLineEnd - sequenceNumberMaxLower);

            // The frequency is the fixed 0.5 MHz point, while the power uses the rounded mid
            // entry.
            m_lowerParallelLineMidFreqValue = centerFreq - signalBW / 2.0 - REDUNDANCY;
            m_lowerParallelLineMidPowerValue = maxLower + yValueInterval * (sequenceNumberLowerParallelLineMid - sequenceNumberMaxLower);

            // Maps the max entry back to a frequency through its trace bin: bin 265 + 5 = 270 lies
            // 230 bins below bin 500, giving center − 4.6 MHz.
            m_lowerMaxPiontValueFreq = centerFreq - freqValueIntervalSpec * (midPointTraceDisp - (colStartOfLowerPSTraceDisp + sequenceNumberMaxLower));
            m_lowerMaxPiontValue = maxLower;

            if ((upperMixMaxArray == null) || (upperMixMaxArray.Length != m_upperArrayLength))
            {
                upperMixMaxArray = new double[m_upperArrayLength];
            }

            for (int i = 0; i < m_upperArrayLength; i++)
            {
                upperMixMaxArray[i] = 0.0;
            }

            // pick the max
            for (int i = 0; i < m_upperArrayLength; i++)
            {
                // Entry i lines up with trace bin 715 + i, starting from the bin nearest the
                // signal.
                if (signalSpecTraceArray[colEndOfUpperPSTraceDisp + i] >= m_upperShoulderLineArray[i])
                {
                    upperMixMaxArray[i] = signalSpecTraceArray[colEndOfUpperPSTraceDisp + i];
                }
                else
                {
                    upperMixMaxArray[i] = m_upperShoulderLineArray[i];
                }
            }

            // find out the max value in the trace-line array
            double maxUpper = upperMixMaxArray[0];
            for (int i = 0; i < m_upperArrayLength; i++)
            {
                if (maxUpper <= upperMixMaxArray[i])
                {
                    maxUpper = upperMixMaxArray[i];
                }
            }

            int sequenceNumberMaxUpper = 0;
            // The last tie wins here too, which on the upper side is the point farthest from the
            // edge.
            for (int i = 0; i < m_upperArrayLength; i++)
            {
                if (upperMixMaxArray[i] == maxUpper)
                {
                    sequenceNumberMaxUpper = i;
                }
            }

            int sequenceNumberUpperParallelLineBegin = 0;
            int sequenceNumberUpperParallelLineEnd = m_upperArrayLength - 1;
            int sequenceNumberUpperParallelLineMid = (int)Math.Ceiling((m_upperArrayLength - 1) / 2.0);

            // Begin and end swap sides relative to the lower line: begin is the inner 300 kHz
            // point and end the outer 700 kHz point.
            m_upperParallelLineBeginFreqValue = centerFreq + signalBW / 2.0 + 300000f;
            m_upperParallelLineBeginPowerValue = maxUpper + yValueIntervalUpper * (sequenceNumberUpperParallelLineBegin - sequenceNumberMaxUpper);

            m_upperParallelLineEndFreqValue = centerFreq + signalBW / 2.0 + 700000f;
            m_upperParallelLineEndPowerValue = maxUpper + yValueIntervalUpper * (sequenceNumberUpperParallelLineEnd - sequenceNumberMaxUpper);

            m_upperParallelLineMidFreqValue = centerFreq + signalBW / 2.0 + REDUNDANCY;
            m_upperParallelLineMidPowerValue = maxUpper + yValueIntervalUpper * (sequenceNumberUpperParallelLineMid - sequenceNumberMaxUpper);

            // Bin 715 + k lies (715 + k − 500) bins above the center, so entry 5 maps to center +
            // 4.4 MHz.
            m_upperMaxPiontValueFreq = centerFreq + freqValueIntervalSpec * ((colEndOfUpperPSTraceDisp + sequenceNumberMaxUpper) - midPointTraceDisp);
            m_upperMaxPiontValue = maxUpper;

            // find out the first and the last carrier frequency and the corresponding power
            m_firstCarrierFreqValue = centerFreq - signalBW / 2.0;
            m_lastCarrierFreqValue = centerFreq + signalBW / 2.0;

            // The edge bins are the rounded-up positions, 300 and 700 in the example.
            m_firstCarrierPowerValue = signalSpecTraceArray[colFirstCarrTraceDisp];
            m_lastCarrierPowerValue = signalSpecTraceArray[colLastCarrTraceDisp];

            // calculate the shoulder attenuation

            m_lowerShoulderAtten = m_lowerParallelLineMidPowerValue - m_firstCarrierPowerValue;
            m_upperShoulderAtten = m_upperParallelLineMidPowerValue - m_lastCarrierPowerValue;

            // With -32.5 lower and -35 upper the final is -32.5; a tie keeps the lower side.
            if (m_lowerShoulderAtten >= m_upperShoulderAtten)
            {
                m_finalShoulderAtten = m_lowerShoulderAtten;
            }
            else
            {
                m_finalShoulderAtten = m_upperShoulderAtten;
            }

            // The left part covers bins 0 through 325 inclusive, 326 values in the example.
            m_leftViewSpecTraceLength = colSpecTraceDispLower + 1;
            if ((m_leftViewSpecTrace == null) || (m_leftViewSpecTrace.Length != m_leftViewSpecTraceLength))
            {
                m_leftViewSpecTrace = new double[m_leftViewSpecTraceLength];
            }
            for (int c = 0; c < m_leftViewSpecTraceLength; c++)
            {
                m_leftViewSpecTrace[c] = 0.0;
            }
            for (int i = 0; i < m_leftViewSpecTraceLength; i++)
            {
                m_leftViewSpecTrace[i] = signalSpecTraceArray[i];
            }

            // The right part runs from bin 675 to the last point: 1001 − 1 − 674 = 326 values,
            // matching the left in the symmetric example.
            m_rightViewSpecTraceLength = numDataPoints - 1 - (colSpecTraceDispUpper - 1);
            if ((m_rightViewSpecTrace == null) || (m_rightViewSpecTrace.Length != m_rightViewSpecTraceLength))
            {
                m_rightViewSpecTrace = new double[m_rightViewSpecTraceLength];
            }
            for (int c = 0; c < m_rightViewSpecTraceLength; c++)
            {
                m_rightViewSpecTrace[c] = 0.0;
            }
            for (int i = 0; i < m_rightViewSpecTraceLength; i++)
            {
                m_rightViewSpecTrace[i] = signalSpecTraceArray[colSpecTraceDispUpper + i];
            }
        }
    }
}
