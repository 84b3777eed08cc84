// Stand-in for the host's GMSK phase and frequency error results: a normal burst computed from the measurement's settings.
// The bits come from a shift register seeded with the training sequence code, the frequency error is 0.01 ppm of the
// center frequency, and the phase error is a small ripple (with the frequency error, a phase ramp through the burst's middle); from these follow the phase error traces, the I/Q vector,
// the RF envelope at the reference level, the metrics and the pass/fail of the three limits.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.GmskPfer {
    public class PferResultsGen {
        public const int Symbols = 148;
        public const int PointsPerSymbol = 10;
        public const int GuardSamples = 100;
        private readonly IDataDictionary _d;

        public PferResultsGen(IDataDictionary d) {
            _d = d;
        }

        /// <summary>The time between two samples of the envelope.</summary>
        public static double SampleTime { get { return 1.0 / MAC.Pfer.DEFAULT_SAMPLING_RATE; } }

        private double Value(string name) { return ((IDoubleParameter)_d[name]).Value; }
        private void Set(string name, double value) { ((IDoubleParameter)_d[name]).Value = value; }
        private SAListParameterArray<double> Traces { get { return (SAListParameterArray<double>)_d["ResultTraceArray"]; } }

        public double[] Trace(MarkerTrace trace) {
            return Traces[(int)trace].Value;
        }

        /// <summary>The x of point index of a trace: symbols for the phase and I/Q traces, seconds for the envelope.</summary>
        public double XOf(MarkerTrace trace, int index) {
            if (trace == MarkerTrace.RFEnv) return Value("TraceDelayTime") + index * SampleTime;
            return 0.5 + index / (double)PointsPerSymbol;
        }

        /// <summary>The point index nearest to x on a trace.</summary>
        public int IndexOf(MarkerTrace trace, double x) {
            int n = trace == MarkerTrace.IqPolar ? Trace(trace).Length / 2 : Trace(trace).Length;
            double i = trace == MarkerTrace.RFEnv ? (x - Value("TraceDelayTime")) / SampleTime : (x - 0.5) * PointsPerSymbol;
            return Math.Max(0, Math.Min(n - 1, (int)Math.Round(i)));
        }

        // With Y auto scaling on, a phase graph's divisions (1, 2 or 5 times a power of ten) and reference put its whole
        // trace within its ten divisions, the reference at the set reference position (divisions from the top, as the graph reads it).
        private void AutoScale(string graph, double[] trace) {
            if (!((IBooleanParameter)_d["YScaleAuto_" + graph]).Value || trace.Length == 0) return;
            double max = trace[0], min = trace[0];
            foreach (double v in trace) { max = Math.Max(max, v); min = Math.Min(min, v); }
            double step = Math.Max((max - min) / 9, 1e-3), decade = Math.Pow(10, Math.Floor(Math.Log10(step)));
            double div = step <= decade ? decade : step <= 2 * decade ? 2 * decade : step <= 5 * decade ? 5 * decade : 10 * decade;
            double top = Math.Ceiling(max / div) * div;
            if (top - 10 * div > min) top = Math.Ceiling((max + min + 10 * div) / 2 / div) * div;
            int below = 10 - Convert.ToInt32(((IEnumParameter)_d["YScaleRefPos_" + graph]).Value);
            Set("YScaleDiv_" + graph, div);
            Set("YScaleRef_" + graph, top - (10 - below) * div);
        }

        public void Compute() {
            int n = Symbols * PointsPerSymbol;
            int tsc = ((IIntParameter)_d["TscAutoDetected"]).Value;
            double fc = ((IFrequencyParameter)_d["Center Frequency"]).Value;
            double freqError = fc * 1e-8;
            double fs = MAC.Pfer.DEFAULT_SAMPLING_RATE;

            // Bits of a 9-stage shift register seeded with the training sequence code.
            double[] bits = new double[Symbols];
            int reg = 0x1F0 | (tsc + 1);
            for (int i = 0; i < Symbols; i++) {
                int bit = ((reg >> 8) ^ (reg >> 4)) & 1;
                reg = ((reg << 1) | bit) & 0x1FF;
                bits[i] = bit;
            }

            double[] phase = new double[n], phaseFreq = new double[n], iTrace = new double[n], qTrace = new double[n], polar = new double[2 * n];
            double ideal = 0, sum = 0, sumSq = 0, peak = 0, peakPos = 0;
            for (int k = 0; k < n; k++) {
                int s = k / PointsPerSymbol;
                double err = 2.0 * Math.Sin(2 * Math.PI * k / 370.0) + (bits[s] > 0 ? 0.5 : -0.5);
                double t = k / fs;
                phase[k] = err;
                phaseFreq[k] = err + 360.0 * freqError * (t - n / 2.0 / fs);
                ideal += (bits[s] > 0 ? 90.0 : -90.0) / PointsPerSymbol;
                double rad = (ideal + err) * Math.PI / 180;
                iTrace[k] = Math.Cos(rad);
                qTrace[k] = Math.Sin(rad);
                polar[2 * k] = iTrace[k];
                polar[2 * k + 1] = qTrace[k];
                sum += err;
                sumSq += err * err;
                if (Math.Abs(err) > Math.Abs(peak)) { peak = err; peakPos = 0.5 + k / (double)PointsPerSymbol; }
            }
            double rms = Math.Sqrt(sumSq / n);

            // Envelope: the burst at the reference level (in watts) with ramps, over guard samples at -70 dBm.
            double level = Math.Pow(10, (((IAmplitudeParameter)_d["ReferenceLevel"]).Value - 30) / 10);
            double floor = 1e-10;
            double[] env = new double[n + 2 * GuardSamples];
            for (int k = 0; k < env.Length; k++) {
                int inBurst = Math.Min(k - GuardSamples, n + GuardSamples - 1 - k);
                double ramp = Math.Max(0, Math.Min(1, (inBurst + PointsPerSymbol) / (double)PointsPerSymbol));
                env[k] = floor + (level - floor) * ramp;
            }

            AutoScale("Phase Error", phase);
            AutoScale("Phase Error w/Freq", phaseFreq);
            Traces[(int)MarkerTrace.Phase].Value = phase;
            Traces[(int)MarkerTrace.PhaseFreq].Value = phaseFreq;
            Traces[2].Value = iTrace;
            Traces[3].Value = qTrace;
            Traces[(int)MarkerTrace.RFEnv].Value = env;
            Traces[(int)MarkerTrace.IqPolar].Value = polar;
            Traces[6].Value = bits;

            Set("TraceDelayTime", -GuardSamples / fs);
            ((IIntParameter)_d["usedBurstOffsetInSamples"]).Value = GuardSamples;
            ((IIntParameter)_d["usedBurstWidthInSamples"]).Value = n;
            Set("Average RMS Phase Error", rms);
            Set("Maximum RMS Phase Error", rms);
            Set("Average Peak Phase Error", peak);
            Set("Maximum Peak Phase Error", peak);
            Set("Average Peak Phase Error Symbol Position", peakPos);
            Set("Maximum Peak Phase Error Symbol Position", peakPos);
            Set("Average Frequency Error", freqError);
            Set("Maximum Frequency Error", freqError);
            Set("I/Q Origin Offset", -60);
            Set("Maximum I/Q Origin Offset", -60);
            Set("Average T0 Offset", 0);
            Set("Maximum T0 Offset", 0);

            // Limits of the radio device (phase in degrees, frequency in ppm of the carrier).
            bool ms = ((IEnumParameter<RadioDevice>)_d["Radio Device"]).Value == RadioDevice.Ms;
            GsmBtsType bts = (GsmBtsType)((IEnumParameter)_d["BTSType"]).Value;
            string who = ms ? "MS" : "BTS";
            string freqWho = ms ? "MS" : bts == GsmBtsType.PBts ? "pBTS" : bts == GsmBtsType.Micro ? "mBTS" : "BTS";
            double[] fail = {
                rms > Value("RMS Phase Error Limit for " + who) ? 1 : 0,
                Math.Abs(peak) > Value("Peak Phase Error Limit for " + who) ? 1 : 0,
                Math.Abs(freqError) > Value("Frequency Error Limit for " + freqWho) * 1e-6 * fc ? 1 : 0,
            };
            Traces[7].Value = fail;
            ((IBooleanParameter)_d["Total Pass Fail"]).Value = fail[0] + fail[1] + fail[2] == 0;
        }
    }
}
