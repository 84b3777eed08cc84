// Stand-in for the engine's analog demod measurements (AM, FM, PM): the instrument's settings (those of the swept
// measurement's dictionary) plus the demodulation's own. Each demodulation is computed from the settings: a carrier
// at the set center frequency, 10 dB under the reference level, modulated by a 1 kHz tone to the set reference
// deviation (AM depth in %, FM deviation in Hz, PM deviation in rad); its RF spectrum (Bessel sidebands seen in the
// resolution bandwidth over the set span, on the receiver noise), demod waveform over the demod time, AF spectrum
// and metrics (carrier power, modulation rate, peak and rms deviation, SINAD from the noise in the channel).
// Named FMSTereo (as the code spells it), it is the FM stereo measurement: the tone is on the left channel, at nine tenths of the deviation,
// with the 19 kHz pilot at one tenth and the RDS subcarrier at three hundredths (RdsStream: its data received and decoded);
// the metrics, waveforms and AF spectra give each channel's share (MPX, mono, stereo, left, right, pilot, RDS).
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;
using MarkerMode = Agilent.SA.Types.MarkerMode;

namespace Agilent.SA.Measurements.ADemod {
    public class ADemodMeasurement : MeasurementBase {
        public const int MarkerCount = 12;
        /// <summary>The modulating tone.</summary>
        public const double ToneRate = 1e3;
        /// <summary>Receiver noise density at the input (dBm/Hz).</summary>
        public const double NoiseDensity = -174 + 20;
        private const int Points = 1001;
        /// <summary>The RDS subcarrier's deviation, a share of the reference deviation (FM stereo).</summary>
        public const double RdsShare = 0.03;

        private readonly IDataDictionary _d;
        private readonly ADemodResults _results;

        public ADemodMeasurement() : this("FM") {
        }

