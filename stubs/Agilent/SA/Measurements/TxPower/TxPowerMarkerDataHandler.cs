// Stand-in for the engine's transmit power marker data: a marker's Y is the level of its trace (the envelope,
// max or min hold) at the sample nearest its X (time), written back to the marker's Y value. Each marker refers
// to the next (the last to the first); a marker made Delta turns its reference on where it stood, then holds its
// time and level as their distance from the reference's. A peak search moves a marker to its trace's highest point.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements.TxPower {
    public class TxPowerMarkerDataHandler : MarkerDataHandlerBase {
        private static readonly string[] Traces = { "TXP_RfEnvelopeTrace", "TXP_MaxHoldTrace", "TXP_MinHoldTrace" };
        private readonly MarkerType[] _types;

        public TxPowerMarkerDataHandler(int markerCount, IDataDictionary data) : base(markerCount, data) {
            _types = new MarkerType[markerCount];
            for (int i = 0; i < markerCount; i++) {
                int m = i;
                SetMarkerReference(i, (i + 1) % markerCount + 1);
                _types[i] = GetMarkerType(i);
                MarkerTypeDataArray[i].AfterValueChanged += (s, e) => OnTypeChanged(m);
            }
        }

        // A delta marker's reference (from 0), else -1.
        private int DeltaReference(int index) {
            int r = GetMarkerReference(index) - 1;
            return GetMarkerType(index) == MarkerType.Delta && r != index ? r : -1;
        }

        private void OnTypeChanged(int m) {
            MarkerType was = _types[m], now = GetMarkerType(m);
            _types[m] = now;
            int r = GetMarkerReference(m) - 1;
            if (r == m || was == now) return;
            if (now == MarkerType.Delta) {
                if (!MarkerStateDataArray[r].Value) {
                    MarkerXDataArray[r].Value = MarkerXDataArray[m].Value;
                    MarkerStateDataArray[r].Value = true;
                }
                MarkerXDataArray[m].Value = MarkerXDataArray[m].Value - MarkerXDataArray[r].Value;
            } else if (was == MarkerType.Delta)
                MarkerXDataArray[m].Value = MarkerXDataArray[m].Value + MarkerXDataArray[r].Value;
        }

        /// <summary>A delta marker stands at its reference's time plus its own.</summary>
        public override double GetMarkerAbsXPosition(int index) {
            int r = DeltaReference(index);
            return MarkerXDataArray[index].Value + (r < 0 ? 0 : MarkerXDataArray[r].Value);
        }

        /// <summary>The level where the marker stands; its Y value is written as that, a delta marker's less its reference's.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            double y = Level(index);
            int r = DeltaReference(index);
            MarkerYDataArray[index].Value = r < 0 ? y : y - Level(r);
            return y;
        }

        /// <summary>Peak search: marker (from 1) on, at the highest point of its trace (a delta marker's time from its reference's).</summary>
        public override void MaxSearch(int marker) {
            int index = marker - 1;
            SAListValue<float> values = Values(index);
            if (values.Count == 0) return;
            int peak = 0;
            for (int i = 1; i < values.Count; i++)
                if (values[i] > values[peak]) peak = i;
            int r = DeltaReference(index);
            MarkerStateDataArray[index].Value = true;
            MarkerXDataArray[index].Value = peak * ((ITimeParameter)m_data["TXP_SampleInterval"]).Value - (r < 0 ? 0 : MarkerXDataArray[r].Value);
            GetMarkerAbsYPosition(index);
        }

        // The trace the marker (from 0) stands on.
        private SAListValue<float> Values(int index) {
            int trace = (int)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value - 1;
            return ((SAListParameter<float>)m_data[Traces[trace]]).Value;
        }

        private double Level(int index) {
            SAListValue<float> values = Values(index);
            double interval = ((ITimeParameter)m_data["TXP_SampleInterval"]).Value;
            if (values.Count == 0 || interval <= 0)
                return double.NaN;
            return values[Math.Max(0, Math.Min(values.Count - 1, (int)Math.Round(GetMarkerAbsXPosition(index) / interval)))];
        }
    }
}
