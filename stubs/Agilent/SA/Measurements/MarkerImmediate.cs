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
            SAListParameter[] traces = handler.ResultTraces;
            int trace = System.Math.Max(0, System.Math.Min(traces.Length - 1, System.Convert.ToInt32(handler.MarkerTraceDataArray[index].Value) % System.Math.Max(1, traces.Length)));
            double[] values = ((SAListParameter<double>)traces[trace]).Value.ToArray();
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
            x.Value = MarkerPeakSearch.FindPeakIndex(values, kind, (int)System.Math.Round(x.Value));
            // The marker's position and value as its readout shows them.
            IDoubleParameterArray xValue = data.SafeGet<IDoubleParameterArray>("MarkerXValue"), yValue = data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            if (xValue != null) xValue[index].Value = x.Value;
            int at = (int)x.Value;
            var polar = handler as TdEvm.TdscdmaEvmMarkerDataHandler;
            if (polar != null && trace == polar.PolarTrace && at >= 0 && at < polar.PolarI.Length && at < polar.PolarQ.Length) {
                // On the polar points the readout's X and Y are the point's I and Q.
                if (xValue != null) xValue[index].Value = polar.PolarI[at];
                if (yValue != null) yValue[index].Value = polar.PolarQ[at];
            } else if (yValue != null && at >= 0 && at < values.Length) yValue[index].Value = values[at];
            // A delta marker reads its point less its reference's.
            int reference = handler.GetMarkerReference(index) - 1;
            if (handler.GetMarkerType(index) != MarkerType.Delta || reference == index || reference < 0 || xValue == null || yValue == null)
                return;
            int r = (int)data.SafeGet<IDoubleParameterArray>("MarkerAbsX")[reference].Value;
            if (polar != null && trace == polar.PolarTrace && r >= 0 && r < polar.PolarI.Length && r < polar.PolarQ.Length) {
                xValue[index].Value -= polar.PolarI[r];
                yValue[index].Value -= polar.PolarQ[r];
            } else {
                xValue[index].Value -= r;
                if (r >= 0 && r < values.Length) yValue[index].Value -= values[r];
            }
        }
    }
}
