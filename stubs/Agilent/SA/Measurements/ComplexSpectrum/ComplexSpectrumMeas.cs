// Stand-in for the engine's complex spectrum measurement: the I/Q analyzer's settings (those of the waveform
// measurement) plus the spectrum's own. Each capture is computed from its settings: the receiver noise over the
// set span as I and Q traces and as a spectrum in the resolution bandwidth (and its average); markers read the
// spectrum at their frequencies. Loaded I/Q samples (an import) give the spectrum of the samples.
using System;
using System.Collections;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.ComplexSpectrum {
    public class ComplexSpectrumMeas : Waveform.WaveformMeas {
        private const int Points = 801;
        private readonly IDataDictionary _d;
        private int _captures;

        public ComplexSpectrumMeas() : base("ComplexSpectrum") {
            _d = DataDictionary;
            Hashtable platform = _d["PlatformDatabase"] as Hashtable;
            if (platform != null) {
                platform["DBFSAvailable"] = true;
                platform["DisableAdjustMinClip"] = false;
                platform["LOCanSweep"] = false;
            }
            ResultTraceHolders = new[] { new SpecDeltaTraceHolder(), new SpecDeltaTraceHolder() };
            Enum(_d, "SPEC_ActiveWindow", ComplexSpectrumGraphWindow.Spectrum);
            Enum(_d, "SPEC_IFGainState", AutoIfGainState.FollowSignal);
            Enum(_d, "SPEC_IFFilterShape", Types.ChannelFilterType.Gaussian);
            Enum(_d, "SPEC_FftWindowType", Dsp.FourierTransform.FourierTransform.WindowShape.Flattop);
            Enum(_d, "SPEC_LoMode", MAC.PhysicsEnums.LOMode.Manual);
            Enum(_d, "SPEC_XRefPositionIQ", XRefPositionEnum.Left);
            Enum(_d, "SPEC_YRefPositionIQ", YRefPositionEnum.Center);
            Enum(_d, "YRefPosition", YRefPositionEnum.Top);
            Enum(_d, "LoMixingMode", ImageShiftMixingLockEnum.Off);
            Enum(_d, "PeakSearchCriteria", Application.PeakCriteriaType.HighestPeak);
            Freq(_d, "SPEC_Span", 1e6, 10, 40e6);
            Freq(_d, "SPEC_ResBw", 1e3, 0.1, 3e6);
            Bool(_d, "SPEC_ResBwAutoMan", true);
            Freq(_d, "SPEC_Pre-FFT BW", 1.25e6, 10, 50e6);
            Bool(_d, "SPEC_IFBWAutoMan", true);
            Freq(_d, "SPEC_ChannelFilterBw", 1e6, 10, 40e6);
            Bool(_d, "SPEC_ChannelFilterBwAuto", true);
            Int(_d, "SPEC_FftLengthInPoints", 4096, 8, 1048576);
            Bool(_d, "SPEC_FftLengthAuto", true);
            Int(_d, "SPEC_FftWindowLength", 4096, 8, 1048576);
            Double(_d, "SPEC_MinPnts/Rbw", 1.6, 0.1, 100);
            Bool(_d, "SPEC_AdcDitherState", false);
            Bool(_d, "SPEC_AdcDitherAuto", true);
            Bool(_d, "SPEC_SpectrumTraceOnOff", true);
            Bool(_d, "SPEC_YAutoScale", true);
            Bool(_d, "SPEC_YAutoScaleIQ", true);
            Bool(_d, "SPEC_XAutoScaleIQ", true);
            Bool(_d, "SPEC_PendingUpdateUI", false);
            Bool(_d, "SPEC_ResultsUpdated", false);
            Bool(_d, "dBFsState", false);
            Time(_d, "SPEC_XRefLevelIQ", 0, -10, 10);
            Time(_d, "SPEC_XScalePerDivIQ", 2e-4, 1e-9, 1);
            Amp(_d, "SPEC_YRefLevelIQ", 0, -1000, 1000);
            Amp(_d, "SPEC_YScalePerDivIQ", 1e-4, 1e-9, 100);
            Freq(_d, "SPEC_StartFreq", 0, double.MinValue, double.MaxValue);
            Freq(_d, "SPEC_Used_CenterFrequency", 0, double.MinValue, double.MaxValue);
            Freq(_d, "SPEC_Used_Span", 0, 0, double.MaxValue);
            Freq(_d, "SPEC_Used_DeltaFreq", 0, 0, double.MaxValue);
            Freq(_d, "SPEC_Used_ENBW", 0, 0, double.MaxValue);
            Double(_d, "SPEC_Used_WindowZeropadRatio", 1, 0, 100);
            Time(_d, "SPEC_Used_SweepTime", 0, 0, 1000);
            Time(_d, "SPEC_Used_DeltaTime", 0, 0, 1000);
            Amp(_d, "PeakThreshold", -90, -200, 100);
            Bool(_d, "PeakThresholdOn", false);
            Bool(_d, "PeakThreshLineState", false);
            Rel(_d, "PeakExcursion", 6, 0, 100);
            Bool(_d, "PeakExcursionOn", false);
            Bool(_d, "PkExcursionAF", false);
            Put(_d, new NativeSingleListParameter("SPEC_SpectrumTrace"));
            Put(_d, new NativeSingleListParameter("SPEC_AvgSpectrumTrace"));
            Put(_d, new NativeSingleListParameter("SPEC_ITrace"));
            Put(_d, new NativeSingleListParameter("SPEC_QTrace"));

            Int(_d, "SPEC_SelectedMarker", 1, 1, MarkerCount);
            Array(new EnumParameterArray("SPEC_MarkerMode", MarkerCount, typeof(eMarkerMode), eMarkerMode.Off));
            Array(new BooleanParameterArray("SPEC_MarkerState", MarkerCount, false));
            Array(new BooleanParameterArray("ContinuousPeak", MarkerCount, false));
            Array(new EnumParameterArray("SPEC_MarkerTrace", MarkerCount, typeof(MarkerTraceType), MarkerTraceType.Spectrum));
            Array(new EnumParameterArray("SPEC_MarkerFunctionType", MarkerCount, typeof(eBandFunctionType), eBandFunctionType.Off));
            Array(new IntParameterArray("SPEC_RelativeTo", MarkerCount, 2, 1, MarkerCount));
            // Each marker's reference is the next marker (the last one's the first).
            IIntParameterArray relativeTo = (IIntParameterArray)_d["SPEC_RelativeTo"];
            for (int i = 0; i < MarkerCount; i++)
                relativeTo[i].Value = (i + 1) % MarkerCount + 1;
            foreach (string n in new[] { "SPEC_MarkerXValue", "SPEC_MarkerXValueAbs", "SPEC_MarkerXValueDisplay",
                    "SPEC_MarkerFunctionBandLeft", "SPEC_MarkerFunctionBandLeftDisplay", "SPEC_MarkerFunctionBandRight",
                    "SPEC_MarkerFunctionBandRightDisplay" })
                Array(new TimeFreqParameterArray(n, MarkerCount, 0, double.MinValue, double.MaxValue));
            foreach (string n in new[] { "SPEC_MarkerFunctionBandWidth", "SPEC_MarkerFunctionBandWidthDisplay" })
                Array(new TimeFreqParameterArray(n, MarkerCount, 0, 0, double.MaxValue));
            foreach (string n in new[] { "SPEC_MarkerXPositionAbs", "SPEC_MarkerYValue", "SPEC_MarkerYDisplayValue",
                    "SPEC_MarkerIValue", "SPEC_MarkerQValue", "SPEC_MarkerFunctionResult" })
                Array(new DoubleParameterArray(n, MarkerCount, double.NaN, double.MinValue, double.MaxValue));

            IBooleanParameterArray states = (IBooleanParameterArray)_d["SPEC_MarkerState"];
            IEnumParameterArray modes = (IEnumParameterArray)_d["SPEC_MarkerMode"];
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                states[i].AfterValueChanged += (s, e) =>
                    ((IDataObject)modes[m]).Value = states[m].Value ? eMarkerMode.Normal : eMarkerMode.Off;
            }
            _modes = new eMarkerMode[MarkerCount];
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                modes[i].AfterValueChanged += (s, e) => OnModeChanged(m);
            }
            foreach (string n in new[] { "SPEC_MarkerMode", "SPEC_MarkerXValue", "SPEC_MarkerTrace" })
                foreach (object p in (IEnumerable)_d[n])
                    ((IDataObject)p).AfterValueChanged += (s, e) => ResolveSpectrumMarkers();
            foreach (string n in new[] { "Center Frequency", "SPEC_Span", "SPEC_ResBw", "Average State" })
                ((IDataObject)_d[n]).AfterValueChanged += (s, e) => AcquireSpectrum();
            RememberPresets();
            AcquireSpectrum();
        }

        /// <summary>The live spectrum trace (0) and the average trace (1).</summary>
        public SpecDeltaTraceHolder[] ResultTraceHolders { get; private set; }

        public override void Preset() {
            base.Preset();
            if (ResultTraceHolders != null) AcquireSpectrum();
        }

        /// <summary>Takes a new spectrum from the present center, span and resolution bandwidth.</summary>
        public void AcquireSpectrum() {
            lock (DisplaySyncRoot) {
                double rbw = ((IFrequencyParameter)_d["SPEC_ResBw"]).Value;
                double level = NoiseDensity + 10 * System.Math.Log10(rbw);
                // Each capture's noise is seeded with the running capture count, so every run of
                // the program produces the same sequence of spectra; a live analyzer measuring
                // real receiver noise would not repeat from one run to the next.
                Random random = new Random(++_captures);
                float[] live = new float[Points];
                for (int k = 0; k < Points; k++) {
                    // The power of complex Gaussian noise in one bin is exponentially distributed.
                    double p = -System.Math.Log(1 - random.NextDouble());
                    live[k] = (float)(level + 10 * System.Math.Log10(System.Math.Max(p, 1e-12)));
                }
                ShowSpectrum(live);
            }
            IBooleanParameter updated = (IBooleanParameter)_d["SPEC_ResultsUpdated"];
            updated.Value = !updated.Value;
        }

        /// <summary>The capture's samples loaded (an import): the I/Q traces, and the spectrum computed from them over the set span.</summary>
        public override void LoadIQSamples(float[] iq) {
            base.LoadIQSamples(iq);
            lock (DisplaySyncRoot) {
                double span = ((IFrequencyParameter)_d["SPEC_Span"]).Value;
                double interval = ((ITimeParameter)_d["WAV_SampleInterval"]).Value;
                int n = iq.Length / 2;
                float[] live = new float[Points];
                for (int k = 0; k < Points; k++) {
                    // The samples' power at the bin's offset from the center (dBm on 50 ohms).
                    double w = -2 * System.Math.PI * (-span / 2 + span * k / (Points - 1)) * interval, re = 0, im = 0;
                    for (int t = 0; t < n; t++) {
                        double c = System.Math.Cos(w * t), s = System.Math.Sin(w * t);
                        re += iq[2 * t] * c - iq[2 * t + 1] * s;
                        im += iq[2 * t] * s + iq[2 * t + 1] * c;
                    }
                    live[k] = (float)(10 * System.Math.Log10(System.Math.Max((re * re + im * im) / ((double)n * n) / 50 * 1000, 1e-30)));
                }
                ShowSpectrum(live);
            }
            IBooleanParameter updated = (IBooleanParameter)_d["SPEC_ResultsUpdated"];
            updated.Value = !updated.Value;
        }

        // Shows a spectrum (and its average with the last one, where averaging is on) as the present results.
        private void ShowSpectrum(float[] live) {
            double center = ((IFrequencyParameter)_d["Center Frequency"]).Value;
            double span = ((IFrequencyParameter)_d["SPEC_Span"]).Value;
            double rbw = ((IFrequencyParameter)_d["SPEC_ResBw"]).Value;
            float[] avg = ((NativeSingleListParameter)_d["SPEC_AvgSpectrumTrace"]).Value;
            bool averaging = ((IBooleanParameter)_d["Average State"]).Value && avg.Length == Points;
            float[] average = new float[Points];
            for (int k = 0; k < Points; k++)
                average[k] = averaging ? (avg[k] + live[k]) / 2 : live[k];
            foreach (SpecDeltaTraceHolder h in ResultTraceHolders) {
                h.StartFrequency = center - span / 2;
                h.Span = span;
                h.NumberOfPoints = Points;
                h.ValidNumberOfPoints = Points;
            }
            // Auto scaling puts the reference (top line) at the 10 dB step above the spectrum's highest point.
            if (((IBooleanParameter)_d["SPEC_YAutoScale"]).Value)
                ((IAmplitudeParameter)_d["YRefValue"]).Value = 10 * System.Math.Ceiling(live.Max() / 10);
            ResultTraceHolders[0].ResultTrace = live;
            ResultTraceHolders[1].ResultTrace = average;
            ((NativeSingleListParameter)_d["SPEC_SpectrumTrace"]).Value = live;
            ((NativeSingleListParameter)_d["SPEC_AvgSpectrumTrace"]).Value = average;
            ((NativeSingleListParameter)_d["SPEC_ITrace"]).Value = ((NativeSingleListParameter)_d["WAV_ITrace"]).Value;
            ((NativeSingleListParameter)_d["SPEC_QTrace"]).Value = ((NativeSingleListParameter)_d["WAV_QTrace"]).Value;
            ((IFrequencyParameter)_d["SPEC_StartFreq"]).Value = center - span / 2;
            ((IFrequencyParameter)_d["SPEC_Used_CenterFrequency"]).Value = center;
            ((IFrequencyParameter)_d["SPEC_Used_Span"]).Value = span;
            ((IFrequencyParameter)_d["SPEC_Used_DeltaFreq"]).Value = span / (Points - 1);
            ((IFrequencyParameter)_d["SPEC_Used_ENBW"]).Value = rbw;
            ((ITimeParameter)_d["SPEC_Used_SweepTime"]).Value = 1 / rbw;
            // The I/Q traces are the waveform capture's, sampled at its interval.
            ((ITimeParameter)_d["SPEC_Used_DeltaTime"]).Value = ((ITimeParameter)_d["WAV_SampleInterval"]).Value;
            ResolveSpectrumMarkers();
            // The spectrum waits to be drawn.
            ((IBooleanParameter)_d["SPEC_PendingUpdateUI"]).Value = true;
        }

        private readonly eMarkerMode[] _modes;

        /// <summary>A marker made a delta marker puts its reference marker on where it stands and reads 0 from it; one
        /// made normal again keeps its place, its frequency absolute again.</summary>
        private void OnModeChanged(int m) {
            eMarkerMode was = _modes[m], now = (eMarkerMode)((IDataObject)((IEnumParameterArray)_d["SPEC_MarkerMode"])[m]).Value;
            _modes[m] = now;
            IParameterArray xs = (IParameterArray)_d["SPEC_MarkerXValue"];
            double x = ((IParameter<double>)xs[m]).Value, abs = ((IParameter<double>)((IParameterArray)_d["SPEC_MarkerXValueAbs"])[m]).Value;
            int r = ((IIntParameterArray)_d["SPEC_RelativeTo"])[m].Value - 1;
            if (now == eMarkerMode.Delta && was != eMarkerMode.Delta && r != m && r >= 0 && r < MarkerCount) {
                ((IParameter<double>)xs[r]).Value = was == eMarkerMode.Off ? x : abs;
                ((IBooleanParameterArray)_d["SPEC_MarkerState"])[r].Value = true;
                ((IParameter<double>)xs[m]).Value = 0;
            } else if (was == eMarkerMode.Delta && now != eMarkerMode.Delta)
                ((IParameter<double>)xs[m]).Value = abs;
        }

        /// <summary>The marker (from 0) a delta marker reads from, or -1 for a marker that is not a delta marker.</summary>
        private int ReferenceOf(int m) {
            int r = ((IIntParameterArray)_d["SPEC_RelativeTo"])[m].Value - 1;
            bool delta = (eMarkerMode)((IDataObject)((IEnumParameterArray)_d["SPEC_MarkerMode"])[m]).Value == eMarkerMode.Delta;
            return delta && r != m && r >= 0 && r < MarkerCount ? r : -1;
        }

        /// <summary>The frequency of the marker's place (a delta marker's frequency is from its reference's).</summary>
        private double AbsoluteX(int m) {
            IParameterArray xs = (IParameterArray)_d["SPEC_MarkerXValue"];
            int r = ReferenceOf(m);
            return ((IParameter<double>)xs[m]).Value + (r < 0 ? 0 : ((IParameter<double>)xs[r]).Value);
        }

        /// <summary>Each marker that is on reads the spectrum (or its average) at its frequency; a delta marker reads its
        /// frequency and level from its reference marker's.</summary>
        public void ResolveSpectrumMarkers() {
            if (ResultTraceHolders == null) return;
            IEnumParameterArray modes = (IEnumParameterArray)_d["SPEC_MarkerMode"];
            IEnumParameterArray traces = (IEnumParameterArray)_d["SPEC_MarkerTrace"];
            for (int m = 0; m < MarkerCount; m++) {
                bool on = (eMarkerMode)((IDataObject)modes[m]).Value != eMarkerMode.Off;
                MarkerTraceType trace = (MarkerTraceType)((IDataObject)traces[m]).Value;
                SpecDeltaTraceHolder h = ResultTraceHolders[trace == MarkerTraceType.AvgSpectrum ? 1 : 0];
                double x = AbsoluteX(m);
                System.Func<double, int> point = f => h.NumberOfPoints < 2 ? -1 : (int)System.Math.Round((f - h.StartFrequency) / h.Span * (h.NumberOfPoints - 1));
                int k = point(x), r = ReferenceOf(m), kr = r < 0 ? -1 : point(AbsoluteX(r));
                bool inside = on && k >= 0 && k < h.ResultTrace.Length;
                double from = kr >= 0 && kr < h.ResultTrace.Length ? h.ResultTrace[kr] : 0;
                SetAt("SPEC_MarkerXValueAbs", m, x);
                // The display copy is the X as entered (a delta marker's from its reference), which the screen writes back.
                SetAt("SPEC_MarkerXValueDisplay", m, ((IParameter<double>)((IParameterArray)_d["SPEC_MarkerXValue"])[m]).Value);
                SetAt("SPEC_MarkerXPositionAbs", m, k);
                SetAt("SPEC_MarkerYValue", m, inside ? h.ResultTrace[k] - from : double.NaN);
                SetAt("SPEC_MarkerYDisplayValue", m, inside ? h.ResultTrace[k] : double.NaN);
            }
            MarkerParamGroup.ConfigResolvedDepInfo.Resolved(this);
        }

        private void Array(IParameterArray array) {
            _d[array.Key] = array;
        }

        private void SetAt(string name, int index, double value) {
            ((IParameter<double>)((IParameterArray)_d[name])[index]).Value = value;
        }
    }
}
