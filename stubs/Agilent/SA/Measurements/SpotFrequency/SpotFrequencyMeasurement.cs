// Stand-in for the host's spot frequency (phase noise at one offset) measurement: a carrier at the
// set center frequency whose single-sideband phase noise falls 20 dB a decade from the set spot
// offset (the noise floor alone for the noise floor measurement type), measured 101 times into the
// result trace, its running average and, with signal tracking on, the carrier's drift from its
// initial frequency; measured again after every change of a setting the results depend on.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpotFrequency {
    public class SpotFrequencyMeasurement : SweptMeasurementBase {
        public const int Points = 101;
        /// <summary>Level of the carrier at the input, dBm.</summary>
        public const double CarrierLevel = -10;
        /// <summary>The carrier's phase noise 10 kHz from it, dBc/Hz.</summary>
        public const double NoiseAt10kHz = -100;
        /// <summary>The analyzer's noise floor relative to the carrier, dBc/Hz.</summary>
        public const double NoiseFloor = -150;

        private readonly ListParameter _trace = new ListParameter(NameStrings.ResultTrace, typeof(double), null);
        private readonly ListParameter _avgTrace = new ListParameter(NameStrings.ResultAvgTrace, typeof(double), null);
        private readonly ListParameter _deltaTrace = new ListParameter(NameStrings.ResultDeltaTrace, typeof(double), null);

        public SpotFrequencyMeasurement() : base("Spot Frequency") {
            IDataDictionary d = DataDictionary;
            ((IFrequencyParameter)d["Center Frequency"]).Value = 1e9;
            GpsaParameters.Freq(d, NameStrings.SpotOffset, 10e3, 1, 100e6);
            GpsaParameters.Enum(d, NameStrings.MeasType, MeasType.PhaseNoise);
            GpsaParameters.Enum(d, NameStrings.ViewSelect, ViewSelect.GRAPH);
            GpsaParameters.Int(d, NameStrings.TableIndex, 1, 1, Points);
            GpsaParameters.Bool(d, "SignalTracking", false);
            GpsaParameters.Freq(d, "TrackingSpan", 100e3, 10, 10e6);
            GpsaParameters.Bool(d, "TrackingSpanAuto", true);
            GpsaParameters.Enum(d, "TrackingAccuracy", Agilent.SA.Measurements.PhaseNoiseCommonStateFactory.TrackingAccuracy.Medium);
            GpsaParameters.Double(d, NameStrings.RbwSpotOffsetRatio, 0.1, 0.001, 1);
            GpsaParameters.Double(d, NameStrings.VbwRbwRatio, 1, 1e-5, 3e6);
            GpsaParameters.Bool(d, NameStrings.VbwRbwRatioAuto, true);
            GpsaParameters.Double(d, NameStrings.PhaseNoiseYRefValue, -20, -250, 250);
            GpsaParameters.Double(d, NameStrings.PhaseNoiseScalePerDiv, 10, 0.1, 20);
            GpsaParameters.Bool(d, NameStrings.AutoScalingSSB, true);
            GpsaParameters.Double(d, NameStrings.FreqDeltaYRefValue, 0, -1e9, 1e9);
            GpsaParameters.Double(d, NameStrings.FreqDeltaScalePerDiv, 100, 0.001, 1e9);
            GpsaParameters.Bool(d, NameStrings.AutoScalingDeltaFreq, true);
            GpsaParameters.Double(d, NameStrings.SsbResult, double.NaN, double.MinValue, double.MaxValue);
            GpsaParameters.Double(d, NameStrings.SsbAvgResult, double.NaN, double.MinValue, double.MaxValue);
            GpsaParameters.Double(d, NameStrings.CarrierPower, double.NaN, double.MinValue, double.MaxValue);
            GpsaParameters.Freq(d, NameStrings.InitialFrequency, 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Freq(d, NameStrings.DeltaFrequency, 0, -GpsaParameters.MaxFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Bool(d, NameStrings.ResultsUpdated, false);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            d["AmpcorLLAllowed"] = false;
            d[NameStrings.ResultTrace] = _trace;
            d[NameStrings.ResultAvgTrace] = _avgTrace;
            d[NameStrings.ResultDeltaTrace] = _deltaTrace;
            RememberPresets();
            Follow((s, e) => Measure(), "Center Frequency", NameStrings.SpotOffset, NameStrings.MeasType, "SignalTracking", "Mechanical Atten");
            Measure();
        }

        /// <summary>Held while the results are written, so a view does not copy a trace half written.</summary>
        public object SyncRoot { get { return DisplaySyncRoot; } }

        /// <summary>Auto tune: the carrier found at the input becomes the center frequency.</summary>
        public void AutoTune() {
            ((IFrequencyParameter)DataDictionary["Center Frequency"]).Value = Number(NameStrings.InitialFrequency);
        }

        /// <summary>Pre-adjust for min clip: the attenuation that keeps the carrier at the mixer's max level, rounded up to the step.</summary>
        public void PreAdjustAttenForMinClip() {
            IDoubleParameter atten = DataDictionary["Mechanical Atten"] as IDoubleParameter;
            if (atten == null) return;
            double step = Math.Max(1, Number("Mechanical Atten Step Size"));
            double value = Math.Ceiling((CarrierLevel - Number("Max Mixer Level")) / step) * step;
            atten.Value = Math.Max(atten.MinValue, Math.Min(atten.MaxValue, value));
        }

        /// <summary>The single-sideband phase noise at the set spot offset, dBc/Hz.</summary>
        public double SsbAt(double offset) {
            if (DataDictionary[NameStrings.MeasType] is IEnumParameter type && MeasType.DanlFloor.Equals(type.Value))
                return NoiseFloor;
            double noise = NoiseAt10kHz - 20 * Math.Log10(Math.Max(offset, 1) / 10e3);
            return 10 * Math.Log10(Math.Pow(10, noise / 10) + Math.Pow(10, NoiseFloor / 10));
        }

        /// <summary>One measurement: 101 readings of the phase noise, their average and the carrier's drift.</summary>
        public void Measure() {
            lock (SyncRoot) {
                double ssb = SsbAt(Number(NameStrings.SpotOffset));
                double carrier = Number("Center Frequency");
                Fill(_trace, ssb);
                Fill(_avgTrace, ssb);
                // The stand-in's carrier holds still at the center frequency: no drift.
                Fill(_deltaTrace, 0);
                Set(NameStrings.SsbResult, ssb);
                Set(NameStrings.SsbAvgResult, ssb);
                Set(NameStrings.CarrierPower, CarrierLevel);
                Set(NameStrings.InitialFrequency, carrier);
                Set(NameStrings.DeltaFrequency, 0);
            }
            ((IBooleanParameter)DataDictionary[NameStrings.ResultsUpdated]).Value = true;
        }

        private static void Fill(ListParameter list, double value) {
            list.Value.Clear();
            for (int i = 0; i < Points; i++)
                list.Value.Add(value);
        }

        private void Set(string name, double value) {
            ((IDoubleParameter)DataDictionary[name]).Value = value;
        }
    }
}