        /// <summary>The measurement named AM, FM or PM: its demod type follows the name.</summary>
        public ADemodMeasurement(string name) : base(name) {
            _d = DataDictionary;
            DemodType = name == "AM" ? DemodType.AM : name == "PM" ? DemodType.PM : name == "FMSTereo" ? DemodType.Stereo : DemodType.FM;
            GpsaParameters.AddAll(_d, new GPSAMeasurement().DataDictionary);
            ((IFrequencyParameter)_d["Center Frequency"]).Value = 1e9;
            ((IFrequencyParameter)_d["Span"]).Value = 200e3;
            Enum(_d, "TriggerSource", TriggerSource.FreeRun);
            Int(_d, "CurrentWindow", 1, 1, 6);
            if (DemodType == DemodType.Stereo) Enum(_d, "View", ADemodViews_Stereo.MPX); else Enum(_d, "View", ADemodViews.QuadView);
            Bool(_d, "MarkerTableState", false);
            Bool(_d, "SystemAnnotations", true);
            Enum(_d, "Input Coupling", InputCoupling.AC);
            Bool(_d, "DirtyMarker", false);
            Bool(_d, "ScreenAnnotState", true);
            Bool(_d, "XAxisCoupled", true);
            Freq(_d, "ChannelBW", 100e3, 10, 8e6);
            Freq(_d, "Resolution Band Width", 1e3, 1, 8e6);
            Bool(_d, "Resolution Bandwidth Auto", true);
            Freq(_d, "ActualInfoBandwidth", 100e3, 10, 8e6);
            Time(_d, "DemodTime", 5e-3, 1e-6, 10);
            // The demod waveform's sweep time (its X axis) opens on the demod time.
            ((ITimeParameter)_d["Sweep Time"]).Value = 5e-3;
            Bool(_d, "DemodTimeAuto", true);
            Time(_d, "ActualStartTime", 0, 0, 10);
            Time(_d, "PostDemodActualSampleInterval", 5e-6, 1e-12, 1);
            Int(_d, "PostDemodActualNumberOfSamples", Points, 0, int.MaxValue);
            Freq(_d, "AFStartFreq", 0, 0, 10e6);
            Freq(_d, "AFStopFreq", 10e3, 0, 10e6);
            Freq(_d, "AFResBW", 30, 0.1, 1e6);
            Bool(_d, "AFResBWAuto", true);
            Freq(_d, "SINADBandwidth", 15e3, 10, 1e6);
            Freq(_d, "LPFCutoffFrequency", 15e3, 10, 1e6);
            Freq(_d, "SignalingToneFreq", 1e3, 1, 1e6);
            Bool(_d, "SignalingState", false);
            Enum(_d, "HPFilter", HPFilter.Off);
            Enum(_d, "LPFilter", LPFilter.Off);
            Enum(_d, "BPFilter", BPFilter.Off);
            Enum(_d, "Deemphasis", Deemphasis.Off);
            Bool(_d, "AutoCarrierFrequency", true);
            Bool(_d, "AutoCarrierPhase", true);
            Bool(_d, "ModulationType", false);
            Bool(_d, "SpeakerControl", false);
            Double(_d, "AnalogOutScaleAdjustFactor", 1, 0.01, 100);
            Enum(_d, "DetectorMetricState", DetectorMetricState.Peak);
            Bool(_d, "ModRateMetricState", true);
            Bool(_d, "DistortionMetricState", true);
            Enum(_d, "Distortion", DistortionDisplay.DistortionDisplayPer);
            Enum(_d, "CarrierPowerUnit", CarrierPowerDisplay.dBm);
            Bool(_d, "RmsRatioReferenceState", false);
            Enum(_d, "AF Spectrum Y Scale Type", ScaleType.Log);
            Enum(_d, "YAxisUnit", enumYAxisUnitPM.RAD);
            Double(_d, "BLERBlockCount", 100, 1, 1e6);
            NumericParameter<double> reference;
            if (IsFm) {
                reference = Freq(_d, "RefDeviation", 10e3, 1, 1e6);
                Freq(_d, "RmsRatioReferenceValue", 10e3 / Math.Sqrt(2), 0, 1e6);
            } else {
                reference = Double(_d, "RefDeviation", DemodType == DemodType.AM ? 50 : 1, 0, 1000);
                Double(_d, "RmsRatioReferenceValue", DemodType == DemodType.AM ? 50 / Math.Sqrt(2) : 1 / Math.Sqrt(2), 0, 1000);
            }
            // Scales of the five windows: RF spectrum (1), demod waveform (2), AF spectrum (3), RF envelope (4), raw demod (5).
            double demodScale = DemodType == DemodType.AM ? 20 : DemodType == DemodType.PM ? 0.5 : 5e3;
            Amp(_d, "ReferenceLevel1", 0, -170, 30);
            Rel(_d, "YScalePerDiv1", 10, 0.1, 20);
            if (IsFm) {
                Freq(_d, "ReferenceLevel2", 0, -1e6, 1e6);
                Freq(_d, "YScalePerDiv2", demodScale, 1, 1e6);
            } else {
                Double(_d, "ReferenceLevel2", 0, -1000, 1000);
                Double(_d, "YScalePerDiv2", demodScale, 1e-3, 1000);
            }
            // The AF spectrum's top (20 log of the reference): FM's deviation spectrum in dBHz needs a frequency well above
            // the tone's rms deviation.
            if (IsFm)
                Freq(_d, "ReferenceLevel3", 100e3, 1, 1e9);
            else
                Double(_d, "ReferenceLevel3", 100, -200, 200);
            Rel(_d, "YScalePerDiv3", 10, 0.1, 20);
            Amp(_d, "ReferenceLevel4", 0, -170, 30);
            Rel(_d, "YScalePerDiv4", 10, 0.1, 20);
            Freq(_d, "ReferenceLevel5", 0, -1e6, 1e6);
            Freq(_d, "YScalePerDiv5", demodScale, 1, 1e6);
            Enum(_d, "YReferencePosition1", Agilent.SA.Types.YRefPosition.Top);
            Enum(_d, "YReferencePosition2", Agilent.SA.Types.YRefPosition.Center);
            Enum(_d, "YReferencePosition3", Agilent.SA.Types.YRefPosition.Top);
            Enum(_d, "YReferencePosition4", Agilent.SA.Types.YRefPosition.Top);
            Enum(_d, "YReferencePosition5", Agilent.SA.Types.YRefPosition.Center);
            foreach (int w in new[] { 4, 5 }) {
                Time(_d, "XReferenceLevel" + w, 0, -10, 10);
                Time(_d, "XScalePerDiv" + w, 5e-4, 1e-9, 1);
                Enum(_d, "XReferencePosition" + w, XRefPosition.LeftEdge);
            }
            foreach (string n in new[] { "RFSpectrumX", "DemodTraceX", "AFSpectrumX" })
                Put(_d, new SAListParameter<double>(n));
            foreach (string n in new[] { "RFSpectrumY", "DemodTraceY", "DemodAvgTraceY", "DemodMaxTraceY", "DemodMinTraceY",
                "DemodTraceYInDeg", "DemodAvgTraceYInDeg", "DemodMaxTraceYInDeg", "DemodMinTraceYInDeg",
                "AFSpectrumY", "AFSpectrumYInDeg", "RfEnvelopeTrace", "DemodRawDataTrace" })
                Put(_d, new SAListParameter<float>(n));
            // FM stereo: each channel's demod waveform (current, average, max and min hold) and AF spectrum.
            foreach (string c in DemodType == DemodType.Stereo ? ADemodResults.StereoChannels : new string[0])
                foreach (string n in ADemodResults.ChannelTraces)
                    Put(_d, new SAListParameter<float>(c + n));

            Int(_d, "SelectedMarker", 1, 1, MarkerCount);
            _d["MarkerMode"] = new EnumParameterArray("MarkerMode", MarkerCount, typeof(MarkerMode), MarkerMode.Off);
            _d["MarkerTraceNum"] = DemodType == DemodType.Stereo
                ? new EnumParameterArray("MarkerTraceNum", MarkerCount, typeof(MarkerTrace_Stereo), MarkerTrace_Stereo.MarkerTrace_MPX_RFSpectrum)
                : new EnumParameterArray("MarkerTraceNum", MarkerCount, typeof(MarkerTrace), MarkerTrace.RF);
            _d["MarkerX"] = new TimeFreqParameterArray("MarkerX", MarkerCount, 1e9, double.MinValue, double.MaxValue);
            _d["MarkerXAbs"] = new DoubleParameterArray("MarkerXAbs", MarkerCount, 1e9, double.MinValue, double.MaxValue);
            _d["MarkerRef"] = new IntParameterArray("MarkerRef", MarkerCount, 2, 1, MarkerCount);
            foreach (string n in new[] { "MarkerLines", "MarkerTraceAuto", "MarkerXDeltaFlag", "MarkerYDeltaFlag", "MarkerXFormatChanged" })
                _d[n] = new BooleanParameterArray(n, MarkerCount, n == "MarkerTraceAuto");
            ISwitchableParameter[] ys = new ISwitchableParameter[MarkerCount];
            for (int i = 0; i < MarkerCount; i++)
                ys[i] = new SwitchableParameter("MarkerY");
            _d["MarkerY"] = new SwitchableParameterArray(ys);
            Int(_d, "SelectedLimit", 1, 1, 6);
            _d["LimitDisplay"] = new BooleanParameterArray("LimitDisplay", 6, true);
            LimitHandler = new ADemodLimitHandler(6);
            _d["LimitFunctionality"] = new LimitsStateFactory(LimitHandler);
            Put(_d, new ImmediateAction(EMINameStrings.DeleteAllLimits, (Action)(() => {
                for (int i = 1; i <= LimitHandler.NumLimits; i++) ((LimitsStateFactory)_d["LimitFunctionality"]).DeleteLimit(i);
            })));
            Enum(_d, "FixedMarkerAdj", fixedMarkerAdjType.FIXED_PT_X);
            Put(_d, new ImmediateAction("m_autoScale", (Action)AutoScale));

            _results = new ADemodResults(_d, reference);
            _d["Metrics"] = _results;
            foreach (string n in new[] { "Center Frequency", "Span", "Resolution Band Width", "ChannelBW", "RefDeviation",
                "DemodTime", "Sweep Time", "AFStartFreq", "AFStopFreq", "AFResBW", "ReferenceLevel1", "RmsRatioReferenceValue",
                "DetectorMetricState", "ModRateMetricState", "DistortionMetricState", "Distortion", "BLERBlockCount" })
                ((IDataObject)_d[n]).AfterValueChanged += (s, e) => Acquire();
            foreach (object p in (System.Collections.IEnumerable)_d["MarkerMode"])
                ((IDataObject)p).AfterValueChanged += (s, e) => DeltaMarkerX((IEnumParameter)s);
            foreach (string n in new[] { "MarkerMode", "MarkerTraceNum", "MarkerX", "MarkerRef" })
                foreach (object p in (System.Collections.IEnumerable)_d[n])
                    ((IDataObject)p).AfterValueChanged += (s, e) => ResolveMarkers();
            RememberPresets();
            Acquire();
        }

