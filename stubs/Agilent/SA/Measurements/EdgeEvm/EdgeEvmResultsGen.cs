// Stand-in for the host's EDGE EVM results: bursts computed from the measurement's settings. The symbols come from a shift
// register seeded with the training sequence code (the midamble) and the burst's number (the data), mapped on the set
// modulation (normal burst: 8PSK, 16QAM or 32QAM; higher symbol rate burst: QPSK, 16QAM or 32QAM). Each burst is received
// with a small magnitude and phase ripple, an amplitude droop (removed when droop compensation is on), an I/Q origin offset,
// noise, and the timing error the burst sync leaves (none on the training sequence, more on the RF amplitude, most with
// none). From these follow the EVM, magnitude and phase error per symbol, their max and min hold over the averaged bursts,
// the I/Q vectors (rotated as sent, and derotated), the demodulated symbols, the metrics and the limits' verdicts.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EdgeEvm {
    public class EdgeEvmResultsGen {
        /// <summary>Result traces: EVM, magnitude and phase error (0-2), I/Q vector as sent (5, I,Q pairs), demodulated
        /// symbols (7), derotated I/Q vector (9), max hold (10-12) and min hold (13-15) of the three errors, the two
        /// sub-channels' bits of an AQPSK burst (16, 17), the limits' verdicts (25).</summary>
        public const int Traces = 26;
        public const int MaxHold = 10, MinHold = 13, IqVector = 5, IqDerotated = 9;

        /// <summary>The settings the results are computed from.</summary>
        public static readonly string[] Settings = { "TSC", "BurstType", "ModScheme", "ModSchemeHsr", "Burst Sync", "Average State",
            "Average Number", "DroopComp", "Radio Device", "BTSType", "TestCondition", "Center Frequency" };

        private readonly IDataDictionary _d;

        public EdgeEvmResultsGen(IDataDictionary d) {
            _d = d;
        }

        private SAListParameterArray<double> TraceArray { get { return (SAListParameterArray<double>)_d["TraceArray"]; } }

        public double[] Trace(int index) {
            return TraceArray[index].Value;
        }

        /// <summary>The result trace a marker on the given trace reads: the polar markers read the I/Q vector.</summary>
        public static int TraceIndexOf(MarkerTrace trace) {
            switch (trace) {
                case MarkerTrace.Evm: return 0;
                case MarkerTrace.MagError: return 1;
                case MarkerTrace.PhaseError: return 2;
                case MarkerTrace.MaxEvm: return MaxHold;
                case MarkerTrace.MaxMagError: return MaxHold + 1;
                case MarkerTrace.MaxPhaseError: return MaxHold + 2;
                case MarkerTrace.MinEvm: return MinHold;
                case MarkerTrace.MinMagError: return MinHold + 1;
                case MarkerTrace.MinPhaseError: return MinHold + 2;
                default: return IqVector;
            }
        }

        private T Get<T>(string name) { return _d.SafeGet<T>(name); }
        private double Value(string name) { return Get<IDoubleParameter>(name).Value; }
        private void Set(string name, double value) { Get<IDoubleParameter>(name).Value = value; }

        public void Compute() {
            bool hsr = (GsmBurstType)Get<IEnumParameter>("BurstType").Value == GsmBurstType.Hsr;
            string scheme;
            int points;
            double rotation;
            if (hsr) {
                GsmHsrModSchemeType m = (GsmHsrModSchemeType)Get<IEnumParameter>("ModSchemeHsr").Value;
                scheme = m == GsmHsrModSchemeType.QPSK ? "HB QPSK" : m == GsmHsrModSchemeType.QAM32 ? "HB 32QAM" : "HB 16QAM";
                points = m == GsmHsrModSchemeType.QPSK ? 4 : m == GsmHsrModSchemeType.QAM32 ? 32 : 16;
            } else {
                GsmModSchemeType m = (GsmModSchemeType)Get<IEnumParameter>("ModScheme").Value;
                scheme = m == GsmModSchemeType._16Qam ? "NB 16QAM" : m == GsmModSchemeType._32Qam ? "NB 32QAM" : "NB 8PSK";
                points = m == GsmModSchemeType._16Qam ? 16 : m == GsmModSchemeType._32Qam ? 32 : 8;
            }
            rotation = points == 8 ? 3 * Math.PI / 8 : points == 32 ? -Math.PI / 4 : Math.PI / 4;
            int symbols = hsr ? 169 : 148, midOffset = hsr ? 69 : 61, midLength = hsr ? 31 : 26;
            double symbolRate = hsr ? 325e3 : 270833.333;
            double[] ci, cq;
            Constellation(points, out ci, out cq);

            GsmBurstSyncType sync = (GsmBurstSyncType)Get<IEnumParameter>("Burst Sync").Value;
            double tau = sync == GsmBurstSyncType.TrainingSeq ? 0 : sync == GsmBurstSyncType.Polar ? 0.05 : sync == GsmBurstSyncType.RfAmptd ? 0.12 : 0.35;
            bool droopComp = Get<IBooleanParameter>("DroopComp").Value;
            int bursts = Get<IBooleanParameter>("Average State").Value ? Get<IIntParameter>("Average Number").Value : 1;
            int tsc = Get<IIntParameter>("TSC").Value;
            double fc = Get<IFrequencyParameter>("Center Frequency").Value;
            const double droopPerSymbol = -0.002, offset = 0.01;

            double[] evm = null, mag = null, phase = null, iq = null, iqDerotated = null, demod = null;
            double[][] max = { new double[symbols], new double[symbols], new double[symbols] };
            double[][] min = { new double[symbols], new double[symbols], new double[symbols] };
            double sumRms = 0, sumPeak = 0, sum95 = 0, sumMag = 0, sumPhRms = 0, sumPhPeak = 0, sumFreq = 0;
            double maxRms = 0, maxPeak = 0, maxMag = 0, maxPhRms = 0, maxPhPeak = 0, maxFreq = 0, peakSym = 0, phPeakSym = 0;
            for (int b = 0; b < bursts; b++) {
                // The symbols: the midamble from the training sequence code, the rest from the burst's number.
                int[] sym = new int[symbols];
                int bitsPerSymbol = (int)Math.Round(Math.Log(points, 2));
                int midReg = 0x15A ^ (tsc * 37 + 11), dataReg = 0x0F3 ^ (tsc * 101 + b * 7919 + 1);
                for (int k = 0; k < symbols; k++) {
                    bool mid = k >= midOffset && k < midOffset + midLength;
                    int v = 0;
                    for (int i = 0; i < bitsPerSymbol; i++)
                        v = (v << 1) | (mid ? Shift(ref midReg) : Shift(ref dataReg));
                    sym[k] = v;
                }
                evm = new double[symbols]; mag = new double[symbols]; phase = new double[symbols];
                iq = new double[2 * symbols]; iqDerotated = new double[2 * symbols]; demod = new double[symbols];
                uint noise = (uint)(tsc * 7 + b * 131 + 17);
                for (int k = 0; k < symbols; k++) {
                    double si = ci[sym[k]], sq = cq[sym[k]];
                    int next = sym[Math.Min(k + 1, symbols - 1)];
                    // The timing error mixes in the next symbol; then the ripples, the droop, the origin offset and noise.
                    double ti = (1 - tau) * si + tau * ci[next], tq = (1 - tau) * sq + tau * cq[next];
                    double gain = (1 + 0.01 * Math.Cos(2 * Math.PI * k / 53)) * (droopComp ? 1 : Math.Pow(10, droopPerSymbol * k / 20));
                    double ph = 1.5 * Math.PI / 180 * Math.Sin(2 * Math.PI * k / 37 + b);
                    double ri = gain * (ti * Math.Cos(ph) - tq * Math.Sin(ph)) + offset + 0.02 * Gauss(ref noise);
                    double rq = gain * (ti * Math.Sin(ph) + tq * Math.Cos(ph)) + 0.02 * Gauss(ref noise);
                    evm[k] = 100 * Math.Sqrt((ri - si) * (ri - si) + (rq - sq) * (rq - sq));
                    mag[k] = 100 * (Math.Sqrt(ri * ri + rq * rq) - Math.Sqrt(si * si + sq * sq));
                    phase[k] = 180 / Math.PI * Math.Atan2(rq * si - ri * sq, ri * si + rq * sq);
                    iqDerotated[2 * k] = ri;
                    iqDerotated[2 * k + 1] = rq;
                    double rot = rotation * k;
                    iq[2 * k] = ri * Math.Cos(rot) - rq * Math.Sin(rot);
                    iq[2 * k + 1] = ri * Math.Sin(rot) + rq * Math.Cos(rot);
                    demod[k] = sym[k];
                    double[] now = { evm[k], mag[k], phase[k] };
                    for (int t = 0; t < 3; t++) {
                        max[t][k] = b == 0 ? now[t] : Math.Max(max[t][k], now[t]);
                        min[t][k] = b == 0 ? now[t] : Math.Min(min[t][k], now[t]);
                    }
                }
                double rms = Rms(evm), magRms = Rms(mag), phRms = Rms(phase);
                int pk = PeakIndex(evm), phPk = PeakIndex(phase);
                double[] sorted = (double[])evm.Clone();
                Array.Sort(sorted);
                double freq = fc * 1e-8 * (1 + 0.1 * Math.Sin(b));
                sumRms += rms; sumPeak += evm[pk]; sum95 += sorted[(int)(0.95 * (symbols - 1))]; sumMag += magRms;
                sumPhRms += phRms; sumPhPeak += Math.Abs(phase[phPk]); sumFreq += freq;
                maxRms = Math.Max(maxRms, rms); maxMag = Math.Max(maxMag, magRms); maxPhRms = Math.Max(maxPhRms, phRms);
                maxFreq = Math.Max(maxFreq, Math.Abs(freq));
                if (evm[pk] >= maxPeak) { maxPeak = evm[pk]; peakSym = pk; }
                if (Math.Abs(phase[phPk]) >= maxPhPeak) { maxPhPeak = Math.Abs(phase[phPk]); phPeakSym = phPk; }
            }

            SAListParameterArray<double> traces = TraceArray;
            traces[0].Value = evm;
            traces[1].Value = mag;
            traces[2].Value = phase;
            traces[IqVector].Value = iq;
            traces[7].Value = demod;
            traces[IqDerotated].Value = iqDerotated;
            for (int t = 0; t < 3; t++) {
                traces[MaxHold + t].Value = max[t];
                traces[MinHold + t].Value = min[t];
            }
            traces[16].Value = new double[0];
            traces[17].Value = new double[0];

            double iqOffset = 20 * Math.Log10(offset);
            Set("SresEvmRms", sumRms / bursts); Set("SresEvmRmsMax", maxRms);
            Set("SresEvmPeak", sumPeak / bursts); Set("SresEvmPeakMax", maxPeak); Set("SresEvmPeakSym", peakSym);
            Set("SresEvm95th", sum95 / bursts);
            Set("SresMagErr", sumMag / bursts); Set("SresMagErrMax", maxMag);
            Set("SresPhaseErrRms", sumPhRms / bursts); Set("SresPhaseErrRmsMax", maxPhRms);
            Set("SresPhaseErrPeak", sumPhPeak / bursts); Set("SresPhaseErrPeakMax", maxPhPeak); Set("SresPhaseErrPeakSym", phPeakSym);
            Set("SresFreqErr", sumFreq / bursts); Set("SresFreqErrMax", maxFreq);
            Set("SresIqOffset", iqOffset); Set("SresIqOffsetMax", iqOffset);
            Set("SresAmpDroop", droopPerSymbol * symbols);
            Set("SresT0OffsetSym", tau); Set("SresT0Offset", tau / symbolRate);
            Set("SresAMPMOffsetSym", 0); Set("SresAMPMOffset", 0);
            Set("SresTsc", tsc);
            Set("SresMidambleOffset", midOffset); Set("SresMidambleLength", midLength);
            Get<IStringParameter>("SresModScheme").Value = scheme;
            if (Get<IBooleanParameter>("Average State").Value)
                Get<IIntParameter>("Average Counter").Value = bursts;

            // The limits of the radio device, test condition and modulation (EVM in %, origin offset in dB, frequency in ppm).
            bool ms = Get<IEnumParameter<RadioDevice>>("Radio Device").Value == RadioDevice.Ms;
            string cond = (TestConditionType)Get<IEnumParameter>("TestCondition").Value == TestConditionType.Normal ? "Normal" : "Extreme";
            string dev = ms ? "Ms" : "Bts";
            string suffix = scheme == "NB 8PSK" ? "" : (hsr ? "Hsr" : "Nsr") + (points == 4 ? "Qpsk" : points == 16 ? "Qam16" : "Qam32");
            string freqDev = !ms && (GsmBtsType)Get<IEnumParameter>("BTSType").Value == GsmBtsType.Pico ? "BtsPico" : dev;
            traces[25].Value = new double[] {
                sumRms / bursts > Value("LimitEvmRms" + dev + cond + suffix) ? 1 : 0,
                maxPeak > Value("LimitEvmPeak" + dev + cond) ? 1 : 0,
                sum95 / bursts > Value("LimitEvm95percent" + dev + cond) ? 1 : 0,
                iqOffset > Value("LimitIqOffset" + dev + cond) ? 1 : 0,
                maxFreq > Value("LimitFreqErr" + freqDev + cond) * 1e-6 * fc ? 1 : 0,
                0, 0,
            };
        }

        /// <summary>The points of an M-point constellation, of mean power 1: PSK on a circle, QAM on a square grid (32: less its corners).</summary>
        private static void Constellation(int points, out double[] ci, out double[] cq) {
            ci = new double[points];
            cq = new double[points];
            if (points <= 8) {
                for (int i = 0; i < points; i++) {
                    double a = 2 * Math.PI * i / points + (points == 4 ? Math.PI / 4 : 0);
                    ci[i] = Math.Cos(a);
                    cq[i] = Math.Sin(a);
                }
                return;
            }
            int side = points == 16 ? 4 : 6, n = 0;
            double power = 0;
            for (int x = 0; x < side; x++)
                for (int y = 0; y < side; y++) {
                    double i = x - (side - 1) / 2.0, q = y - (side - 1) / 2.0;
                    if (points == 32 && Math.Abs(i) == 2.5 && Math.Abs(q) == 2.5) continue;
                    ci[n] = i; cq[n] = q; power += i * i + q * q; n++;
                }
            double scale = 1 / Math.Sqrt(power / points);
            for (int i = 0; i < points; i++) { ci[i] *= scale; cq[i] *= scale; }
        }

        private static int Shift(ref int reg) {
            int bit = ((reg >> 8) ^ (reg >> 4)) & 1;
            reg = ((reg << 1) | bit) & 0x1FF;
            return bit;
        }

        /// <summary>A number of about unit variance: a sum of uniform draws of a linear congruential generator.</summary>
        private static double Gauss(ref uint state) {
            double sum = 0;
            for (int i = 0; i < 12; i++) {
                state = state * 1664525 + 1013904223;
                sum += state / 4294967296.0;
            }
            return sum - 6;
        }

        private static double Rms(double[] v) {
            double s = 0;
            foreach (double x in v) s += x * x;
            return Math.Sqrt(s / v.Length);
        }

        private static int PeakIndex(double[] v) {
            int best = 0;
            for (int k = 1; k < v.Length; k++)
                if (Math.Abs(v[k]) > Math.Abs(v[best])) best = k;
            return best;
        }
    }
}
