// Stand-in for the host's EDGE EVM marker data: the markers' symbol positions on the measured traces and the values there
// (the error in % or degrees, or the I and Q of the symbol on the polar graph). A marker's state and its type go together:
// one turned on makes an Off marker a normal one, and a marker typed Off is turned off.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EdgeEvm {
    public class EdgeEvmMarkerDataHandler : MarkerDataHandlerBase {
        public const int MARKER_NUM = 12;
        private readonly EdgeEvmResultsGen _results;
        private bool _statusForUpdate;

        public EdgeEvmMarkerDataHandler(IDataDictionary data, EdgeEvmResultsGen results) : base(MARKER_NUM, data) {
            _results = results;
            for (int i = 0; i < MARKER_NUM; i++) {
                int index = i;
                MarkerStateDataArray[i].AfterValueChanged += (s, e) => {
                    if (MarkerStateDataArray[index].Value && GetMarkerType(index) == MarkerDepInfos.MarkerType.Off)
                        MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.Normal;
                    else if (!MarkerStateDataArray[index].Value && GetMarkerType(index) != MarkerDepInfos.MarkerType.Off)
                        MarkerTypeDataArray[index].Value = MarkerDepInfos.MarkerType.Off;
                };
                MarkerTypeDataArray[i].AfterValueChanged += (s, e) => {
                    bool on = GetMarkerType(index) != MarkerDepInfos.MarkerType.Off;
                    if (MarkerStateDataArray[index].Value != on)
                        MarkerStateDataArray[index].Value = on;
                };
            }
        }

        /// <summary>Asks for the markers' readouts to be drawn anew; true once after.</summary>
        public void SetStatusForUpdate() { _statusForUpdate = true; }

        public bool GetStatusForUpdate() {
            bool status = _statusForUpdate;
            _statusForUpdate = false;
            return status;
        }

        private double[] TraceOf(int index) {
            return _results.Trace(EdgeEvmResultsGen.TraceIndexOf((MarkerTrace)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value));
        }

        /// <summary>The symbol the marker is on, within the trace.</summary>
        public double GetMarkerSymbolIndex(int index) {
            int symbols = GetTraceLengthInSymbol(MarkerTrace.Evm);
            return Math.Max(0, Math.Min(symbols - 1, Math.Round(MarkerXDataArray[index].Value)));
        }

        /// <summary>The trace point of the marker (one point a symbol).</summary>
        public double GetMarkerXIndex(int index) { return GetMarkerSymbolIndex(index); }

        public override double GetMarkerAbsYPosition(int index) {
            double[] values = TraceOf(index);
            return values.Length == 0 ? double.NaN : values[Math.Min(values.Length - 1, (int)GetMarkerXIndex(index))];
        }

        /// <summary>The number of values of a trace; for the I/Q vector two a symbol.</summary>
        public int GetTraceLengthInSymbol(MarkerTrace trace) {
            return _results.Trace(EdgeEvmResultsGen.TraceIndexOf(trace)).Length;
        }

        public double GetTraceValue(MarkerTrace trace, int index) {
            double[] values = _results.Trace(EdgeEvmResultsGen.TraceIndexOf(trace));
            return index < values.Length ? values[index] : double.NaN;
        }

        public double GetMarkerComplexRealBySymbolIndex(int symbol) { return GetTraceValue(MarkerTrace.IqPolar, 2 * symbol); }

        public double GetMarkerComplexImagBySymbolIndex(int symbol) { return GetTraceValue(MarkerTrace.IqPolar, 2 * symbol + 1); }

        public double GetMarkerComplexRealByMarkerIndex(int index) { return GetMarkerComplexRealBySymbolIndex((int)GetMarkerSymbolIndex(index)); }

        public double GetMarkerComplexImagByMarkerIndex(int index) { return GetMarkerComplexImagBySymbolIndex((int)GetMarkerSymbolIndex(index)); }

        /// <summary>A delta marker has a value when its reference marker is on.</summary>
        public bool IsDeltaMarkerValid(int index, int refIndex) {
            return refIndex >= 0 && refIndex < MarkerCount && MarkerStateDataArray[index].Value && MarkerStateDataArray[refIndex].Value;
        }

        /// <summary>Peak search: moves marker (from 1) to the largest value of its trace (on the polar graph, of the EVM).</summary>
        public void OnMarkerMax(int marker) {
            MarkerTrace trace = (MarkerTrace)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[marker - 1].Value;
            double[] values = _results.Trace(EdgeEvmResultsGen.TraceIndexOf(trace == MarkerTrace.IqPolar ? MarkerTrace.Evm : trace));
            if (values.Length == 0) return;
            int best = 0;
            for (int k = 1; k < values.Length; k++)
                if (values[k] > values[best]) best = k;
            MarkerXDataArray[marker - 1].Value = best;
        }
    }
}