        public DemodType DemodType { get; private set; }

        /// <summary>Whether the deviation is a frequency (FM and FM stereo).</summary>
        private bool IsFm { get { return DemodType == DemodType.FM || DemodType == DemodType.Stereo; } }

        public ADemodLimitHandler LimitHandler { get; private set; }

        /// <summary>Whether marker index (0-based) is the reference of a delta marker; anchor is that marker's index (or -1).</summary>
        public bool IsMarkerAnActiveReference(int index, out int anchor) {
            IEnumParameterArray modes = (IEnumParameterArray)_d["MarkerMode"];
            IIntParameterArray refs = (IIntParameterArray)_d["MarkerRef"];
            for (int i = 0; i < MarkerCount; i++)
                if (i != index && (MarkerMode)((IDataObject)modes[i]).Value == MarkerMode.Delta && refs[i].Value - 1 == index) {
                    anchor = i;
                    return true;
                }
            anchor = -1;
            return false;
        }

        /// <summary>A marker turned Delta reads its X from its reference marker's, which an Off reference takes up where the
        /// marker stands (fixed, on its trace); a marker that leaves Delta reads its X again.</summary>
        private void DeltaMarkerX(IEnumParameter mode) {
            IEnumParameterArray modes = (IEnumParameterArray)_d["MarkerMode"];
            IDoubleParameterArray abs = (IDoubleParameterArray)_d["MarkerXAbs"];
            int i = modes.FindIndex(mode), r = ((IIntParameterArray)_d["MarkerRef"])[i].Value - 1;
            bool delta = (MarkerMode)mode.Value == MarkerMode.Delta, wasDelta = mode.PreviousValue is MarkerMode m && m == MarkerMode.Delta;
            if (delta == wasDelta || r < 0 || r >= MarkerCount || r == i)
                return;
            IDataObject x = ((ITimeFreqParameterArray)_d["MarkerX"])[i];
            double at = abs[i].Value;
            if (delta && (MarkerMode)((IDataObject)modes[r]).Value == MarkerMode.Off) {
                IEnumParameterArray traces = (IEnumParameterArray)_d["MarkerTraceNum"];
                ((IDataObject)traces[r]).Value = ((IDataObject)traces[i]).Value;
                ((IDataObject)((ITimeFreqParameterArray)_d["MarkerX"])[r]).Value = at;
                ((IDataObject)modes[r]).Value = MarkerMode.Fixed;
            }
            x.Value = delta ? at - abs[r].Value : at;
        }

