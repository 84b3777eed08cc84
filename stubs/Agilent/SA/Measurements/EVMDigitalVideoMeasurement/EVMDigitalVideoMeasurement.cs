// Stand-in for the host's DVB-T/H EVM measurement: the DTMB one's demodulation, traces and markers, with the DVB-T/H
// settings the presentation reads (radio bandwidth, FFT size, guard interval, modulation, code rates, hierarchy,
// decoding, MER monitor, normalize, X and Y scales, the analog channel table and each standard's band plan) under
// the digital video mode's dictionary, and its results: the EVM, MER and errors of the data, pilot and TPS carriers,
// the spectrum and impulse response on the FFT's grid, the MER monitor's points, and the TPS and BER decoded from
// the settings with each TPS field's caption.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;
using Dtmb = Agilent.SA.Measurements.DTMBModeParamStateFactory;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public class EVMDigitalVideoMeasurement : DTMBEvmMeasurement.DTMBEvmMeasurement {
        public EVMDigitalVideoMeasurement() : base("DVB-T/H EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            d.Parent = new DataDictionary("DigitalVideo");
            GpsaParameters.Enum(d, "DVB Channel Table", DVBCommonStateFactory.enumChannelTable.NTSC_M);
            GpsaParameters.Enum(d, "DVB NTSC-M Table", DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Air);
            GpsaParameters.Enum(d, "DVB NTSC-J Table", DVBCommonStateFactory.enumNTSCJTable.Air);
            GpsaParameters.Enum(d, "DVB NTSC-B Table", DVBCommonStateFactory.enumNTSCBTable.VHF_2_4);
            GpsaParameters.Enum(d, "DVB Pal-M Table", DVBCommonStateFactory.enumPALMTable.AIR);
            GpsaParameters.Enum(d, "DVB Pal-I Table", DVBCommonStateFactory.enumPALITable.DVBChannelI2);
            GpsaParameters.Enum(d, "DVB Pal-B/G Table", DVBCommonStateFactory.enumPALBGTable.DVBChannelB3);
            GpsaParameters.Enum(d, "DVB Pal-D/K Table", DVBCommonStateFactory.enumPALDKTable.DVBChannelD);
            GpsaParameters.Freq(d, "Center Frequency", 474e6, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Freq(d, "Center Frequency Step", 8e6, 1, GpsaParameters.MaxFrequency);
            GpsaParameters.Bool(d, "Center Frequency Step State", false);
            GpsaParameters.Double(d, "DVB Channel Number", 21, 0, 200);
            GpsaParameters.Int(d, "DVB Channel Number Step", 1, 1, 100);
            GpsaParameters.Enum(d, "Input Port", Agilent.SA.Types.SignalInput.RF);
            // The signal: standard, bandwidth, FFT size and guard interval, modulation and hierarchy, code rates.
            GpsaParameters.Enum(d, "Radio Std", enumRadioStd.DVBT);
            GpsaParameters.Enum(d, "Radio BW", RadioBW.BW_8MHz);
            GpsaParameters.Enum(d, "FFT Size", enumFFTSize.x2048);
            GpsaParameters.Enum(d, "Guard Interval", enumGaurdInterval._4);
            GpsaParameters.Enum(d, "FFTStartPos", FFTStartPosEnum.FourEighth);
            GpsaParameters.Enum(d, "Mod Format", enumModFormat._QAM64);
            GpsaParameters.Enum(d, "HPCodeRate", enumCodeRate.HP_Two_divide_Three);
            GpsaParameters.Enum(d, "LPCodeRate", enumCodeRate.LP_Two_divide_Three);
            GpsaParameters.Enum(d, "Alpha", enumAlpha.Alpha1);
            // The code rates, guard intervals and FFT sizes read as the TPS writes them (2/3, 1/4, 2K).
            Label(d, "HPCodeRate", CodeRate);
            Label(d, "LPCodeRate", CodeRate);
            Label(d, "Guard Interval", m => "1/" + (int)m);
            Label(d, "FFT Size", m => (int)m / 1024 + "K");
            GpsaParameters.Enum(d, "InnerInterlvType", enumInnerInterleaver.Native);
            GpsaParameters.Enum(d, "BERCountType", enumBERCountType.HPBeforeRS);
            GpsaParameters.Enum(d, "PayloadType", enumPayload.NullPacket);
            GpsaParameters.Enum(d, "DVBMirrorSpecFlag", enumSpectrum.Normal);
            GpsaParameters.Enum(d, "IQMismatchEstType", enumIQMismatchEstType.Std);
            GpsaParameters.Enum(d, "EVMRef", enumEVMRef.RMS);
            GpsaParameters.Freq(d, "SampleRate", 64e6 / 7, 1e6, 100e6);
            GpsaParameters.Double(d, "Aperture", 16, 1, 1000);
            GpsaParameters.Double(d, "BERBitCount", 1e6, 1e3, 1e12);
            GpsaParameters.Int(d, "TPSCellID", 0, 0, 65535);
            GpsaParameters.Int(d, "MaxRawDataFileNum", 100, 1, 10000);
            foreach (string flag in new[] { "Transmission", "SampleRateState", "BlindEqualizationFlag", "AutoTuneFlag", "DeleteAllRawDataFileFlag",
                "TPSAutoDetectorState", "DecodingStateAutoStart", "MERvsTimeState", "MERMonitorAutoStart", "MERLimitLineState", "MEROverflowFlag",
                "NormalizeState", "RefTraceDisplay", "Bar Graph On" })
                GpsaParameters.Bool(d, flag, false);
            GpsaParameters.Enum(d, "DispViewType", ViewType.Polar);
            GpsaParameters.Enum(d, "XScaleType", XScaleType.Subcarriers);
            GpsaParameters.Enum(d, "YScaleType", ScaleType.MER);
            GpsaParameters.Enum(d, "XScaleTypeForCirView", XScaleTypeForCIR.Time);
            GpsaParameters.Enum(d, "AdjustNormalizeAmptdYAxisFlag", AdjustNormalizeYRefValueEnum.None);
            d["Y Axis Unit"] = new AmplitudeUnitParameter("Y Axis Unit", AntennaAmplitudeUnit.DBm);
            d["Impedance"] = new ImpedanceParameter("Impedance", 50, 50, 75);
            GpsaParameters.Int(d, "NormalizeRefPosition", 5, 0, 10);
            GpsaParameters.Rel(d, "NormalizeRefLevel", 0, -100, 100);
            GpsaParameters.Double(d, "NormalizeYRefValueReg", 0, -1000, 1000);
            // The log traces' Y scales are relative amplitudes (the amplitude axis adapter reads them so).
            foreach (string trace in new[] { "LogAMPVsSubcarr", "LogMERVsSubcarr", "LogAMPVsTime", "LogSpectrum", "LogMERVsTime" }) {
                GpsaParameters.Rel(d, "YRefValue" + trace, trace == "LogMERVsTime" ? 50 : 10, -1000, 1000);
                GpsaParameters.Rel(d, "YScaleDiv" + trace, trace == "LogMERVsTime" ? 5 : 10, 0.01, 100);
            }
            GpsaParameters.Enum(d, "YRefPositionLogMERVsTime", YRefPosition.Top);
            GpsaParameters.Bool(d, "YAutoScalingLogMERVsTime", true);
            GpsaParameters.Double(d, "YRefValueLinPhaseVsTime", 0, -1000, 1000);
            GpsaParameters.Double(d, "YScaleDivLinPhaseVsTime", 10, 0.01, 100);
            GpsaParameters.Enum(d, "YRefPositionLinPhaseVsTime", YRefPosition.Top);
            GpsaParameters.Bool(d, "YAutoScalingLinPhaseVsTime", true);
            // The MER monitor: its points, their interval and the limit; the X scale of its graph (seconds).
            GpsaParameters.Int(d, "MERvsTimePointNumSetup", 100, 1, 100000);
            GpsaParameters.Int(d, "MERvsTimeInterval", 1, 1, 3600);
            GpsaParameters.Double(d, "MERvsTimeLimit", 30, 0, 100);
            GpsaParameters.Double(d, "MERMonitorTime", 100, 1, 1e6);
            GpsaParameters.Double(d, "XRefValueMERVsTime", 0, -1e6, 1e6);
            GpsaParameters.Double(d, "XScaleDivMERVsTime", 10, 1e-3, 1e6);
            GpsaParameters.Enum(d, "XRefPositionMERVsTime", XRefPosition.Left);
            GpsaParameters.Bool(d, "XAutoScalingMERVsTime", true);
            foreach (string count in new[] { "MERTotalNum", "MERTotalPoints", "MERFailedPoints" })
                GpsaParameters.Int(d, count, 0, 0, int.MaxValue);
            foreach (string part in new[] { "D", "H", "M", "S" })
                GpsaParameters.Double(d, "MERTotalTime_" + part, 0, 0, 1e9);
            GpsaParameters.Double(d, "XRefValueErrVsDistance", 0, -1e6, 1e6);
            GpsaParameters.Double(d, "XScaleDivErrVsDistance", 3000, 1, 1e6);
            foreach (string result in new[] { "MERvsData", "EVMvsData", "dvbEVM", "dvbMER", "dvbEVMpk", "dvbMERpk", "dvbMagErms", "dvbMagEpk", "dvbPErms",
                "dvbPEpk", "dvbQE", "dvbAI", "dvbAIdB", "dvbPJ", "dvbCS", "dvbSNR",
                "PkToPkAmptdVsFreq", "PkToPkPhaseVsFreq", "PkToPkGroupDelayVsFreq" })
                GpsaParameters.Double(d, result, 0, -1e12, 1e12);
            GpsaParameters.Freq(d, "dvbFrequencyError", 0, -1e12, 1e12);
            GpsaParameters.Freq(d, "dvbClockError", 0, -1e12, 1e12);
            foreach (string position in new[] { "dvbEVMpkPos", "dvbMERpkPos", "dvbMagEpkPos", "dvbPEpkPos" })
                GpsaParameters.Int(d, position, 0, 0, 1 << 20);
            foreach (string trace in new[] { "ResIqMeasData", "ResIqMeasPilot", "ResIqMeasTPS", "MERvsTime", "PhasevsTime", "RefCFRTraceStore" })
                d[trace] = new SAListParameter<float>(trace);
            d["ResMERXTime"] = new SAListParameter<double>("ResMERXTime");
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerDataHandler.MARKER_NUM, typeof(MarkerTrace), MarkerTrace.IQMeasuredPolar);
            RememberPresets();
            MarkerDataHandler = new MarkerDataHandler(d);
            // The demodulated points carry the chosen modulation.
            ((IParameter)d["Mod Format"]).AfterValueChanged += (s, e) => d.SafeGet<IEnumParameter>("ModType").Value = ModType();
            d.SafeGet<IEnumParameter>("ModType").Value = ModType();
            foreach (string setting in new[] { "Radio BW", "FFT Size", "Guard Interval", "HPCodeRate", "LPCodeRate", "Alpha", "Transmission",
                "MERvsTimePointNumSetup", "MERvsTimeInterval", "MERvsTimeLimit", "TPSCellID", "BERBitCount", "BERCountType" })
                ((IParameter)d[setting]).AfterValueChanged += (s, e) => Measure();
        }

        public AutoDetectProgress AutoDetectProgressDialog { get; set; }

        private Dtmb.enumModType ModType() {
            enumModFormat format = (enumModFormat)DataDictionary.SafeGet<IEnumParameter>("Mod Format").Value;
            return format == enumModFormat._QPSK ? Dtmb.enumModType.QAM4 : format == enumModFormat._QAM16 ? Dtmb.enumModType.QAM16 : Dtmb.enumModType.QAM64;
        }

        private int FftSize { get { return (int)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value; } }

        private double Bandwidth { get { return (int)DataDictionary.SafeGet<IEnumParameter>("Radio BW").Value; } }

        /// <summary>The active carriers of a DVB-T symbol: 1705, 3409 or 6817 for the 2k, 4k and 8k FFT.</summary>
        protected override int CarrierCount {
            get { return ((DataDictionary)DataDictionary).Contains("FFT Size") ? FftSize * 1705 / 2048 - (FftSize / 2048 - 1) : Carriers; }
        }

        /// <summary>
        /// Demodulates as the DTMB measurement does on the DVB-T/H carriers (the subcarrier spacing is the sample rate,
        /// 8/7 of the bandwidth, over the FFT size), then gives the DVB-T/H names their results: the data, continual pilot
        /// and TPS carriers' points, the EVM, MER, magnitude and phase errors and their peaks, the spectrum and the impulse
        /// response on the FFT's grid, the MER monitor's points and the TPS and BER decoded from the settings.
        /// </summary>
        public override void Measure() {
            IDataDictionary d = DataDictionary;
            if (!((DataDictionary)d).Contains("ResMERXTime")) {
                base.Measure();
                return;
            }
            int carriers = CarrierCount, fft = FftSize;
            double spacing = Bandwidth * 8 / 7 / fft;
            d.SafeGet<IFrequencyParameter>("SymbolRate").Value = carriers * spacing;
            base.Measure();
            float[] iq = List("ResIqMeas"), mer = List("MERvsCarrier"), evms = List("EVMvsCarrier"), amp = List("AmpvsCarrier");
            // The continual pilots (every 12th carrier, from the first) and the TPS carriers (every 12th, from the seventh, one in eight).
            System.Collections.Generic.List<float> data = new System.Collections.Generic.List<float>(), pilot = new System.Collections.Generic.List<float>(),
                tps = new System.Collections.Generic.List<float>();
            for (int n = 0; n < iq.Length / 2; n++) {
                int c = n % carriers;
                System.Collections.Generic.List<float> to = c % 12 == 0 ? pilot : c % 96 == 6 ? tps : data;
                to.Add(iq[2 * n]);
                to.Add(iq[2 * n + 1]);
            }
            SetList("ResIqMeasData", data.ToArray());
            SetList("ResIqMeasPilot", pilot.ToArray());
            SetList("ResIqMeasTPS", tps.ToArray());
            double evm = d.SafeGet<IDoubleParameter>("dtmbEVM").Value, merAll = -20 * Math.Log10(Math.Max(evm / 100, 1e-15));
            int worstEvm = 0, worstMer = 0;
            for (int c = 1; c < evms.Length; c++) {
                if (evms[c] > evms[worstEvm]) worstEvm = c;
                if (mer[c] < mer[worstMer]) worstMer = c;
            }
            double evmPk = evms.Length > 0 ? evms[worstEvm] : 0;
            Set("dvbEVM", evm); Set("EVMvsData", evm); Set("dvbMER", merAll); Set("MERvsData", merAll); Set("dvbSNR", merAll);
            Set("dvbEVMpk", evmPk); SetInt("dvbEVMpkPos", worstEvm);
            Set("dvbMERpk", mer.Length > 0 ? mer[worstMer] : 0); SetInt("dvbMERpkPos", worstMer);
            // The error vector splits evenly between magnitude (percent) and phase (degrees).
            Set("dvbMagErms", evm / Math.Sqrt(2)); Set("dvbMagEpk", evmPk / Math.Sqrt(2)); SetInt("dvbMagEpkPos", worstEvm);
            Set("dvbPErms", Math.Asin(Math.Min(1, evm / 100 / Math.Sqrt(2))) * 180 / Math.PI);
            Set("dvbPEpk", Math.Asin(Math.Min(1, evmPk / 100 / Math.Sqrt(2))) * 180 / Math.PI); SetInt("dvbPEpkPos", worstEvm);
            Set("PkToPkAmptdVsFreq", Spread(amp));
            Set("PkToPkPhaseVsFreq", Spread(List("PhasevsCarrier")));
            Set("PkToPkGroupDelayVsFreq", Spread(List("GDvsCarrier")));
            Summarize("dvb", "dvbFrequencyError", "dvbClockError");
            // The spectrum on the FFT's grid (one point a subcarrier spacing, across 10 MHz above 6 MHz of bandwidth, else
            // 7.5 MHz): the occupied carriers at the signal's level, the noise floor of the measured error elsewhere.
            float[] baseSpectrum = List("Spectrum");
            float level = baseSpectrum.Length > 0 ? baseSpectrum[baseSpectrum.Length / 2] : 0, floor = (float)(level - merAll);
            int points = (int)((Bandwidth > 6e6 ? 10e6 : 7.5e6) / spacing);
            float[] spectrum = new float[points];
            for (int p = 0; p < points; p++)
                spectrum[p] = Math.Abs(p - points / 2) <= carriers / 2 ? level : floor;
            SetList("Spectrum", spectrum);
            // The impulse response and the phase against time on the FFT's samples: the one path at zero delay (the middle).
            float[] impulse = new float[fft], phaseVsTime = new float[fft];
            float[] phase = List("PhasevsCarrier");
            for (int p = 0; p < fft; p++) {
                impulse[p] = p == fft / 2 ? 0 : (float)-merAll;
                phaseVsTime[p] = phase.Length > 0 ? phase[p % phase.Length] : 0;
            }
            SetList("AmpvsTime", impulse);
            SetList("PhasevsTime", phaseVsTime);
            // The MER monitor: one point an interval, each the MER measured; the points under the limit fail.
            int count = d.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value, interval = d.SafeGet<IIntParameter>("MERvsTimeInterval").Value;
            float[] merVsTime = new float[count];
            double[] times = new double[count];
            int failed = 0;
            for (int p = 0; p < count; p++) {
                merVsTime[p] = mer.Length > 0 ? mer[p % mer.Length] : (float)merAll;
                times[p] = (double)p * interval;
                if (merVsTime[p] < d.SafeGet<IDoubleParameter>("MERvsTimeLimit").Value) failed++;
            }
            SetList("MERvsTime", merVsTime);
            d.SafeGet<SAListParameter<double>>("ResMERXTime").Value = times;
            SetInt("MERTotalNum", count);
            SetInt("MERTotalPoints", count);
            SetInt("MERFailedPoints", failed);
            TimeSpan total = TimeSpan.FromSeconds((double)count * interval);
            Set("MERTotalTime_D", total.Days); Set("MERTotalTime_H", total.Hours); Set("MERTotalTime_M", total.Minutes); Set("MERTotalTime_S", total.Seconds);
            Decode(carriers, fft);
        }

        // The TPS the transmitter signals are the settings; the BER counts the hard decisions that missed their ideal point.
        private void Decode(int carriers, int fft) {
            IDataDictionary d = DataDictionary;
            bool hierarchical = d.SafeGet<IBooleanParameter>("Transmission").Value;
            Text("TPSTransMode", fft / 1024 + "K");
            Text("TPSGuardInterval", "1/" + (int)d.SafeGet<IEnumParameter>("Guard Interval").Value);
            Text("TPSConstellation", d.SafeGet<IEnumParameter>("Mod Format").Value.ToString().TrimStart('_'));
            Text("TPSCodeRateH", CodeRate(d.SafeGet<IEnumParameter>("HPCodeRate").Value));
            Text("TPSCodeRateL", hierarchical ? CodeRate(d.SafeGet<IEnumParameter>("LPCodeRate").Value) : "--");
            Text("TPSHierInfo", hierarchical ? d.SafeGet<IEnumParameter>("Alpha").Value.ToString() : "Non-hierarchical");
            Text("TPSInterleaver", d.SafeGet<IEnumParameter>("InnerInterlvType").Value.ToString());
            Text("TPSCellIdentifier", d.SafeGet<IIntParameter>("TPSCellID").Value.ToString("X4"));
            Text("TPSFrameNum", "1");
            Text("TPSLengthIndicator", "23");
            Text("TPSTimeSlicing", "Off");
            Text("TPSMPE", "Off");
            // Each TPS field's caption, which the decoding view shows beside it.
            string[] fields = { "TPSLengthIndicator", "TPSFrameNum", "TPSConstellation", "TPSInterleaver", "TPSHierInfo", "TPSCodeRateH", "TPSCodeRateL",
                "TPSGuardInterval", "TPSTransMode", "TPSCellIdentifier", "TPSTimeSlicing", "TPSMPE" };
            string[] captions = { "Length Indicator", "Frame Number", "Constellation", "Interleaver", "Hierarchy", "HP Code Rate", "LP Code Rate",
                "Guard Interval", "Transmission Mode", "Cell Identifier", "Time Slicing", "MPE-FEC" };
            for (int f = 0; f < fields.Length; f++) Text(fields[f] + "_lable", captions[f]);
            float[] iq = List("ResIqMeas"), ideal = IdealPoints;
            int errors = 0, bits = (int)Math.Round(Math.Log(Math.Max(2, List("ConstelRef").Length / 2), 2));
            for (int n = 0; n + 1 < iq.Length && n + 1 < ideal.Length; n += 2)
                if (Nearest(iq[n], iq[n + 1]) != Nearest(ideal[n], ideal[n + 1])) errors++;
            double total = Math.Min(d.SafeGet<IDoubleParameter>("BERBitCount").Value, (double)iq.Length / 2 * bits);
            foreach (string priority in new[] { "HP", "LP" })
                foreach (string stage in new[] { "beforeViterbi", "beforeRS", "afterRS" }) {
                    Set("dvb" + priority + "TotalNum" + stage, total);
                    Set("dvb" + priority + "ErrNum" + stage, errors);
                    Set("dvb" + priority + "BER" + stage, total > 0 ? errors / total : 0);
                }
            foreach (string priority in new[] { "HP", "LP" }) {
                Set("Resdvb" + priority + "PacketNum", Math.Floor(total / (188 * 8)));
                Set("dvb" + priority + "PacketErrNum", 0);
                Set("dvb" + priority + "PacketErrRate", 0);
            }
        }

        private static void Label(IDataDictionary d, string name, Func<object, string> label) {
            foreach (EnumMemberInfo info in d.SafeGet<EnumParameter>(name).Members.GetEnumMemberInfo())
                info.DisplayName = label(info.Member);
        }

        private static string CodeRate(object rate) {
            string name = rate.ToString().Substring(3);
            string[] words = { "One", "Two", "Three", "Five", "Seven", "Four", "Six", "Eight" };
            string[] digits = { "1", "2", "3", "5", "7", "4", "6", "8" };
            for (int w = 0; w < words.Length; w++) name = name.Replace(words[w], digits[w]);
            return name.Replace("_divide_", "/");
        }

        /// <summary>Copies the measured channel amplitude response into the normalize reference trace.</summary>
        public void DoCopyTrace() {
            SetList("RefCFRTraceStore", List("AmpvsCarrier"));
        }

        private float[] List(string name) {
            return (float[])DataDictionary.SafeGet<SAListParameter<float>>(name).Value ?? new float[0];
        }

        private void SetList(string name, float[] values) {
            DataDictionary.SafeGet<SAListParameter<float>>(name).Value = values;
        }

        private void Set(string name, double value) {
            DataDictionary d = (DataDictionary)DataDictionary;
            if (!d.Contains(name)) GpsaParameters.Double(d, name, value, -1e15, 1e15);
            else d.SafeGet<IDoubleParameter>(name).Value = value;
        }

        private void SetInt(string name, int value) {
            DataDictionary.SafeGet<IIntParameter>(name).Value = value;
        }

        private void Text(string name, string value) {
            DataDictionary d = (DataDictionary)DataDictionary;
            if (!d.Contains(name)) GpsaParameters.Str(d, name, value);
            else d.SafeGet<IStringParameter>(name).Value = value;
        }

        private static double Spread(float[] values) {
            if (values == null || values.Length == 0) return 0;
            float min = float.MaxValue, max = float.MinValue;
            foreach (float v in values) { min = Math.Min(min, v); max = Math.Max(max, v); }
            return max - min;
        }

        public override void AbortAndRestart() {
            Measure();
        }

        public new MarkerDataHandler MarkerDataHandler { get; private set; }
    }
}
