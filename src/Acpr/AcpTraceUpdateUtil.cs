using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Updates the ACP screen's traces: each trace that is updating and has a result gets drawn,
    /// and the traces are labelled with the detector.
    /// </summary>
    public static class AcpTraceUpdateUtil
    {
        public static void UpdateTraceIfNeeded(IDataDictionary data, IXYPairResultTraceHolder[] traceResults, IAcpResultsHolder acpResults,
                                               Action<int, int, int, SAListParameterArray<float>> updateTrace)
        {
            SAListParameterArray<float> traces = data.SafeGet("ResultTraceArray") as SAListParameterArray<float>;
            IBooleanParameterArray updating = data.SafeGet(AcprNameStrings.TraceUpdateArray) as IBooleanParameterArray;
            if (traces == null || traceResults == null || acpResults == null)
                return;
            for (int i = 0; i < traceResults.Length && i < traces.Count; i++)
            {
                if (updating != null && i < updating.Size && !updating[i].Value)
                    continue;
                if (traces[i].Value == null || traceResults[i].NumberOfPoints == 0)
                    continue;
                updateTrace(i, traceResults[i].NumberOfPoints, traceResults[i].ValidNumberOfPoints, traces);
            }
        }

        /// <summary>The label of an updating trace: its detector.</summary>
        public static string GetTraceAnnotationLabel(IDataDictionary data)
        {
            IEnumParameter detector = data.SafeGet("Detector") as IEnumParameter;
            return detector == null ? string.Empty : detector.Value.ToString();
        }
    }
}
