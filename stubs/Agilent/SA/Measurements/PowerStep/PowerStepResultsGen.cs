// Stand-in for the host's power step results: a power control sequence computed from the measurement's settings.
// Each frame of 15 slots steps down 1 dB a slot from 10 dB under the reference level; the capture interval (frames) sets
// the slots, the chip rate their length. The chip phase follows the power at 0.5 degree a dB, the frequency error is
// 0.01 ppm of the center frequency. In the access burst (PRACH) type, the preambles ramp up 1 dB each to the message.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PowerStep {
    public class PowerStepResultsGen {
        public const int SlotsPerFrame = 15;
        public const int ChipsPerSlot = 2560;
        public const int PointsPerSlot = 64;
        public const double PhasePerDb = 0.5;
        private readonly IDataDictionary _d;

        public PowerStepResultsGen(IDataDictionary d) {
            _d = d;
        }

        private double Value(string name) { return Convert.ToDouble(((IDataObject)_d[name]).Value); }
        private void Set(string name, object value) { ((IDataObject)_d[name]).Value = value; }
        private void List(string name, double[] values) { ((SAListParameter<double>)_d[name]).Value = values; }

        /// <summary>The power of slot k (dBm).</summary>
        public double SlotPower(int k) {
            return Value("ReferenceLevel") - 10 - k % SlotsPerFrame;
        }

        public void Compute() {
            int slots = (int)(SlotsPerFrame * Value("Capture Interval"));
            double slotTime = ChipsPerSlot / Value("Chip Rate");
            int points = slots * PointsPerSlot;
            Set("Number Of Slots", slots);
            Set(NameStringDataAcq.AcqPoints, points);
            Set(NameStringTimeFreq.SampleInterval, slotTime / PointsPerSlot);
            Set(NameStringTimeFreq.CaptureTime, slots * slotTime);
            Set(NameStringTimeFreq.StartTime, 0.0);
            Set(NameStringTimeFreq.StopTime, slots * slotTime);

            double[][] traces = new double[PowerStepParameters.Traces][];
            for (int t = 0; t < traces.Length; t++) traces[t] = new double[points];
            for (int i = 0; i < points; i++) {
                int k = i / PointsPerSlot;
                traces[0][i] = traces[1][i] = SlotPower(k);
                traces[2][i] = traces[3][i] = PhasePerDb * (SlotPower(k) - SlotPower(0));
                traces[4][i] = i % PointsPerSlot == 0 && k > 0 ? PhasePerDb * (SlotPower(k) - SlotPower(k - 1)) : 0;
            }
            SAListParameterArray<double> array = (SAListParameterArray<double>)_d[NameStringTrace.TraceArray];
            for (int t = 0; t < traces.Length; t++) array[t].Value = traces[t];

            bool prach = (MeasTypeEnum)((IDataObject)_d["Meas Type"]).Value == MeasTypeEnum.PRACH;
            if (prach) ComputePrach(); else ComputeSlotPowers(slots);
            ComputeSlotPhases(slots);
            Set("Power Table Update Needed", true);
            Set("Phase Table Update Needed", true);
        }

        private void ComputeSlotPowers(int slots) {
            double[] index = new double[slots], abs = new double[slots], delta = new double[slots], rel = new double[slots];
            bool relative = AbsRelEnum.REL.Equals(((IDataObject)_d["Slot Number"]).Value);
            for (int k = 0; k < slots; k++) {
                // Rel numbers each slot within its frame from the first slot number, Abs counts the slots from 1.
                index[k] = relative ? (k + (int)Value("First Slot Number")) % SlotsPerFrame : k + 1;
                abs[k] = SlotPower(k);
                delta[k] = k == 0 ? 0 : SlotPower(k) - SlotPower(k - 1);
                rel[k] = SlotPower(k) - SlotPower(0);
            }
            List("Slot Index", index);
            List("Slot Abs Results", abs);
            List("Slot Delta Results", delta);
            List("Slot Rel Results", rel);
        }

        /// <summary>Five values a row (pre-burst off power, on power, on power relative to the first, post-burst off power, time offset in chips).</summary>
        private void ComputePrach() {
            int preambles = (int)Value("Number Of PRACH Preamble"), rows = preambles + (int)Value("Number Of PRACH Message");
            double floor = Value("PRACH Noise Floor"), top = Value("ReferenceLevel") - 10;
            double[] index = new double[rows], results = new double[rows * 5];
            for (int i = 0; i < rows; i++) {
                index[i] = i + 1;
                double on = top - (preambles - 1 - Math.Min(i, preambles - 1));
                double first = top - (preambles - 1);
                results[i * 5] = floor;
                results[i * 5 + 1] = on;
                results[i * 5 + 2] = on - first;
                results[i * 5 + 3] = floor;
                results[i * 5 + 4] = i * 2 * ChipsPerSlot;
            }
            List("Slot Index", index);
            List("PRACH Power Results", results);
        }

        /// <summary>One row a slot, or a half slot when the measure interval is shorter than a slot.</summary>
        private void ComputeSlotPhases(int slots) {
            int div = PowerStepMeasUtils.IsHalfslotMode(Value("Meas Intvl Slot Phase")) ? 2 : 1, rows = slots * div;
            double freqError = Value("Center Frequency") * 1e-8;
            double[] phase = new double[rows], discon = new double[rows], evm = new double[rows],
                rmsPhase = new double[rows], freq = new double[rows], mag = new double[rows], iq = new double[rows];
            for (int r = 0; r < rows; r++) {
                int k = r / div;
                phase[r] = PhasePerDb * (SlotPower(k) - SlotPower(0));
                discon[r] = r == 0 ? 0 : phase[r] - phase[r - 1];
                rmsPhase[r] = 0.5 + Math.Abs(phase[r]) / 10;
                evm[r] = 2 * rmsPhase[r] * Math.PI / 180 * 100 / Math.Sqrt(2);
                mag[r] = evm[r] / Math.Sqrt(2);
                freq[r] = freqError;
                iq[r] = -40;
            }
            List("Slot Phase Error Results", phase);
            List("Slot Phase Disconinuous Results", discon);
            List("RMS EVM Results", evm);
            List("RMS Phase Error Results", rmsPhase);
            List("Frequency Error Results", freq);
            List("RMS Magnitude Error Results", mag);
            List("IQ Offset Results", iq);
        }
    }
}
