// Stand-in for the engine's analog demod results ("Metrics" in the dictionary): the metrics of the last
// demodulation and the traces they came from. ADemodMeasurement computes them from its settings.
using System;
using System.Reflection;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod {
    public class ADemodResults {
        private readonly IDataDictionary _data;

        /// <summary>The figures of one demodulation (deviation in the demod's unit: % for AM, Hz for FM, rad for PM).</summary>
        public class MetricsType {
            public DetectorMetricState DetectorState;
            public bool ModulationRateState, DistortionState;
            public double CarrierFreqError, CarrierPower, DistortionOverTotalPower, LeftDevMidPk,
            LeftDevMidPkMaxhold, LeftDevMidPkMaxhold_dBFS, LeftDevMidPk_dBFS, LeftDevNegPk, LeftDevNegPkMaxhold,
            LeftDevNegPkMaxhold_dBFS, LeftDevNegPk_dBFS, LeftDevPosPk, LeftDevPosPkMaxhold, LeftDevPosPkMaxhold_dBFS,
            LeftDevPosPk_dBFS, LeftDevRMS, LeftDevRMSMaxhold, LeftDevRMSMaxhold_dBFS, LeftDevRMSRatio,
            LeftDevRMSRatioMaxhold, LeftDevRMSRef, LeftDevRMSRef_dBFS, LeftDevRMS_dBFS, LeftDistortion, LeftModFreq,
            LeftSINAD, LeftTHD, LeftToRightInDB, MPXDevMidPk, MPXDevMidPkMaxhold, MPXDevMidPkMaxhold_dBFS,
            MPXDevMidPk_dBFS, MPXDevNegPk, MPXDevNegPkMaxhold, MPXDevNegPkMaxhold_dBFS, MPXDevNegPk_dBFS,
            MPXDevPosPk, MPXDevPosPkMaxhold, MPXDevPosPkMaxhold_dBFS, MPXDevPosPk_dBFS, MPXDevRMS, MPXDevRMSMaxhold,
            MPXDevRMSMaxhold_dBFS, MPXDevRMSRatio, MPXDevRMSRatioMaxhold, MPXDevRMSRef, MPXDevRMSRef_dBFS,
            MPXDevRMS_dBFS, MPXDistortion, MPXSINAD, MidPeak, MidPeakMaxhold, ModulationRate, MonoDevMidPk,
            MonoDevMidPkMaxhold, MonoDevMidPkMaxhold_dBFS, MonoDevMidPk_dBFS, MonoDevNegPk, MonoDevNegPkMaxhold,
            MonoDevNegPkMaxhold_dBFS, MonoDevNegPk_dBFS, MonoDevPosPk, MonoDevPosPkMaxhold, MonoDevPosPkMaxhold_dBFS,
            MonoDevPosPk_dBFS, MonoDevRMS, MonoDevRMSMaxhold, MonoDevRMSMaxhold_dBFS, MonoDevRMSRatio,
            MonoDevRMSRatioMaxhold, MonoDevRMSRef, MonoDevRMSRef_dBFS, MonoDevRMS_dBFS, MonoDistortion, MonoModFreq,
            MonoSINAD, MonoToStereoInDB, NegPeak, NegPeakMaxhold, PilotDevMidPk, PilotDevMidPk_dBFS, PilotDevPosPk,
            PilotDevPosPk_dBFS, PilotDevRMS, PilotDevRMSRatio, PilotDevRMSRef, PilotDevRMSRef_dBFS, PilotDevRMS_dBFS,
            PilotModFreq, PosPeak, PosPeakMaxhold, RDSBLER, RDSDevMidPk, RDSDevMidPk_dBFS, RDSDevPosPk,
            RDSDevPosPk_dBFS, RDSDevRMS, RDSDevRMSRatio, RDSDevRMSRef, RDSDevRMSRef_dBFS, RDSDevRMS_dBFS,
            RDSErrBlockCount, RDSTotalBlockCount, RMS, RMSMaxhold, RMSRatio, RMSRatioMaxHold, RMSRef, RightDevMidPk,
            RightDevMidPkMaxhold, RightDevMidPkMaxhold_dBFS, RightDevMidPk_dBFS, RightDevNegPk, RightDevNegPkMaxhold,
            RightDevNegPkMaxhold_dBFS, RightDevNegPk_dBFS, RightDevPosPk, RightDevPosPkMaxhold,
            RightDevPosPkMaxhold_dBFS, RightDevPosPk_dBFS, RightDevRMS, RightDevRMSMaxhold, RightDevRMSMaxhold_dBFS,
            RightDevRMSRatio, RightDevRMSRatioMaxhold, RightDevRMSRef, RightDevRMSRef_dBFS, RightDevRMS_dBFS,
            RightDistortion, RightModFreq, RightSINAD, RightTHD, SINAD, SNR, StereoDevMidPk, StereoDevMidPkMaxhold,
            StereoDevMidPkMaxhold_dBFS, StereoDevMidPk_dBFS, StereoDevNegPk, StereoDevNegPkMaxhold,
            StereoDevNegPkMaxhold_dBFS, StereoDevNegPk_dBFS, StereoDevPosPk, StereoDevPosPkMaxhold,
            StereoDevPosPkMaxhold_dBFS, StereoDevPosPk_dBFS, StereoDevRMS, StereoDevRMSMaxhold,
            StereoDevRMSMaxhold_dBFS, StereoDevRMSRatio, StereoDevRMSRatioMaxhold, StereoDevRMSRef,
            StereoDevRMSRef_dBFS, StereoDevRMS_dBFS, StereoFreqErr, StereoModFreq, StereoPhaseErr, THD;
            public string RDSMsgBits, RDS_GroupType0_AF, RDS_GroupType0_AFS, RDS_GroupType0_Artificial,
            RDS_GroupType0_Compress, RDS_GroupType0_MS, RDS_GroupType0_PS, RDS_GroupType0_PTY, RDS_GroupType0_Stereo,
            RDS_GroupType0_TA, RDS_GroupType1_ECC, RDS_GroupType1_LA, RDS_GroupType1_Langurage, RDS_GroupType1_PINC,
            RDS_GroupType2_Text, RDS_GroupType4_LTO, RDS_GroupType4_MJD, RDS_GroupType4_UTCH, RDS_GroupType4_UTCM;
            /// <summary>Sets the figures of one channel (prefix "" for the plain demod, MPX, Mono, Stereo, Left, Right,
            /// Pilot, RDS) for a tone of peak deviation dev, against the reference deviation; fields the type lacks are skipped.</summary>
            /// <summary>A distortion ratio (of amplitudes) in dB or in %.</summary>
            internal static double Ratio(double ratio, bool inDb) {
                return inDb ? 20 * Math.Log10(ratio) : 100 * ratio;
            }

            internal void SetChannel(string channel, double dev, double reference, double rate, double sinad, double thd, bool inDb) {
                double rms = dev / Math.Sqrt(2);
                Set(channel + "DevPosPk", dev); Set(channel + "DevNegPk", -dev); Set(channel + "DevMidPk", dev);
                Set(channel + "DevRMS", rms); Set(channel + "DevRMSRef", reference);
                Set(channel + "DevRMSRatio", rms / reference);
                Set(channel + "ModFreq", rate); Set(channel + "SINAD", sinad);
                Set(channel + "THD", Ratio(thd, inDb)); Set(channel + "Distortion", Ratio(Math.Pow(10, -sinad / 20), inDb));
                foreach (FieldInfo f in typeof(MetricsType).GetFields()) {
                    if (!f.Name.StartsWith(channel + "Dev") || f.FieldType != typeof(double)) continue;
                    string n = f.Name;
                    // Max hold of a steady tone is the tone itself; dBFS is relative to the reference deviation.
                    string plain = n.Replace("_dBFS", "").Replace("Maxhold", "");
                    double v = (double)typeof(MetricsType).GetField(plain).GetValue(this);
                    f.SetValue(this, n.EndsWith("_dBFS") ? 20 * Math.Log10(Math.Abs(v) / reference) : v);
                }
            }

            private void Set(string name, double value) {
                FieldInfo f = typeof(MetricsType).GetField(name);
                if (f != null) f.SetValue(this, value);
            }
        }

        public ADemodResults(IDataDictionary data, NumericParameter<double> refDeviation) {
            _data = data;
            RefDeviation = refDeviation;
            Metrics = new MetricsType();
        }

        public MetricsType Metrics { get; private set; }

        /// <summary>The deviation the ratios and dBFS figures are taken against.</summary>
        public NumericParameter<double> RefDeviation { get; private set; }

        public bool AverageState { get { return ((IBooleanParameter)_data["Average State"]).Value; } }

        public DistortionDisplay DistortionUnit { get { return (DistortionDisplay)((IDataObject)_data["Distortion"]).Value; } }

        public CarrierPowerDisplay CarrierPowerUnit { get { return (CarrierPowerDisplay)((IDataObject)_data["CarrierPowerUnit"]).Value; } }

        /// <summary>Raised after each demodulation, when the traces and metrics are new.</summary>
        public event EventHandler ResultsComplete;

        internal void OnResultsComplete() {
            ResultsComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The trace a marker trace setting names: an FM stereo trace reads its window's (RF spectrum, demod
        /// waveform or AF spectrum).</summary>
        internal static MarkerTrace TraceOf(object setting) {
            return setting is MarkerTrace_Stereo stereo
                ? new[] { MarkerTrace.RF, MarkerTrace.AmAlog, MarkerTrace.ShortVideo }[MarkerStereoUtil.Window(stereo) - 1]
                : (MarkerTrace)setting;
        }

        /// <summary>The (fractional) index of the point at x on the trace's X axis.</summary>
        public double SpectrumPoint(MarkerTrace trace, double x) {
            double[] xs = XOf(trace);
            if (xs.Length < 2) return 0;
            double i = (x - xs[0]) / (xs[xs.Length - 1] - xs[0]) * (xs.Length - 1);
            return Math.Max(0, Math.Min(xs.Length - 1, i));
        }

        /// <summary>The trace's Y value at point index, NaN outside the trace.</summary>
        public double FetchYFromTrace(MarkerTrace trace, int index) {
            return FetchY(YName(trace), index);
        }

        /// <summary>The value at point index of the Y trace named, NaN outside it.</summary>
        internal double FetchY(string name, int index) {
            float[] ys = ((SAListParameter<float>)_data[name]).Value;
            return index >= 0 && index < ys.Length ? ys[index] : double.NaN;
        }

        /// <summary>The Y trace a marker trace setting reads: an FM stereo one its channel's (MPX, mono, stereo, left or right)
        /// waveform, hold trace or AF spectrum, as its view draws it; else its trace's.</summary>
        internal static string YName(object setting) {
            if (!(setting is MarkerTrace_Stereo stereo) || stereo == MarkerTrace_Stereo.MarkerTrace_MPX_RFSpectrum)
                return YName(TraceOf(setting));
            int i = (int)stereo - 1;
            return (i < 5 ? (i == 4 ? "AF" : "") : StereoChannels[i / 5 - 1]) + ChannelTraces[i % 5];
        }

        /// <summary>The FM stereo channels with traces of their own, as their names begin.</summary>
        internal static readonly string[] StereoChannels = { "Mono", "Stereo", "L", "R" };

        /// <summary>A stereo channel's traces, as their names end: its demod waveform (current, average, max and min hold), then its AF spectrum.</summary>
        internal static readonly string[] ChannelTraces = { "DemodTraceY", "DemodAvgTraceY", "DemodMaxTraceY", "DemodMinTraceY", "SpectrumY" };

        private double[] XOf(MarkerTrace trace) {
            return ((SAListParameter<double>)_data[XName(trace)]).Value;
        }

        internal static string XName(MarkerTrace trace) {
            return trace == MarkerTrace.RF ? "RFSpectrumX" : trace == MarkerTrace.ShortVideo ? "AFSpectrumX" : "DemodTraceX";
        }

        internal static string YName(MarkerTrace trace) {
            switch (trace) {
                case MarkerTrace.RF: return "RFSpectrumY";
                case MarkerTrace.ShortVideo: return "AFSpectrumY";
                case MarkerTrace.PmAlog: return "DemodAvgTraceY";
                case MarkerTrace.RX_IRange: return "DemodMaxTraceY";
                case MarkerTrace.RX_QRange: return "DemodMinTraceY";
                case MarkerTrace.REF: return "RfEnvelopeTrace";
                case MarkerTrace.AF: return "DemodRawDataTrace";
                default: return "DemodTraceY";
            }
        }
    }
}
