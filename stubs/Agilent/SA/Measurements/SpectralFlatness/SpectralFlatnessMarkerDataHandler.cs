// Stand-in for the engine's spectral flatness marker data: a marker's X is a subcarrier, its Y the value of its
// trace (the flatness, the upper or the lower limit) at that subcarrier, less its reference marker's for a
// delta marker; the peak searches move a marker (numbered from 1) along its trace.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpectralFlatness {
    public class SpectralFlatnessMarkerDataHandler : MarkerDataHandlerBase {
        public SpectralFlatnessMarkerDataHandler(int markerCount, IDataDictionary data) : base(markerCount, data) {
            // A marker made delta turns its reference marker on where it stands, so it reads 0 from there.
            for (int i = 0; i < markerCount; i++) {
                int index = i;
                MarkerTypeDataArray[i].AfterValueChanged += (s, e) => {
                    int r = Reference(index);
                    if (!IsDelta(index) || r == index || r < 0 || r >= MarkerCount) return;
                    if ((MarkerDepInfos.MarkerType)MarkerTypeDataArray[r].Value != MarkerDepInfos.MarkerType.Normal) MarkerTypeDataArray[r].Value = MarkerDepInfos.MarkerType.Normal;
                    MarkerXDataArray[r].Value = MarkerXDataArray[index].Value;
                    MarkerStateDataArray[r].Value = true;
                };
            }
        }

        private float[] Trace(int index) {
            MarkerTrace trace = (MarkerTrace)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value;
            string name = trace == MarkerTrace.UpperLimit ? "UpperLimitTrace" : trace == MarkerTrace.LowerLimit ? "LowerLimitTrace" : NameStrings.SpectralFlatnessResult;
            return (float[])((SAListParameter<float>)m_data[name]).Value;
        }

        /// <summary>The trace's point under marker index (the trace runs from subcarrier -edge to +edge).</summary>
        private int Point(int index) {
            int length = Trace(index).Length;
            return Math.Max(0, Math.Min(length - 1, (int)Math.Round(MarkerXDataArray[index].Value) + (length - 1) / 2));
        }

        private int Reference(int index) {
            int reference = m_data.SafeGet<IIntParameterArray>(NameStrings.MarkerRelativeTo)[index].Value;
            SetMarkerReference(index, reference);
            return reference - 1;
        }

        private bool IsDelta(int index) {
            return GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta;
        }

        /// <summary>The subcarrier of marker index.</summary>
        public int GetMarkerAbsXPositionInInt(int index) {
            return Point(index) - (Trace(index).Length - 1) / 2;
        }

        /// <summary>The subcarrier of marker index, from its reference marker's for a delta marker.</summary>
        public int GetMarkerXIndex(int index) {
            return IsDelta(index) ? GetMarkerAbsXPositionInInt(index) - GetMarkerAbsXPositionInInt(Reference(index)) : GetMarkerAbsXPositionInInt(index);
        }

        public override double GetMarkerAbsYPosition(int index) {
            float[] trace = Trace(index);
            double y = trace.Length == 0 ? double.NaN : trace[Point(index)];
            MarkerYDataArray[index].Value = y;
            return y;
        }

        /// <summary>The value read out: the trace's value, less the reference marker's for a delta marker.</summary>
        public double GetMarkerY(int index) {
            double y = GetMarkerAbsYPosition(index);
            return IsDelta(index) ? y - GetMarkerAbsYPosition(Reference(index)) : y;
        }

        private void MoveTo(int marker, int point) {
            int index = marker - 1;
            MarkerStateDataArray[index].Value = true;
            MarkerXDataArray[index].Value = point - (Trace(index).Length - 1) / 2;
        }

        private void Extreme(int marker, int sign) {
            float[] t = Trace(marker - 1);
            int best = 0;
            for (int i = 1; i < t.Length; i++) if (sign * t[i] > sign * t[best]) best = i;
            MoveTo(marker, best);
        }

        public void PeakSearchMax(int marker) { Extreme(marker, 1); }
        public void PeakSearchMin(int marker) { Extreme(marker, -1); }

        /// <summary>The highest peak lower than the marker's value, wherever it lies.</summary>
        public void PeakSearchNext(int marker) {
            float[] t = Trace(marker - 1);
            int at = Point(marker - 1), best = -1;
            for (int i = 0; i < t.Length; i++)
                if (t[i] < t[at] && (i == 0 || t[i] > t[i - 1]) && (i == t.Length - 1 || t[i] >= t[i + 1]) && (best < 0 || t[i] > t[best])) best = i;
            if (best >= 0) MoveTo(marker, best);
        }

        public void PeakSearchNextLeft(int marker) { NextPeak(marker, -1); }
        public void PeakSearchNextRight(int marker) { NextPeak(marker, 1); }

        /// <summary>The nearest local maximum in the given direction.</summary>
        private void NextPeak(int marker, int step) {
            float[] t = Trace(marker - 1);
            for (int i = Point(marker - 1) + step; i > 0 && i < t.Length - 1; i += step)
                if (t[i] >= t[i - 1] && t[i] >= t[i + 1]) { MoveTo(marker, i); return; }
        }

        /// <summary>The reference marker to the minimum, the marker to the maximum as a delta from it.</summary>
        public void PeakSearchPkToPk(int marker) {
            MarkerTypeDataArray[marker - 1].Value = MarkerDepInfos.MarkerType.Delta;
            Extreme(Reference(marker - 1) + 1, -1);
            Extreme(marker, 1);
        }
    }
}
