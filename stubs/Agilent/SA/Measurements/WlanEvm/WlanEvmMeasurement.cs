// Stand-in for the host's WLAN modulation accuracy measurement: its data dictionary (every name the WLAN
// EVM presentation reads) and its marker data handler.
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanEvm {
    public class WlanEvmMeasurement : MeasurementBase {
        private readonly WlanEVMMarkerDataHandler _markers;

        /// <summary>The WLAN radio standard, and for each standard (by its SCPI name) the modulation format and guard intervals the WLAN bar reads.</summary>
        public static EnumParameter FillRadio(IDataDictionary d) {
            EnumParameter radioStd = Enum(d, "WLANRadioStd", WLANRadioStandard.IEEE802_11a);
            foreach (EnumMemberInfo info in radioStd.Members.GetEnumMemberInfo()) {
                string scpi = info.SCPIString;
                if (Equals(info.EnumValue, WLANRadioStandard.Standard80211b)) Enum(d, "ModFormat" + scpi, WLAN11bgModFormat.Auto);
                else First(d, "ModFormat" + scpi, typeof(WLAN11agnModFormat));
                First(d, "GuardInterval" + scpi, typeof(WLANGuardInterval));
                Double(d, "OtherGuardInterval" + scpi, 0.25, 0, 1);
            }
            return radioStd;
        }

        public WlanEvmMeasurement() : base("WlanEvm") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            // The analyzer's WLAN options: none licensed.
            System.Collections.Hashtable platform = d.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            foreach (string option in new[] { "WLAN11nLicense", "WLAN11acLicense", "WLAN11ahLicense", "WLAN11axLicense", "WLAN11afLicense" })
                if (platform != null && !platform.ContainsKey(option)) platform[option] = false;
            EnumParameter radioStd = FillRadio(d);
            Freq(d, "Center Frequency", 2.412e9, 10e6, 6e9);
            Freq(d, "CarrierFreqSegment1", 5.21e9, 10e6, 6e9);
            Freq(d, "CarrierFreqSegment2", 5.69e9, 10e6, 6e9);
            Enum(d, NameStrings.IfGainLevel, IfGainState.Low);
            Rel(d, NameStrings.IfGainValue, 0, -20, 40);
            Enum(d, NameStrings.ViewSelect, ViewSelect.OFDMIQErrorSingle);
            Enum(d, NameStrings.SegmentNumber, SegmentType.Segment1);
            Bool(d, "Calculate Climits Fail", false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "m_isPausing", false);
            Bool(d, NameStrings.EnableFftSem, false);
            Bool(d, NameStrings.ViewIQRotationState, false);
            Double(d, NameStrings.ViewIQRotation, 0, -360, 360);
            // The ideal constellation states of the set standard's modulation format, I and Q interleaved.
            IEnumParameter modFormat = (IEnumParameter)d["ModFormat" + radioStd.GetEnumMemberInfo(radioStd.Value).SCPIString];
            d[NameStrings.OFDMStatePositionV] = new SAListParameter<float>(NameStrings.OFDMStatePositionV, States(modFormat.Value.ToString()));
            modFormat.AfterValueChanged += (s, e) => d[NameStrings.OFDMStatePositionV] = new SAListParameter<float>(NameStrings.OFDMStatePositionV, States(modFormat.Value.ToString()));
            // The demodulated results of an ideal signal: no errors, so no limit fails.
            foreach (string fail in new[] { NameStrings.ChipsEvmFailStatus, NameStrings.FreqErrorFailStatus, NameStrings.IQOffsetFailStatus, NameStrings.RmsEvmFailStatus, NameStrings.ClockErrorFailStatus })
                Bool(d, fail, false);
            Freq(d, NameStrings.FreqErrorAvgHz, 0, -1e9, 1e9);
            Freq(d, NameStrings.FreqErrorMaxHz, 0, -1e9, 1e9);
            First(d, "ofdm11acStdMode", typeof(StdModeEnum));
            // The advanced menu's 802.11ac frequency sync and user choice; the IQ polar view's content.
            First(d, "ofdm11acFreqSync", typeof(AcFreqSync));
            First(d, "ofdm11acUserSel", typeof(AcUserSel));
            First(d, NameStrings.VecConstln, typeof(VecConstlnEnum));
            // The advanced demodulation settings: equalizer training and smoothing, sync sequence, spectrum, IQ and symbol clock compensation.
            First(d, NameStrings.EqTraining, typeof(EqTraininType));
            First(d, NameStrings.SyncTrainingSeq, typeof(SyncTraininType));
            Enum(d, NameStrings.MirrorFreq, SpectrumType.Normal);
            First(d, NameStrings.MimoMatrixType, typeof(MimoMatrixType));
            Double(d, NameStrings.SymbolTimeAdjust, 0, -100, 0);
            Bool(d, NameStrings.SymbolTimeAdjustAuto, true);
            Bool(d, NameStrings.IQCompensation, false);
            Int(d, NameStrings.SmoothEqFiltLen, 3, 1, 19);
            Bool(d, NameStrings.SmoothEqFilterState, false);
            Bool(d, NameStrings.SymClkErrCompState, true);
            Bool(d, "UseMultiCarrierFilter", false);
            Bool(d, "fofdmEqUseLLtf", false);
            // Pilot tracking: its mode and what it tracks (phase only, as the standards' test setups do).
            Enum(d, NameStrings.TrkMode, PilotTrackMode.PostEq);
            Bool(d, NameStrings.TrkPhase, true);
            Bool(d, NameStrings.TrkAmplitude, false);
            Bool(d, NameStrings.TrkTiming, false);
            Double(d, NameStrings.ClockErrorAvg, 0, -1e6, 1e6);
            Double(d, NameStrings.ClockErrorMax, 0, -1e6, 1e6);
            Bool(d, "ScreenAnnotState", true);
            Bool(d, "SystemAnnotations", true);
            Bool(d, "Average State", true);
            Int(d, NameStrings.MeasInterval, 16, 1, 1367);
            Int(d, NameStrings.MeasOffset, 0, 0, 1366);
            // The burst info view's fields and the bursts found: five values a burst (type, modulation code, symbols, power, error).
            First(d, NameStrings.BurstInfoType, typeof(BurstInfoType));
            First(d, NameStrings.BurstInfoType11ah, typeof(BurstInfoType11ah));
            Amp(d, NameStrings.BurstInfoPower, 0, -1000, 1000);
            Rel(d, NameStrings.BurstInfoEvm, 0, -1000, 1000);
            // The burst's format (a legacy burst, see Measure) and signal fields: its L-SIG decoded whole, no HT-SIG or VHT-SIG-A or -B in it.
            Enum(d, NameStrings.OFDM11nStd, BurstInfoType.Legacy);
            Enum(d, NameStrings.OFDM11nLSIGStat, HdrState11nLSig.Complete);
            Enum(d, NameStrings.OFDM11nHTSIGStat, HdrState11nHTSig.NotPresent);
            Enum(d, NameStrings.OFDM11acVHTSIGAStat, HdrState11nHTSig.NotPresent);
            Enum(d, NameStrings.OFDM11acVHTSIGBStat, HdrState11nHTSig.NotPresent);
            d[NameStrings.OFDM11nBurstInfoV] = new SAListParameter<float>(NameStrings.OFDM11nBurstInfoV);
            Double(d, NameStrings.LDataRate, 6, 0, 1000);
            foreach (string field in new[] { NameStrings.LReserved, NameStrings.LDataLen, NameStrings.LParity, NameStrings.LSigTail })
                Int(d, field, 0, 0, 4095);
            Int(d, NameStrings.TotalSubCarrierNum, 52, 1, 2048);
            // Which subcarriers the results take: all, the pilots, or the one numbered.
            Enum(d, NameStrings.SubCarrierSel, SubCarrier.All);
            Int(d, NameStrings.SubCarrierNum, 1, -1024, 1024);
            Bool(d, NameStrings.CarrIQEstimation, false);
            // The IQ impairment and EVM vs symbol graphs' X and Y scales.
            foreach (string[] n in new[] {
                new[] { NameStrings.XScaleAutoGainImbalance, NameStrings.XScaleRefGainImbalance, NameStrings.XScaleDivGainImbalance, NameStrings.XScaleRefPosGainImbalance },
                new[] { NameStrings.XScaleAutoQuadSkew, NameStrings.XScaleRefQuadSkew, NameStrings.XScaleDivQuadSkew, NameStrings.XScaleRefPosQuadSkew },
                new[] { NameStrings.XScaleAutoPFE, null, null, NameStrings.XScaleRefPosPFE },
                new[] { null, NameStrings.XScaleRefEvmSymbol, NameStrings.XScaleDivEvmSymbol, NameStrings.XScaleRefPosEvmSymbol } }) {
                if (n[0] != null) Bool(d, n[0], true);
                if (n[1] != null) Double(d, n[1], -26, -10000, 10000);
                if (n[2] != null) Double(d, n[2], 5.2, 1e-6, 10000);
                First(d, n[3], typeof(XRefPositionIQ));
            }
            foreach (string[] n in new[] {
                new[] { NameStrings.YScaleAutoGainImbalance, NameStrings.YScaleRefGainImbalance, NameStrings.YScaleDivGainImbalance, NameStrings.YScaleRefPosGainImbalance },
                new[] { NameStrings.YScaleAutoQuadSkew, NameStrings.YScaleRefQuadSkew, NameStrings.YScaleDivQuadSkew, NameStrings.YScaleRefPosQuadSkew },
                new[] { null, NameStrings.YScaleRefEvmSymb, NameStrings.YScaleDivEvmSymb, NameStrings.YScaleRefPosEvmSymb } }) {
                if (n[0] != null) Bool(d, n[0], true);
                Double(d, n[1], 0, -10000, 10000);
                Double(d, n[2], 1, 1e-6, 10000);
                First(d, n[3], typeof(YRefPosition));
            }
            Int(d, "Average Number", 10, 1, 10000);
            // Markers.
            const int markers = WlanEVMMarkerDataHandler.MARKER_NUM;
            Int(d, "SelectedMarker", 1, 1, markers);
            Bool(d, "CoupleMarkers", false);
            Bool(d, NameStrings.IQNormalize, true);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", markers, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.NormalMarker);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", markers, typeof(MarkerTrace), MarkerTrace.Constellation);
            d["MarkerTrace"] = d["MarkerTraceEnum"];
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", markers, 0, -1e6, 1e6);
            d["MarkerAbsX"] = new DoubleParameterArray("MarkerAbsX", markers, 0, -1e6, 1e6);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", markers, 0, 0, 1e6);
            d["MarkerYValue"] = Lists("MarkerYValue", markers);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", markers, 2, 1, markers);
            // A marker reads the measured trace it is on (see Measure): the constellation's points (I and Q interleaved),
            // the EVM vs subcarrier and vs symbol traces, or the preamble's frequency error.
            _markers = new WlanEVMMarkerDataHandler(d, index => MarkerTraceValues(_markers.GetMarkerTrace(index)),
                index => MarkerTraceIsIq(_markers.GetMarkerTrace(index)), index => MarkerTraceAxis(_markers.GetMarkerTrace(index)));
            for (int k = 0; k < markers; k++) {
                int marker = k;
                ((IParameterArray)d["MarkerTypeEnum"])[k].AfterValueChanged += (s, e) => OnMarkerTypeChanged(marker);
            }
            // The polar view's settings and the demodulated results (see Measure).
            Bool(d, NameStrings.ViewFullVector, false);
            foreach (string list in new[] { "IQPolarV", NameStrings.IPolarV, NameStrings.QPolarV, NameStrings.IFullPolarV, NameStrings.QFullPolarV })
                d[list] = new SAListParameter<float>(list);
            foreach (string result in new[] { NameStrings.RmsEvmAvg, NameStrings.RmsEvmMax, NameStrings.PeakEvmAvg, NameStrings.PeakEvmMax,
                NameStrings.PilotEvmAvg, NameStrings.PilotEvmMax, NameStrings.DataEvmAvg, NameStrings.DataEvmMax, NameStrings.IQOffsetAvg,
                NameStrings.IQOffsetMax, NameStrings.AvgBurstPowerAvg, NameStrings.AvgBurstPowerMax, NameStrings.PeakBurstPowerAvg,
                NameStrings.PeakBurstPowerMax, NameStrings.TimeOffset })
                Double(d, result, 0, -1e6, 1e6);
            // The numeric results beside them (see Measure), and the standard's limits they are held to (dB, ppm).
            foreach (string result in new[] { NameStrings.RmsEvmAvgByPercent, NameStrings.RmsEvmMaxByPercent, NameStrings.PeakEvmAvgByPercent,
                NameStrings.PeakEvmMaxByPercent, NameStrings.PilotEvmAvgByPercent, NameStrings.PilotEvmMaxByPercent, NameStrings.DataEvmAvgByPercent,
                NameStrings.DataEvmMaxByPercent, NameStrings.FreqErrorAvgPpm, NameStrings.FreqErrorMaxPpm, NameStrings.GainImbalanceAvg,
                NameStrings.GainImbalanceMax, NameStrings.QuadrErrorAvg, NameStrings.QuadrErrorMax, NameStrings.PeakToAvgRatioAvg,
                NameStrings.PeakToAvgRatioMax, NameStrings.ActuralDataRate, NameStrings.LimitOFDMRmsEvm, NameStrings.LimitRmsEvm })
                Double(d, result, 0, -1e6, 1e6);
            Int(d, NameStrings.MaxPeakEvmIndex, 0, -1024, 1024);
            Double(d, NameStrings.LimitFreqError, 20, 0, 1000);
            Double(d, NameStrings.LimitClockError, 20, 0, 1000);
            Double(d, NameStrings.LimitIQOffset, -15, -100, 0);
            Enum(d, NameStrings.OFDMActuralModeFormat, (object)modFormat.Value);
            Int(d, NameStrings.ActuralCarriewNum, 48, 1, 2048);
            if (!d.Contains("Themes")) FromSystem(d, "Themes");
            // The OFDM EVM view's EVM vs subcarrier and vs symbol traces, the preamble frequency error, the demodulated
            // bits (see Measure) and the graphs' scales: subcarrier and symbol EVM in %, the preamble's time and frequency error.
            foreach (string list in new[] { NameStrings.EvmCarrierV, NameStrings.SmoothedEvmSymbolV, NameStrings.OFDMPreFreqErrV, NameStrings.DemodBitsV })
                d[list] = new SAListParameter<float>(list);
            foreach (string auto in new[] { NameStrings.XScaleAuto + NameStrings.EvmCarrView1, NameStrings.YScaleAuto + NameStrings.EvmCarrView1, NameStrings.YScaleAutoPFE })
                Bool(d, auto, true);
            Double(d, NameStrings.XScaleRef + NameStrings.EvmCarrView1, -26, -10000, 10000);
            Double(d, NameStrings.XScaleDiv + NameStrings.EvmCarrView1, 5.2, 1e-6, 10000);
            First(d, NameStrings.XScaleRefPos + NameStrings.EvmCarrView1, typeof(XRefPositionIQ));
            Double(d, NameStrings.YScaleRef + NameStrings.EvmCarrView1, 10, -10000, 10000);
            Double(d, NameStrings.YScaleDiv + NameStrings.EvmCarrView1, 1, 1e-6, 10000);
            First(d, NameStrings.YScaleRefPos + NameStrings.EvmCarrView1, typeof(YRefPosition));
            // The scale menus name the subcarrier graph's scales in their own way: the same settings.
            foreach (string[] n in new[] { new[] { NameStrings.XScaleRefEvmCarrier, NameStrings.XScaleRef }, new[] { NameStrings.XScaleDivEvmCarrier, NameStrings.XScaleDiv },
                new[] { NameStrings.XScaleRefPosEvmCarrier, NameStrings.XScaleRefPos }, new[] { NameStrings.XScaleAutoEvmCarrier, NameStrings.XScaleAuto },
                new[] { NameStrings.YScaleRefEvmCarr, NameStrings.YScaleRef }, new[] { NameStrings.YScaleDivEvmCarr, NameStrings.YScaleDiv },
                new[] { NameStrings.YScaleRefPosEvmCarr, NameStrings.YScaleRefPos }, new[] { NameStrings.YScaleAutoEvmCarr, NameStrings.YScaleAuto } })
                d[n[0]] = d[n[1] + NameStrings.EvmCarrView1];
            Bool(d, NameStrings.XScaleAutoEvmSymbol, true);
            Bool(d, NameStrings.YScaleAutoEvmSymb, true);
            Time(d, NameStrings.XScaleRefPFE, -0.8e-6, -1, 1);
            Time(d, NameStrings.XScaleDivPFE, 1.52e-6, 1e-12, 1);
            Put(d, new TimeFreqParameter(NameStrings.YScaleRefPFE, 0, -1e9, 1e9));
            Put(d, new TimeFreqParameter(NameStrings.YScaleDivPFE, 1e3, 1e-3, 1e9));
            Enum(d, NameStrings.YScaleRefPosPFE, YRefPosition.Center);
            RememberPresets();
            Measure();
            modFormat.AfterValueChanged += (s, e) => Measure();
            foreach (string setting in new[] { NameStrings.MeasInterval, NameStrings.TotalSubCarrierNum, "Mechanical Atten", "Center Frequency" })
                ((IDataObject)d[setting]).AfterValueChanged += (s, e) => Measure();
        }

        /// <summary>The level of the measured signal at the analyzer's input (dBm).</summary>
        public const double InputLevel = -10;

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Measure();
        }

        /// <summary>
        /// Demodulates the set measurement interval of the burst: each symbol's subcarriers carry states of the set
        /// modulation format (every 13th a BPSK pilot), with the analyzer's noise added, which rises with the attenuation.
        /// The measured points (I and Q), the RMS and peak EVM of all, the pilot and the data subcarriers, each
        /// subcarrier's and each symbol's EVM, the I/Q offset, gain imbalance and quadrature error, the burst's mean and
        /// peak power, the data subcarriers' bits and the preamble's frequency error follow from them.
        /// </summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            lock (SyncRoot) {
                EnumParameter radioStd = (EnumParameter)d["WLANRadioStd"];
                object formatValue = ((IEnumParameter)d["ModFormat" + radioStd.GetEnumMemberInfo(radioStd.Value).SCPIString]).Value;
                string format = formatValue.ToString();
                float[] states = States(format);
                int bitsPerState = (int)Math.Round(Math.Log(states.Length / 2, 2));
                int carriers = ((IIntParameter)d[NameStrings.TotalSubCarrierNum]).Value, symbols = ((IIntParameter)d[NameStrings.MeasInterval]).Value;
                double sigma = NoiseSigma;
                Random data = new Random(carriers * 7 + symbols), noise = new Random(symbols);
                int n = carriers * symbols, peakAt = 0, dataCarriers = 0;
                float[] i = new float[n], q = new float[n];
                double[] carrierErr = new double[carriers], symbolErr = new double[symbols];
                var bits = new List<float>();
                double err = 0, refPower = 0, pilotErr = 0, pilotRef = 0, peak = 0, power = 0, peakPower = 0, sumI = 0, sumQ = 0;
                double gainI = 0, refI = 0, gainQ = 0, refQ = 0, qIntoI = 0, iIntoQ = 0;
                for (int k = 0; k < n; k++) {
                    bool pilot = k % carriers % 13 == 6;
                    int state = data.Next(states.Length / 2);
                    double i0 = pilot ? (state % 2 == 0 ? 1 : -1) : states[2 * state], q0 = pilot ? 0 : states[2 * state + 1];
                    double ei = sigma * (noise.NextDouble() - 0.5) * Math.Sqrt(12), eq = sigma * (noise.NextDouble() - 0.5) * Math.Sqrt(12);
                    i[k] = (float)(i0 + ei);
                    q[k] = (float)(q0 + eq);
                    double e2 = ei * ei + eq * eq, r2 = i0 * i0 + q0 * q0, m2 = i[k] * i[k] + q[k] * q[k];
                    err += e2; refPower += r2;
                    if (e2 > peak) { peak = e2; peakAt = k / carriers + ((IIntParameter)d[NameStrings.MeasOffset]).Value; }
                    carrierErr[k % carriers] += e2; symbolErr[k / carriers] += e2;
                    if (pilot) { pilotErr += e2; pilotRef += r2; }
                    else {
                        if (k < carriers) dataCarriers++;
                        for (int b = bitsPerState - 1; b >= 0; b--) bits.Add((state >> b) & 1);
                    }
                    power += m2; peakPower = Math.Max(peakPower, m2);
                    sumI += ei; sumQ += eq;
                    gainI += i[k] * i0; refI += i0 * i0; gainQ += q[k] * q0; refQ += q0 * q0; qIntoI += ei * q0; iIntoQ += eq * i0;
                }
                ((SAListParameter<float>)d["IQPolarV"]).Value = new SAListValue<float>(i);
                ((SAListParameter<float>)d[NameStrings.IPolarV]).Value = new SAListValue<float>(i);
                ((SAListParameter<float>)d[NameStrings.QPolarV]).Value = new SAListValue<float>(q);
                ((SAListParameter<float>)d[NameStrings.IFullPolarV]).Value = new SAListValue<float>(i);
                ((SAListParameter<float>)d[NameStrings.QFullPolarV]).Value = new SAListValue<float>(q);
                double meanRef = refPower / n, rms = 100 * Math.Sqrt(err / refPower), peakEvm = 100 * Math.Sqrt(peak / meanRef);
                double pilotEvm = 100 * Math.Sqrt(pilotErr / Math.Max(pilotRef, 1e-30)), dataEvm = 100 * Math.Sqrt((err - pilotErr) / Math.Max(refPower - pilotRef, 1e-30));
                double offset = 10 * Math.Log10(Math.Max((sumI * sumI + sumQ * sumQ) / n / n / meanRef, 1e-30));
                double avgPower = InputLevel + 10 * Math.Log10(power / n / meanRef), peakBurst = InputLevel + 10 * Math.Log10(peakPower / meanRef);
                double gainImbalance = 20 * Math.Log10((gainI / Math.Max(refI, 1e-30)) / (refQ > 0 ? gainQ / refQ : 1));
                double quadError = (qIntoI / Math.Max(refQ, 1e-30) + iIntoQ / Math.Max(refI, 1e-30)) * 180 / Math.PI;
                // The data rate of the format at the standard's coding rate (3/4 from 64QAM up, else 1/2) over 4 us
                // symbols, and the standard's RMS EVM limit for that rate.
                double codeRate = bitsPerState >= 6 ? 0.75 : 0.5;
                double limit = bitsPerState <= 1 ? -5 : bitsPerState == 2 ? -10 : bitsPerState == 4 ? -16 : bitsPerState == 6 ? -25 : bitsPerState == 8 ? -30 : -35;
                // The preamble's frequency error: the phase step over each short training period (0.8 us) of the
                // noisy samples that follow the first one (20 MHz sampling, 50 ns a sample), and its mean and peak.
                double samplePeriod = 50e-9, center = Convert.ToDouble(((IParameter)d["Center Frequency"]).Value);
                float[] pfe = new float[(int)Math.Round(15.2e-6 / samplePeriod)];
                Random phase = new Random(symbols + 1);
                double pfeSum = 0, pfePeak = 0;
                for (int k = 0; k < pfe.Length; k++) {
                    pfe[k] = (float)(sigma * (phase.NextDouble() - phase.NextDouble()) * Math.Sqrt(6) / (2 * Math.PI * 0.8e-6));
                    pfeSum += pfe[k]; pfePeak = Math.Max(pfePeak, Math.Abs(pfe[k]));
                }
                // The EVM results in dB for OFDM (the ByPercent results beside them in %); DSSS reads them in %.
                bool dsss = Equals(radioStd.Value, WLANRadioStandard.Standard80211b) || Equals(radioStd.Value, WLANRadioStandard.DSSS);
                Func<double, double> evm = p => dsss ? p : 20 * Math.Log10(Math.Max(p, 1e-12) / 100);
                foreach (var result in new[] { Tuple.Create(NameStrings.RmsEvmAvg, evm(rms)), Tuple.Create(NameStrings.RmsEvmMax, evm(rms)),
                    Tuple.Create(NameStrings.PeakEvmAvg, evm(peakEvm)), Tuple.Create(NameStrings.PeakEvmMax, evm(peakEvm)),
                    Tuple.Create(NameStrings.PilotEvmAvg, evm(pilotEvm)), Tuple.Create(NameStrings.PilotEvmMax, evm(pilotEvm)),
                    Tuple.Create(NameStrings.DataEvmAvg, evm(dataEvm)), Tuple.Create(NameStrings.DataEvmMax, evm(dataEvm)),
                    Tuple.Create(NameStrings.RmsEvmAvgByPercent, rms), Tuple.Create(NameStrings.RmsEvmMaxByPercent, rms),
                    Tuple.Create(NameStrings.PeakEvmAvgByPercent, peakEvm), Tuple.Create(NameStrings.PeakEvmMaxByPercent, peakEvm),
                    Tuple.Create(NameStrings.PilotEvmAvgByPercent, pilotEvm), Tuple.Create(NameStrings.PilotEvmMaxByPercent, pilotEvm),
                    Tuple.Create(NameStrings.DataEvmAvgByPercent, dataEvm), Tuple.Create(NameStrings.DataEvmMaxByPercent, dataEvm),
                    Tuple.Create(NameStrings.IQOffsetAvg, offset), Tuple.Create(NameStrings.IQOffsetMax, offset),
                    Tuple.Create(NameStrings.GainImbalanceAvg, gainImbalance), Tuple.Create(NameStrings.GainImbalanceMax, gainImbalance),
                    Tuple.Create(NameStrings.QuadrErrorAvg, quadError), Tuple.Create(NameStrings.QuadrErrorMax, quadError),
                    Tuple.Create(NameStrings.AvgBurstPowerAvg, avgPower), Tuple.Create(NameStrings.AvgBurstPowerMax, avgPower),
                    Tuple.Create(NameStrings.PeakBurstPowerAvg, peakBurst), Tuple.Create(NameStrings.PeakBurstPowerMax, peakBurst),
                    Tuple.Create(NameStrings.PeakToAvgRatioAvg, peakBurst - avgPower), Tuple.Create(NameStrings.PeakToAvgRatioMax, peakBurst - avgPower),
                    Tuple.Create(NameStrings.FreqErrorAvgPpm, pfeSum / pfe.Length / center * 1e6), Tuple.Create(NameStrings.FreqErrorMaxPpm, pfePeak / center * 1e6),
                    Tuple.Create(NameStrings.FreqErrorAvgHz, pfeSum / pfe.Length), Tuple.Create(NameStrings.FreqErrorMaxHz, pfePeak),
                    Tuple.Create(NameStrings.ActuralDataRate, dataCarriers * bitsPerState * codeRate / 4e-6 / 1e6),
                    Tuple.Create(NameStrings.LimitOFDMRmsEvm, limit), Tuple.Create(NameStrings.LimitRmsEvm, limit),
                    Tuple.Create(NameStrings.TimeOffset, 0.0) })
                    ((IDoubleParameter)d[result.Item1]).Value = result.Item2;
                ((IIntParameter)d[NameStrings.MaxPeakEvmIndex]).Value = peakAt;
                // The one burst (type legacy, the format's modulation code, the measured symbols, its mean power as a tenth of
                // mW, which the view shows 10 dB up, and its RMS EVM in %) and its L-SIG: the rate, the octets its symbols carry
                // past the 16 service and 6 tail bits, and even parity over the rate code and length.
                int code = Array.IndexOf(new[] { "BPSK", "QPSK", "QAM16", "QAM64", "QAM256" }, format);
                ((SAListParameter<float>)d[NameStrings.OFDM11nBurstInfoV]).Value = new SAListValue<float>(new float[] { 0, code < 0 ? 6 : code, symbols, (float)Math.Pow(10, (avgPower - 10) / 10), (float)rms });
                int rate = (int)Math.Round(dataCarriers * bitsPerState * codeRate / 4), length = Math.Max(0, (int)(symbols * dataCarriers * bitsPerState * codeRate - 22) / 8);
                int rateCode = 2 * Array.IndexOf(new[] { 48, 54, 12, 18, 24, 36, 6, 9 }, rate) + 1;
                ((IDoubleParameter)d[NameStrings.LDataRate]).Value = rate;
                ((IIntParameter)d[NameStrings.LDataLen]).Value = length;
                ((IIntParameter)d[NameStrings.LParity]).Value = Convert.ToString(Math.Max(rateCode, 0) | length << 5, 2).Count(c => c == '1') % 2;
                ((IIntParameter)d[NameStrings.ActuralCarriewNum]).Value = dataCarriers;
                if (formatValue is WLAN11agnModFormat) ((IEnumParameter)d[NameStrings.OFDMActuralModeFormat]).Value = formatValue;
                float[] carrierEvm = new float[carriers], symbolEvm = new float[symbols];
                for (int c = 0; c < carriers; c++) carrierEvm[c] = (float)(100 * Math.Sqrt(carrierErr[c] / symbols / meanRef));
                for (int t = 0; t < symbols; t++) symbolEvm[t] = (float)(100 * Math.Sqrt(symbolErr[t] / carriers / meanRef));
                ((SAListParameter<float>)d[NameStrings.EvmCarrierV]).Value = new SAListValue<float>(carrierEvm);
                ((SAListParameter<float>)d[NameStrings.SmoothedEvmSymbolV]).Value = new SAListValue<float>(symbolEvm);
                ((SAListParameter<float>)d[NameStrings.OFDMPreFreqErrV]).Value = new SAListValue<float>(pfe);
                ((SAListParameter<float>)d[NameStrings.DemodBitsV]).Value = new SAListValue<float>(bits);
                // Auto scale: the subcarriers and symbols across the X axis, EVM from 0 % up to a round value above the
                // highest; the preamble's time to its end, its frequency error around 0 Hz.
                if (((IBooleanParameter)d[NameStrings.XScaleAuto + NameStrings.EvmCarrView1]).Value) {
                    ((IDoubleParameter)d[NameStrings.XScaleRef + NameStrings.EvmCarrView1]).Value = -(carriers / 2);
                    ((IDoubleParameter)d[NameStrings.XScaleDiv + NameStrings.EvmCarrView1]).Value = carriers / 10.0;
                }
                if (((IBooleanParameter)d[NameStrings.XScaleAutoEvmSymbol]).Value) {
                    ((IDoubleParameter)d[NameStrings.XScaleRefEvmSymbol]).Value = ((IIntParameter)d[NameStrings.MeasOffset]).Value;
                    ((IDoubleParameter)d[NameStrings.XScaleDivEvmSymbol]).Value = symbols / 10.0;
                }
                foreach (var y in new[] { Tuple.Create(NameStrings.YScaleAutoEvmCarr, NameStrings.YScaleRefEvmCarr, NameStrings.YScaleDivEvmCarr, carrierEvm),
                    Tuple.Create(NameStrings.YScaleAutoEvmSymb, NameStrings.YScaleRefEvmSymb, NameStrings.YScaleDivEvmSymb, symbolEvm) })
                    if (((IBooleanParameter)d[y.Item1]).Value) {
                        ((IDoubleParameter)d[y.Item2]).Value = RoundUp(1.2 * y.Item4.Max());
                        ((IDoubleParameter)d[y.Item3]).Value = RoundUp(1.2 * y.Item4.Max()) / 10;
                    }
                if (((IBooleanParameter)d[NameStrings.XScaleAutoPFE]).Value) {
                    ((IEnumParameter)d[NameStrings.XScaleRefPosPFE]).Value = XRefPositionIQ.Right;
                    ((IDoubleParameter)d[NameStrings.XScaleRefPFE]).Value = -0.8e-6;
                    ((IDoubleParameter)d[NameStrings.XScaleDivPFE]).Value = pfe.Length * samplePeriod / 10;
                }
                if (((IBooleanParameter)d[NameStrings.YScaleAutoPFE]).Value) {
                    ((IDoubleParameter)d[NameStrings.YScaleRefPFE]).Value = 0;
                    ((IDoubleParameter)d[NameStrings.YScaleDivPFE]).Value = RoundUp(pfePeak) / 4;
                }
                IsResultsUpdated = true;
            }
        }

        /// <summary>The analyzer's noise on each of I and Q of a unit power symbol, rising with the attenuation.</summary>
        protected double NoiseSigma {
            get { return 0.004 * Math.Pow(10, Convert.ToDouble(((IParameter)DataDictionary["Mechanical Atten"]).Value) / 20 - 0.5); }
        }

        /// <summary>The next value of the 1, 2, 5 series at or above a positive value.</summary>
        private static double RoundUp(double value) {
            double decade = Math.Pow(10, Math.Floor(Math.Log10(Math.Max(value, 1e-9))));
            foreach (double step in new[] { 1, 2, 5, 10 })
                if (step * decade >= value) return step * decade;
            return 10 * decade;
        }

        /// <summary>Set when a new result is there; the views clear it once drawn.</summary>
        public bool IsResultsUpdated { get; set; }

        public WlanEVMMarkerDataHandler MarkerDataHandler { get { return _markers; } }

        /// <summary>The marker panel's Normal and Delta are the graphs' normal and delta markers; a marker given a type is
        /// on (Off turns it off); one made delta puts its reference marker (ReferenceTo), turned on, where it stands.</summary>
        private void OnMarkerTypeChanged(int marker) {
            IDataDictionary d = DataDictionary;
            if (!PanelMarkerType.Take(d, marker)) return;
            IParameterArray types = (IParameterArray)d["MarkerTypeEnum"];
            ((IBooleanParameterArray)d["MarkerState"])[marker].Value = !Equals(types[marker].Value, MarkerDepInfos.MarkerType.Off);
            int reference = ((IIntParameterArray)d["ReferenceTo"])[marker].Value - 1;
            if (Equals(types[marker].Value, MarkerDepInfos.MarkerType.DeltaMarker) && reference != marker) {
                _markers.SetMarkerReference(marker, reference + 1);
                PanelMarkerType.PlaceReference(d, marker, reference);
            }
        }

        /// <summary>Whether a marker trace holds I and Q interleaved.</summary>
        protected virtual bool MarkerTraceIsIq(object trace) {
            return Equals(trace, MarkerTrace.Constellation);
        }

        /// <summary>Where a marker trace stands on its graph (see WlanEVMMarkerDataHandler); these traces count from 0.</summary>
        protected virtual double[] MarkerTraceAxis(object trace) {
            return null;
        }

        protected virtual float[] MarkerTraceValues(object trace) {
            IDataDictionary d = DataDictionary;
            switch (trace is MarkerTrace ? (MarkerTrace)trace : MarkerTrace.Trace1) {
                case MarkerTrace.Constellation:
                    float[] i = (float[])((SAListParameter<float>)d[NameStrings.IPolarV]).Value, q = (float[])((SAListParameter<float>)d[NameStrings.QPolarV]).Value;
                    float[] iq = new float[2 * Math.Min(i.Length, q.Length)];
                    for (int k = 0; k < iq.Length / 2; k++) { iq[2 * k] = i[k]; iq[2 * k + 1] = q[k]; }
                    return iq;
                case MarkerTrace.ErrorVsSubCarr: return (float[])((SAListParameter<float>)d[NameStrings.EvmCarrierV]).Value;
                case MarkerTrace.ErrorVsSymbol: return (float[])((SAListParameter<float>)d[NameStrings.SmoothedEvmSymbolV]).Value;
                case MarkerTrace.FreqError: return (float[])((SAListParameter<float>)d[NameStrings.OFDMPreFreqErrV]).Value;
                default: return new float[0];
            }
        }

        /// <summary>The 802.11n constellation's state positions, I and Q interleaved (those of the set modulation format).</summary>
        public List<float> Ofdm11nStatePos {
            get { return new List<float>((float[])((SAListParameter<float>)DataDictionary[NameStrings.OFDMStatePositionV]).Value); }
        }

        /// <summary>The states of a square QAM (or BPSK) with unit mean power, I and Q interleaved.</summary>
        private static float[] States(string format) {
            if (format == "BPSK") return new float[] { -1, 0, 1, 0 };
            int side = format == "QPSK" ? 2 : format == "QAM16" ? 4 : format == "QAM64" ? 8 : format == "QAM256" ? 16 : format == "QAM1024" ? 32 : 2;
            double scale = Math.Sqrt(2.0 * (side * side - 1) / 3.0);
            var states = new List<float>();
            for (int i = 0; i < side; i++)
                for (int q = 0; q < side; q++) {
                    states.Add((float)((2 * i - side + 1) / scale));
                    states.Add((float)((2 * q - side + 1) / scale));
                }
            return states.ToArray();
        }

        public void DoAutoBestEVM() {
        }
    }
}
