using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.TdPvT
{
    /// <summary>
    /// Encapsulates handling of data prepared for PVT
    /// </summary>
    public class PvTMarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        #region Public

        /// <summary>
        /// Twelve markers. The marker UI handler loops over this same count.
        /// </summary>
        public const int MARKER_NUM = 12;

        public PvTMarkerDataHandler(IDataDictionary dataContainer)
            : base(MARKER_NUM,dataContainer)
        {
        }

        /// <summary>
        /// Marker based on max amplitude of the selected trace.
        /// </summary>
        public void DoMarkerMax(int indexOneBase)
        {
            // Callers pass a 1-based marker number. Zero or a value above MARKER_NUM goes out of
            // range of the arrays.
            int selectedMarkerIndex = indexOneBase - 1;
            // Running a peak or minimum search turns the marker on, even if it was off.
            MarkerStateDataArray[selectedMarkerIndex].Value = true; ;
            int maxIndex = 0; ;
            //It should be OK since we are to do operation on the currently available result trace
            int traceindex = (int)MarkerTraceDataArray[selectedMarkerIndex].Value;

            // The marker's trace enum is 1-based, so trace 1 maps to m_resultTraceArray[0].
            var resultTrace = m_resultTraceArray[traceindex - 1].Value;
            maxIndex = FindMaxMinIndex(resultTrace, true);

            // The search returns a sample index. This line turns it into the marker's absolute X
            // value.
            MarkerXDataArray[selectedMarkerIndex].Value = MarkerAbsXFromXIndex(selectedMarkerIndex, maxIndex);
        }

        /// <summary>
        /// Marker based on minimum amplitude of the selected trace.
        /// </summary>
        public void DoMarkerMin(int indexOneBase)
        {
            int selectedMarkerIndex = indexOneBase - 1;
            MarkerStateDataArray[selectedMarkerIndex].Value = true; ;
            int minIndex = 0; ;
            //It should be OK since we are to do operation on the currently available result trace
            int traceindex = (int)MarkerTraceDataArray[selectedMarkerIndex].Value;

            var resultTrace = m_resultTraceArray[traceindex - 1].Value;
            minIndex = FindMaxMinIndex(resultTrace, false);

            MarkerXDataArray[selectedMarkerIndex].Value = MarkerAbsXFromXIndex(selectedMarkerIndex, minIndex);
        }

        /// <summary>
        /// Returns the index of the largest value when isMax is true, or the smallest when it is
        /// false. The comparison is strict, so on ties the first occurrence wins: for {3, 7, 7} the
        /// max index is 1. An empty trace, or one where no value beats the start value (for example
        /// all NaN), returns 0.
        /// </summary>
        private static int FindMaxMinIndex(Keysight.Ccl.Api.UI.ListValue inputTrace, bool isMax)
        {

            int len = inputTrace.Length;            
            double tempMax = 0;
            int tempMaxIndex = 0;
            if (!isMax)
            {
                tempMax = Double.MaxValue;
                for (int i = 0; i < len; i++)
                {
                    var currV = (double)inputTrace[i];

                    if (currV < tempMax)
                    {
                        tempMax = currV;
                        tempMaxIndex = i;
                    }
                }
            }
            else
            {
                tempMax = Double.MinValue;
                for (int i = 0; i < len; i++)
                {

                    var currV = (double)inputTrace[i];

                    if (currV > tempMax)
                    {
                        tempMax = currV;
                        tempMaxIndex = i;
                    }
                }
            }

            return tempMaxIndex;
        }


        

        #endregion
       
    }



}
