using System;

namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
    // This class is a duplicate of the MarkerPeakSearch from MarkerMath namespace in Framework layer.
    // The core logic of where the peaks are found is maintained. 
    public class ParamPeakSearch
    {
        private Common.MemoryManager.SpannedArray<float> m_traceData;
        private int[] m_peaks = null;
        private int m_peakLength;
        private int m_maxPeaksLength;
        private int m_riseStart;
        private int m_riseEnd;
        private int m_fallEnd;
        private int m_pkIndex;
        private int m_currentPeaksIndex;
        private int m_endSearchIndex;
        private double m_excursion;
        private double m_threshold;
        private bool m_useThreshold = true;

        public ParamPeakSearch()
        {
        }

        /// <summary>
        /// Finds peaks that rise more than excursion above a floor and then fall more than
        /// excursion below the top. Always returns true; results are in Peaks and PeakLength.
        /// </summary>
        public bool BuildPeakList(Common.MemoryManager.SpannedArray<float> trace, double excursion, double threshold)
        {
            // Originally based on rule - given 3 touching points, the middle point is never a peak
            // Therefore, given xLength data points, the number of peaks is (xLength - 3)/2 + 1;
            lock (trace)
            {
                // At most one peak per two points, so with 11 points (11 - 3) / 2 + 1 = 5. Fewer
                // than 3 points gives 0 or less, which is clamped to 0.
                m_maxPeaksLength = Math.Max(0, (trace.Length - 3) / 2 + 1);

                // The buffer only grows and is reused across calls; entries past PeakLength keep
                // values from an earlier search.
                if (m_peaks == null || m_peaks.Length < m_maxPeaksLength)
                {
                    m_peaks = new int[m_maxPeaksLength];
                }

                m_riseStart = 0;
                m_riseEnd = 0;
                m_fallEnd = trace.Length - 1;
                m_pkIndex = 0;
                m_currentPeaksIndex = 0;
                m_endSearchIndex = trace.Length - 1;
                m_threshold = threshold;
                m_excursion = excursion;
                    
                m_traceData = trace;

                // Each pass finds one rise and then the fall after it; the next rise search starts
                // where that fall ended.
                while (m_pkIndex < m_endSearchIndex)
                {
                    if (!FindRisingSlope())
                    {
                        break;
                    }

                    if (!FindFallingSlope())
                    {
                        break;
                    }

                    // found a peak
                    m_peaks[m_currentPeaksIndex++] = m_pkIndex;
                    // Starting the next search at the fall end keeps one peak from being counted
                    // twice.
                    m_riseStart = m_fallEnd;
                }
            }

            // Number of valid entries at the start of Peaks.
            m_peakLength = m_currentPeaksIndex;
            return true;
        }

        private bool FindRisingSlope()
        {
            double tracefloor;

            // Below the threshold, the floor is raised to the threshold, so a peak must climb more
            // than excursion above it.
            if (m_useThreshold)
            {
                // make sure that we start at or beyond the threshold
                if (m_traceData[m_riseStart] >= m_threshold)
                {
                    tracefloor = m_traceData[m_riseStart];
                }
                else
                {
                    for(;m_riseStart<m_endSearchIndex; m_riseStart++)
                    {
                        if (m_traceData[m_riseStart] >= m_threshold)
                            break;
                    }
                    // Reaching the end before any point meets the threshold means no more peaks.
                    if (m_riseStart >= m_endSearchIndex)
                        return false;
                    tracefloor = m_threshold;
                }
            }
            else
                tracefloor = m_traceData[m_riseStart];

            for (int i = m_riseStart; i <= m_endSearchIndex; i++)
            {
                // A rise is complete once a point is more than excursion above the current floor.
                if ((m_traceData[i] > (tracefloor + m_excursion)))
                {
                    m_riseEnd = i;
                    return true;
                }
                if (i >= m_endSearchIndex)
                    return false;

                // if this isn't a rise, see if we should set it as the new riseStart
                if (m_traceData[i] < m_traceData[m_riseStart])
                {
                    // hit a new valley so make it the riseStart
                    m_riseStart = i;
                    // A new lowest point lowers the floor, but never below the threshold.
                    tracefloor = Math.Max(m_traceData[m_riseStart], m_threshold);
                }
            }
            return false;
        }

        private bool FindFallingSlope()
        {
            // start the fall end at the fall end index, 
            m_fallEnd = m_riseEnd + 1;

            // look at data after the rise end index and see if the value has fallen the pass threshold
            while (m_fallEnd <= m_endSearchIndex)
            {
                // have the values fallen beyond the threshold that is set
                if ((m_traceData[m_fallEnd] < (m_traceData[m_riseEnd] - m_excursion)))
                {
                    // found fall end, so the peak is at the rise end
                    m_pkIndex = m_riseEnd;
                    // Point values still count as excursion against the highest point found, so
                    // the peak is that top point.
                    return true;
                }
                else
                {
                    // see if the falling slope turns around
                    if (m_traceData[m_fallEnd] > m_traceData[m_riseEnd])
                    {
                        // A higher point during the fall becomes the new top, and the drop is then
                        // measured from it.
                        m_riseEnd = m_fallEnd;
                    }
                }
                m_fallEnd++;
            }
            return false;
        }

        // peak point curve
        public int[] Peaks
        {
            get
            {
                return m_peaks;
            }
        }
        
        public int PeakLength
        {
            get
            {
                return m_peakLength;
            }
        }
    }
}
