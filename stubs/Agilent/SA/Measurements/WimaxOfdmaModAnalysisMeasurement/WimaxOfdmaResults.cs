// Stand-in for the host's WiMAX OFDMA demodulator and its results: the stand-in instrument sees a
// WiMAX OFDMA signal with its transmitter's modulation error (PUSC subcarriers of the set FFT size, the set uniform zone modulation,
// boosted BPSK pilots, a boosted preamble) at -10 dBm, with the receiver's noise (noise figure 10 dB
// plus the set attenuation). From the demodulated points it computes the constellation, the error and
// power of each subcarrier of each symbol, the RCE/EVM, frequency, timing, IQ and preamble metrics
// (average, maximum and deviation over the averaged frames), the spectral flatness with its masks and
// table, the averaged spectrum, the power vs time trace, and the limit tests against the set limits.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    internal static class WimaxOfdmaResults {
        internal const double InputPower = -10;     // dBm, the signal at the input
        internal const double TransmitterRce = -40; // dB, the transmitter's modulation error on each subcarrier and the preamble
        private const double NoiseFigure = 10;      // dB, the receiver's, before the attenuator
        private const double PilotAmplitude = 4.0 / 3;
        private const double PreambleAmplitude = 2.8284271247461903;
        private const int PilotStatus = 0x8000;     // a pilot's entry in ResBebopDataBurstV
        private const double NoMask = 99;           // dB, a mask where no limit applies
        private const int SpectrumPoints = 1001;
        private static int _frames;

        // The RMS RCE limit of each SingleBurstModType, in its order.
        private static readonly string[] RceLimits = { "Qpsk1by2", "Qpsk3by4", "16Qam1by2", "16Qam3by4", "64Qam1by2", "64Qam2by3", "64Qam3by4" };

        private static readonly string[] Watched = {
            "Mechanical Atten", "Electrical Atten", "Electrical Atten State", "Center Frequency", "Span", "Radio Device",
            "Average State", "Average Number", "WimaxOfdmaFFTSize", "WimaxOfdmaFrameDuration", "WimaxOfdmaDownlinkRatio",
            "SetupPilotInRceResult", "SetupZoneOffset", "SetupZoneInterval", "SetupZoneOffsetAuto", "SetupZoneIntervalAuto",
            "SetupUniformZoneModTypeBs", "SetupUniformZoneModTypeMs", "SetupSamplingInterval",
            "SetupCaptureInterval", "SetupPreambleIndex", "SetupAbsSpecOffset", "SetupDiffSpecOffset" };

        /// <summary>The result names the views read that the dictionary lacks, and the defaults that follow the FFT size.</summary>
        internal static void Fill(IDataDictionary d) {
            foreach (string name in new[] { "ResRmsRce", "ResRmsEvm", "ResPkRce", "ResPkEvm", "ResRmsPilotRce", "ResRmsPilotEvm", "ResIqOffset", "ResSymbClockErr", "ResSyncCorr",
                "ResMaxAbsFlatness_dBLimit", "ResMinAbsFlatness_dBLimit", "ResMaxDiffFlatness_dBLimit", "ResMinDiffFlatness_dBLimit" })
                Double(d, name, 0, -1e6, 1e6);
            Freq(d, "ResFreqError", 0, -1e9, 1e9);
            foreach (string name in new[] { "ResPkRcePosSymb", "ResPkRcePosCarr" })
                Int(d, name, 0, -100000, 100000);
            d["ResIqMeas"] = new SAListParameter<float>("ResIqMeas");
            int fft = (int)Num(d, "WimaxOfdmaFFTSize"), used = Used(fft);
            double bw = fft * 10e6 / 1024;
            Freq(d, "WimaxOfdmaNominalBW", bw, 0, 1e9);
            if (Num(d, "SetupSamplingInterval") <= 0) Set(d, "SetupSamplingInterval", 25 / (28 * bw));
            Set(d, "Span", 2 * bw);
            // The flatness limits of the standard: within +-2 dB from the center to a quarter of the used subcarriers
            // and beyond, and 0.1 dB between neighbours; offset A is the one the limit menus show (Mui...).
            foreach (string[] n in new[] { new[] { "Abs", "2", "-2", (used / 4).ToString() }, new[] { "Diff", "0.1", "-0.1", (used / 2).ToString() } }) {
                string p = "Mui" + n[0];
                Set(d, p + "OffsetStart", 1);
                Set(d, p + "OffsetStop", int.Parse(n[3]));
                Set(d, p + "OffsetState", true);
                Set(d, p + "UpperMaskStart", double.Parse(n[1], System.Globalization.CultureInfo.InvariantCulture));
                Set(d, p + "UpperMaskStop", double.Parse(n[1], System.Globalization.CultureInfo.InvariantCulture));
                Set(d, p + "LowerMaskStart", double.Parse(n[2], System.Globalization.CultureInfo.InvariantCulture));
                Set(d, p + "LowerMaskStop", double.Parse(n[2], System.Globalization.CultureInfo.InvariantCulture));
                foreach (string s in new[] { "UpperMaskStartState", "LowerMaskStartState", "UpperMaskStopAuto", "LowerMaskStopAuto" }) Set(d, p + s, true);
                string t = "Setup" + n[0] + "Spec";
                bool abs = n[0] == "Abs";
                for (int dev = 0; dev < 2; dev++) {
                    Rows(d, t + "State", dev, 1, abs ? 1 : 0, 0, 0, 0, 0);
                    Rows(d, t + "StartSubCarrier", dev, 1, abs ? used / 4 + 1 : 0, 0, 0, 0, 0);
                    Rows(d, t + "StopSubCarrier", dev, abs ? used / 4 : used / 2, abs ? used / 2 : 0, 0, 0, 0, 0);
                    Rows(d, t + "UpperMaskState", dev, 1, 1, 1, 1, 1, 1);
                    Rows(d, t + "LowerMaskState", dev, 1, 1, 1, 1, 1, 1);
                    if (abs) Rows(d, t + "Side", dev, 0, 0, 0, 0, 0, 0);
                }
            }
        }

        /// <summary>Runs the measurement again whenever a setting the results depend on changes.</summary>
        internal static void Watch(IDataDictionary d, Action measure) {
            EventHandler again = (s, e) => measure();
            var names = new List<string>(Watched);
            foreach (string key in new[] { "Abs", "Diff" }) {
                foreach (string s in new[] { "OffsetStart", "OffsetStop", "OffsetState", "OffsetSide", "UpperMaskStart", "UpperMaskStop", "LowerMaskStart", "LowerMaskStop", "UpperMaskStartState", "LowerMaskStartState", "UpperMaskStopAuto", "LowerMaskStopAuto" })
                    names.Add("Mui" + key + s);
                foreach (string s in new[] { "State", "StartSubCarrier", "StopSubCarrier", "UpperMaskState", "LowerMaskState", "Side" })
                    names.Add("Setup" + key + "Spec" + s);
            }
            foreach (string limit in new[] { "FreqErr", "IqOffset", "PeakRce", "PilotRce", "TimeOffset", "RmsRceComposite" }) {
                names.Add("Setup" + limit + "Limit");
                names.Add("Setup" + limit + "LimitState");
            }
            names.Add("SetupRmsRceLimitState");
            foreach (string mod in RceLimits) names.Add("SetupRmsRce" + mod + "Limit");
            foreach (string name in names) {
                object o = d.Contains(name) ? d[name] : null;
                if (o is IDataObject p) p.AfterValueChanged += again;
                else if (o is IParameterArray a) a.AfterValueChanged += again;
            }
        }

        /// <summary>The values of a marker's trace (a constellation: I and Q interleaved).</summary>
        internal static float[] Trace(IDataDictionary d, MarkerTrace trace) {
            string name = trace.ToString();
            int sub = (int)Num(d, "ResBebopZoneNumSubcarriers");
            if (name.Contains("Spectrum")) return List(d, 19);
            if (name.Contains("PvT") || trace == MarkerTrace.WaveForm || trace == MarkerTrace.LogMagnitude) return List(d, 20);
            if (name.Contains("AbsFlat") || name.Contains("AbsEq") || name.Contains("AbsoluteFlat")) return Floats(d, "ResAbsSpecFlatnessVec");
            if (name.Contains("DiffFlat") || name.Contains("DiffEq") || name.Contains("DifferentialFlat")) return Floats(d, "ResDiffSpecFlatnessVec");
            string vec = name.Contains("Err") ? "ResSymbolErrorVec" : name.Contains("Power") ? "ResSymbolPowerVec" : null;
            if (vec == null) return Floats(d, "ResIqMeas");
            float[] points = Floats(d, vec);
            // The averaged and rms traces: one value a subcarrier (across the symbols) or a symbol (across the subcarriers).
            if (!(name.Contains("Ave") || name.StartsWith("Rms")) || sub <= 0) return points;
            bool bySymbol = name.Contains("Symb");
            int symbols = points.Length / sub, n = bySymbol ? symbols : sub;
            float[] mean = new float[n];
            for (int i = 0; i < symbols * sub; i++) mean[bySymbol ? i / sub : i % sub] += points[i] / (bySymbol ? sub : Math.Max(1, symbols));
            return mean;
        }

        /// <summary>One measurement: the frames averaged from the present settings, and every result of the screen.</summary>
        internal static void Compute(IDataDictionary d) {
            bool isBase = Equals(((IDataObject)d["Radio Device"]).Value, RadioDevice.BS);
            int dev = isBase ? 0 : 1;
            int fft = Math.Max(128, (int)Num(d, "WimaxOfdmaFFTSize")), used = Used(fft), sub = used + 1, dc = used / 2;
            double bw = fft * 10e6 / 1024, fs = 28 * bw / 25, df = fs / fft, ts = 1.125 / df;     // a cyclic prefix of 1/8
            double frame = Num(d, "WimaxOfdmaFrameDuration"), ratio = Num(d, "WimaxOfdmaDownlinkRatio") / 100;
            double atten = Attenuation(d), tx = Math.Sqrt(Math.Pow(10, TransmitterRce / 10) / 2);
            double noiseDensity = -174 + NoiseFigure + atten;
            // Noise to signal power on a subcarrier (a data subcarrier carries unit power).
            double nsr = Math.Pow(10, (noiseDensity + 10 * Math.Log10(df) - (InputPower - 10 * Math.Log10(used))) / 10);
            double sigma = Math.Sqrt(nsr / 2);

            // The zone analysed: the symbols of the downlink after the preamble, or of the uplink.
            int subframe = Math.Max(1, (int)((isBase ? ratio : 1 - ratio) * frame / ts) - 1);
            int offset = !Flag(d, "SetupZoneOffsetAuto") && Num(d, "SetupZoneOffset") > 0 ? Math.Min(subframe - 1, (int)Num(d, "SetupZoneOffset")) : 0;
            int symbols = !Flag(d, "SetupZoneIntervalAuto") && Num(d, "SetupZoneInterval") > 0 ? Math.Min(subframe - offset, (int)Num(d, "SetupZoneInterval")) : subframe - offset;
            double[] states = States(((IDataObject)d[isBase ? "SetupUniformZoneModTypeBs" : "SetupUniformZoneModTypeMs"]).Value.ToString());
            bool pilotsIn = !Equals(((IDataObject)d["SetupPilotInRceResult"]).Value, PilotInRceResult.Exclude);
            int frames = Flag(d, "Average State") ? Math.Max(1, (int)Num(d, "Average Number")) : 1;
            // The generator is seeded with a count of the measurements made so far in the process.
            // Every run of the process therefore gives the same results, measurement by
            // measurement. A real analyzer's results follow the signal it captured, not how many
            // measurements came before.
            Random random = new Random(++_frames);

            int n = symbols * sub;
            float[] iq = new float[2 * n], err = new float[n], pow = new float[n];
            int[] burst = new int[n];
            var stats = new Dictionary<string, List<double>>();
            Action<string, double> add = (key, v) => { if (!stats.ContainsKey(key)) stats[key] = new List<double>(); stats[key].Add(v); };
            double[] chanRe = new double[sub], chanIm = new double[sub];
            int pkSymb = 0, pkCarr = 0, pkSymbMax = 0, pkCarrMax = 0;
            double pkMax = -1;
            for (int f = 0; f < frames; f++) {
                double errData = 0, refData = 0, errPilot = 0, refPilot = 0, dcPow = 0, peak = 0, corrRe = 0, corrIm = 0, yy = 0, xx = 0;
                double meanRe = 0, meanIm = 0, ii = 0, qq = 0, iq2 = 0;
                int dataCount = 0, pilotCount = 0, pkS = 0, pkK = 0;
                double[] symPhase = new double[symbols];
                double[,] half = new double[2, 2 * sub];
                for (int s = 0; s < symbols; s++) {
                    double symRe = 0, symIm = 0;
                    for (int j = 0; j < sub; j++) {
                        double xr = 0, xi = 0;
                        bool pilot = false;
                        if (j != dc) {
                            int u = j < dc ? j : j - 1, c = u % 14;
                            pilot = (s + offset) % 2 == 0 ? c == 4 || c == 8 : c == 0 || c == 12;
                            if (pilot) xr = random.Next(2) == 0 ? PilotAmplitude : -PilotAmplitude;
                            else { int k = random.Next(states.Length / 2); xr = states[2 * k]; xi = states[2 * k + 1]; }
                        }
                        double a = Math.Sqrt(xr * xr + xi * xi) * tx;
                        // Each received point is the ideal point plus two Gaussian errors. One is
                        // scaled to the point's amplitude, for the transmitter's error. The other,
                        // sigma, is the receiver's noise. No frequency offset, phase drift, timing
                        // offset, IQ offset, gain imbalance or quadrature error is applied to the
                        // signal. So the frequency error, time offset, symbol clock, IQ offset,
                        // gain imbalance, quadrature error and skew computed below come from
                        // random noise alone and stay near zero. A real transmitter can carry any
                        // of these.
                        double yr = xr + a * Gauss(random) + sigma * Gauss(random), yi = xi + a * Gauss(random) + sigma * Gauss(random);
                        double er = yr - xr, ei = yi - xi, e2 = er * er + ei * ei, x2 = xr * xr + xi * xi;
                        if (j == dc) dcPow += yr * yr + yi * yi;
                        else if (pilot) {
                            errPilot += e2; refPilot += x2; pilotCount++;
                            symRe += yr * xr + yi * xi; symIm += yi * xr - yr * xi;
                        } else {
                            errData += e2; refData += x2; dataCount++;
                            meanRe += er; meanIm += ei; ii += yr * yr; qq += yi * yi; iq2 += yr * yi;
                        }
                        if (j != dc && (pilotsIn || !pilot)) {
                            if (e2 > peak) { peak = e2; pkS = s; pkK = j - dc; }
                            corrRe += yr * xr + yi * xi; corrIm += yi * xr - yr * xi; yy += yr * yr + yi * yi; xx += x2;
                        }
                        if (j != dc) {
                            half[s < symbols / 2 ? 0 : 1, 2 * j] += yr * xr + yi * xi;
                            half[s < symbols / 2 ? 0 : 1, 2 * j + 1] += yi * xr - yr * xi;
                        }
                        if (f == frames - 1) {
                            int p = s * sub + j;
                            iq[2 * p] = (float)yr; iq[2 * p + 1] = (float)yi;
                            err[p] = (float)Math.Sqrt(e2);
                            pow[p] = (float)(InputPower - 10 * Math.Log10(used) + 10 * Math.Log10(Math.Max(1e-20, yr * yr + yi * yi)));
                            burst[p] = j == dc ? -1 : pilot ? PilotStatus : 1;
                            if (j != dc && x2 > 0) { chanRe[j] += (yr * xr + yi * xi) / x2; chanIm[j] += (yi * xr - yr * xi) / x2; }
                        }
                    }
                    symPhase[s] = Math.Atan2(symIm, symRe);
                }
                double rceRef = pilotsIn ? refData + refPilot : refData, rceErr = pilotsIn ? errData + errPilot : errData;
                double rce = rceErr / Math.Max(1e-30, rceRef), meanRef = rceRef / Math.Max(1, pilotsIn ? dataCount + pilotCount : dataCount);
                add("Rce", Db(rce)); add("Evm", 100 * Math.Sqrt(rce));
                add("PkRce", Db(peak / Math.Max(1e-30, meanRef))); add("PkEvm", 100 * Math.Sqrt(peak / Math.Max(1e-30, meanRef)));
                pkSymb = pkS + offset; pkCarr = pkK;
                if (peak / meanRef > pkMax) { pkMax = peak / meanRef; pkSymbMax = pkSymb; pkCarrMax = pkCarr; }
                double pilotRce = errPilot / Math.Max(1e-30, refPilot);
                add("PilotRce", Db(pilotRce)); add("PilotEvm", 100 * Math.Sqrt(pilotRce));
                double unmod = dcPow / Math.Max(1, symbols) / Math.Max(1e-30, refData / Math.Max(1, dataCount));
                add("UnmodRce", Db(unmod)); add("UnmodEvm", 100 * Math.Sqrt(unmod));
                // Frequency error: the pilots' phase drift over the symbols; timing: the phase slope over the subcarriers.
                add("FreqErr", Slope(symPhase) / (2 * Math.PI * ts));
                double tau1 = Timing(half, 0, sub, dc, df), tau2 = Timing(half, 1, sub, dc, df);
                double tau = (tau1 + tau2) / 2;
                add("TimeOffset", tau);
                add("SymbClock", symbols > 1 ? (tau2 - tau1) / (symbols / 2 * ts) * 1e6 : 0);
                add("IqOffset", Db((meanRe * meanRe + meanIm * meanIm) / Math.Max(1, dataCount) / Math.Max(1, dataCount) / Math.Max(1e-30, refData / Math.Max(1, dataCount))));
                add("GainImb", 10 * Math.Log10(Math.Max(1e-30, ii) / Math.Max(1e-30, qq)));
                double quad = Math.Asin(Math.Max(-1, Math.Min(1, 2 * iq2 / Math.Max(1e-30, ii + qq))));
                add("QuadErr", quad * 180 / Math.PI);
                add("Skew", quad / (Math.PI * bw));
                add("SyncCorr", 100 * (corrRe * corrRe + corrIm * corrIm) / Math.Max(1e-30, yy * xx));
                add("Power", InputPower + 10 * Math.Log10(Math.Max(1e-30, yy / Math.Max(1e-30, xx))));
                Preamble(random, sigma, tx, used, (int)Num(d, "SetupPreambleIndex"), add);
            }

            Set(d, "ResBebopZoneNumSubcarriers", sub);
            Set(d, "ParamRegionIntervalInSymbol", symbols);
            Set(d, "ParamRegionOffsetInTime", (offset + (isBase ? 1 : 0)) * ts);
            Set(d, "ParamRegionIntervalInTime", symbols * ts);
            SetList(d, "ResIqMeas", iq);
            SetList(d, "ResSymbolErrorVec", err);
            SetList(d, "ResSymbolPowerVec", pow);
            SetList(d, "ResSymbolPowerInDBMVec", pow);
            ((SAListParameter<int>)d["ResBebopDataBurstV"]).Value = burst;
            SetList(d, "ResBebopStatePosV", Array.ConvertAll(states, v => (float)v));

            // The last frame's figures, and the averages, maxima (by magnitude) and deviations over the frames.
            foreach (string[] r in new[] {
                new[] { "Rce", "ResRmsRce", "ResRmsRceAvg", "ResRmsRceMax", "ResRmsRceSD" }, new[] { "Evm", "ResRmsEvm", "ResRmsEvmAvg", "ResRmsEvmMax", "ResRmsEVMSD" },
                new[] { "PkRce", "ResPkRce", "ResPkRceAvg", "ResPkRceMax", "ResPkRceSD" }, new[] { "PkEvm", "ResPkEvm", "ResPkEvmAvg", "ResPkEvmMax", "ResPkEvmSD" },
                new[] { "PilotRce", "ResRmsPilotRce", "ResRmsPilotRceAvg", "ResRmsPilotRceMax", "ResRmsPilotRceSD" }, new[] { "PilotEvm", "ResRmsPilotEvm", "ResRmsPilotEvmAvg", "ResRmsPilotEvmMax", "ResRmsPilotEvmSD" },
                new[] { "UnmodRce", null, "ResRmsUnmodRceAvg", "ResRmsUnmodRceMax", "ResRmsUnmodRceSD" }, new[] { "UnmodEvm", null, "ResRmsUnmodEvmAvg", "ResRmsUnmodEvmMax", "ResRmsUnmodEvmSD" },
                new[] { "FreqErr", "ResFreqError", "ResFreqErrorAvg", "ResFreqErrorMax", "ResFreqErrorSD" }, new[] { "TimeOffset", "ResTimeOffset", "ResTimeOffsetAvg", "ResTimeOffsetMax", "ResTimeOffsetSD" },
                new[] { "SymbClock", "ResSymbClockErr", "ResSymbClockErrAvg", "ResSymbClockErrMax", "ResSymbClockErrSD" }, new[] { "IqOffset", "ResIqOffset", "ResIqOffsetAvg", "ResIqOffsetMax", "ResIqOffsetSD" },
                new[] { "GainImb", null, "ResIqGainImbAvg", "ResIqGainImbMax", null }, new[] { "QuadErr", null, "ResIqQuadErrAvg", "ResIqQuadErrMax", null },
                new[] { "Skew", null, "ResIqTimingSkewAvg", "ResIqTimingSkewMax", null }, new[] { "SyncCorr", "ResSyncCorr", "ResSyncCorrAvg", "ResSyncCorrMax", "ResSyncCorrSD" },
                new[] { "Power", "ResRssi", "ResRssiAvg", "ResRssiMax", "ResRssiSD" }, new[] { "Power", null, "ResTotalPowerAvg", "ResTotalPowerMax", "ResTotalPowerSD" },
                new[] { "PmblRce", null, "ResPmblRceAvg", "ResPmblRceMax", null }, new[] { "PmblRceDb", null, "ResPmblRceIndBAvg", "ResPmblRceIndBMax", null },
                new[] { "PcinrR1", null, "ResPmblPcinrR1Avg", "ResPmblPcinrR1Max", "ResPmblPcinrR1Sd" }, new[] { "PcinrR3", null, "ResPmblPcinrR3Avg", "ResPmblPcinrR3Max", "ResPmblPcinrR3Sd" },
                new[] { "Boost", null, "ResPmblBoostingAvg", "ResPmblBoostingMax", null }, new[] { "PmblErrors", null, "ResPmblNumOfErrorsAvg", "ResPmblNumOfErrorsMax", null } }) {
                List<double> v = stats[r[0]];
                if (r[1] != null) Set(d, r[1], v[v.Count - 1]);
                Set(d, r[2], Average(v));
                Set(d, r[3], r[0] == "PmblErrors" ? (object)(int)Max(v) : Max(v));
                if (r[4] != null) Set(d, r[4], Deviation(v));
            }
            Set(d, "ResPkRcePosSymb", pkSymb); Set(d, "ResPkRcePosCarr", pkCarr);
            Set(d, "ResPkRcePosSymbMax", pkSymbMax); Set(d, "ResPkRcePosCarrMax", pkCarrMax);
            Set(d, "ResTimeOffsetValid", true);

            Flatness(d, dev, sub, dc, chanRe, chanIm, symbols);
            Spectrum(d, random, used * df, bw, noiseDensity, frames);
            Waveform(d, random, isBase, frame, ratio, ts, fs, noiseDensity);
            LimitTests(d, Convert.ToInt32(((IDataObject)d["Radio Device"]).Value), Convert.ToInt32(((IDataObject)d[isBase ? "SetupUniformZoneModTypeBs" : "SetupUniformZoneModTypeMs"]).Value));
        }

        // The preamble symbol: every third used subcarrier of the segment, boosted BPSK.
        private static void Preamble(Random random, double sigma, double tx, int used, int index, Action<string, double> add) {
            // The preamble index only picks the segment here, as index / 32 % 3, which decides
            // which third of the used subcarriers is on. The BPSK value of each on subcarrier is
            // drawn at random. IEEE 802.16 instead gives each index its own fixed pseudo-noise
            // series. The preamble error count therefore counts sign flips against these random
            // values, caused by noise, rather than mismatches against the index's series.
            int segment = Math.Max(0, index) / 32 % 3, errors = 0;
            double err = 0, refp = 0, seg = 0, other = 0;
            int segCount = 0, otherCount = 0;
            for (int u = 0; u < used; u++) {
                bool on = u % 3 == segment;
                double x = on ? (random.Next(2) == 0 ? PreambleAmplitude : -PreambleAmplitude) : 0;
                double yr = x + Math.Abs(x) * tx * Gauss(random) + sigma * Gauss(random), yi = Math.Abs(x) * tx * Gauss(random) + sigma * Gauss(random), p = yr * yr + yi * yi;
                if (on) {
                    err += (yr - x) * (yr - x) + yi * yi; refp += x * x; seg += p; segCount++;
                    if (Math.Sign(yr) != Math.Sign(x)) errors++;
                } else { other += p; otherCount++; }
            }
            double noise = other / Math.Max(1, otherCount), rce = err / Math.Max(1e-30, refp);
            add("PmblRce", 100 * Math.Sqrt(rce)); add("PmblRceDb", Db(rce));
            add("PcinrR3", -Db(rce));
            add("PcinrR1", Db(Math.Max(1e-30, seg / Math.Max(1, segCount) - noise) / Math.Max(1e-30, noise)));
            add("Boost", Db(seg / Math.Max(1, segCount)));
            add("PmblErrors", errors);
        }

        // The flatness of the channel estimated from the zone's points, its masks from the limit settings, the table and its metrics.
        private static void Flatness(IDataDictionary d, int dev, int sub, int dc, double[] chanRe, double[] chanIm, int symbols) {
            double[] level = new double[sub];
            double mean = 0;
            for (int j = 0; j < sub; j++) {
                level[j] = (chanRe[j] * chanRe[j] + chanIm[j] * chanIm[j]) / Math.Max(1, symbols * symbols);
                if (j != dc) mean += level[j] / (sub - 1);
            }
            level[dc] = (level[Math.Max(0, dc - 1)] + level[Math.Min(sub - 1, dc + 1)]) / 2;
            float[] abs = new float[sub], diff = new float[sub];
            for (int j = 0; j < sub; j++) abs[j] = (float)Db(level[j] / mean);
            // Between neighbouring used subcarriers: across the DC subcarrier, which carries none, from the one before it.
            for (int j = 1; j < sub; j++) diff[j] = j == dc ? 0 : j == dc + 1 ? abs[j] - abs[Math.Max(0, j - 2)] : abs[j] - abs[j - 1];
            double meanDbm = InputPower - 10 * Math.Log10(sub - 1);
            var fetch = new List<float>();
            bool absMax = true, absMin = true, diffMax = true, diffMin = true;
            float[] aU = null, aL = null, dU = null, dL = null;
            foreach (string kind in new[] { "Abs", "Diff" }) {
                float[] trace = kind == "Abs" ? abs : diff, upper = new float[sub], lower = new float[sub];
                for (int j = 0; j < sub; j++) { upper[j] = (float)NoMask; lower[j] = (float)-NoMask; }
                bool maxPass = true, minPass = true;
                int selected = Convert.ToInt32(((IDataObject)d["Setup" + kind + "SpecOffset"]).Value);
                string m = "Mui" + kind;
                double us = Num(d, m + "UpperMaskStart"), ue = Flag(d, m + "UpperMaskStopAuto") ? us : Num(d, m + "UpperMaskStop");
                double ls = Num(d, m + "LowerMaskStart"), le = Flag(d, m + "LowerMaskStopAuto") ? ls : Num(d, m + "LowerMaskStop");
                for (int row = 0; row < 6; row++) {
                    bool mine = row == selected;
                    bool state = mine ? Flag(d, m + "OffsetState") : Row(d, "Setup" + kind + "SpecState", dev, row) != 0;
                    int start = mine ? (int)Num(d, m + "OffsetStart") : (int)Row(d, "Setup" + kind + "SpecStartSubCarrier", dev, row);
                    int stop = mine ? (int)Num(d, m + "OffsetStop") : (int)Row(d, "Setup" + kind + "SpecStopSubCarrier", dev, row);
                    int side = kind == "Diff" ? 0 : mine ? Convert.ToInt32(((IDataObject)d[m + "OffsetSide"]).Value) : (int)Row(d, "SetupAbsSpecSide", dev, row);
                    bool useUpper = mine ? Flag(d, m + "UpperMaskStartState") : Row(d, "Setup" + kind + "SpecUpperMaskState", dev, row) != 0;
                    bool useLower = mine ? Flag(d, m + "LowerMaskStartState") : Row(d, "Setup" + kind + "SpecLowerMaskState", dev, row) != 0;
                    // The side: both, the positive (Pos, Positive) or the negative subcarriers (Neg, Negative).
                    bool pos = side != (int)LimitOffsetSide.Neg && side != (int)LimitOffsetSide.Negative;
                    bool neg = side != (int)LimitOffsetSide.Pos && side != (int)LimitOffsetSide.Positive;
                    foreach (int sign in new[] { -1, 1 }) {
                        // Max and min points of the side: their level (dBm, dBc), distance to the mask, and subcarrier.
                        int maxK = 0, minK = 0;
                        double maxV = double.MinValue, minV = double.MaxValue, maxTo = 0, minTo = 0;
                        for (int k = Math.Max(1, start); state && k <= Math.Min(dc, stop); k++) {
                            int j = dc + sign * k;
                            double frac = stop > start ? (double)(k - start) / (stop - start) : 0;
                            double up = useUpper ? us + (ue - us) * frac : NoMask, low = useLower ? ls + (le - ls) * frac : -NoMask;
                            if (sign > 0 ? pos : neg) { upper[j] = (float)up; lower[j] = (float)low; }
                            if (trace[j] > maxV) { maxV = trace[j]; maxK = sign * k; maxTo = trace[j] - up; }
                            if (trace[j] < minV) { minV = trace[j]; minK = sign * k; minTo = trace[j] - low; }
                        }
                        if (maxV == double.MinValue) { maxV = minV = 0; }
                        if (state && (sign > 0 ? pos : neg)) { maxPass &= maxTo < 0; minPass &= minTo >= 0; }
                        if (kind == "Abs") fetch.AddRange(new[] { (float)(meanDbm + maxV), (float)maxV, (float)maxTo, maxK, (float)(meanDbm + minV), (float)minV, (float)minTo, minK });
                        else fetch.AddRange(new[] { (float)maxV, (float)maxTo, maxK, (float)minV, (float)minTo, minK });
                    }
                }
                // The DC subcarrier, in no offset, takes the masks of its neighbours (the nearer limit), so that the mask lines run on across it.
                if (dc > 0 && dc < sub - 1) { upper[dc] = Math.Min(upper[dc - 1], upper[dc + 1]); lower[dc] = Math.Max(lower[dc - 1], lower[dc + 1]); }
                if (kind == "Abs") { aU = upper; aL = lower; absMax = maxPass; absMin = minPass; } else { dU = upper; dL = lower; diffMax = maxPass; diffMin = minPass; }
                // The extremes over the used subcarriers, and their distance to the mask there.
                int hi = -1, lo = -1;
                for (int j = kind == "Diff" ? 1 : 0; j < sub; j++) {
                    if (j == dc) continue;
                    if (hi < 0 || trace[j] > trace[hi]) hi = j;
                    if (lo < 0 || trace[j] < trace[lo]) lo = j;
                }
                if (kind == "Abs") {
                    Set(d, "ResMaxAbsFlatness_dBm", meanDbm + trace[hi]); Set(d, "ResMaxAbsFlatness_dBc", (double)trace[hi]);
                    Set(d, "ResMinAbsFlatness_dBm", meanDbm + trace[lo]); Set(d, "ResMinAbsFlatness_dBc", (double)trace[lo]);
                } else {
                    Set(d, "ResMaxDiffFlatness_dB", (double)trace[hi]); Set(d, "ResMinDiffFlatness_dB", (double)trace[lo]);
                }
                Set(d, "ResMax" + kind + "Flatness_Index", hi - dc); Set(d, "ResMin" + kind + "Flatness_Index", lo - dc);
                Set(d, "ResMax" + kind + "Flatness_dBLimit", (double)(trace[hi] - upper[hi]));
                Set(d, "ResMin" + kind + "Flatness_dBLimit", (double)(trace[lo] - lower[lo]));
            }
            SetList(d, "ResAbsSpecFlatnessVec", abs);
            SetList(d, "ResAbsSpecFlatnesUpperMaskVec", aU);
            SetList(d, "ResAbsSpecFlatnessLowerMaskVec", aL);
            SetList(d, "ResDiffSpecFlatnessVec", diff);
            SetList(d, "ResDiffSpecFlatnessUpperMaskVec", dU);
            SetList(d, "ResDiffSpecFlatnessLowerMaskVec", dL);
            ((SAListParameterArray<float>)d["MeasReadFetch"])[21].Value = fetch.ToArray();
            Set(d, "LimitTestSpecFlatAbsMax", absMax ? LimitTestResult.Pass : LimitTestResult.Fail);
            Set(d, "LimitTestSpecFlatAbsMin", absMin ? LimitTestResult.Pass : LimitTestResult.Fail);
            Set(d, "LimitTestSpecFlatDiffMax", diffMax ? LimitTestResult.Pass : LimitTestResult.Fail);
            Set(d, "LimitTestSpecFlatDiffMin", diffMin ? LimitTestResult.Pass : LimitTestResult.Fail);
        }

        // The averaged spectrum across the span: the signal's flat band at the center frequency over the noise; its channel power and 99 % bandwidth.
        private static void Spectrum(IDataDictionary d, Random random, double occupied, double bw, double noiseDensity, int averages) {
            double cf = Num(d, "Center Frequency"), span = Math.Max(1, Num(d, "Span")), bin = span / SpectrumPoints, start = cf - span / 2;
            double signal = Math.Pow(10, InputPower / 10) / occupied, noise = Math.Pow(10, noiseDensity / 10);
            double[] lin = new double[SpectrumPoints];
            float[] trace = new float[SpectrumPoints];
            double total = 0, channel = 0;
            for (int i = 0; i < SpectrumPoints; i++) {
                double f0 = start + i * bin, overlap = Math.Max(0, Math.Min(f0 + bin, cf + occupied / 2) - Math.Max(f0, cf - occupied / 2));
                double sum = 0;
                // Each spectrum point is the model's flat signal band plus the noise density,
                // times the mean of `averages` exponential draws. This stands in for the scatter
                // of a measured power spectrum, which shrinks as more frames are averaged. A real
                // analyzer's trace shows the input's actual spectrum, with its shape, skirts and
                // spurs. This model has a sharp-edged flat band and nothing outside it but noise.
                for (int a = 0; a < averages; a++) sum += -Math.Log(1 - random.NextDouble());
                lin[i] = (signal * overlap + noise * bin) * sum / averages;
                trace[i] = (float)(10 * Math.Log10(lin[i]));
                total += lin[i];
                if (Math.Abs(f0 + bin / 2 - cf) <= bw / 2) channel += lin[i];
            }
            double acc = 0, lo = start, hi = start + span;
            for (int i = 0; i < SpectrumPoints; i++) { acc += lin[i]; if (acc >= 0.005 * total) { lo = start + i * bin; break; } }
            acc = 0;
            for (int i = SpectrumPoints - 1; i >= 0; i--) { acc += lin[i]; if (acc >= 0.005 * total) { hi = start + (i + 1) * bin; break; } }
            ((SAListParameterArray<float>)d["MeasReadFetch"])[19].Value = trace;
            Set(d, "ResChannelPower", 10 * Math.Log10(Math.Max(1e-30, channel)));
            Set(d, "ResOccupiedBw", hi - lo);
        }

        // Power vs time from 50 us before the frame: the set link's subframe on (OFDM power with its peaks), the rest at the noise.
        private static void Waveform(IDataDictionary d, Random random, bool isBase, double frame, double ratio, double ts, double fs, double noiseDensity) {
            double dt = Num(d, "SetupSamplingInterval");
            if (dt <= 0) dt = 1 / fs;
            double length = frame * Math.Max(1, Num(d, "SetupCaptureInterval")) + 50e-6;
            int n = (int)Math.Min(200000, Math.Max(2, length / dt));
            double signal = Math.Pow(10, InputPower / 10), noise = Math.Pow(10, (noiseDensity + 10 * Math.Log10(fs)) / 10), t0 = Num(d, "ResTimeOffset");
            float[] trace = new float[n];
            for (int i = 0; i < n; i++) {
                double t = -50e-6 + i * dt - t0, tf = t - Math.Floor(t / frame) * frame, dl = ratio * frame;
                // The burst pattern is fixed. In the downlink (base station), the signal is on
                // from the frame start for the downlink ratio of the frame. In the uplink, it
                // starts one symbol after the downlink ends and stops half a symbol before the
                // frame ends. These gaps are this model's own choice, not settings. Each sample is
                // the on power (or none) plus noise, times one exponential draw, so peaks appear
                // at random rather than following a real OFDM waveform.
                bool on = isBase ? tf < dl : tf >= dl + ts && tf < frame - ts / 2;
                trace[i] = (float)(10 * Math.Log10(((on ? signal : 0) + noise) * -Math.Log(1 - random.NextDouble())));
            }
            ((SAListParameterArray<float>)d["MeasReadFetch"])[20].Value = trace;
        }

        // Each limit test against its limit for the radio device (the limit menus' element of the device's value), when its limit is on; the overall pass.
        private static void LimitTests(IDataDictionary d, int dev, int mod) {
            double cf = Math.Max(1, Num(d, "Center Frequency"));
            Test(d, "LimitTestFreqErr", "SetupFreqErrLimit", dev, Math.Abs(Num(d, "ResFreqErrorMax")) / cf * 1e6);
            Test(d, "LimitTestIqOffset", "SetupIqOffsetLimit", dev, Num(d, "ResIqOffsetMax"));
            Test(d, "LimitTestPeakRce", "SetupPeakRceLimit", dev, Num(d, "ResPkRceMax"));
            Test(d, "LimitTestPilotRce", "SetupPilotRceLimit", dev, Num(d, "ResRmsPilotRceMax"));
            Test(d, "LimitTestTimeOffset", "SetupTimeOffsetLimit", dev, Math.Abs(Num(d, "ResTimeOffsetMax")));
            // The RMS RCE: against the limit of the zone's modulation and code rate, and the composite limit when it is on.
            string name = "SetupRmsRce" + RceLimits[mod] + "Limit";
            double rce = Num(d, "ResRmsRceMax");
            bool on = Element(d, "SetupRmsRceLimitState", dev), composite = Element(d, "SetupRmsRceCompositeLimitState", dev);
            bool pass = rce <= ElementValue(d, name, dev) && (!composite || rce <= ElementValue(d, "SetupRmsRceCompositeLimit", dev));
            Set(d, "LimitTestRmsRce", on || composite ? (pass ? LimitTestResult.Pass : LimitTestResult.Fail) : LimitTestResult.Undefined);
            Set(d, "LimitTestPreambleErrors", Num(d, "ResPmblNumOfErrorsMax") == 0 ? LimitTestResult.Pass : LimitTestResult.Fail);
            bool all = true;
            foreach (string t in new[] { "FreqErr", "IqOffset", "PeakRce", "PilotRce", "TimeOffset", "RmsRce", "SpecFlatAbsMax", "SpecFlatAbsMin", "SpecFlatDiffMax", "SpecFlatDiffMin" })
                all &= !Equals(((IDataObject)d["LimitTest" + t]).Value, LimitTestResult.Fail);
            Set(d, "LimitTest", all);
        }

        private static void Test(IDataDictionary d, string result, string limit, int dev, double value) {
            LimitTestResult r = !Element(d, limit + "State", dev) ? LimitTestResult.Undefined : value <= ElementValue(d, limit, dev) ? LimitTestResult.Pass : LimitTestResult.Fail;
            Set(d, result, r);
        }

        private static bool Element(IDataDictionary d, string name, int i) { return Convert.ToBoolean(((IParameterArray)d[name])[i].Value); }

        private static double ElementValue(IDataDictionary d, string name, int i) { return Convert.ToDouble(((IParameterArray)d[name])[i].Value); }

        /// <summary>The input attenuation in use, dB.</summary>
        internal static double Attenuation(IDataDictionary d) {
            return Num(d, "Mechanical Atten") + (Flag(d, "Electrical Atten State") ? Num(d, "Electrical Atten") : 0);
        }

        // Used subcarriers (DC aside) of the FFT size, as the PUSC permutation takes them.
        private static int Used(int fft) { return fft == 128 ? 84 : fft * 105 / 128; }

        /// <summary>The states of the modulation, unit mean power, I and Q interleaved.</summary>
        private static double[] States(string mod) {
            int side = mod.StartsWith("QAM64") ? 8 : mod.StartsWith("QAM16") ? 4 : 2;
            double scale = Math.Sqrt(2.0 * (side * side - 1) / 3.0);
            double[] s = new double[2 * side * side];
            for (int i = 0, p = 0; i < side; i++)
                for (int q = 0; q < side; q++, p += 2) { s[p] = (2 * i - side + 1) / scale; s[p + 1] = (2 * q - side + 1) / scale; }
            return s;
        }

        private static double Timing(double[,] c, int half, int sub, int dc, double df) {
            var ph = new List<double>();
            var k = new List<double>();
            for (int j = 0; j < sub; j++) {
                if (j == dc || c[half, 2 * j] == 0 && c[half, 2 * j + 1] == 0) continue;
                ph.Add(Math.Atan2(c[half, 2 * j + 1], c[half, 2 * j])); k.Add(j - dc);
            }
            return -Fit(k.ToArray(), ph.ToArray()) / (2 * Math.PI * df);
        }

        private static double Slope(double[] y) {
            double[] x = new double[y.Length];
            for (int i = 0; i < x.Length; i++) x[i] = i;
            return Fit(x, y);
        }

        private static double Fit(double[] x, double[] y) {
            if (x.Length < 2) return 0;
            double mx = Average(new List<double>(x)), my = Average(new List<double>(y)), sxy = 0, sxx = 0;
            for (int i = 0; i < x.Length; i++) { sxy += (x[i] - mx) * (y[i] - my); sxx += (x[i] - mx) * (x[i] - mx); }
            return sxx > 0 ? sxy / sxx : 0;
        }

        private static double Gauss(Random r) { return Math.Sqrt(-2 * Math.Log(1 - r.NextDouble())) * Math.Cos(2 * Math.PI * r.NextDouble()); }

        private static double Db(double ratio) { return 10 * Math.Log10(Math.Max(1e-30, ratio)); }

        private static double Average(List<double> v) { double s = 0; foreach (double x in v) s += x; return v.Count > 0 ? s / v.Count : 0; }

        private static double Max(List<double> v) { double m = v[0]; foreach (double x in v) if (Math.Abs(x) > Math.Abs(m)) m = x; return m; }

        private static double Deviation(List<double> v) {
            double m = Average(v), s = 0;
            foreach (double x in v) s += (x - m) * (x - m);
            return v.Count > 1 ? Math.Sqrt(s / (v.Count - 1)) : 0;
        }

        private static double Num(IDataDictionary d, string name) { return Convert.ToDouble(((IDataObject)d[name]).Value); }

        private static bool Flag(IDataDictionary d, string name) { return Convert.ToBoolean(((IDataObject)d[name]).Value); }

        private static void Set(IDataDictionary d, string name, object value) { ((IDataObject)d[name]).Value = value; }

        private static void SetList(IDataDictionary d, string name, float[] values) { ((SAListParameter<float>)d[name]).Value = values; }

        private static float[] Floats(IDataDictionary d, string name) { return ((SAListParameter<float>)d[name]).Value.ToArray(); }

        private static float[] List(IDataDictionary d, int index) { return ((SAListParameterArray<float>)d["MeasReadFetch"])[index].Value.ToArray(); }

        private static void Rows(IDataDictionary d, string name, int dev, params int[] rows) {
            ((IDataObject)((ListParameterArray)d[name])[dev]).Value = Array.ConvertAll(rows, r => (double)r);
        }

        private static double Row(IDataDictionary d, string name, int dev, int row) {
            ParameterList rows = ((ListParameterArray)d[name])[dev].Value;
            return row < rows.Length ? Convert.ToDouble(rows[row]) : 0;
        }
    }
}
