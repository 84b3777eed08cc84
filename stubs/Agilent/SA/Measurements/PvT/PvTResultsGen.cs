// Stand-in for the host's power vs time result generator: the burst's RF envelope, hold traces, limit masks
// and region powers, computed from the measurement's settings. The stand-in's signal is a 0 dBm normal
// burst that starts at the time reference offset and lasts the set burst width (in symbols of 48/13 us),
// with 10 us raised-cosine ramps over a -70 dBm floor. Its trace lasts the set start..stop time and holds
// the whole burst: it begins at the first active mask region or the rising ramp, whichever comes first, the
// burst's start on a sample (PVT_FirstBurstStartPoint, the graphs' time 0). Region, midamble and error
// times are read from the time reference, as the region limits are set. In the multi-slot view the burst repeats in each
// of the Meas Time slots (156.25 symbols apart) and the trace lasts at least those slots and the view's time axis; each
// slot's mean power is its result.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT {
    public class PvTResultsGen {
        public const double BurstLevel = 0;
        public const double Floor = -70;
        public const double SymbolTime = 48e-6 / 13;
        public const double SlotTime = 156.25 * SymbolTime;
        private const double RampTime = 10e-6;

        private readonly PvTMeasurement _meas;
        private readonly IDataDictionary _d;
        private double _start;
        private double _step;
        private readonly float[][] _traces = new float[5][];

        public PvTResultsGen(PvTMeasurement meas) {
            _meas = meas;
            _d = meas.DataDictionary;
            foreach (string name in new[] { "PVT_StartTime", "PVT_StopTime", "PVT_SampleInterval", "PvT_BurstWidthInSymbol", "PvT_TimeRefOffset",
                                            "Radio Device", "PVT_MaxHoldState", "PVT_MinHoldState",
                                            "ViewSwitch", "PvT_CaptureNumFrames", "PVT_XRefLevel_Multi", "PVT_XScalePerDiv_Multi" }) {
                IDataObject p = _d[name] as IDataObject;
                if (p != null) p.AfterValueChanged += (s, e) => Compute();
            }
            foreach (string name in new[] { "PvT_RegionStateArray", "PvT_StartTimeArray", "PvT_StopTimeArray", "PvT_UpperRelStartArray", "PvT_LowerRelStartArray" })
                foreach (string suffix in new[] { "_BS", "_MS" }) {
                    IParameterArray a = _d[name + suffix] as IParameterArray;
                    if (a != null) for (int i = 0; i < a.Size; i++) a[i].AfterValueChanged += (s, e) => Compute();
                }
        }

        public bool LastValidBurstFound { get; private set; }

        /// <summary>The SCPI index 7 results of a multi-slot measurement: per slot, its burst's mean power.</summary>
        public double[] ScpiGsmIndex7Results { get; private set; } = new double[0];

        private double Time(string name) { return ((ITimeParameter)_d[name]).Value; }

        /// <summary>The envelope's power (dBm) at time t.</summary>
        public double EnvelopeAt(double t) {
            double begin = Time("PvT_TimeRefOffset");
            double width = ((IIntParameter)_d["PvT_BurstWidthInSymbol"]).Value * SymbolTime;
            double end = begin + width;
            double rise = Ramp((t - (begin - RampTime)) / RampTime);
            double fall = Ramp(((end + RampTime) - t) / RampTime);
            double linear = Math.Pow(10, Floor / 10) + Math.Pow(10, BurstLevel / 10) * Math.Min(rise, fall);
            return 10 * Math.Log10(linear);
        }

        // 0 before the ramp, 1 after it, a raised cosine between.
        private static double Ramp(double x) {
            if (x <= 0) return 0;
            if (x >= 1) return 1;
            return 0.5 - 0.5 * Math.Cos(Math.PI * x);
        }

        private string Suffix {
            get {
                object device = ((IDataObject)_d["Radio Device"]).Value;
                return Convert.ToInt32(device) == 0 ? "_MS" : "_BS";
            }
        }

        public void Compute() {
            double start = Time("PVT_StartTime"), stop = Time("PVT_StopTime"), step = Time("PVT_SampleInterval");
            if (!(step > 0) || !(stop > start)) return;
            string sfx = Suffix;
            IBooleanParameterArray on = (IBooleanParameterArray)_d["PvT_RegionStateArray" + sfx];
            ITimeParameterArray rStart = (ITimeParameterArray)_d["PvT_StartTimeArray" + sfx];
            ITimeParameterArray rStop = (ITimeParameterArray)_d["PvT_StopTimeArray" + sfx];
            IDoubleParameterArray upper = (IDoubleParameterArray)_d["PvT_UpperRelStartArray" + sfx];
            IDoubleParameterArray lower = (IDoubleParameterArray)_d["PvT_LowerRelStartArray" + sfx];

            // The burst's start sample, and the time (from the time reference) of the first sample.
            double begin = Time("PvT_TimeRefOffset"), first = begin - RampTime;
            for (int r = 0; r < PvTParameters.Regions; r++)
                if (on[r].Value) first = Math.Min(first, rStart[r].Value);
            int burstStart = (int)Math.Ceiling((begin - first) / step - 1e-6);
            // The multi-slot view measures Meas Time slots, a burst in each, over at least its time axis (from the first burst's start).
            bool multi = Convert.ToInt32(((IDataObject)_d["ViewSwitch"]).Value) == (int)ViewSelect.MULTI_SLOT_VIEW;
            int slots = multi ? Math.Max(1, ((IIntParameter)_d["PvT_CaptureNumFrames"]).Value) : 1;
            double length = stop - start;
            if (multi)
                length = Math.Max(length, burstStart * step + Math.Max(slots * SlotTime,
                    Time("PVT_XRefLevel_Multi") + 10 * Time("PVT_XScalePerDiv_Multi")));
            int n = (int)Math.Min(20000, Math.Round(length / step) + 1);
            burstStart = Math.Min(n - 1, burstStart);
            double t0 = begin - burstStart * step;
            double width = ((IIntParameter)_d["PvT_BurstWidthInSymbol"]).Value * SymbolTime;
            double guard = (SlotTime - width) / 2;

            // Each sample's time from its slot's time reference, and its slot.
            double[] local = new double[n];
            int[] slotOf = new int[n];
            for (int k = 0; k < n; k++) {
                double t = t0 + k * step;
                slotOf[k] = Math.Max(0, Math.Min(slots - 1, (int)Math.Floor((t - begin + guard) / SlotTime)));
                local[k] = t - slotOf[k] * SlotTime;
            }

            float[] env = new float[n], up = new float[n], low = new float[n];
            for (int k = 0; k < n; k++) {
                double t = local[k];
                env[k] = (float)EnvelopeAt(t);
                up[k] = low[k] = float.NaN;
                for (int r = 0; r < PvTParameters.Regions; r++)
                    if (on[r].Value && t >= rStart[r].Value && t < rStop[r].Value) {
                        up[k] = (float)(BurstLevel + upper[r].Value);
                        low[k] = (float)(BurstLevel + lower[r].Value);
                    }
                if (float.IsNaN(up[k])) { up[k] = (float)(BurstLevel + 10); low[k] = (float)(Floor - 10); }
            }

            // Region results: power average, peaks, and the margins to the mask.
            var avgAbs = new List<double>(); var maxAbs = new List<double>(); var minAbs = new List<double>();
            var toUpper = new List<double>(); var toLower = new List<double>(); var index = new List<int>();
            bool fail = false;
            for (int r = 0; r < PvTParameters.Regions; r++) {
                if (!on[r].Value) continue;
                double sum = 0, max = double.MinValue, min = double.MaxValue, up1 = double.MinValue, low1 = double.MaxValue;
                int count = 0;
                for (int k = 0; k < n; k++) {
                    double t = local[k];
                    if (t < rStart[r].Value || t >= rStop[r].Value) continue;
                    sum += Math.Pow(10, env[k] / 10);
                    max = Math.Max(max, env[k]);
                    min = Math.Min(min, env[k]);
                    up1 = Math.Max(up1, env[k] - up[k]);
                    low1 = Math.Min(low1, env[k] - low[k]);
                    count++;
                }
                if (count == 0) continue;
                index.Add(r);
                avgAbs.Add(10 * Math.Log10(sum / count));
                maxAbs.Add(max);
                minAbs.Add(min);
                toUpper.Add(up1);
                toLower.Add(low1);
                fail |= up1 > 0 || low1 < 0;
            }

            lock (_meas.SyncRoot) {
                _step = step;
                _traces[0] = env; _traces[1] = env; _traces[2] = env; _traces[3] = up; _traces[4] = low;
                ((SAListParameter<float>)_d["PVT_RfEnvelopeTrace"]).Value = new SAListValue<float>(env);
                ((SAListParameter<float>)_d["PVT_MaxHoldTrace"]).Value = new SAListValue<float>(env);
                ((SAListParameter<float>)_d["PVT_MinHoldTrace"]).Value = new SAListValue<float>(env);
                ((SAListParameter<float>)_d["PVT_UpperLimitMaskTrace"]).Value = new SAListValue<float>(up);
                ((SAListParameter<float>)_d["PVT_LowerLimitMaskTrace"]).Value = new SAListValue<float>(low);
                ((IIntParameter)_d["PVT_ActualAcqPoints"]).Value = n;
                ((IIntParameter)_d["PVT_PointsInResultTrace"]).Value = n;
                ((IIntParameter)_d["PVT_FirstBurstStartPoint"]).Value = burstStart;
                SetList("PVT_AvgPwrAbsTrace", avgAbs, 0);
                SetList("PVT_AvgPwrRelTrace", avgAbs, -BurstLevel);
                SetList("PVT_MaxPkPwrAbsTrace", maxAbs, 0);
                SetList("PVT_MaxPkPwrRelTrace", maxAbs, -BurstLevel);
                SetList("PVT_MinPkPwrAbsTrace", minAbs, 0);
                SetList("PVT_MinPkPwrRelTrace", minAbs, -BurstLevel);
                SetList("PVT_RelToUpperLimitTrace", toUpper, 0);
                SetList("PVT_RelToLowerLimitTrace", toLower, 0);
                IIntParameterArray regionIndex = (IIntParameterArray)_d["PVT_RegionIndexTrace"];
                IIntParameterArray burstIndex = (IIntParameterArray)_d["PVT_BurstIndexTrace"];
                IBooleanParameterArray enabled = (IBooleanParameterArray)_d["PVT_EnableStateTrace"];
                for (int i = 0; i < regionIndex.Size; i++) {
                    regionIndex[i].Value = i < index.Count ? index[i] : 0;
                    burstIndex[i].Value = 0;
                    enabled[i].Value = i < index.Count;
                }
                ((IIntParameter)_d["PVT_NumOfRegionsInTrace"]).Value = index.Count;
                ((ITimeParameter)_d["PVT_FirstBurstWidthTime"]).Value = ((IIntParameter)_d["PvT_BurstWidthInSymbol"]).Value * SymbolTime;
                ((IBooleanParameter)_d["Calculate Climits Fail"]).Value = fail;
                ((IBooleanParameter)_d["PVT_GsmValidBurstFound"]).Value = true;
                // The burst's mean (power average over its useful part), highest and lowest power.
                // The midamble (training sequence) is the middle 26 of the useful bits; the mask reference is its mean power.
                // The first error point is the first sample outside the mask (-999 and index 0 when the trace passes).
                double mid0 = begin + (width / SymbolTime - 26) / 2 * SymbolTime, mid1 = mid0 + 26 * SymbolTime;
                double psum = 0, pmax = Floor, pmin = BurstLevel, msum = 0;
                int pn = 0, mn = 0, firstError = -1;
                double[] slotSum = new double[slots];
                int[] slotCount = new int[slots];
                for (int k = 0; k < n; k++) {
                    double t = local[k];
                    if (firstError < 0 && (env[k] > up[k] || env[k] < low[k])) firstError = k;
                    if (t < begin || t > begin + width) continue;
                    slotSum[slotOf[k]] += Math.Pow(10, env[k] / 10); slotCount[slotOf[k]]++;
                    if (slotOf[k] > 0) continue;
                    if (t >= mid0 && t <= mid1) { msum += Math.Pow(10, env[k] / 10); mn++; }
                    psum += Math.Pow(10, env[k] / 10); pmax = Math.Max(pmax, env[k]); pmin = Math.Min(pmin, env[k]); pn++;
                }
                double mean = pn > 0 ? 10 * Math.Log10(psum / pn) : Floor;
                double[] slotMeans = new double[slots];
                for (int i = 0; i < slots; i++) slotMeans[i] = slotCount[i] > 0 ? 10 * Math.Log10(slotSum[i] / slotCount[i]) : -999;
                foreach (string name in new[] { "PVT_AveragedPwr", "PVT_CurrentRefPwr", "PVT_EstimatedCarrierPwr", "PVT_MaskRefPwrTailbits" })
                    ((IAmplitudeParameter)_d[name]).Value = mean;
                ((IAmplitudeParameter)_d["PVT_MaskRefPwrMidamble"]).Value = mn > 0 ? 10 * Math.Log10(msum / mn) : Floor;
                ((ITimeParameter)_d["PVT_MidambleStartTime"]).Value = mid0;
                ((ITimeParameter)_d["PVT_MidambleStopTime"]).Value = mid1;
                ((ITimeParameter)_d["PVT_FirstErrorTime"]).Value = firstError < 0 ? -999 : t0 + firstError * step;
                ((IIntParameter)_d["PVT_FirstErrorPoint"]).Value = Math.Max(0, firstError);
                ((IAmplitudeParameter)_d["PVT_CurrentMaxPwr"]).Value = pmax;
                ((IAmplitudeParameter)_d["PVT_CurrentMinPwr"]).Value = pmin;
                LastValidBurstFound = true;
                ScpiGsmIndex7Results = slotMeans;
                ((IBooleanParameter)_d["PVT_GsmIsLastSlotValid"]).Value = slotCount[slots - 1] > 0;
                // A marker's time is the graph's: from the first burst's start in the multi-slot view, else from the set start time.
                _start = multi ? -burstStart * step : start;
                if (_meas.MarkerDataHandler != null) {
                    _meas.MarkerDataHandler.XStart = _start;
                    _meas.MarkerDataHandler.XStop = _start + (n - 1) * step;
                    ((DeltaMarkerDataHandler)_meas.MarkerDataHandler).WriteLevels();
                }
                _meas.ResultsUpdated = true;
            }
        }

        private void SetList(string name, List<double> values, double offset) {
            double[] v = new double[values.Count];
            for (int i = 0; i < v.Length; i++) v[i] = values[i] + offset;
            ((SAListParameter<double>)_d[name]).Value = new SAListValue<double>(v);
        }

        /// <summary>The value of a trace (0 envelope, 1 max hold, 2 min hold, 3 upper mask, 4 lower mask) at time x.</summary>
        public double TraceValueAt(int trace, double x) {
            float[] t = trace >= 0 && trace < _traces.Length ? _traces[trace] : null;
            if (t == null || t.Length == 0 || !(_step > 0)) return double.NaN;
            int k = (int)Math.Round((x - _start) / _step);
            return t[Math.Max(0, Math.Min(t.Length - 1, k))];
        }
    }
}
