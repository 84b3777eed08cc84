// Stand-in for the host's channel power measurement of the digital video modes (DVB-T/H, DTMB, CMMB, ISDB-T):
// the channel power, plus the shoulder attenuation of each side of the useful signal (a straight line fitted
// to the spectrum between the shoulder offsets, measured against the level at the band edge) and the
// spectrum against the selected mask with the points that fail it, all from the swept trace.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class DigitalVideoChpMeasurement : ChpMeasurement {
        private readonly string _ubw, _left, _right, _mask;
        // DTMB and CMMB set the shoulder's inner offset with one key (ShoulderOffsetFrequency); DVB-T/H with a start and a stop.
        private readonly string _from;

        /// <param name="prefix">The mode's name in its parameter names: DVBTH, DTMB, CMMB or ISDBT.</param>
        public DigitalVideoChpMeasurement(MeasMode mode, string prefix, double usefulBw, object view) : base(mode, 20e6, usefulBw) {
            IDataDictionary d = DataDictionary;
            ((IFrequencyParameter)d["Center Frequency"]).Value = 600e6;
            _ubw = prefix + "UsefulSignalBW";
            _left = prefix == "CMMB" ? "CMMBShoulderLeftWindowSpecTrace" : prefix + "LeftViewShoulderTrace";
            _right = prefix == "CMMB" ? "CMMBShoulderRightWindowSpecTrace" : prefix + "RightViewShoulderTrace";
            _mask = prefix + "MaskViewTraceArray";
            _from = prefix == "DTMB" || prefix == "CMMB" ? "ShoulderOffsetFrequency" : "ShoulderOffsetStartFrequency";
            GpsaParameters.Freq(d, _ubw, usefulBw, 1e3, 100e6);
            GpsaParameters.Freq(d, "ShoulderOffsetStartFrequency", 300e3, 0, 50e6);
            GpsaParameters.Freq(d, "ShoulderOffsetStopFrequency", 3.5e6, 0, 50e6);
            GpsaParameters.Freq(d, "ShoulderOffsetFrequency", 300e3, 0, 50e6);
            GpsaParameters.Put(d, new EnumParameter("View Selection", view.GetType(), view));
            GpsaParameters.Enum(d, "Selected Mask", enumSpecMask.ETSI_Basic);
            GpsaParameters.Enum(d, "PageType", enumPagingType.PageDown);
            GpsaParameters.Bool(d, "ScrollClicked", false);
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, 12);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", 12, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", 12, 2, 1, 12);
            GpsaParameters.Int(d, "NumOfFailedPoints", 0, 0, int.MaxValue);
            GpsaParameters.Bool(d, "ResultIsAvailableForDVB", false);
            foreach (string side in new[] { "Lower", "Upper" }) {
                foreach (string name in new[] { "ShouAttenResult", "MaxShouPowerResult", "MaxShouFreqResult", "EdgePowerResult", "EdgeFreqResult" })
                    GpsaParameters.Double(d, side + name, double.NaN, double.MinValue, double.MaxValue);
                foreach (string name in new[] { "ShoulderStart", "ParallelLineBeginFreq", "ParallelLineBeginPower", "ParallelLineEndFreq", "ParallelLineEndPower", "ParallelLineMidFreq", "ParallelLineMidPower" })
                    GpsaParameters.Double(d, side + name, double.NaN, double.MinValue, double.MaxValue);
            }
            GpsaParameters.Double(d, "OverallShouAttenResult", double.NaN, double.MinValue, double.MaxValue);
            d[_left] = new SAListParameterArray<float>(_left, 2);
            d[_right] = new SAListParameterArray<float>(_right, 2);
            d[_mask] = new SAListParameterArray<float>(_mask, 2);
            d["SpecMaskFailedPoints"] = new SAListParameterArray<double>("SpecMaskFailedPoints", 3);
            Agilent.SA.Measurements.Ccdf.CcdfMeasurement.AddChannelPlan(d, prefix == "DVBTH" ? "DigitalVideo" : prefix);
            Start();
        }

        protected override bool IsResult(string name) {
            return base.IsResult(name) || name.StartsWith("Lower", StringComparison.Ordinal) || name.StartsWith("Upper", StringComparison.Ordinal)
                || name == "NumOfFailedPoints" || name == "ResultIsAvailableForDVB" || name == "ScrollClicked" || name == "PageType";
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            if (!d.Contains(_ubw)) return;
            int n = dbm.Length;
            double step = n > 1 ? span / (n - 1) : 0, center = ((IFrequencyParameter)d["Center Frequency"]).Value;
            double half = ((IFrequencyParameter)d[_ubw]).Value / 2;
            double from = ((IFrequencyParameter)d[_from]).Value, to = ((IFrequencyParameter)d["ShoulderOffsetStopFrequency"]).Value;
            // Each side's graph runs from the span's edge to 500 kHz inside the useful signal's edge.
            double lower = Side(d, "Lower", _left, dbm, start, step, start, center - half + 500e3, center - half, center - half - to, center - half - from);
            double upper = Side(d, "Upper", _right, dbm, start, step, center + half - 500e3, start + span, center + half, center + half + from, center + half + to);
            ((IDoubleParameter)d["OverallShouAttenResult"]).Value = Math.Min(lower, upper);
            Mask(d, dbm, start, step, center, half);
            ((IBooleanParameter)d["ResultIsAvailableForDVB"]).Value = n > 1;
        }

        // One side: the spectrum of its graph, the line fitted to the shoulder region (lo..hi) and the attenuation
        // from the level at the band edge (the mean level of the 500 kHz inside the edge) to the line's middle.
        private double Side(IDataDictionary d, string side, string traces, double[] dbm, double start, double step,
                            double graphFrom, double graphTo, double edge, double lo, double hi) {
            SAListParameterArray<float> array = (SAListParameterArray<float>)d[traces];
            array[0].Value = Points(dbm, start, step, graphFrom, graphTo);
            double edgeSum = 0; int edgeCount = 0;
            double sx = 0, sy = 0, sxx = 0, sxy = 0, maxP = double.MinValue, maxF = double.NaN; int count = 0;
            for (int i = 0; i < dbm.Length; i++) {
                double f = start + step * i;
                if (Math.Abs(f - edge) <= 500e3 && (side == "Lower" ? f >= edge : f <= edge)) { edgeSum += dbm[i]; edgeCount++; }
                if (f < lo || f > hi) continue;
                sx += f; sy += dbm[i]; sxx += f * f; sxy += f * dbm[i]; count++;
                if (dbm[i] > maxP) { maxP = dbm[i]; maxF = f; }
            }
            double edgePower = edgeCount > 0 ? edgeSum / edgeCount : double.NaN;
            double slope = count > 1 && count * sxx != sx * sx ? (count * sxy - sx * sy) / (count * sxx - sx * sx) : 0;
            double offset = count > 0 ? (sy - slope * sx) / count : double.NaN;
            double mid = (lo + hi) / 2;
            List<float> line = new List<float>();
            for (double f = lo; step > 0 && f <= hi; f += step) line.Add((float)(offset + slope * f));
            array[1].Value = line.ToArray();
            Set(d, side + "ShoulderStart", lo);
            Set(d, side + "EdgeFreqResult", edge);
            Set(d, side + "EdgePowerResult", edgePower);
            Set(d, side + "ParallelLineBeginFreq", lo);
            Set(d, side + "ParallelLineBeginPower", offset + slope * lo);
            Set(d, side + "ParallelLineEndFreq", hi);
            Set(d, side + "ParallelLineEndPower", offset + slope * hi);
            Set(d, side + "ParallelLineMidFreq", mid);
            Set(d, side + "ParallelLineMidPower", offset + slope * mid);
            Set(d, side + "MaxShouPowerResult", count > 0 ? maxP : double.NaN);
            Set(d, side + "MaxShouFreqResult", maxF);
            double atten = edgePower - (offset + slope * mid);
            Set(d, side + "ShouAttenResult", atten);
            return atten;
        }

        // The mask: the in-band level (the highest point within the useful signal) less the selected mask's
        // attenuation, falling away outside the band; the points above it fail.
        private void Mask(IDataDictionary d, double[] dbm, double start, double step, double center, double half) {
            double top = double.MinValue;
            for (int i = 0; i < dbm.Length; i++)
                if (Math.Abs(start + step * i - center) <= half) top = Math.Max(top, dbm[i]);
            double atten = 10 + 5 * Convert.ToInt32(((IEnumParameter)d["Selected Mask"]).Value);
            float[] mask = new float[dbm.Length];
            List<double> freq = new List<double>(), pwr = new List<double>(), rel = new List<double>();
            for (int i = 0; i < dbm.Length; i++) {
                double f = start + step * i, beyond = Math.Abs(f - center) - half;
                mask[i] = (float)(beyond <= 0 ? top + 3 : top - atten - 10 * beyond / Math.Max(half, 1));
                if (dbm[i] > mask[i]) { freq.Add(f); pwr.Add(dbm[i]); rel.Add(dbm[i] - mask[i]); }
            }
            // The screens read the mask from the second list; the spectrum under it is the result trace.
            ((SAListParameterArray<float>)d[_mask])[1].Value = mask;
            SAListParameterArray<double> failed = (SAListParameterArray<double>)d["SpecMaskFailedPoints"];
            failed[0].Value = freq.ToArray();
            failed[1].Value = pwr.ToArray();
            failed[2].Value = rel.ToArray();
            ((IIntParameter)d["NumOfFailedPoints"]).Value = freq.Count;
        }

        private static float[] Points(double[] dbm, double start, double step, double from, double to) {
            List<float> points = new List<float>();
            for (int i = 0; i < dbm.Length; i++) {
                double f = start + step * i;
                if (f >= from && f <= to) points.Add((float)dbm[i]);
            }
            return points.ToArray();
        }

        private static void Set(IDataDictionary d, string name, double value) {
            ((IDoubleParameter)d[name]).Value = value;
        }

        /// <summary>The points of a marker trace (1 spectrum, 2 left shoulder graph, 3 right, 4 mask view's spectrum), with the frequency of its first point and the spacing.</summary>
        public float[] MarkerTrace(int trace, out double start, out double step) {
            IDataDictionary d = DataDictionary;
            TraceHolder h = ResultTraceHolder;
            step = h.NumberOfPoints > 1 ? h.Span / (h.NumberOfPoints - 1) : 0;
            start = h.StartFrequency;
            float[] spectrum = ((SAListParameterArray<float>)d["ResultTraceArray"])[0].Value ?? new float[0];
            if (trace != 2 && trace != 3) return spectrum;
            float[] side = ((SAListParameterArray<float>)d[trace == 2 ? _left : _right])[0].Value ?? new float[0];
            if (trace == 3) start = ((IFrequencyParameter)d["Center Frequency"]).Value + ((IFrequencyParameter)d[_ubw]).Value / 2 - 500e3;
            if (trace == 3 && step > 0) start = h.StartFrequency + step * Math.Ceiling((start - h.StartFrequency) / step - 1e-9);
            return side;
        }
    }
}
