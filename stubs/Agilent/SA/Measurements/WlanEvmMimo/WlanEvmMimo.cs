// Stand-in for the host's WLAN MIMO modulation accuracy measurement: the WLAN EVM measurement with the MIMO
// settings (configuration, per stream and channel trace selections and scales) and the names of its trace views.
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanEvmMimo {
    public class WlanEvmMimo : Agilent.SA.Measurements.WlanEvm.WlanEvmMeasurement {
        public const int TRACE_VIEW_NAME_FREQRESP = 0;
        public const int TRACE_VIEW_NAME_EVMCARRIER = 1;
        public const int TRACE_VIEW_NAME_EVMSYMBOL = 2;
        public const int TRACE_VIEW_NAME_EQIMPL = 3;
        public const int TRACE_VIEW_NAME_SPECFLATNESS = 4;
        public const int TRACE_VIEW_NAME_FFTSEMSPEC = 5;
        public const int TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT = 6;
        public const int TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT = 7;
        public const int TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT = 8;
        public const int TRACE_VIEW_NAME_EVMSYMBOL_CHAN = 9;

        /// <summary>The trace views' names, which the per-view parameter names end with.</summary>
        public static readonly string[] TRACE_VIEW_NAMES = { "FreqResp", "EvmCarrier", "EvmSymbol", "EqImpResp", "SpecFlatness", "FftSem", "FftSemRelLimit", "SpecFlatnessLower", "SpecFlatnessUpper", "EvmSymbolChan" };

        /// <summary>The MIMO settings beside the WLAN EVM ones: configuration, the window and trace selected,
        /// the stream, channel and segment each window's trace shows, the view page and the EVM vs symbol grouping.</summary>
        public WlanEvmMimo() {
            IDataDictionary d = DataDictionary;
            Enum(d, NameStrings.MimoType, WlanMimoType.WLAN_MIMOTYPE_2X2);
            // The MIMO screen opens on its I/Q polar view (constellation of each stream, the streams' summary).
            ((IEnumParameter)d[NameStrings.ViewSelect]).Value = Agilent.SA.Measurements.WlanEvm.ViewSelect.IqPolar;
            Int(d, "WLAN_EVM_Mimo_CurrentSelectedWindow", 0, 0, 15);
            Int(d, "WLAN_EVM_Mimo_CurrentSelectedTrace", 1, 1, 8);
            Int(d, "MimoViewPageNumber", 1, 1, 2);
            Enum(d, "MimoEvmVsSymbolViewType", EvmVsSymbolViewType.Streams);
            // The trace each marker reads: one of the MIMO Select Trace menu's four (not the single-stream constellation).
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", Agilent.SA.Measurements.WlanEvm.WlanEVMMarkerDataHandler.MARKER_NUM, typeof(Agilent.SA.Measurements.WlanEvm.MarkerTrace), Agilent.SA.Measurements.WlanEvm.MarkerTrace.Trace1);
            d["MarkerTrace"] = d["MarkerTraceEnum"];
            // The trace (1 to 4) each marker is on, as its MarkerTraceEnum names it.
            IntParameterArray markerTraceIndex = new IntParameterArray("WLAN_EVM_Mimo_CurrentMarkerTraceIndexArray", Agilent.SA.Measurements.WlanEvm.WlanEVMMarkerDataHandler.MARKER_NUM, 1, 1, 4);
            d["WLAN_EVM_Mimo_CurrentMarkerTraceIndexArray"] = markerTraceIndex;
            for (int k = 0; k < markerTraceIndex.Size; k++) {
                IParameter trace = ((IParameterArray)d["MarkerTraceEnum"])[k];
                IIntParameter index = markerTraceIndex[k];
                trace.AfterValueChanged += (s, e) => index.Value = TraceNumber(trace.Value);
            }
            foreach (string n in new[] { "FreqRes", "EqImpulse", "CurrView" }) {
                d["WLAN_EVM_Mimo_" + n + "StrmArray"] = new IntParameterArray("WLAN_EVM_Mimo_" + n + "StrmArray", 8, 1, 1, 8);
                d["WLAN_EVM_Mimo_" + n + "ChanArray"] = new IntParameterArray("WLAN_EVM_Mimo_" + n + "ChanArray", 8, 1, 1, 8);
                d["WLAN_EVM_Mimo_" + n + "SegArray"] = new IntParameterArray("WLAN_EVM_Mimo_" + n + "SegArray", 8, 1, 1, 2);
                // The quad layouts' windows show stream 1 to channel 1 and 2, then stream 2 to channel 1 and 2, ...
                SetEach((IParameterArray)d["WLAN_EVM_Mimo_" + n + "StrmArray"], 1, 1, 2, 2, 3, 3, 4, 4);
                SetEach((IParameterArray)d["WLAN_EVM_Mimo_" + n + "ChanArray"], 1, 2, 1, 2, 3, 4, 3, 4);
            }
            // Each trace view's X and Y scales, one a window, for the first and the second 80 MHz segment.
            foreach (string seg in new[] { "MIMO_", "MIMOSeg2_" })
                for (int v = 0; v < TRACE_VIEW_NAMES.Length; v++) {
                    string view = TRACE_VIEW_NAMES[v];
                    d[seg + "XAutoScale_" + view] = new BooleanParameterArray(seg + "XAutoScale_" + view, 8, true);
                    d[seg + "YAutoScale_" + view] = new BooleanParameterArray(seg + "YAutoScale_" + view, 8, true);
                    d[seg + "XRefPosition_" + view] = new EnumParameterArray(seg + "XRefPosition_" + view, 8, typeof(XRefPositionIQ), XRefPositionIQ.ReferencePositionLeft);
                    d[seg + "YRefPosition_" + view] = new EnumParameterArray(seg + "YRefPosition_" + view, 8, typeof(Agilent.SA.Measurements.WlanEvm.YRefPosition), Agilent.SA.Measurements.WlanEvm.YRefPosition.Top);
                    d[seg + "YRefLevel_" + view] = new RelativeAmplitudeParameterArray(seg + "YRefLevel_" + view, 8, 0, -1000, 1000);
                    d[seg + "YScalePerDiv_" + view] = new RelativeAmplitudeParameterArray(seg + "YScalePerDiv_" + view, 8, 10, 1e-3, 1000);
                    if (v == TRACE_VIEW_NAME_EQIMPL) {
                        d[seg + "XRefLevel_" + view] = new TimeParameterArray(seg + "XRefLevel_" + view, 8, 0, -1, 1);
                        d[seg + "XScalePerDiv_" + view] = new TimeParameterArray(seg + "XScalePerDiv_" + view, 8, 1e-7, 1e-12, 1);
                    } else if (v == TRACE_VIEW_NAME_FFTSEMSPEC || v == TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT) {
                        d[seg + "XRefLevel_" + view] = new FrequencyParameterArray(seg + "XRefLevel_" + view, 8, 0, -1e10, 1e10);
                        d[seg + "XScalePerDiv_" + view] = new FrequencyParameterArray(seg + "XScalePerDiv_" + view, 8, 1e7, 1, 1e10);
                    } else {
                        d[seg + "XRefLevel_" + view] = new DoubleParameterArray(seg + "XRefLevel_" + view, 8, 0, -10000, 10000);
                        d[seg + "XScalePerDiv_" + view] = new DoubleParameterArray(seg + "XScalePerDiv_" + view, 8, 10, 1e-3, 10000);
                    }
                }
            First(d, Agilent.SA.Measurements.WlanEvm.NameStrings.VecConstln, typeof(Agilent.SA.Measurements.WlanEvm.VecConstlnEnum));
            Int(d, Agilent.SA.Measurements.WlanEvm.NameStrings.ViewIQPoints, 1000, 1, 100000);
            Int(d, Agilent.SA.Measurements.WlanEvm.NameStrings.ViewIQPointsOffset, 0, 0, 100000);
            Bool(d, Agilent.SA.Measurements.WlanEvm.NameStrings.ViewFullVector, false);
            foreach (string n in new[] { NameStrings.EvmMeasuredDataVStrmArray, NameStrings.EvmMeasuredDataVStrmSeg2Array })
                foreach (string iq in new[] { "", "I", "Q" })
                    d[iq + n] = new SAListParameterArray<float>(iq + n, 8);
            d[Agilent.SA.Measurements.WlanEvm.NameStrings.IFullPolarV] = new SAListParameter<float>(Agilent.SA.Measurements.WlanEvm.NameStrings.IFullPolarV);
            d[Agilent.SA.Measurements.WlanEvm.NameStrings.QFullPolarV] = new SAListParameter<float>(Agilent.SA.Measurements.WlanEvm.NameStrings.QFullPolarV);
            // The result summaries: a value a stream (EVMs, common pilot error) or a channel (the others), for each segment.
            foreach (string seg in new[] { "", "Seg2" }) {
                foreach (string n in new[] { "RmsEvm", "PeakEvm", "PilotEvm", "DataEvm", "Cpe", "CpeDegree" })
                    foreach (string kind in new[] { "Avg", "Max" }) {
                        d[n + kind + seg + "Array"] = new DoubleParameterArray(n + kind + seg + "Array", 8, 0, -1e9, 1e9);
                        if (n.EndsWith("Evm")) d[n + kind + "Ch" + seg + "Array"] = new DoubleParameterArray(n + kind + "Ch" + seg + "Array", 8, 0, -1e9, 1e9);
                    }
                foreach (string n in new[] { "AvgPwr", "PkPwr", "CrossPwr", "FreqErr", "FreqErrPpm", "SymClkErr", "IQGainImbalance", "IQOffset", "IQQuadrError", "SyncCorr", "TimeOffset", "IQTimingSkew" })
                    foreach (string kind in new[] { "Avg", "Max" })
                        d[n + kind + "Ch" + seg + "Array"] = n == "IQTimingSkew" ? (object)new TimeParameterArray(n + kind + "Ch" + seg + "Array", 8, 0, -1, 1)
                            : new DoubleParameterArray(n + kind + "Ch" + seg + "Array", 8, 0, -1e9, 1e9);
                d["Stream" + seg + "RmsEvmPassedArray"] = new BooleanParameterArray("Stream" + seg + "RmsEvmPassedArray", 8, true);
            }
            foreach (string fail in new[] { NameStrings.Seg2ClockErrorFailStatus, NameStrings.Seg2FreqErrorFailStatus, NameStrings.Seg2IQOffsetFailStatus, NameStrings.Seg2RmsEvmFailStatus })
                Bool(d, fail, false);
            UpdateStreamResults();
            Int(d, Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut, 2, 1, 8);
            d[NameStrings.ChanMatrixList] = new SAListParameter<float>(NameStrings.ChanMatrixList);
            UpdateChannelMatrix();
            ((IParameter)d[NameStrings.MimoType]).AfterValueChanged += (s, e) => UpdateChannelMatrix();
            IEnumParameter radioStd = (IEnumParameter)d["WLANRadioStd"];
            ((IParameter)d["ModFormat" + radioStd.GetEnumMemberInfo(radioStd.Value).SCPIString]).AfterValueChanged += (s, e) => UpdateStreamResults();
            // The trace views' results (see UpdateTraces), a list a stream, channel or stream-to-channel path and segment;
            // the spectral flatness and SEM verdicts; the SEM's span.
            foreach (string seg in new[] { NameStrings.TraceStrmChListArray_, NameStrings.TraceStrmChSeg2ListArray_ })
                foreach (string view in TRACE_VIEW_NAMES)
                    d[seg + view] = new SAListParameterArray<float>(seg + view, 64);
            d["WLAN_EVM_Mimo_FlatnessPassFailArray"] = new BooleanParameterArray("WLAN_EVM_Mimo_FlatnessPassFailArray", 8, true);
            d["WLAN_EVM_Mimo_FlatnessPassFailSeg2Array"] = new BooleanParameterArray("WLAN_EVM_Mimo_FlatnessPassFailSeg2Array", 8, true);
            d[NameStrings.fftSemMimoLimitTest] = new EnumParameterArray(NameStrings.fftSemMimoLimitTest, 8, typeof(LimitTestResult), LimitTestResult.Pass);
            // The spectral flatness limits of the inner (A) and outer (B) subcarriers, as the standard sets them.
            Rel(d, Agilent.SA.Measurements.WlanEvm.NameStrings.UpperLimitSegmentA, 4, -100, 100);
            Rel(d, Agilent.SA.Measurements.WlanEvm.NameStrings.UpperLimitSegmentB, 4, -100, 100);
            Rel(d, Agilent.SA.Measurements.WlanEvm.NameStrings.LowerLimitSegmentA, -4, -100, 100);
            Rel(d, Agilent.SA.Measurements.WlanEvm.NameStrings.LowerLimitSegmentB, -6, -100, 100);
            Bool(d, NameStrings.FftSemWideSpanNonT80, false);
            Freq(d, NameStrings.FftSemSpanForTwo80M, 400e6, 10e6, 1e9);
            UpdateTraces();
            foreach (string setting in new[] { Agilent.SA.Measurements.WlanEvm.NameStrings.MeasInterval, Agilent.SA.Measurements.WlanEvm.NameStrings.TotalSubCarrierNum, "Mechanical Atten" })
                ((IParameter)d[setting]).AfterValueChanged += (s, e) => UpdateTraces();
            RememberPresets();
        }

        /// <summary>
        /// The trace views of the burst through the set configuration's channel matrix, with the analyzer's noise (as
        /// the single stream measurement's): each stream's (and channel's) EVM by subcarrier and by symbol (%); each
        /// stream-to-channel path's frequency response across the subcarriers and its equalizer's impulse response
        /// (dB), where a path that carries nothing reads the noise of its estimate; each stream's spectral flatness
        /// (its response less its mean, dB) within the set limits of the inner (A) and outer (B) subcarriers; each
        /// channel's spectrum across the SEM span (100 kHz bins, its power over the occupied subcarriers, the noise
        /// outside) under the 20 MHz mask relative to its peak.
        /// </summary>
        private void UpdateTraces() {
            IDataDictionary d = DataDictionary;
            if (!d.Contains(NameStrings.fftSemMimoLimitTest)) return;
            lock (SyncRoot) {
                int carriers = ((IIntParameter)d[Agilent.SA.Measurements.WlanEvm.NameStrings.TotalSubCarrierNum]).Value;
                int symbols = ((IIntParameter)d[Agilent.SA.Measurements.WlanEvm.NameStrings.MeasInterval]).Value;
                int n = ((IIntParameter)d[Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut]).Value;
                float[] h = (float[])((SAListParameter<float>)d[NameStrings.ChanMatrixList]).Value;
                double sigma = NoiseSigma, estimate = sigma / Math.Sqrt(symbols);
                Random noise = new Random(symbols * 31 + carriers);
                Func<double> draw = () => (noise.NextDouble() - 0.5) * Math.Sqrt(12);
                void Store(int view, int index, float[] values) {
                    foreach (string seg in new[] { NameStrings.TraceStrmChListArray_, NameStrings.TraceStrmChSeg2ListArray_ })
                        ((SAListParameterArray<float>)d[seg + TRACE_VIEW_NAMES[view]])[index].Value = new SAListValue<float>(values);
                }
                for (int k = 0; k < 8; k++) {
                    double[] byCarrier = new double[carriers], bySymbol = new double[symbols];
                    double pilot = 0, pilots = 0;
                    for (int t = 0; t < symbols; t++)
                        for (int c = 0; c < carriers; c++) {
                            double ei = sigma * draw(), eq = sigma * draw();
                            byCarrier[c] += ei * ei + eq * eq; bySymbol[t] += ei * ei + eq * eq;
                            if (c % 13 == 6) { pilot += ei * ei + eq * eq; pilots++; }
                        }
                    // The stream's (and its channel's) summary EVMs (%), as its traces show them: all, peak symbol, pilot and data subcarriers.
                    double all = bySymbol.Sum(), rms = 100 * Math.Sqrt(all / (symbols * carriers)), peakEvm = 100 * Math.Sqrt(bySymbol.Max() / carriers);
                    double pilotEvm = 100 * Math.Sqrt(pilot / Math.Max(1, pilots)), dataEvm = 100 * Math.Sqrt((all - pilot) / Math.Max(1, symbols * carriers - pilots));
                    foreach (string seg in new[] { "", "Seg2" })
                        foreach (string kind in new[] { "Avg", "Max" })
                            foreach (string ch in new[] { "", "Ch" }) {
                                ((DoubleParameterArray)d["RmsEvm" + kind + ch + seg + "Array"])[k].Value = rms;
                                ((DoubleParameterArray)d["PeakEvm" + kind + ch + seg + "Array"])[k].Value = peakEvm;
                                ((DoubleParameterArray)d["PilotEvm" + kind + ch + seg + "Array"])[k].Value = pilotEvm;
                                ((DoubleParameterArray)d["DataEvm" + kind + ch + seg + "Array"])[k].Value = dataEvm;
                            }
                    Store(TRACE_VIEW_NAME_EVMCARRIER, k, byCarrier.Select(e => (float)(100 * Math.Sqrt(e / symbols))).ToArray());
                    float[] evm = bySymbol.Select(e => (float)(100 * Math.Sqrt(e / carriers))).ToArray();
                    Store(TRACE_VIEW_NAME_EVMSYMBOL, k, evm);
                    Store(TRACE_VIEW_NAME_EVMSYMBOL_CHAN, k, evm);
                }
                for (int st = 0; st < n && st < 8; st++)
                    for (int ch = 0; ch < n && ch < 8; ch++) {
                        double g = h[(ch * n + st) * 2] * h[(ch * n + st) * 2] + h[(ch * n + st) * 2 + 1] * h[(ch * n + st) * 2 + 1];
                        float[] response = new float[carriers], impulse = new float[64];
                        for (int c = 0; c < carriers; c++) {
                            double re = Math.Sqrt(g) + estimate * draw(), im = estimate * draw();
                            response[c] = (float)Db(re * re + im * im);
                        }
                        for (int t = 0; t < impulse.Length; t++) {
                            double tap = estimate * draw() / Math.Sqrt(carriers) + (t == impulse.Length / 2 ? Math.Sqrt(g) : 0);
                            impulse[t] = (float)Db(tap * tap);
                        }
                        Store(TRACE_VIEW_NAME_FREQRESP, st * n + ch, response);
                        Store(TRACE_VIEW_NAME_EQIMPL, st * n + ch, impulse);
                        if (st != ch) continue;
                        double mean = response.Average();
                        float[] flatness = response.Select(r => (float)(r - mean)).ToArray(), upper = new float[carriers], lower = new float[carriers];
                        bool pass = true;
                        for (int c = 0; c < carriers; c++) {
                            string segment = Math.Abs(c - carriers / 2) <= carriers * 16 / 52 ? "A" : "B";
                            upper[c] = (float)((IDoubleParameter)d["UpperLimitSegment" + segment]).Value;
                            lower[c] = (float)((IDoubleParameter)d["LowerLimitSegment" + segment]).Value;
                            pass &= flatness[c] <= upper[c] && flatness[c] >= lower[c];
                        }
                        Store(TRACE_VIEW_NAME_SPECFLATNESS, st, flatness);
                        Store(TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT, st, upper);
                        Store(TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT, st, lower);
                        ((BooleanParameterArray)d["WLAN_EVM_Mimo_FlatnessPassFailArray"])[st].Value = pass;
                        ((BooleanParameterArray)d["WLAN_EVM_Mimo_FlatnessPassFailSeg2Array"])[st].Value = pass;
                    }
                for (int ch = 0; ch < n && ch < 8; ch++) {
                    double own = 0;
                    for (int st = 0; st < n; st++) own += h[(ch * n + st) * 2] * h[(ch * n + st) * 2] + h[(ch * n + st) * 2 + 1] * h[(ch * n + st) * 2 + 1];
                    double inBand = InputLevel + Db(own * 1e5 / (carriers * 312.5e3));
                    float[] spectrum = new float[601], limit = new float[601];
                    for (int b = 0; b < spectrum.Length; b++)
                        spectrum[b] = (float)(inBand + (Math.Abs(b - 300) * 1e5 <= carriers * 312.5e3 / 2 ? 0 : 20 * Math.Log10(sigma)) + 0.5 * draw());
                    double peak = spectrum.Max();
                    bool pass = true;
                    for (int b = 0; b < spectrum.Length; b++) {
                        double f = Math.Abs(b - 300) * 1e5;
                        limit[b] = (float)(peak + (f <= 9e6 ? 0 : f <= 11e6 ? -20 * (f - 9e6) / 2e6 : f <= 20e6 ? -20 - 8 * (f - 11e6) / 9e6 : -28 - 12 * (f - 20e6) / 10e6));
                        pass &= spectrum[b] <= limit[b];
                    }
                    Store(TRACE_VIEW_NAME_FFTSEMSPEC, ch, spectrum);
                    Store(TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT, ch, limit);
                    ((EnumParameterArray)d[NameStrings.fftSemMimoLimitTest])[ch].Value = pass ? LimitTestResult.Pass : LimitTestResult.Fail;
                }
                IsResultsUpdated = true;
            }
        }

        /// <summary>The demodulated symbols of each stream of an ideal signal: the states of the set modulation
        /// format, I and Q interleaved and apart, the full vector through them.</summary>
        private void UpdateStreamResults() {
            IDataDictionary d = DataDictionary;
            float[] states = Ofdm11nStatePos.ToArray();
            float[] i = new float[states.Length / 2], q = new float[states.Length / 2];
            for (int k = 0; k < i.Length; k++) { i[k] = states[2 * k]; q[k] = states[2 * k + 1]; }
            foreach (string n in new[] { NameStrings.EvmMeasuredDataVStrmArray, NameStrings.EvmMeasuredDataVStrmSeg2Array })
                for (int stream = 0; stream < 8; stream++) {
                    ((SAListParameterArray<float>)d[n])[stream].Value = new SAListValue<float>(states);
                    ((SAListParameterArray<float>)d["I" + n])[stream].Value = new SAListValue<float>(i);
                    ((SAListParameterArray<float>)d["Q" + n])[stream].Value = new SAListValue<float>(q);
                }
            ((SAListParameter<float>)d[Agilent.SA.Measurements.WlanEvm.NameStrings.IFullPolarV]).Value = new SAListValue<float>(i);
            ((SAListParameter<float>)d[Agilent.SA.Measurements.WlanEvm.NameStrings.QFullPolarV]).Value = new SAListValue<float>(q);
            UpdateSummaries();
        }

        /// <summary>The channel matrix of an ideal signal for the set configuration: each stream reaches its own
        /// channel alone (the identity), real and imaginary parts interleaved, a row a stream.</summary>
        private void UpdateChannelMatrix() {
            IDataDictionary d = DataDictionary;
            int n = GetChannelStreamNumber((IEnumParameter)d[NameStrings.MimoType]);
            ((IIntParameter)d[Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut]).Value = n;
            float[] h = new float[n * n * 2];
            for (int k = 0; k < n; k++) h[(k * n + k) * 2] = 1;
            ((SAListParameter<float>)d[NameStrings.ChanMatrixList]).Value = new SAListValue<float>(h);
            UpdateSummaries();
            UpdateTraces();
        }

        /// <summary>The channels' summaries: no frequency, clock or IQ error; each channel's power is its matrix row's
        /// gains on the symbols' mean and peak power, its cross power what it takes from the other streams (the EVMs
        /// follow the analyzer's noise, see UpdateTraces).</summary>
        private void UpdateSummaries() {
            IDataDictionary d = DataDictionary;
            if (!d.Contains(NameStrings.ChanMatrixList) || !d.Contains(Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut)) return;
            float[] states = Ofdm11nStatePos.ToArray(), h = (float[])((SAListParameter<float>)d[NameStrings.ChanMatrixList]).Value;
            double mean = 0, peak = 0;
            for (int k = 0; k + 1 < states.Length; k += 2) {
                double p = states[k] * states[k] + states[k + 1] * states[k + 1];
                mean += p / (states.Length / 2); peak = Math.Max(peak, p);
            }
            int n = ((IIntParameter)d[Agilent.SA.Measurements.WlanEvm.NameStrings.OFDM11nStreamsOut]).Value;
            foreach (string seg in new[] { "", "Seg2" })
                foreach (string kind in new[] { "Avg", "Max" })
                    for (int ch = 0; ch < n && ch < 8; ch++) {
                        double own = 0, cross = 0;
                        for (int st = 0; st < n; st++) {
                            double g = h[(ch * n + st) * 2] * h[(ch * n + st) * 2] + h[(ch * n + st) * 2 + 1] * h[(ch * n + st) * 2 + 1];
                            if (st == ch) own += g; else cross += g;
                        }
                        ((DoubleParameterArray)d["AvgPwr" + kind + "Ch" + seg + "Array"])[ch].Value = InputLevel + Db(own * mean);
                        ((DoubleParameterArray)d["PkPwr" + kind + "Ch" + seg + "Array"])[ch].Value = InputLevel + Db(own * peak);
                        // What the channel takes from the other streams, at least the analyzer's noise.
                        ((DoubleParameterArray)d["CrossPwr" + kind + "Ch" + seg + "Array"])[ch].Value = Db((cross + 2 * NoiseSigma * NoiseSigma) * mean);
                        ((DoubleParameterArray)d["SyncCorr" + kind + "Ch" + seg + "Array"])[ch].Value = own > 0 ? 1 : 0;
                    }
        }

        /// <summary>A Select Trace choice's number (Trace1 is 1), 0 for another trace.</summary>
        private static int TraceNumber(object trace) {
            return trace is Agilent.SA.Measurements.WlanEvm.MarkerTrace && (int)trace >= (int)Agilent.SA.Measurements.WlanEvm.MarkerTrace.Trace1 ? (int)trace - (int)Agilent.SA.Measurements.WlanEvm.MarkerTrace.Trace1 + 1 : 0;
        }

        private Agilent.SA.Measurements.WlanEvm.ViewSelect View {
            get { return (Agilent.SA.Measurements.WlanEvm.ViewSelect)((IEnumParameter)DataDictionary[Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect]).Value; }
        }

        /// <summary>The window (from 0) the screen draws a trace (from 1) in, as the view and configuration lay the windows
        /// out: numbered by columns (Trace 2 the lower left of a quad), the equalizer's traces two a window under the automatic
        /// standards, the first window for a trace the layout has not.</summary>
        private int MarkerWindow(int trace) {
            IDataDictionary d = DataDictionary;
            Agilent.SA.Measurements.WlanEvm.ViewSelect view = View;
            int byColumns = trace == 2 ? 2 : trace == 3 ? 1 : trace - 1;
            if (view == Agilent.SA.Measurements.WlanEvm.ViewSelect.EVMvsSymbol || view == Agilent.SA.Measurements.WlanEvm.ViewSelect.SpectrumFlatness) return byColumns;
            bool polar = view == Agilent.SA.Measurements.WlanEvm.ViewSelect.IqPolar;
            if (!polar && view != Agilent.SA.Measurements.WlanEvm.ViewSelect.FreqResp && view != Agilent.SA.Measurements.WlanEvm.ViewSelect.EVMvsCarrier && view != Agilent.SA.Measurements.WlanEvm.ViewSelect.EqImpResp) return 0;
            WLANRadioStandard radio = (WLANRadioStandard)((IEnumParameter)d["WLANRadioStd"]).Value;
            WlanMimoType mimo = (WlanMimoType)((IEnumParameter)d[NameStrings.MimoType]).Value;
            if (radio == WLANRadioStandard.AutoWlan || radio == WLANRadioStandard.AutoWlanAny)
                return view == Agilent.SA.Measurements.WlanEvm.ViewSelect.EqImpResp ? (trace - 1) / 2 : byColumns;
            if (mimo == WlanMimoType.Mimo2x2) return polar ? (trace == 3 ? 1 : 0) : (trace < 3 ? trace - 1 : 0);
            if (mimo == WlanMimoType.Mimo3x3) return trace == 4 ? 0 : polar ? byColumns : trace - 1;
            return mimo == WlanMimoType.Mimo4x4 || mimo == WlanMimoType.Mimo8x8 || (polar && mimo == WlanMimoType.Mimo6x6) ? byColumns : 0;
        }

        /// <summary>A marker on a Select Trace choice reads what the window that trace is drawn in shows: a stream's
        /// symbols (I and Q), a stream-to-channel path's response, a stream's or channel's EVM, flatness or spectrum (the
        /// second page of 8x8 shows the streams from 5).</summary>
        protected override float[] MarkerTraceValues(object trace) {
            int number = TraceNumber(trace);
            if (number == 0) return base.MarkerTraceValues(trace);
            IDataDictionary d = DataDictionary;
            int window = MarkerWindow(number);
            bool secondPage = ((IIntParameter)d["MimoViewPageNumber"]).Value == 2 && (WlanMimoType)((IEnumParameter)d[NameStrings.MimoType]).Value == WlanMimoType.WLAN_MIMOTYPE_8X8;
            int result = window + (secondPage ? 4 : 0);
            string view;
            switch (View) {
                case Agilent.SA.Measurements.WlanEvm.ViewSelect.IqPolar:
                    return (float[])((SAListParameterArray<float>)d[NameStrings.EvmMeasuredDataVStrmArray])[result].Value;
                case Agilent.SA.Measurements.WlanEvm.ViewSelect.FreqResp:
                case Agilent.SA.Measurements.WlanEvm.ViewSelect.EqImpResp:
                    bool response = View == Agilent.SA.Measurements.WlanEvm.ViewSelect.FreqResp;
                    string path = response ? "FreqRes" : "EqImpulse";
                    int n = GetChannelStreamNumber((IEnumParameter)d[NameStrings.MimoType]);
                    result = (((IIntParameterArray)d["WLAN_EVM_Mimo_" + path + "StrmArray"])[window].Value - 1) * n + ((IIntParameterArray)d["WLAN_EVM_Mimo_" + path + "ChanArray"])[window].Value - 1;
                    view = TRACE_VIEW_NAMES[response ? TRACE_VIEW_NAME_FREQRESP : TRACE_VIEW_NAME_EQIMPL];
                    break;
                case Agilent.SA.Measurements.WlanEvm.ViewSelect.EVMvsCarrier: view = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_EVMCARRIER]; break;
                case Agilent.SA.Measurements.WlanEvm.ViewSelect.EVMvsSymbol:
                    view = TRACE_VIEW_NAMES[Equals(((IEnumParameter)d["MimoEvmVsSymbolViewType"]).Value, EvmVsSymbolViewType.Channels) ? TRACE_VIEW_NAME_EVMSYMBOL_CHAN : TRACE_VIEW_NAME_EVMSYMBOL];
                    break;
                case Agilent.SA.Measurements.WlanEvm.ViewSelect.SpectrumFlatness: view = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_SPECFLATNESS]; break;
                case Agilent.SA.Measurements.WlanEvm.ViewSelect.FFT_SEM: view = TRACE_VIEW_NAMES[TRACE_VIEW_NAME_FFTSEMSPEC]; break;
                default: return new float[0];
            }
            SAListParameterArray<float> lists = (SAListParameterArray<float>)d[NameStrings.TraceStrmChListArray_ + view];
            return result >= 0 && result < lists.Count ? (float[])lists[result].Value : new float[0];
        }

        /// <summary>The polar view's traces hold I and Q interleaved.</summary>
        protected override bool MarkerTraceIsIq(object trace) {
            return TraceNumber(trace) == 0 ? base.MarkerTraceIsIq(trace) : View == Agilent.SA.Measurements.WlanEvm.ViewSelect.IqPolar;
        }

        /// <summary>The graphs centre the subcarriers, the equalizer's taps (50 ns apart) and the SEM's 100 kHz bins (about
        /// the center frequency) on 0; the symbols count from 0.</summary>
        protected override double[] MarkerTraceAxis(object trace) {
            Agilent.SA.Measurements.WlanEvm.ViewSelect view = View;
            if (TraceNumber(trace) == 0 || view == Agilent.SA.Measurements.WlanEvm.ViewSelect.IqPolar || view == Agilent.SA.Measurements.WlanEvm.ViewSelect.EVMvsSymbol)
                return base.MarkerTraceAxis(trace);
            double first = -(MarkerTraceValues(trace).Length / 2);
            if (view == Agilent.SA.Measurements.WlanEvm.ViewSelect.EqImpResp) return new[] { first, 50e-9, 0 };
            if (view == Agilent.SA.Measurements.WlanEvm.ViewSelect.FFT_SEM) return new[] { first, 100e3, Convert.ToDouble(((IParameter)DataDictionary["Center Frequency"]).Value) };
            return new[] { first, 1, 0 };
        }

        /// <summary>A power ratio in dB, -200 dB for none.</summary>
        private static double Db(double ratio) { return ratio > 1e-20 ? 10 * Math.Log10(ratio) : -200; }

        /// <summary>Whether one stream over two 80 MHz segments can be set up (it needs an option this analyzer has not).</summary>
        public static bool SisoTwo80Capability { get { return false; } }

        /// <summary>The number of streams (and channels) of a MIMO configuration.</summary>
        public static int GetChannelStreamNumber(IEnumParameter mimoType) {
            string name = mimoType.Value.ToString();
            foreach (char c in name)
                if (char.IsDigit(c))
                    return c - '0';
            switch (name) {
                case "TwoXOne": case "TwoXTwo": return 2;
                case "FourXFour": return 4;
                case "Six": return 6;
                case "Eight": return 8;
                default: return 1;
            }
        }
    }
}
