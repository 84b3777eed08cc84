/*
 * Measures DTMB shoulder attenuation from one spectrum trace in a single call to
 * CalShoulderAttenuation, which stores every result in fields that the read-only properties
 * expose. It converts frequencies to pixel indices from span and point count, reads the trace 4.2
 * MHz below and above centre and at the centre pixel, and takes each side's difference as that
 * side's shoulder attenuation. It also copies the parts of the trace outside the signal bandwidth,
 * narrowed by a 500 kHz margin, into separate left and right arrays. The properties report the
 * latest call, or zero and null before any call.
 */
using System;

namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Calaculate the shoulder attenuation of DTMB
    /// </summary>
    public class DTMBChpShoulderAttenEngine
    {
        public DTMBChpShoulderAttenEngine()
        {
            
        }


        #region Properties

        /// <summary>
        /// Returns the internal array, not a copy, so a later call that keeps the same length
        /// overwrites it in place.
        /// </summary>
        public double[] LeftViewSpecTrace
        {
            get { return m_leftViewSpecTrace; }
        }

        public double[] RightViewSpecTrace
        {
            get { return m_rightViewSpecTrace; }
        }

        /// <summary>
        /// Equals the left boundary index plus one, because the copy includes pixel zero through
        /// the boundary.
        /// </summary>
        public int LeftViewSpecTraceLength
        {
            get { return m_leftViewSpecTraceLength; }
        }

        public int RightViewSpecTraceLength
        {
            get { return m_rightViewSpecTraceLength; }
        }

        public double LowerMaxPiontValueFreq
        {
            get { return m_lowerMaxPiontValueFreq; }
        }

        public double LowerMaxPiontValue
        {
            get { return m_lowerMaxPiontValue; }
        }

        public double UpperMaxPiontValueFreq
        {
            get { return m_upperMaxPiontValueFreq; }
        }

        public double UpperMaxPiontValue
        {
            get { return m_upperMaxPiontValue; }
        }

        /// <summary>
        /// Both edge values are read from the same centre pixel, so lower and upper always match.
        /// </summary>
        public double LowerEdgePowerValue
        {
            get { return m_lowerEdgePowerValue; }
        }

        public double UpperEdgePowerValue
        {
            get { return m_upperEdgePowerValue; }
        }

        public double LowerShoulderAtten
        {
            get { return m_lowerShoulderAtten; }
        }

        public double UpperShoulderAtten
        {
            get { return m_upperShoulderAtten; }
        }

        /// <summary>
        /// Holds the larger of the two side attenuations; on a tie it takes the lower side.
        /// </summary>
        public double FinalShoulderAtten
        {
            get { return m_finalShoulderAtten; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Calculate the shoulder attenuation of DTMB.
        /// </summary>
        public void CalShoulderAttenuation(
                                            double centerFreq,
                                            double span,
                                            double signalBW,
                                            int numDataPoints,
                                            double[] signalSpecTraceArray
                                            )
        {
            // The span per pixel
            double spanPerPixel = span / (numDataPoints - 1);
            // Calculate the offset frequency index
            double centerPixelIndex = (numDataPoints - 1) / 2.0;
            // Ceiling picks the upper of the two middle pixels when the point count is even; for
            // example, 1000 points give centre 499.5, which is read as pixel 500.
            int centerPixelIndexInt = (int)Math.Ceiling(centerPixelIndex);

            // Example: a 20 MHz span over 1001 points gives 20 kHz per pixel, centre 500 and an
            // offset of 210 pixels, so the max points come from pixels 290 and 710; a half span
            // under 4.2 MHz puts these indices outside the trace and the reads throw.
            double offsetPixel = OFFSETFREQUENCY / spanPerPixel;

            double lowerMaxPixelIndex = centerPixelIndex - offsetPixel;
            int lowerMaxPixelIndexInt = (int)Math.Ceiling(lowerMaxPixelIndex);

            double upperMaxPixelIndex = centerPixelIndex + offsetPixel;
            int upperMaxPixelIndexInt = (int)Math.Ceiling(upperMaxPixelIndex);

            // The trace is indexed directly by pixel, so it must hold at least numDataPoints
            // values, and numDataPoints must be at least 2 to avoid dividing by zero.
            double lowerMaxPointValue = signalSpecTraceArray[lowerMaxPixelIndexInt];
            m_lowerMaxPiontValue = lowerMaxPointValue;
            m_lowerMaxPiontValueFreq = centerFreq - OFFSETFREQUENCY;

            double upperMaxPointValue = signalSpecTraceArray[upperMaxPixelIndexInt];
            m_upperMaxPiontValue = upperMaxPointValue;
            m_upperMaxPiontValueFreq = centerFreq + OFFSETFREQUENCY;

            // The centre pixel is the reference that both shoulder differences are measured
            // against.
            double edgePointValue = signalSpecTraceArray[centerPixelIndexInt];
            m_lowerEdgePowerValue = edgePointValue;
            m_upperEdgePowerValue = edgePointValue;

            // Calculate the shoulder attenuation
            m_lowerShoulderAtten = lowerMaxPointValue - edgePointValue;
            m_upperShoulderAtten = upperMaxPointValue - edgePointValue;

            if (m_lowerShoulderAtten >= m_upperShoulderAtten)
            {
                m_finalShoulderAtten = m_lowerShoulderAtten;
            }
            else
            {
                m_finalShoulderAtten = m_upperShoulderAtten;
            }
            //get the index of bandwidth margin at left and right view

            double signalLeftViewSpecRightIndex = centerPixelIndex -
                (signalBW / 2 - REDUNDANCY) / spanPerPixel;
            // Both boundaries lie half the bandwidth minus REDUNDANCY from centre; with signalBW 8
            // MHz and 20 kHz per pixel that is 175 pixels, giving indices 325 and 675.
            double signalrightViewSpecLeftIndex = centerPixelIndex
                + (signalBW / 2 - REDUNDANCY) / spanPerPixel;

            int signalLeftViewSpecRightIndexInt = (int)Math.Ceiling(signalLeftViewSpecRightIndex);
            int signalrightViewSpecLeftIndexInt = (int)Math.Ceiling(signalrightViewSpecLeftIndex);
            // get the left view spec trace
            m_leftViewSpecTraceLength = signalLeftViewSpecRightIndexInt + 1;
            // Reallocates only when the length changes, so repeated sweeps with the same settings
            // reuse the arrays callers already hold.
            if (m_leftViewSpecTrace == null || m_leftViewSpecTrace.Length != m_leftViewSpecTraceLength)
            {
                m_leftViewSpecTrace = new double[m_leftViewSpecTraceLength];
            }

            for (int i = 0; i < m_leftViewSpecTraceLength; ++i)
            {
                m_leftViewSpecTrace[i] = 0;
            }

            // Copies pixels 0 through the left boundary inclusive, which is 326 values in the
            // example.
            for (int i = 0; i < m_leftViewSpecTraceLength; ++i)
            {
                m_leftViewSpecTrace[i] = signalSpecTraceArray[i];
            }
            // get the right view spec trace
            m_rightViewSpecTraceLength = numDataPoints - 1 - (signalrightViewSpecLeftIndexInt - 1);
            // The length reduces to numDataPoints minus the boundary index and covers the boundary
            // through the last pixel: 1001 − 675 = 326 values in the example.
            if (m_rightViewSpecTrace == null || m_rightViewSpecTrace.Length != m_rightViewSpecTraceLength)
            {
                m_rightViewSpecTrace = new double[m_rightViewSpecTraceLength];
            }

            for (int i = 0; i < m_rightViewSpecTraceLength; ++i)
            {
                m_rightViewSpecTrace[i] = 0;
            }

            for (int i = 0; i < m_rightViewSpecTraceLength; ++i)
            {
                m_rightViewSpecTrace[i] = signalSpecTraceArray[signalrightViewSpecLeftIndexInt + i];
            }
        }

        #endregion

        #region Private member
        /// <summary>
        /// Margin in Hz taken off the half bandwidth before the view boundaries are placed.
        /// </summary>
        private const double REDUNDANCY = 500000.0;
        /// <summary>
        /// Distance in Hz from centre at which both shoulder max points are read; the reported
        /// frequencies are centre minus and plus this value.
        /// </summary>
        private const double OFFSETFREQUENCY = 4.2E6;
        // Spec Trace at left and right view
        private double[] m_leftViewSpecTrace;
        private double[] m_rightViewSpecTrace;
        // DTMB shoulder attenuation at left and right view
        private double m_lowerShoulderAtten;
        private double m_upperShoulderAtten;
        private double m_finalShoulderAtten;


        // Max point and power edge value in spectrum metrics
        private double m_lowerMaxPiontValueFreq;
        private double m_lowerMaxPiontValue;
        private double m_upperMaxPiontValueFreq;
        private double m_upperMaxPiontValue;
        private double m_lowerEdgePowerValue;
        private double m_upperEdgePowerValue;
        private int m_leftViewSpecTraceLength;
        private int m_rightViewSpecTraceLength;
        #endregion
    }
}