        /// <summary>Each marker that is on reads its trace at its X: MarkerXAbs is the X (a delta marker's, its reference's
        /// plus its own), MarkerY the trace's value there (for a delta marker, less its reference's).</summary>
        public void ResolveMarkers() {
            IEnumParameterArray modes = (IEnumParameterArray)_d["MarkerMode"];
            IEnumParameterArray traces = (IEnumParameterArray)_d["MarkerTraceNum"];
            ITimeFreqParameterArray xs = (ITimeFreqParameterArray)_d["MarkerX"];
            IDoubleParameterArray abs = (IDoubleParameterArray)_d["MarkerXAbs"];
            ISwitchableParameterArray ys = (ISwitchableParameterArray)_d["MarkerY"];
            IIntParameterArray refs = (IIntParameterArray)_d["MarkerRef"];
            double[] values = new double[MarkerCount];
            for (int i = 0; i < MarkerCount; i++)
                if (!IsDelta(i))
                    abs[i].Value = xs[i].Value;
            for (int i = 0; i < MarkerCount; i++)
                if (IsDelta(i))
                    abs[i].Value = abs[refs[i].Value - 1].Value + xs[i].Value;
            for (int i = 0; i < MarkerCount; i++) {
                MarkerTrace trace = ADemodResults.TraceOf(((IDataObject)traces[i]).Value);
                double x = abs[i].Value;
                // The X of a marker on a waveform (demod, RF envelope, raw demod) is a time, else a frequency.
                xs[i].InternalUnit = trace == MarkerTrace.RF || trace == MarkerTrace.ShortVideo
                    ? Agilent.SA.Types.TimeFrequencyUnit.Frequency : Agilent.SA.Types.TimeFrequencyUnit.Time;
                // FM stereo's demod and AF spectrum values are deviations (its marker handler writes no unit for them).
                if (DemodType == DemodType.Stereo)
                    ys[i].FormattedValueSuffix = trace == MarkerTrace.ShortVideo && (ScaleType)((IDataObject)_d["AF Spectrum Y Scale Type"]).Value == ScaleType.Log ? "dBHz" : "Hz";
                int point = (int)System.Math.Round(_results.SpectrumPoint(trace, x));
                values[i] = (MarkerMode)((IDataObject)modes[i]).Value == MarkerMode.Off ? double.NaN : _results.FetchY(ADemodResults.YName(((IDataObject)traces[i]).Value), point);
            }
            for (int i = 0; i < MarkerCount; i++)
                ys[i].Value = IsDelta(i) ? values[i] - values[refs[i].Value - 1] : values[i];
        }

