// Stand-in for the engine's waveform (time domain) measurement: the instrument's settings (those of the swept
// measurement's dictionary) plus the waveform's own. Each capture is computed from its settings: the receiver
// noise in the information bandwidth sampled at the sample rate over the capture time, as I and Q traces, the RF
// envelope in dBm and its mean, peak-to-mean, highest and lowest powers; markers read the traces at their times.
// Its I/Q samples are the capture buffer: samples loaded into it (an import) give the same results.
using System;
using System.Collections;
using Agilent.SA.Application.Acquisition;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.Waveform {
    public class WaveformMeas : MeasurementBase, IIQCaptureMeasurement {
        public const int MarkerCount = 12;
        /// <summary>Receiver noise density at the input (dBm/Hz).</summary>
        public const double NoiseDensity = -174 + 20;
        private const int MaxPoints = 20000;

        private readonly IDataDictionary _d;
        private int _captures;

        public WaveformMeas() : this("Waveform") {
        }

        public WaveformMeas(string name) : this(name, null) {
        }

        /// <summary>The waveform measurement of the mode named modeName (a digital video mode tunes by channel, LTE-Advanced by carrier, GSM, WLAN and WiMAX OFDMA by their radio settings); null for none.</summary>
        public WaveformMeas(string name, string modeName) : base(name) {
            _d = DataDictionary;
            GpsaParameters.AddAll(_d, new GPSAMeasurement().DataDictionary);
            // LTE-Advanced and MSR hold the carrier settings of their frequency panel (MSR: its carrier configuration too).
            if (modeName == "LTE-Advanced" || modeName == "MSR")
                FillLteAdvCarrier(_d);
            else if (modeName == "GSM")
                Agilent.SA.Measurements.MonitorSpectrum.GsmMonitorSpecMeasurement.FillRadio(_d);
            else if (modeName == "WLAN")
                Agilent.SA.Measurements.WlanEvm.WlanEvmMeasurement.FillRadio(_d);
            else if (modeName == "WiMAX OFDMA")
                Agilent.SA.Measurements.MonitorSpectrum.MonitorSpecMeasurement.FillWimaxProfiles(_d, WimaxOfdmaRadioStandard.WiMAX);
            else if (modeName != null)
                Agilent.SA.Measurements.Ccdf.CcdfMeasurement.AddChannelPlan(_d, modeName);
            if (modeName == "MSR")
                Agilent.SA.Measurements.Msr.MsrCarrierParameters.Fill(_d, 12);
            MarkerParamGroup = new IQMarkerParamGroup();
            Hashtable platform = _d["PlatformDatabase"] as Hashtable;
            if (platform != null) {
                platform["MixingModesAvailable"] = new object[] { ImageShiftMixingLockEnum.Off, ImageShiftMixingLockEnum.AlternateEnabled };
                platform["SupportPeakToMeanRatioSet"] = true;
            }
            _d[DataNames.MeasConfig] = new MeasConfig { UseCFStep = true, SupportAmpcor = false };
            _d["ActiveIFDB"] = new ActiveIFDatabase(-10, -10);

            // The I/Q measurements' trigger menu and bar name the free run trigger FreeRun.
            Enum(_d, "TriggerSource", TriggerSource.FreeRun);
            Enum(_d, Names.RadioStandard, RadioStandard.None);
            Enum(_d, ParameterNames.WAV_ViewType, ViewType.RFEnvelope);
            Enum(_d, ParameterNames.WAV_IFGain, AutoIfGainState.FollowSignal);
            Bool(_d, ParameterNames.IFGainAuto, true);
            Double(_d, "IFGainOffset", 0, -20, 20);
            Bool(_d, "DirectADC", false);
            Bool(_d, "DirtyMarker", false);
            Bool(_d, "m_isPausing", false);
            Bool(_d, "Average Type Auto", true);
            Put(_d, new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp));
            Enum(_d, "Average Type", AverageStateFactory.AverageType.PowerAvg);
            Int(_d, "HwAveraging", 1, 1, 1000);
            Bool(_d, "HwAveragingAuto", true);
            Int(_d, "Phase Noise Opt", 1, 1, 3);
            Bool(_d, "Phase Noise Opt Auto", true);
            Bool(_d, ParameterNames.WAV_AdcDither, false);
            Bool(_d, ParameterNames.WAV_AdcDitherAuto, true);
            Enum(_d, "WAV_IFFilterShape", ChannelFilterType.Gaussian);
            Enum(_d, "IFPathSelection", IFPath.Narrow);
            Enum(_d, "WAV_LoMode", ImageShiftMixingLockEnum.Off);
            Freq(_d, "WAV_InfoBw", 8e6, 10, 40e6);
            Freq(_d, "WAV_ChannelFilterBw", 8e6, 10, 40e6);
            Bool(_d, "WAV_ChannelFilterBwAuto", true);
            Double(_d, "FilterAlpha", 0.22, 0.01, 1);
            Freq(_d, "WAV_SampleRate", 10e6, 1, 100e6);
            Time(_d, "WAV_CaptureTime", 2e-3, 1e-6, 10);
            Time(_d, "WAV_SampleInterval", 1e-7, 1e-12, 1);
            Time(_d, "WAV_StartTime", 0, 0, 10);
            Time(_d, "WAV_StopTime", 2e-3, 0, 10);
            Int(_d, "WAV_ActualAcqPoints", 0, 0, int.MaxValue);
            Bool(_d, ParameterNames.WAV_PendingUpdateUI, false);
            Bool(_d, ParameterNames.WAV_ResultsUpdated, false);
            foreach (string view in new[] { "RfEnv", "IQ" }) {
                Time(_d, "WAV_XRefLevel_" + view, 0, -10, 10);
                Time(_d, "WAV_XScalePerDiv_" + view, 2e-4, 1e-9, 1);
                Enum(_d, "WAV_XRefPosition_" + view, XRefPosition.LeftEdge);
                Bool(_d, "WAV_XAutoScale_" + view, true);
                Enum(_d, "WAV_YRefPosition_" + view, view == "IQ" ? YRefPosition.Center : YRefPosition.Top);
                Bool(_d, "WAV_YAutoScale_" + view, true);
            }
            Amp(_d, "WAV_YRefLevel_RfEnv", 10, -250, 250);
            Rel(_d, "WAV_YScalePerDiv_RfEnv", 10, 0.1, 20);
            Amp(_d, "WAV_YRefLevel_IQ", 0, -1000, 1000);
            Amp(_d, "WAV_YScalePerDiv_IQ", 1e-4, 1e-9, 100);
            Amp(_d, "dBFs", -10, -250, 250);
            Amp(_d, "WAV_MeanPwr", double.NaN, double.MinValue, double.MaxValue);
            Amp(_d, "WAV_MaxCurPwr", double.NaN, double.MinValue, double.MaxValue);
            Amp(_d, "WAV_MinCUrPwr", double.NaN, double.MinValue, double.MaxValue);
            Amp(_d, "WAV_MaxCurrentIQPwr", double.NaN, double.MinValue, double.MaxValue);
            Amp(_d, "WAV_MinCurrentIQPwr", double.NaN, double.MinValue, double.MaxValue);
            Rel(_d, "WAV_PeakToMean", double.NaN, double.MinValue, double.MaxValue);
            Rel(_d, "Peak To Mean Ratio For Standard", 0, 0, 100);
            Put(_d, new NativeSingleListParameter("WAV_ITrace"));
            Put(_d, new NativeSingleListParameter("WAV_QTrace"));
            Put(_d, new NativeSingleListParameter("WAV_RfEnvelopeTrace"));

            Int(_d, ParameterNames.WAV_SelectedMarker, 1, 1, MarkerCount);
            Array(new EnumParameterArray(ParameterNames.WAV_MarkerMode, MarkerCount, typeof(eMarkerMode), eMarkerMode.Off));
            Array(new BooleanParameterArray(ParameterNames.WAV_MarkerState, MarkerCount, false));
            Array(new TimeParameterArray(ParameterNames.WAV_MarkerXValue, MarkerCount, 0, -10, 10));
            Array(new TimeParameterArray("WAV_MarkerXValueAbs", MarkerCount, 0, -10, 10));
            Array(new TimeParameterArray("WAV_MarkerXPositionAbs", MarkerCount, 0, -10, 10));
            Array(new TimeParameterArray("WAV_MarkerFunctionBandWidth", MarkerCount, 1e-5, 0, 10));
            // The band's left and right parts (Band Adjust): their sum is the band width.
            Array(new TimeParameterArray("WAV_MarkerFunctionBandLeft", MarkerCount, 5e-6, 0, 10));
            Array(new TimeParameterArray("WAV_MarkerFunctionBandRight", MarkerCount, 5e-6, 0, 10));
            Array(new EnumParameterArray("WAV_MarkerTrace", MarkerCount, typeof(MarkerTraceType), MarkerTraceType.RFEnvelope));
            Array(new EnumParameterArray("WAV_MarkerFunctionType", MarkerCount, typeof(eBandFunctionType), eBandFunctionType.Off));
            foreach (string n in new[] { "WAV_MarkerYValue", "WAV_MarkerYDisplayValue", "WAV_MarkerIValue", "WAV_MarkerQValue", "WAV_MarkerFunctionResult" })
                Array(new DoubleParameterArray(n, MarkerCount, double.NaN, double.MinValue, double.MaxValue));
            Array(new IntParameterArray("WAV_RelativeTo", MarkerCount, 1, 1, MarkerCount));
            // Each marker's reference is the next marker (the last one's the first), as the screen's marker table opens.
            IIntParameterArray relativeTo = (IIntParameterArray)_d["WAV_RelativeTo"];
            for (int i = 0; i < MarkerCount; i++)
                relativeTo[i].Value = (i + 1) % MarkerCount + 1;

            // A marker turned on is a normal marker; one turned off is off.
            IBooleanParameterArray states = (IBooleanParameterArray)_d[ParameterNames.WAV_MarkerState];
            IEnumParameterArray modes = (IEnumParameterArray)_d[ParameterNames.WAV_MarkerMode];
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                states[i].AfterValueChanged += (s, e) =>
                    ((IDataObject)modes[m]).Value = states[m].Value ? eMarkerMode.Normal : eMarkerMode.Off;
            }
            ITimeParameterArray width = (ITimeParameterArray)_d["WAV_MarkerFunctionBandWidth"];
            ITimeParameterArray left = (ITimeParameterArray)_d["WAV_MarkerFunctionBandLeft"], right = (ITimeParameterArray)_d["WAV_MarkerFunctionBandRight"];
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                left[i].AfterValueChanged += (s, e) => width[m].Value = left[m].Value + right[m].Value;
                right[i].AfterValueChanged += (s, e) => width[m].Value = left[m].Value + right[m].Value;
            }
            _modes = new eMarkerMode[MarkerCount];
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                modes[i].AfterValueChanged += (s, e) => OnModeChanged(m);
            }
            foreach (string n in new[] { ParameterNames.WAV_MarkerMode, ParameterNames.WAV_MarkerXValue, "WAV_MarkerTrace" })
                foreach (object p in (IEnumerable)_d[n])
                    ((IDataObject)p).AfterValueChanged += (s, e) => ResolveMarkers();
            foreach (string n in new[] { "WAV_CaptureTime", "WAV_InfoBw", "DirectADC", ParameterNames.WAV_ViewType })
                ((IDataObject)_d[n]).AfterValueChanged += (s, e) => Acquire();
            RememberPresets();
            Acquire();
        }

        public IQMarkerParamGroup MarkerParamGroup { get; private set; }

        public override string ApplicationName { get { return "IQAnalyzer"; } }

        public override void Preset() {
            base.Preset();
            Acquire();
        }

        /// <summary>Takes a new capture from the present settings and marks the results updated.</summary>
        public void Acquire() {
            lock (DisplaySyncRoot) {
                double infoBw = ((IFrequencyParameter)_d["WAV_InfoBw"]).Value;
                double rate = infoBw * 1.25;
                double interval = 1 / rate;
                double capture = ((ITimeParameter)_d["WAV_CaptureTime"]).Value;
                int n = (int)System.Math.Max(2, System.Math.Min(MaxPoints, System.Math.Round(capture / interval)));
                // Noise power in the information bandwidth, as an rms voltage on 50 ohms.
                double noiseDbm = NoiseDensity + 10 * System.Math.Log10(infoBw);
                double vrms = System.Math.Sqrt(System.Math.Pow(10, noiseDbm / 10) / 1000 * 50);
                Random random = new Random(++_captures);
                float[] iTrace = new float[n], qTrace = new float[n];
                for (int k = 0; k < n; k++) {
                    iTrace[k] = (float)(Gauss(random) * vrms / System.Math.Sqrt(2));
                    qTrace[k] = (float)(Gauss(random) * vrms / System.Math.Sqrt(2));
                }
                Compute(iTrace, qTrace, interval, capture);
            }
            IBooleanParameter updated = (IBooleanParameter)_d[ParameterNames.WAV_ResultsUpdated];
            updated.Value = !updated.Value;
        }

        /// <summary>The capture's I/Q samples (I and Q interleaved), as the capture buffer holds them.</summary>
        public float[] IQSamples {
            get {
                float[] i = ((NativeSingleListParameter)_d["WAV_ITrace"]).Value, q = ((NativeSingleListParameter)_d["WAV_QTrace"]).Value;
                float[] iq = new float[2 * i.Length];
                for (int k = 0; k < i.Length; k++) {
                    iq[2 * k] = i[k];
                    iq[2 * k + 1] = q[k];
                }
                return iq;
            }
        }

        /// <summary>Takes the I/Q samples given (I and Q interleaved, at the present sample interval) as the capture, and marks the results updated.</summary>
        public virtual void LoadIQSamples(float[] iq) {
            lock (DisplaySyncRoot) {
                int n = iq.Length / 2;
                float[] iTrace = new float[n], qTrace = new float[n];
                for (int k = 0; k < n; k++) {
                    iTrace[k] = iq[2 * k];
                    qTrace[k] = iq[2 * k + 1];
                }
                double interval = ((ITimeParameter)_d["WAV_SampleInterval"]).Value;
                Compute(iTrace, qTrace, interval, n * interval);
            }
            IBooleanParameter updated = (IBooleanParameter)_d[ParameterNames.WAV_ResultsUpdated];
            updated.Value = !updated.Value;
        }

        // The results of a capture of I/Q samples at an interval: the envelope, its powers, the axes' auto scales and the markers.
        private void Compute(float[] iTrace, float[] qTrace, double interval, double capture) {
            int n = iTrace.Length;
            float[] env = new float[n];
            double sum = 0, max = double.MinValue, min = double.MaxValue;
            for (int k = 0; k < n; k++) {
                double watts = ((double)iTrace[k] * iTrace[k] + (double)qTrace[k] * qTrace[k]) / 50;
                sum += watts;
                env[k] = (float)(10 * System.Math.Log10(System.Math.Max(watts, 1e-30) * 1000));
                max = System.Math.Max(max, env[k]);
                min = System.Math.Min(min, env[k]);
            }
            double mean = 10 * System.Math.Log10(sum / n * 1000);
            double peakIQ = 0;
            for (int k = 0; k < n; k++)
                peakIQ = System.Math.Max(peakIQ, System.Math.Max(System.Math.Abs(iTrace[k]), System.Math.Abs(qTrace[k])));
            ((IFrequencyParameter)_d["WAV_SampleRate"]).Value = 1 / interval;
            ((ITimeParameter)_d["WAV_SampleInterval"]).Value = interval;
            ((ITimeParameter)_d["WAV_StopTime"]).Value = capture;
            ((IIntParameter)_d["WAV_ActualAcqPoints"]).Value = n;
            ((NativeSingleListParameter)_d["WAV_ITrace"]).Value = iTrace;
            ((NativeSingleListParameter)_d["WAV_QTrace"]).Value = qTrace;
            ((NativeSingleListParameter)_d["WAV_RfEnvelopeTrace"]).Value = env;
            ((IAmplitudeParameter)_d["WAV_MeanPwr"]).Value = mean;
            ((IAmplitudeParameter)_d["WAV_MaxCurPwr"]).Value = max;
            ((IAmplitudeParameter)_d["WAV_MinCUrPwr"]).Value = min;
            double fullScale = ((IAmplitudeParameter)_d["dBFs"]).Value;
            ((IAmplitudeParameter)_d["WAV_MaxCurrentIQPwr"]).Value = max - fullScale;
            ((IAmplitudeParameter)_d["WAV_MinCurrentIQPwr"]).Value = min - fullScale;
            ((IRelativeAmplitudeParameter)_d["WAV_PeakToMean"]).Value = max - mean;
            // An auto scaled time axis spans the capture.
            foreach (string view in new[] { "RfEnv", "IQ" })
                if (((IBooleanParameter)_d["WAV_XAutoScale_" + view]).Value) {
                    ((ITimeParameter)_d["WAV_XRefLevel_" + view]).Value = 0;
                    ((ITimeParameter)_d["WAV_XScalePerDiv_" + view]).Value = capture / 10;
                }
            // Auto scaling puts the envelope's top line at the 10 dB step above its highest point.
            if (((IBooleanParameter)_d["WAV_YAutoScale_RfEnv"]).Value)
                ((IAmplitudeParameter)_d["WAV_YRefLevel_RfEnv"]).Value = 10 * System.Math.Ceiling(max / 10);
            // and the I/Q graph's divisions about its centre hold the largest I or Q value.
            if (((IBooleanParameter)_d["WAV_YAutoScale_IQ"]).Value)
                ((IAmplitudeParameter)_d["WAV_YScalePerDiv_IQ"]).Value = peakIQ / 4;
            ResolveMarkers();
            // The capture waits to be drawn.
            ((IBooleanParameter)_d[ParameterNames.WAV_PendingUpdateUI]).Value = true;
        }

        private readonly eMarkerMode[] _modes;

        /// <summary>A marker made a delta marker puts its reference marker on where it stands and reads 0 from it; one
        /// made normal again keeps its place, its time read from the start again.</summary>
        private void OnModeChanged(int m) {
            eMarkerMode was = _modes[m], now = (eMarkerMode)((IDataObject)((IEnumParameterArray)_d[ParameterNames.WAV_MarkerMode])[m]).Value;
            _modes[m] = now;
            ITimeParameterArray xs = (ITimeParameterArray)_d[ParameterNames.WAV_MarkerXValue];
            double abs = ((ITimeParameterArray)_d["WAV_MarkerXValueAbs"])[m].Value;
            int r = ((IIntParameterArray)_d["WAV_RelativeTo"])[m].Value - 1;
            if (now == eMarkerMode.Delta && was != eMarkerMode.Delta && r != m && r >= 0 && r < MarkerCount) {
                xs[r].Value = was == eMarkerMode.Off ? xs[m].Value : abs;
                ((IBooleanParameterArray)_d[ParameterNames.WAV_MarkerState])[r].Value = true;
                xs[m].Value = 0;
            } else if (was == eMarkerMode.Delta && now != eMarkerMode.Delta)
                xs[m].Value = abs;
        }

        /// <summary>The time of the marker's place from the capture's start (a delta marker's time is from its reference's).</summary>
        public double AbsoluteX(int m) {
            double x = ((ITimeParameterArray)_d[ParameterNames.WAV_MarkerXValue])[m].Value;
            int r = ReferenceOf(m);
            return r < 0 ? x : x + ((ITimeParameterArray)_d[ParameterNames.WAV_MarkerXValue])[r].Value;
        }

        /// <summary>The marker (from 0) a delta marker reads from, or -1 for a marker that is not a delta marker.</summary>
        public int ReferenceOf(int m) {
            int r = ((IIntParameterArray)_d["WAV_RelativeTo"])[m].Value - 1;
            bool delta = (eMarkerMode)((IDataObject)((IEnumParameterArray)_d[ParameterNames.WAV_MarkerMode])[m]).Value == eMarkerMode.Delta;
            return delta && r != m && r >= 0 && r < MarkerCount ? r : -1;
        }

        /// <summary>Each marker that is on reads the traces at its time: the envelope (dBm), I and Q (V); a delta marker
        /// reads its time and level from its reference marker's.</summary>
        public void ResolveMarkers() {
            IEnumParameterArray modes = (IEnumParameterArray)_d[ParameterNames.WAV_MarkerMode];
            double interval = ((ITimeParameter)_d["WAV_SampleInterval"]).Value;
            float[] env = ((NativeSingleListParameter)_d["WAV_RfEnvelopeTrace"]).Value;
            float[] i = ((NativeSingleListParameter)_d["WAV_ITrace"]).Value;
            float[] q = ((NativeSingleListParameter)_d["WAV_QTrace"]).Value;
            for (int m = 0; m < MarkerCount; m++) {
                bool on = (eMarkerMode)((IDataObject)modes[m]).Value != eMarkerMode.Off;
                double x = AbsoluteX(m);
                int k = env.Length == 0 ? -1 : (int)System.Math.Max(0, System.Math.Min(env.Length - 1, System.Math.Round(x / interval)));
                int r = ReferenceOf(m);
                int kr = r < 0 || k < 0 ? -1 : (int)System.Math.Max(0, System.Math.Min(env.Length - 1, System.Math.Round(AbsoluteX(r) / interval)));
                SetAt("WAV_MarkerXValueAbs", m, x);
                SetAt("WAV_MarkerXPositionAbs", m, x);
                SetAt("WAV_MarkerYValue", m, on && k >= 0 ? env[k] - (kr >= 0 ? env[kr] : 0) : double.NaN);
                SetAt("WAV_MarkerYDisplayValue", m, on && k >= 0 ? env[k] : double.NaN);
                SetAt("WAV_MarkerIValue", m, on && k >= 0 ? i[k] : double.NaN);
                SetAt("WAV_MarkerQValue", m, on && k >= 0 ? q[k] : double.NaN);
            }
            MarkerParamGroup.ConfigResolvedDepInfo.Resolved(this);
        }

        private void Array(IParameterArray array) {
            _d[array.Key] = array;
        }

        private void SetAt(string name, int index, double value) {
            ((IParameter<double>)((IParameterArray)_d[name])[index]).Value = value;
        }

        private static double Gauss(Random r) {
            return System.Math.Sqrt(-2 * System.Math.Log(1 - r.NextDouble())) * System.Math.Cos(2 * System.Math.PI * r.NextDouble());
        }
    }
}
