// Stand-in for the noise figure engine's marker data handler: the markers of the measurement's
// dictionary read the last results at the measured frequency nearest their X (the upper trace shows
// the result of Trace1DataType, the lower one that of Trace2DataType); a delta marker reads the
// difference to its reference marker; peak, minimum and peak-to-peak searches move a marker.
using System;
using Agilent.SA.InstInterfaces;
using MarkerTraceEnum = Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums.MarkerTraceEnum;
using Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NoiseFigureMarkerDataHandler : MarkerDataHandlerBase {
        private readonly NoiseFigureMeasurement m_Meas;

        public NoiseFigureMarkerDataHandler(NoiseFigureMeasurement meas) : base(NoiseFigureMeasurement.MarkerCount, meas.DataDictionary) {
            m_Meas = meas;
        }

        /// <summary>The trace (1 upper, 2 lower) that marker index (from 0) is on.</summary>
        public int GetMarkerTrace(int index) {
            MarkerTraceEnum trace = (MarkerTraceEnum)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value;
            return trace == MarkerTraceEnum.Trace2 ? 2 : 1;
        }

        /// <summary>The value of trace (0 upper, 1 lower) at marker (from 1); for a delta marker, less the reference marker's.</summary>
        public double GetTraceValues(int marker, int trace) {
            int index = marker - 1;
            double value = ValueAt(trace, GetMarkerAbsXPosition(index));
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta) {
                int reference = m_data.SafeGet<IIntParameterArray>("ReferenceTo")[index].Value - 1;
                value -= ValueAt(trace, GetMarkerAbsXPosition(reference));
            }
            return value;
        }

        /// <summary>The value of the trace that marker (from 1) is on.</summary>
        public double GetSelectedTraceValue(int marker) {
            return GetTraceValues(marker, GetMarkerTrace(marker - 1) - 1);
        }

        public override double GetMarkerAbsYPosition(int index) {
            return ValueAt(GetMarkerTrace(index) - 1, GetMarkerAbsXPosition(index));
        }

        // A delta marker with a reference other than itself, from 0.
        private int DeltaReference(int index) {
            int reference = m_data.SafeGet<IIntParameterArray>("ReferenceTo")[index].Value - 1;
            return GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta && reference != index ? reference : -1;
        }

        /// <summary>A marker's (from 0) frequency: a delta marker holds its offset from its reference marker.</summary>
        public override double GetMarkerAbsXPosition(int index) {
            double x = m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue")[index].Value;
            for (int i = DeltaReference(index), hops = 0; i >= 0 && hops < MarkerCount; i = DeltaReference(i), hops++)
                x += m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue")[i].Value;
            return x;
        }

        /// <summary>Moves marker index (from 0) to x and writes its Y (a delta marker's less its reference's).</summary>
        public override void SetMarkerAbsXPosition(int index, double x) {
            int reference = DeltaReference(index);
            m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue")[index].Value = reference < 0 ? x : x - GetMarkerAbsXPosition(reference);
            m_data.SafeGet<IDoubleParameterArray>("MarkerYValue")[index].Value = GetSelectedTraceValue(index + 1);
        }

        /// <summary>Moves marker (from 1) to the highest point of its trace (for a minimum search the lowest, for a next lower search the highest peak below the marker).</summary>
        public void PeakSearch(int marker, MarkerPeakSearchType type) {
            int index = marker - 1;
            double[] values = Values(GetMarkerTrace(index) - 1);
            double[] freqs = m_Meas.Frequencies;
            if (values.Length == 0) return;
            bool next = type == MarkerPeakSearchType.NextLower;
            double below = next ? GetMarkerAbsYPosition(index) : double.PositiveInfinity;
            int best = -1;
            for (int i = 0; i < values.Length; i++) {
                if (values[i] >= below) continue;
                // The next peak: a point above the ones either side of it.
                if (next && ((i > 0 && values[i] <= values[i - 1]) || (i < values.Length - 1 && values[i] < values[i + 1]))) continue;
                if (best < 0 || (type == MarkerPeakSearchType.MinimumSearch ? values[i] < values[best] : values[i] > values[best])) best = i;
            }
            if (best < 0) return;
            m_data.SafeGet<IBooleanParameterArray>("MarkerState")[index].Value = true;
            SetMarkerAbsXPosition(index, freqs[best]);
        }

        /// <summary>Puts marker (from 1) at the lowest point of its trace and, as its delta, the next marker at the highest.</summary>
        public void PkToPkSearch(int marker) {
            int index = marker - 1;
            int delta = marker % MarkerCount;
            PeakSearch(marker, MarkerPeakSearchType.MinimumSearch);
            m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[delta].Value = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value;
            PeakSearch(delta + 1, MarkerPeakSearchType.Peak);
            m_data.SafeGet<IIntParameterArray>("ReferenceTo")[delta].Value = marker;
            m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[delta].Value = MarkerDepInfos.MarkerType.Delta;
        }

        /// <summary>The values of the upper (0) or lower (1) trace, as its data type shows them.</summary>
        private double[] Values(int trace) {
            string name = trace == 0 ? NameStrings.Trace1DataType : NameStrings.Trace2DataType;
            NFTraceDataType type = (NFTraceDataType)m_data.SafeGet<IEnumParameter>(name).Value;
            switch (type) {
                case NFTraceDataType.Gain: return m_Meas.TraceValues(2);
                case NFTraceDataType.YFactor: return m_Meas.TraceValues(3);
                case NFTraceDataType.TEffective: return m_Meas.TraceValues(4);
                case NFTraceDataType.NoiseFactor: return Array.ConvertAll(m_Meas.TraceValues(1), v => Math.Pow(10, v / 10));
                default: return m_Meas.TraceValues(1);
            }
        }

        private double ValueAt(int trace, double x) {
            double[] values = Values(trace);
            double[] freqs = m_Meas.Frequencies;
            if (values.Length == 0 || freqs == null || freqs.Length == 0) return 0;
            int nearest = 0;
            for (int i = 1; i < freqs.Length && i < values.Length; i++)
                if (Math.Abs(freqs[i] - x) < Math.Abs(freqs[nearest] - x)) nearest = i;
            return values[nearest];
        }
    }
}