        /// <summary>Whether marker index (0-based) is a delta marker with another marker as its reference.</summary>
        internal bool IsDelta(int index) {
            int r = ((IIntParameterArray)_d["MarkerRef"])[index].Value - 1;
            return (MarkerMode)((IDataObject)((IEnumParameterArray)_d["MarkerMode"])[index]).Value == MarkerMode.Delta
                && r >= 0 && r < MarkerCount && r != index;
        }

        public override void Preset() {
            base.Preset();
            Acquire();
        }

        /// <summary>Auto BW and scale: the channel fits the signal (Carson's rule) and the demod scale its deviation.</summary>
        private void AutoScale() {
            double dev = ((IDataObject)_d["RefDeviation"]).Value is double v ? v : 0;
            if (IsFm)
                ((IFrequencyParameter)_d["ChannelBW"]).Value = 2 * (dev + ToneRate) * 1.5;
            ((IDataObject)_d["YScalePerDiv2"]).Value = dev / 4;
        }

        /// <summary>Demodulates the carrier the settings describe and publishes its traces and metrics.</summary>
        public void Acquire() {
            double center = ((IFrequencyParameter)_d["Center Frequency"]).Value;
            double span = ((IFrequencyParameter)_d["Span"]).Value;
            double rbw = ((IFrequencyParameter)_d["Resolution Band Width"]).Value;
            double channel = ((IFrequencyParameter)_d["ChannelBW"]).Value;
            double dev = Convert.ToDouble(((IDataObject)_d["RefDeviation"]).Value);
            double power = ((IAmplitudeParameter)_d["ReferenceLevel1"]).Value - 10;

            // Carrier and sidebands: AM has one pair at depth/2, FM and PM the Bessel lines of the modulation index.
            List<double> lineFreq = new List<double>(), linePower = new List<double>();
            double beta = IsFm ? dev / ToneRate : dev;
            int pairs = DemodType == DemodType.AM ? 1 : (int)(beta + 10);
            for (int k = -pairs; k <= pairs; k++) {
                double share = DemodType == DemodType.AM ? (k == 0 ? 1 : Math.Pow(dev / 200, 2)) : Math.Pow(Bessel(Math.Abs(k), beta), 2);
                lineFreq.Add(center + k * ToneRate);
                linePower.Add(Math.Pow(10, power / 10) * share);
            }
            double noise = Math.Pow(10, (NoiseDensity + 10 * Math.Log10(rbw)) / 10);
            double[] fx = new double[Points];
            float[] fy = new float[Points];
            for (int i = 0; i < Points; i++) {
                double f = center - span / 2 + span * i / (Points - 1);
                double mw = noise;
                for (int k = 0; k < lineFreq.Count; k++) {
                    double u = (f - lineFreq[k]) / rbw;
                    mw += linePower[k] * Math.Exp(-4 * Math.Log(2) * u * u);
                }
                fx[i] = f;
                fy[i] = (float)(10 * Math.Log10(mw));
            }

            // Demod waveform: the tone at the set deviation across the waveform's sweep time; PM also in degrees.
            double sweep = ((ITimeParameter)_d["Sweep Time"]).Value;
            double[] tx = new double[Points];
            float[] ty = new float[Points], tyDeg = new float[Points], env = new float[Points];
            for (int i = 0; i < Points; i++) {
                tx[i] = sweep * i / (Points - 1);
                double y = dev * Math.Sin(2 * Math.PI * ToneRate * tx[i]);
                ty[i] = (float)y;
                tyDeg[i] = (float)(y * 180 / Math.PI);
                env[i] = (float)(DemodType == DemodType.AM ? power + 20 * Math.Log10(Math.Max(1e-6, 1 + y / 100)) : power);
            }

            // AF spectrum: the tone's rms deviation in dB of the demod unit, seen in the AF resolution bandwidth.
            double afStart = ((IFrequencyParameter)_d["AFStartFreq"]).Value, afStop = ((IFrequencyParameter)_d["AFStopFreq"]).Value;
            double afRbw = ((IFrequencyParameter)_d["AFResBW"]).Value;
            double rms = dev / Math.Sqrt(2);
            double sinad = power - (NoiseDensity + 10 * Math.Log10(channel));
            double floor = rms * Math.Pow(10, -sinad / 20);
            double[] ax = new double[Points];
            float[] ay = new float[Points], ayDeg = new float[Points];
            for (int i = 0; i < Points; i++) {
                ax[i] = afStart + (afStop - afStart) * i / (Points - 1);
                double u = (ax[i] - ToneRate) / afRbw;
                double a = floor + rms * Math.Exp(-2 * Math.Log(2) * u * u);
                ay[i] = (float)(20 * Math.Log10(a));
                ayDeg[i] = (float)(20 * Math.Log10(a * 180 / Math.PI));
            }

            lock (DisplaySyncRoot) {
                Set("RFSpectrumX", fx); Set("RFSpectrumY", fy);
                Set("DemodTraceX", tx);
                foreach (string n in new[] { "DemodTraceY", "DemodAvgTraceY", "DemodMaxTraceY", "DemodMinTraceY", "DemodRawDataTrace" })
                    Set(n, ty);
                foreach (string n in new[] { "DemodTraceYInDeg", "DemodAvgTraceYInDeg", "DemodMaxTraceYInDeg", "DemodMinTraceYInDeg" })
                    Set(n, tyDeg);
                Set("RfEnvelopeTrace", env);
                Set("AFSpectrumX", ax); Set("AFSpectrumY", ay); Set("AFSpectrumYInDeg", ayDeg);
                // Each stereo channel's waveform and AF spectrum: the tone at the channel's share of the deviation (as its
                // metrics); the right channel carries no tone, only the noise (rms the floor, peak its metrics' deviation).
                Random scatter = new Random(1);
                for (int c = 0; c < (DemodType == DemodType.Stereo ? ADemodResults.StereoChannels.Length : 0); c++) {
                    double share = new[] { 0.45, 0.45, 0.9, 0 }[c];
                    float[] w = new float[Points], sy = new float[Points];
                    for (int i = 0; i < Points; i++) {
                        w[i] = (float)(c < 3 ? share * ty[i] : floor * Math.Sqrt(2) * Math.Sin(2 * Math.PI * scatter.NextDouble()));
                        double u = (ax[i] - ToneRate) / afRbw;
                        sy[i] = (float)(20 * Math.Log10(floor + share * rms * Math.Exp(-2 * Math.Log(2) * u * u)));
                    }
                    for (int k = 0; k < ADemodResults.ChannelTraces.Length; k++)
                        Set(ADemodResults.StereoChannels[c] + ADemodResults.ChannelTraces[k], k < 4 ? w : sy);
                }
                ((ITimeParameter)_d["PostDemodActualSampleInterval"]).Value = sweep / (Points - 1);

                ADemodResults.MetricsType m = _results.Metrics;
                m.DetectorState = (DetectorMetricState)((IDataObject)_d["DetectorMetricState"]).Value;
                m.ModulationRateState = ((IBooleanParameter)_d["ModRateMetricState"]).Value;
                m.DistortionState = ((IBooleanParameter)_d["DistortionMetricState"]).Value;
                m.CarrierPower = power;
                m.CarrierFreqError = 0;
                m.ModulationRate = ToneRate;
                m.PosPeak = m.PosPeakMaxhold = dev;
                m.NegPeak = m.NegPeakMaxhold = -dev;
                m.MidPeak = m.MidPeakMaxhold = dev;
                m.RMS = m.RMSMaxhold = rms;
                m.RMSRef = Convert.ToDouble(((IDataObject)_d["RmsRatioReferenceValue"]).Value);
                m.RMSRatio = m.RMSRatioMaxHold = rms / m.RMSRef;
                m.SINAD = m.SNR = sinad;
                // THD: the noise in the AF resolution bandwidth at the tone's 2nd to 10th harmonics, against the tone; it
                // and the distortion in the set unit.
                bool inDb = _results.DistortionUnit == DistortionDisplay.dB;
                double thd = Math.Pow(10, -sinad / 20) * Math.Sqrt(9 * afRbw / channel);
                m.THD = ADemodResults.MetricsType.Ratio(thd, inDb);
                m.DistortionOverTotalPower = ADemodResults.MetricsType.Ratio(Math.Pow(10, -sinad / 20), inDb);
                m.SetChannel("", dev, _results.RefDeviation.Value, ToneRate, sinad, thd, inDb);
                if (DemodType == DemodType.Stereo) {
                    double r = _results.RefDeviation.Value, cross = floor * Math.Sqrt(2);
                    m.SetChannel("MPX", dev, r, ToneRate, sinad, thd, inDb);
                    m.SetChannel("Mono", 0.45 * dev, r, ToneRate, sinad, thd, inDb);
                    m.SetChannel("Stereo", 0.45 * dev, r, ToneRate, sinad, thd, inDb);
                    m.SetChannel("Left", 0.9 * dev, r, ToneRate, sinad, thd, inDb);
                    m.SetChannel("Right", cross, r, 0, 0, thd, inDb);
                    m.SetChannel("Pilot", 0.1 * dev, r, 19e3, sinad, thd, inDb);
                    m.SetChannel("RDS", RdsShare * dev, r, 0, sinad, thd, inDb);
                    m.LeftToRightInDB = 20 * Math.Log10(0.9 * dev / cross);
                    m.MonoToStereoInDB = 0;
                    m.MPXSINAD = m.MonoSINAD = m.LeftSINAD = sinad;
                    m.StereoFreqErr = m.StereoPhaseErr = 0;
                    // The RDS bits' energy against the noise: the subcarrier's share of the SINAD, over the bit rate in the channel.
                    double ebOverN0 = Math.Pow(10, (sinad + 20 * Math.Log10(RdsShare)) / 10) * channel / RdsStream.BitRate;
                    RdsStream.Receive(m, center, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Test tone {0:0.#} kHz left, deviation {1:0.#} kHz",
                        ToneRate / 1e3, dev / 1e3), (int)((IDoubleParameter)_d["BLERBlockCount"]).Value, RdsStream.BitErrorRate(ebOverN0), DateTime.UtcNow);
                }
                ResolveMarkers();
            }
            _results.OnResultsComplete();
        }

        private void Set<T>(string name, T[] values) {
            ((SAListParameter<T>)_d[name]).Value = values;
        }

        /// <summary>Bessel function of the first kind, J_n(x), by its integral.</summary>
        private static double Bessel(int n, double x) {
            const int steps = 400;
            double sum = 0;
            for (int i = 0; i < steps; i++) {
                double t = Math.PI * (i + 0.5) / steps;
                sum += Math.Cos(n * t - x * Math.Sin(t));
            }
            return sum / steps;
        }
    }
}
