// Stand-in for the host's TD-SCDMA marker peak search (EVM and code domain): moves a marker (1-based; below 1, the selected
// marker) to the peak asked for on its result trace (the measurement's result list at the trace's value), and writes
// its position and value.
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class MarkerImmediate {
        public static void MoveMarkerTo(int marker, TypeOfPeak type, IDataDictionary data, MarkerDataHandlerTimeDomain handler) {
            if (marker < 1) {
                IIntParameter selected = data.SafeGet<IIntParameter>("SelectedMarker");
                if (selected == null) return;
                marker = selected.Value;
            }
            int index = marker - 1;
            IDoubleParameter x = data.SafeGet<IDoubleParameterArray>("MarkerAbsX")[index];
            MarkerPeakSearchType kind;
            switch (type) {
                case TypeOfPeak.Min: kind = MarkerPeakSearchType.MinimumSearch; break;
                case TypeOfPeak.NextHigher: kind = MarkerPeakSearchType.NextHigher; break;
                case TypeOfPeak.NextLower: kind = MarkerPeakSearchType.NextLower; break;
                case TypeOfPeak.NextLeft: kind = MarkerPeakSearchType.NextLeft; break;
                case TypeOfPeak.NextRight: kind = MarkerPeakSearchType.NextRight; break;
                default: kind = MarkerPeakSearchType.Peak; break;
            }
            handler.MarkerStateDataArray[index].Value = true;
            x.Value = MarkerPeakSearch.FindPeakIndex(Values(index, handler), kind, (int)System.Math.Round(x.Value));
            Write(index, data, handler);
        }

        /// <summary>The result list of a marker's trace (the measurement's result list at the trace's value).</summary>
        private static double[] Values(int index, MarkerDataHandlerTimeDomain handler) {
            SAListParameter[] traces = handler.ResultTraces;
            int trace = System.Math.Max(0, System.Math.Min(traces.Length - 1, System.Convert.ToInt32(handler.MarkerTraceDataArray[index].Value) % System.Math.Max(1, traces.Length)));
            return ((SAListParameter<double>)traces[trace]).Value.ToArray();
        }

        /// <summary>Writes a marker's (0-based) position and value as its readout shows them: the point of its trace at its x, a
        /// delta marker's (ReferenceTo another marker) from its reference marker's.</summary>
        internal static void Write(int index, IDataDictionary data, MarkerDataHandlerTimeDomain handler) {
            double[] values = Values(index, handler);
            IDoubleParameterArray absX = data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            IDoubleParameterArray xValue = data.SafeGet<IDoubleParameterArray>("MarkerXValue"), yValue = data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            if (xValue != null) xValue[index].Value = absX[index].Value;
            int at = (int)absX[index].Value;
            int reference = handler.GetMarkerType(index) == MarkerType.Delta ? data.SafeGet<IIntParameterArray>("ReferenceTo")[index].Value - 1 : -1;
            if (reference == index || reference >= absX.Size) reference = -1;
            var polar = handler as TdEvm.TdscdmaEvmMarkerDataHandler;
            if (polar != null && System.Convert.ToInt32(handler.MarkerTraceDataArray[index].Value) == polar.PolarTrace && at >= 0 && at < polar.PolarI.Length && at < polar.PolarQ.Length) {
                // On the polar points the readout's X and Y are the point's I and Q, a delta's less its reference's.
                int r = reference < 0 ? -1 : (int)absX[reference].Value;
                bool relative = r >= 0 && r < polar.PolarI.Length && r < polar.PolarQ.Length;
                if (xValue != null) xValue[index].Value = polar.PolarI[at] - (relative ? polar.PolarI[r] : 0);
                if (yValue != null) yValue[index].Value = polar.PolarQ[at] - (relative ? polar.PolarQ[r] : 0);
                return;
            }
            if (yValue != null && at >= 0 && at < values.Length) yValue[index].Value = values[at];
            if (reference < 0) return;
            double[] from = Values(reference, handler);
            int fromAt = (int)absX[reference].Value;
            if (xValue != null) xValue[index].Value = at - fromAt;
            if (yValue != null && at >= 0 && at < values.Length && fromAt >= 0 && fromAt < from.Length) yValue[index].Value = values[at] - from[fromAt];
        }
    }
}
