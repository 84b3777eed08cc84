// Stand-in for the host's ORFS results: a GSM carrier of 0 dBm whose modulation spectrum falls 36 dB an octave
// of offset from 3 dB under the carrier at 100 kHz, and whose switching transients fall 20 dB an octave from
// 57 dB under it at 400 kHz, both down to a -100 dBc floor and measured in the offset's resolution bandwidth
// (the powers at 30 kHz). From these: each offset of the modulation and switching lists (index 0 is the carrier),
// lower and upper alike, relative, absolute and against the relative limits, the pass/fail of each list, the
// single offset's powers and envelopes over the sweep time, and the swept spectrum with its limit line.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs {
    public class OrfsResultsGen {
        public const double CarrierPower = 0;
        public const double Floor = -100;
        private readonly IDataDictionary _d;

        public OrfsResultsGen(IDataDictionary d) {
            _d = d;
        }

        /// <summary>The modulation spectrum at offset (Hz) in dBc, in a bandwidth of rbw.</summary>
        public static double ModulationRel(double offset, double rbw) {
            double rel = Math.Abs(offset) < 100e3 ? 0 : Math.Max(Floor, -3 - 36 * Math.Log(Math.Abs(offset) / 100e3, 2));
            return rel + 10 * Math.Log10(rbw / 30e3);
        }

        /// <summary>The switching transients at offset (Hz) in dBc, in a bandwidth of rbw.</summary>
        public static double SwitchingRel(double offset, double rbw) {
            double rel = Math.Abs(offset) < 400e3 ? -57 : Math.Max(Floor, -57 - 20 * Math.Log(Math.Abs(offset) / 400e3, 2));
            return rel + 10 * Math.Log10(rbw / 30e3);
        }

        public void Compute() {
            bool modPassed = Offsets("Mod", "NumModOffsets", "ModOffsetFrequency", "ModOffsetRbw", ModulationRel);
            bool transPassed = Offsets("Trans", "NumTransOffsets", "TransOffsetFrequency", "TransOffsetRbw", SwitchingRel);
            ((IBooleanParameterArray)_d["PassFailStatusMode"])[0].Value = modPassed;
            ((IBooleanParameterArray)_d["PassFailStatusTrans"])[0].Value = transPassed;
            foreach (string name in new[] { "ModCarrRefPowerArray", "TransCarrRefPowerArray", "CarrPowerArray", "SweptReferencePowerArray" })
                ((IAmplitudeParameterArray)_d[name])[0].Value = CarrierPower;
            foreach (string name in new[] { "ModRefPower", "TransRefPower", "Total Power", "SweptReferencePower" })
                ((IParameter)_d[name]).Value = CarrierPower;

            double single = ((IFrequencyParameter)_d["SingleOffsetFreq"]).Value;
            double modRel = ModulationRel(single, Element("ModOffsetRbw", 1)), transRel = SwitchingRel(single, Element("TransOffsetRbw", 1));
            double[] singleResults = { modRel, CarrierPower + modRel, transRel, CarrierPower + transRel };
            IDoubleParameterArray results = (IDoubleParameterArray)_d["SingleOffsetResults"];
            for (int i = 0; i < singleResults.Length; i++) results[i].Value = singleResults[i];

            // The envelopes at the single offset over the sweep time: the burst's useful part at the
            // offset's power, the switching one with the transients at its ramps.
            double sweep = ((ITimeParameter)_d["ActualSweepTime"]).Value;
            int points = 401;
            double[] mod = new double[points], trans = new double[points];
            for (int i = 0; i < points; i++) {
                double t = i * sweep / (points - 1);
                bool on = t >= 28e-6 && t <= 570e-6;
                bool ramp = Math.Abs(t - 28e-6) < 10e-6 || Math.Abs(t - 570e-6) < 10e-6;
                mod[i] = on ? CarrierPower + modRel : Floor;
                trans[i] = ramp ? CarrierPower + transRel : on ? CarrierPower + transRel - 10 : Floor;
            }
            SAListParameterArray<double> traces = (SAListParameterArray<double>)_d["ResultTraceArray"];
            traces[0].Value = mod;
            traces[1].Value = trans;

            // The swept spectrum about the center, and the limit line of the modulation list.
            double span = ((IFrequencyParameter)_d["Span"]).Value, rbw = ((IFrequencyParameter)_d["ModCarrierRbw"]).Value;
            double[] spectrum = new double[points], limit = new double[points];
            for (int i = 0; i < points; i++) {
                double offset = -span / 2 + i * span / (points - 1);
                spectrum[i] = CarrierPower + ModulationRel(offset, rbw);
                limit[i] = CarrierPower + LimitAt("Mod", "NumModOffsets", "ModOffsetFrequency", Math.Abs(offset));
            }
            traces[2].Value = spectrum;
            traces[3].Value = limit;
            // New results for the screen, which clears the flag once it has drawn them.
            ((IParameter)_d["ResultDataReady"]).Value = true;
        }

        private double Element(string array, int index) {
            return ((IDoubleParameterArray)_d[array])[index].Value;
        }

        // Each offset of a list after the carrier (index 0): its lower and upper powers relative to the
        // carrier and absolute, and their margins to the relative limit; true when no margin is over 0.
        private bool Offsets(string kind, string count, string frequencies, string rbws, Func<double, double, double> rel) {
            int n = ((IIntParameter)_d[count]).Value;
            bool passed = true;
            for (int i = 0; i < n; i++) {
                double r = i == 0 ? 0 : rel(Element(frequencies, i), Element(rbws, i));
                double delta = i == 0 ? 0 : r - Element("MultiOffset" + kind + "RelLimits", i);
                foreach (string side in new[] { "Lower", "Upper" }) {
                    string prefix = "MultiOffset" + kind + side;
                    ((IDoubleParameterArray)_d[prefix + "RelResults"])[i].Value = r;
                    ((IDoubleParameterArray)_d[prefix + "AbsResults"])[i].Value = CarrierPower + r;
                    ((IDoubleParameterArray)_d[prefix + "DeltaResults"])[i].Value = delta;
                    ((IBooleanParameterArray)_d[prefix + "IsRelAppliedResults"])[i].Value = i > 0;
                    ((IBooleanParameterArray)_d[prefix + "IsAbsAppliedResults"])[i].Value = false;
                }
                if (delta > 0) passed = false;
            }
            return passed;
        }

        // The relative limit of the list's nearest offset at or below offset (0 dBc nearer than the first offset).
        private double LimitAt(string kind, string count, string frequencies, double offset) {
            int n = ((IIntParameter)_d[count]).Value;
            double limit = 0;
            for (int i = 1; i < n; i++)
                if (Element(frequencies, i) <= offset) limit = Element("MultiOffset" + kind + "RelLimits", i);
            return limit;
        }
    }
}
