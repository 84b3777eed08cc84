// Stand-in for the host's DVB-T2 EVM measurement: the DTMB one's demodulation, traces and markers on the DVB-T2
// carriers, with the DVB-T2 settings the presentation reads (bandwidth, FFT size, carrier mode, guard interval, pilot
// pattern, PAPR, L1 and PLP setup, MISO, decoding, MER monitor, normalize, scales) under the digital video mode's
// dictionary, and its results: each point's kind, the PLPs' MER and errors, the MER monitor's points, the L1
// signalling from the settings; its help numbers by menu and key, the frame synchronization and the copy of the
// channel response into the normalize reference.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Mode = Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;
using Dtmb = Agilent.SA.Measurements.DTMBModeParamStateFactory;

namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public class T2EVMMeasurement : DTMBEvmMeasurement.DTMBEvmMeasurement {
        /// <summary>The help numbers of the DVB-T2 menus and their keys.</summary>
        public enum helpContext {
            AdvancedPanelInfo_Control_9 = 33000,
            EVMMeasSetupAdvancedPanelInfo,
            EVMMeasSetupAdvancedPanelInfo_Control_1,
            EVMMeasSetupAdvancedPanelInfo_Control_2,
            EVMMeasSetupAdvancedPanelInfo_Control_3,
            EVMMeasSetupAdvancedPanelInfo_Control_4,
            EVMMeasSetupAdvancedPanelInfo_Control_6,
            EVMMeasSetupAdvancedPanelInfo_Control_7,
            EVMMeasSetupDemodPanelInfo,
            EVMMeasSetupDemodPanelInfo_Control_1,
            EVMMeasSetupDemodPanelInfo_Control_2,
            EVMMeasSetupDemodPanelInfo_Control_3,
            EVMMeasSetupDemodPanelInfo_Control_4,
            EVMMeasSetupDemodPanelInfo_Control_5,
            EVMMeasSetupDemodPanelInfo_Control_6,
            EVMMeasSetupDemodPanelInfo_Control_7,
            EVMMeasSetupDemodPanelInfo_Control_8,
            EVMMeasSetupPanelInfo_Control_10,
            EVMMeasSetupPanelInfo_Control_11,
            EVMMeasSetupPanelInfo_Control_8,
            T2FFTStartPosPanelInfo,
        }

        public T2EVMMeasurement() : base("DVB-T2 EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            d.Parent = new DataDictionary("DigitalVideo");
            // The signal: standard and version, bandwidth, FFT size, carrier mode, guard interval, pilot pattern, PAPR, L1 and PLP setup.
            GpsaParameters.Enum(d, "Radio Std", Mode.enumRadioStd.DVBT2);
            GpsaParameters.Enum(d, "Version", Mode.enumT2Version.Release111);
            GpsaParameters.Enum(d, "T2Profile", enumProfile.Base);
            GpsaParameters.Enum(d, "Transmission Mode", Mode.enumT2TransMode.SISO);
            GpsaParameters.Enum(d, "MISOMode", MISOModeEnum.Both);
            GpsaParameters.Enum(d, "MISODispType", MISOModeEnum.TX1);
            GpsaParameters.Enum(d, "Radio BW", EVMDigitalVideoMeasurement.RadioBW.BW_8MHz);
            GpsaParameters.Enum(d, "FFTSize", enumFFTSize.FFT8k);
            GpsaParameters.Enum(d, "Carrier Mode", enumCarrierMode.Normal);
            GpsaParameters.Enum(d, "GI", enumT2GI.GI_1_DIV_8);
            GpsaParameters.Enum(d, "FFTStartPos", FFTStartPosEnum.CP4of8);
            GpsaParameters.Enum(d, "Pilot Pattern", enumPilotPattern.PP2);
            GpsaParameters.Enum(d, "PAPR", enumPAPR.None);
            GpsaParameters.Enum(d, "L1Post Mod", enumL1PostMod.QAM16);
            GpsaParameters.Enum(d, "PLP Mod", enumPLPMod.QAM256);
            GpsaParameters.Enum(d, "PLP Cod", enumPLPCR.Rate3_5);
            GpsaParameters.Enum(d, "FEC Type", enumFECType.Normal);
            GpsaParameters.Enum(d, "BERCountType", enumBERCountType.BER_BEFORE_LDPC);
            GpsaParameters.Enum(d, "MirrorSpecFlag", enumSpectrum.Normal);
            GpsaParameters.Bool(d, "PLP Rotation", false);
            GpsaParameters.Int(d, "PLP Num", 1, 1, 255);
            GpsaParameters.Int(d, "PLPID", 0, 0, 255);
            GpsaParameters.Int(d, "PLPIDForBER", 0, 0, 255);
            GpsaParameters.Int(d, "PLPIndex", 0, 0, 254);
            GpsaParameters.Int(d, "Data Symbols", 100, 1, 4000);
            GpsaParameters.Int(d, "FEC Block Num", 200, 1, 1023);
            GpsaParameters.Int(d, "Time IL Len", 3, 0, 255);
            GpsaParameters.Int(d, "CellID", 0, 0, 65535);
            GpsaParameters.Double(d, "MinLDPCIterNum", 0, -1e15, 1e15);
            GpsaParameters.Double(d, "Aperture", 16, 1, 1000);
            GpsaParameters.Double(d, "BERBitCount", 1e6, 1e3, 1e12);
            GpsaParameters.Double(d, "TrigDelayNAvg", 0, -1e15, 1e15);
            GpsaParameters.Freq(d, "SampleRate", 64e6 / 7, 1e6, 100e6);
            foreach (string flag in new[] { "SampleRateState", "BlindEqualizationFlag", "DVB-T2 Auto Tune Flag", "DecodingState", "DecodingStateAutoStart",
                "FrameTracking", "MERvsTimeState", "MERMonitorAutoStart", "MERLimitLineState", "MEROverflowFlag", "NormalizeState", "RefTraceDisplay",
                "Bar Graph On", "P1CheckFlag", "L1PreCRCCheckFlag", "L1PostCRCCheckFlag", "L1DecodeErrFlag" })
                GpsaParameters.Bool(d, flag, flag == "FrameTracking");
            // The errors of each kind of cell, the BER of the decoded PLP and the trigger delay.
            foreach (string result in new[] { "DataEVM", "L1PreEVM", "L1PreMER", "L1PostEVM", "L1PostMER", "CPEVM", "CPMER", "SPEVM", "SPMER",
                "P2PilotEVM", "P2PilotMER", "FCPMER", "ErrBitsBeforeLDPC", "InfoBitsBeforeLDPC", "BERBeforeLDPC", "ErrBitsBeforeBCH", "InfoBitsBeforeBCH",
                "BERBeforeBCH", "ErrBitsAfterBCH", "InfoBitsAfterBCH", "BERAfterBCH", "ErrPackets", "InfoPackets", "PacketErrRate", "AvgLDPCIterNum",
                "CurrLDPCIterNum", "MaxLDPCIterNum", "L1PreCurrLDPCIterNum", "L1PostCurrLDPCIterNum" })
                GpsaParameters.Double(d, result, 0, -1e15, 1e15);
            GpsaParameters.Time(d, "TrigDelay", 0, -1, 1);
            foreach (string flag in new[] { "DataConstlnFlag", "PilotConstlnFlag", "L1PreConstlnFlag", "L1PostConstlnFlag" })
                GpsaParameters.Bool(d, flag, true);
            GpsaParameters.Enum(d, "DispViewType", ViewType.PolarDiagram);
            GpsaParameters.Enum(d, "XScaleTypeForCirView", XScaleTypeForCIR.Time);
            GpsaParameters.Enum(d, "AdjustNormalizeAmptdYAxisFlag", AdjustNormalizeYRefValueEnum.NoAdjust);
            d["Y Axis Unit"] = new AmplitudeUnitParameter("Y Axis Unit", AntennaAmplitudeUnit.DBm);
            d["Impedance"] = new ImpedanceParameter("Impedance", 50, 50, 75);
            GpsaParameters.Int(d, "NormalizeRefPosition", 5, 0, 10);
            GpsaParameters.Rel(d, "NormalizeRefLevel", 0, -100, 100);
            GpsaParameters.Double(d, "NormalizeYRefValueReg", 0, -1000, 1000);
            GpsaParameters.Rel(d, "YRefValueLogAMPVsSubcarr", 10, -1000, 1000);
            GpsaParameters.Rel(d, "YScaleDivLogAMPVsSubcarr", 10, 0.01, 100);
            // The impulse response's X scale, by time (seconds) or by distance (metres), and the MER monitor's scales.
            GpsaParameters.Time(d, "XRefValueAmpVsTime", 0, -1, 1);
            GpsaParameters.Time(d, "XScaleDivAmpVsTime", 1e-5, 1e-9, 1);
            GpsaParameters.Double(d, "XRefValueAmpVsDistance", 0, -1e6, 1e6);
            GpsaParameters.Double(d, "XScaleDivAmpVsDistance", 3000, 1, 1e6);
            GpsaParameters.Enum(d, "XRefPositionAmpVsTime", XRefPosition.Left);
            GpsaParameters.Bool(d, "XAutoScalingAmpVsTime", true);
            GpsaParameters.Double(d, "XRefValueMERVsTime", 0, -1e6, 1e6);
            GpsaParameters.Double(d, "XScaleDivMERVsTime", 10, 1e-3, 1e6);
            GpsaParameters.Enum(d, "XRefPositionMERVsTime", XRefPosition.Left);
            GpsaParameters.Bool(d, "XAutoScalingMERVsTime", true);
            GpsaParameters.Double(d, "YRefValueLogMERVsTime", 50, -1000, 1000);
            GpsaParameters.Double(d, "YScaleDivLogMERVsTime", 5, 0.01, 100);
            GpsaParameters.Enum(d, "YRefPositionLogMERVsTime", YRefPosition.Top);
            GpsaParameters.Bool(d, "YAutoScalingLogMERVsTime", true);
            GpsaParameters.Int(d, "MERvsTimePointNumSetup", 100, 1, 100000);
            GpsaParameters.Double(d, ParameterNames.MERMonitorTime, 100, 1, 1e6);
            GpsaParameters.Int(d, ParameterNames.MaxRawDataFileNum, 100, 1, 10000);
            GpsaParameters.Bool(d, ParameterNames.DeleteAllRawDataFileFlag, false);
            GpsaParameters.Double(d, "MERvsTimeLimit", 30, 0, 100);
            foreach (string count in new[] { "MERTotalNum", "MERTotalPoints", "MERFailedPoints", "NP2", "CapturedFrames" })
                GpsaParameters.Int(d, count, 0, 0, int.MaxValue);
            foreach (string result in new[] { "MERTotalTime_D", "MERTotalTime_H", "MERTotalTime_M", "MERTotalTime_S", "DataMER", "FCPEVM",
                "PkToPkAmptdVsFreq", "PkToPkPhaseVsFreq", "PkToPkGroupDelayVsFreq", "PkToPkAmptdVsFreq2", "PkToPkPhaseVsFreq2", "PkToPkGroupDelayVsFreq2" })
                GpsaParameters.Double(d, result, 0, -1e15, 1e15);
            d["PeakListT"] = new StringParameterArray("PeakListT", 10, "");
            foreach (string trace in new[] { "IqMeas", "IqSpecialRef", "DataType", "MeasL1Data", "MeasFECData", "FECDataLen", "AmpvsCarrier2",
                "PhasevsCarrier2", "GDvsCarrier2", "AmpvsTime2", "MERvsTime", "RefCFRTraceStore", "RefCFRTrace2Store", "DataEVMV", "DataMERV",
                "DataMagEV", "DataPEV", "DataPeakEVMV", "DataPeakMERV", "DataPeakMagEV", "DataPeakPEV", "DataMERV_Accumulated",
                "DataPeakMERV_Accumulated", "MERCountV_Accumulated" })
                d[trace] = new SAListParameter<float>(trace);
            d["MERXTime"] = new SAListParameter<double>("MERXTime");
            foreach (string list in new[] { "PLP Modulation Vec", "PLPIDV_B", "PLPTypeV_B", "PLPModV_B", "PLPCodeRateV_B", "PLPGroupIDV_B",
                "PLPNumBlocksV_B", "PLPStartV_B", "PLPPayloadTypeV_B", "TimeILLengthV_B", "TimeILTypeV_B", "PLPStaticFlagV" })
                d[list] = new SAListParameter<int>(list);
            foreach (string list in new[] { "Vector-PLP Rotation", "PLPRotationV_B", "PLPShortFECV_B" })
                d[list] = new SAListParameter<bool>(list);
            // The L1 signalling decoded from the signal (the settings the transmitter signals).
            GpsaParameters.Enum(d, "FFTSize_B", enumFFTSize.FFT8k);
            GpsaParameters.Enum(d, "GI_B", enumGaurdInterval.GAURDINTERVAL_1_8);
            GpsaParameters.Enum(d, "PAPR_B", enumPAPR.None);
            GpsaParameters.Enum(d, "PilotPattern_B", enumPilotPattern.PP2);
            GpsaParameters.Enum(d, "L1PostMod_B", enumL1PostMod.QAM16);
            // The decoded FFT size and guard interval read as the signalling gives them (8K, 1/8).
            foreach (EnumMemberInfo info in d.SafeGet<EnumParameter>("FFTSize_B").Members.GetEnumMemberInfo())
                info.DisplayName = (int)info.Member / 1024 + "K";
            foreach (EnumMemberInfo info in d.SafeGet<EnumParameter>("GI_B").Members.GetEnumMemberInfo())
                if (info.Member.ToString().StartsWith("GAURDINTERVAL_")) info.DisplayName = info.Member.ToString().Substring(14).Replace('_', '/');
            foreach (string flag in new[] { "CarrMode_B", "Mixed_B", "S2_Mixed_B", "L1PostExt_B" })
                GpsaParameters.Bool(d, flag, false);
            foreach (string number in new[] { "S2_FFTSize_B", "T2Version_B", "L1PostCodeRate_B", "L1PostFEC_B", "PLPNum_B", "NetworkID", "T2SystemID",
                "T2Frames_B", "DataSymbols_B", "RFNum_B", "SubSlices_B", "SubSliceIntvl_B" })
                GpsaParameters.Int(d, number, 0, 0, int.MaxValue);
            foreach (string text in new[] { "S1_P2Type_B", "P2Type_B", "TxInput_B" })
                GpsaParameters.Str(d, text, "");
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerDataHandler.MARKER_NUM, typeof(MarkerTrace), MarkerTrace.PolarTrace);
            RememberPresets();
            MarkerDataHandler = new MarkerDataHandler(d);
            Measure();
            foreach (string setting in new[] { "Radio BW", "FFTSize", "Carrier Mode", "GI", "Pilot Pattern", "PAPR", "L1Post Mod", "PLP Mod",
                "PLP Cod", "PLP Num", "PLP Rotation", "FEC Type", "Version", "Transmission Mode", "MERvsTimePointNumSetup", "MERvsTimeLimit" })
                ((IParameter)d[setting]).AfterValueChanged += (s, e) => Measure();
        }

        private int FftSize { get { return (int)DataDictionary.SafeGet<IEnumParameter>("FFTSize").Value; } }

        private bool Extended { get { return enumCarrierMode.Extended.Equals(DataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value); } }

        /// <summary>The active carriers of a DVB-T2 symbol: FFT size times 213/256, plus one (the extended carrier mode's own counts from 8K up).</summary>
        protected override int CarrierCount {
            get {
                if (!((DataDictionary)DataDictionary).Contains("FFTSize")) return Carriers;
                int fft = FftSize;
                if (Extended && fft >= 8192) return fft == 8192 ? 6913 : fft == 16384 ? 13921 : 27841;
                return fft * 213 / 256 + 1;
            }
        }

        /// <summary>The PLP modulation's constellation side (256QAM: 16 by 16), the others as the DTMB measurement draws them.</summary>
        protected override int ConstellationSide() {
            if (((DataDictionary)DataDictionary).Contains("PLP Mod") && enumPLPMod.QAM256.Equals(DataDictionary.SafeGet<IEnumParameter>("PLP Mod").Value))
                return 16;
            return base.ConstellationSide();
        }

        /// <summary>
        /// Demodulates as the DTMB measurement does on the DVB-T2 carriers (the subcarrier spacing is the sample rate, 8/7 of
        /// the bandwidth, over the FFT size), then gives the DVB-T2 names their results: the measured points and each
        /// point's kind (P2, scattered, continual and edge pilots, data) by the pilot pattern, the MER and errors of the
        /// PLPs, the second transmitter's channel response, the MER monitor's points, and the L1 signalling from the settings.
        /// </summary>
        public override void Measure() {
            IDataDictionary d = DataDictionary;
            if (!((DataDictionary)d).Contains("MERXTime")) {
                base.Measure();
                return;
            }
            // The MER monitor's raw data files are deleted as the measurement restarts (the stand-in keeps none).
            d.SafeGet<IBooleanParameter>(ParameterNames.DeleteAllRawDataFileFlag).Value = false;
            int carriers = CarrierCount, fft = FftSize;
            double bandwidth = (int)d.SafeGet<IEnumParameter>("Radio BW").Value;
            d.SafeGet<IFrequencyParameter>("SymbolRate").Value = carriers * bandwidth * 8 / 7 / fft;
            d.SafeGet<IEnumParameter>("ModType").Value = ModType();
            base.Measure();
            float[] iq = List("ResIqMeas"), mer = List("MERvsCarrier"), evms = List("EVMvsCarrier");
            SetList("IqMeas", iq);
            // Each point's kind: the first symbol is P2 (0), then scattered pilots (1) by the pattern's Dx and Dy,
            // continual pilots (3) every 48th carrier, edge pilots (2) and data (6).
            int[] dx = { 3, 6, 6, 12, 12, 24, 24, 6 }, dy = { 4, 2, 4, 2, 4, 2, 4, 16 };
            int pattern = (int)d.SafeGet<IEnumParameter>("Pilot Pattern").Value - 1;
            float[] kinds = new float[iq.Length / 2];
            int dataPoints = 0;
            for (int n = 0; n < kinds.Length; n++) {
                int c = n % carriers, sym = n / carriers;
                kinds[n] = sym == 0 ? (c % 3 == 0 ? 0 : c - c / 3 - 1 < L1PreCells ? 4 : 5)
                    : c == 0 || c == carriers - 1 ? 2 : c % (dx[pattern] * dy[pattern]) == dx[pattern] * (sym % dy[pattern]) ? 1
                    : c % 48 == 0 ? 3 : 6;
                if (kinds[n] == 6) dataPoints++;
            }
            SetList("DataType", kinds);
            // The reference states of the pilot and P2 cells: their ideal points, each once.
            System.Collections.Generic.List<float> special = new System.Collections.Generic.List<float>();
            System.Collections.Generic.HashSet<long> seen = new System.Collections.Generic.HashSet<long>();
            float[] ideal = IdealPoints;
            for (int n = 0; n < kinds.Length && 2 * n + 1 < ideal.Length; n++)
                if (kinds[n] < 6 && seen.Add(((long)BitConverter.ToInt32(BitConverter.GetBytes(ideal[2 * n]), 0) << 32) ^ (uint)BitConverter.ToInt32(BitConverter.GetBytes(ideal[2 * n + 1]), 0))) {
                    special.Add(ideal[2 * n]);
                    special.Add(ideal[2 * n + 1]);
                }
            SetList("IqSpecialRef", special.ToArray());
            SetInt("NP2", carriers);
            double evm = d.SafeGet<IDoubleParameter>("dtmbEVM").Value, merAll = -20 * Math.Log10(Math.Max(evm / 100, 1e-15));
            // Each kind of cell's EVM and MER over its own points: the data, the L1-pre and L1-post cells and the P2 pilots
            // of the P2 symbol, the continual and scattered pilots, and the frame closing symbol's pilots (the last one).
            int symbols = kinds.Length / Math.Max(1, carriers);
            Func<int, int, int> kind = (s, c) => s * carriers + c < kinds.Length ? (int)kinds[s * carriers + c] : -1;
            string[][] parts = { new[] { "Data", "6" }, new[] { "L1Pre", "4" }, new[] { "L1Post", "5" }, new[] { "CP", "3" }, new[] { "SP", "1" }, new[] { "P2Pilot", "0" } };
            foreach (string[] part in parts) {
                int k = int.Parse(part[1]);
                double[] e = PointErrors(iq, IdealPoints, carriers, (s, c) => kind(s, c) == k);
                Set(part[0] + "EVM", e[0]);
                Set(part[0] + "MER", e[1]);
            }
            double[] fcp = symbols < 2 ? new double[] { -999, -999 } : PointErrors(iq, IdealPoints, carriers, (s, c) => s == symbols - 1 && kind(s, c) >= 1 && kind(s, c) <= 3);
            Set("FCPEVM", fcp[0]);
            Set("FCPMER", fcp[1]);
            // The trigger delay: the frame starts where the capture does, at the trigger; free running, there is none.
            bool freeRun = Types.TriggerSource.FreeRun.Equals(d.SafeGet<IEnumParameter>("TriggerSource").Value);
            Set("TrigDelayNAvg", freeRun ? -999 : 1);
            d.SafeGet<ITimeParameter>("TrigDelay").Value = 0;
            // The PLPs share the data cells in turn: each one's MER and errors over its own cells.
            int plps = d.SafeGet<IIntParameter>("PLP Num").Value;
            float[][] perPlp = new float[8][];
            for (int k = 0; k < perPlp.Length; k++) perPlp[k] = new float[plps];
            double[] err = new double[plps], peak = new double[plps];
            int[] cells = new int[plps];
            for (int n = 0, cell = 0; n < kinds.Length; n++) {
                if (kinds[n] != 6) continue;
                int plp = cell++ % plps, c = n % carriers;
                double e = evms.Length > c ? evms[c] : evm;
                err[plp] += e * e;
                peak[plp] = Math.Max(peak[plp], e);
                cells[plp]++;
            }
            for (int p = 0; p < plps; p++) {
                double rms = cells[p] > 0 ? Math.Sqrt(err[p] / cells[p]) : evm;
                perPlp[0][p] = (float)rms;
                perPlp[1][p] = (float)(-20 * Math.Log10(Math.Max(rms / 100, 1e-15)));
                perPlp[2][p] = (float)(rms / Math.Sqrt(2));
                perPlp[3][p] = (float)(Math.Asin(Math.Min(1, rms / 100 / Math.Sqrt(2))) * 180 / Math.PI);
                perPlp[4][p] = (float)peak[p];
                perPlp[5][p] = (float)(-20 * Math.Log10(Math.Max(peak[p] / 100, 1e-15)));
                perPlp[6][p] = (float)(peak[p] / Math.Sqrt(2));
                perPlp[7][p] = (float)(Math.Asin(Math.Min(1, peak[p] / 100 / Math.Sqrt(2))) * 180 / Math.PI);
            }
            string[] names = { "DataEVMV", "DataMERV", "DataMagEV", "DataPEV", "DataPeakEVMV", "DataPeakMERV", "DataPeakMagEV", "DataPeakPEV" };
            for (int k = 0; k < names.Length; k++) SetList(names[k], perPlp[k]);
            SetList("DataMERV_Accumulated", perPlp[1]);
            SetList("DataPeakMERV_Accumulated", perPlp[5]);
            // The frames that carried each PLP: every captured frame carries each PLP that has cells.
            float[] counts = new float[plps];
            int framesCaptured = (d.SafeGet<IIntParameter>("NumDemodSymbols").Value + d.SafeGet<IIntParameter>("Data Symbols").Value) / (d.SafeGet<IIntParameter>("Data Symbols").Value + 1);
            for (int p = 0; p < plps; p++) counts[p] = cells[p] > 0 ? framesCaptured : 0;
            SetList("MERCountV_Accumulated", counts);
            // The decoded L1 and FEC cells (I and Q in turn) and each FEC block's length in cells.
            float[] l1 = new float[Math.Min(iq.Length, 2 * carriers)];
            Array.Copy(iq, l1, l1.Length);
            SetList("MeasL1Data", l1);
            SetList("MeasFECData", iq);
            SetList("FECDataLen", new float[] { dataPoints });
            // The second transmitter (MISO) sees the same channel.
            SetList("AmpvsCarrier2", List("AmpvsCarrier"));
            SetList("PhasevsCarrier2", List("PhasevsCarrier"));
            SetList("GDvsCarrier2", List("GDvsCarrier"));
            SetList("AmpvsTime", ImpulseOnSamples(fft));
            SetList("AmpvsTime2", List("AmpvsTime"));
            foreach (string suffix in new[] { "", "2" }) {
                Set("PkToPkAmptdVsFreq" + suffix, Spread(List("AmpvsCarrier")));
                Set("PkToPkPhaseVsFreq" + suffix, Spread(List("PhasevsCarrier")));
                Set("PkToPkGroupDelayVsFreq" + suffix, Spread(List("GDvsCarrier")));
            }
            // The MER monitor: one point a second, each the MER of a carrier in turn; the points under the limit fail.
            int count = d.SafeGet<IIntParameter>("MERvsTimePointNumSetup").Value, failed = 0;
            float[] merVsTime = new float[count];
            double[] times = new double[count];
            for (int p = 0; p < count; p++) {
                merVsTime[p] = mer.Length > 0 ? mer[p % mer.Length] : (float)merAll;
                times[p] = p;
                if (merVsTime[p] < d.SafeGet<IDoubleParameter>("MERvsTimeLimit").Value) failed++;
            }
            SetList("MERvsTime", merVsTime);
            d.SafeGet<SAListParameter<double>>("MERXTime").Value = times;
            SetInt("MERTotalNum", count);
            SetInt("MERTotalPoints", count);
            SetInt("MERFailedPoints", failed);
            TimeSpan total = TimeSpan.FromSeconds(count);
            Set("MERTotalTime_D", total.Days); Set("MERTotalTime_H", total.Hours); Set("MERTotalTime_M", total.Minutes); Set("MERTotalTime_S", total.Seconds);
            Decode(plps);
            CountErrors(iq, kinds, plps);
            // The polar summary under the DVB-T2 names.
            Summarize("", "FrequencyError", "ClockErr");
            NameImbalance("AIdB", "QE", "TimingSkew");
            // The frames the demodulated symbols span, a P2 symbol and the set data symbols a frame.
            int perFrame = d.SafeGet<IIntParameter>("Data Symbols").Value + 1;
            SetInt("CapturedFrames", (d.SafeGet<IIntParameter>("NumDemodSymbols").Value + perFrame - 1) / perFrame);
            foreach (string[] n in new[] { new[] { "MagErr", "MagErms" }, new[] { "PErr", "PErms" }, new[] { "MagErrPk", "MagEpk" }, new[] { "PErrPk", "PEpk" } }) {
                Result(d, n[0], d.SafeGet<IDoubleParameter>(n[1]).Value);
                if (n[0].EndsWith("Pk")) Position(d, n[0] + "Pos", d.SafeGet<IIntParameter>(n[1] + "Pos").Value);
            }
        }

        // The L1 signalling the transmitter sends is its setup: the FFT size, guard interval, pilot pattern, PAPR, L1-post
        // modulation, carrier mode and version, and each PLP's identifier, modulation, code rate, rotation and FEC frame.
        private void Decode(int plps) {
            IDataDictionary d = DataDictionary;
            d.SafeGet<IEnumParameter>("FFTSize_B").Value = d.SafeGet<IEnumParameter>("FFTSize").Value;
            d.SafeGet<IEnumParameter>("GI_B").Value = enumGaurdInterval.GAURDINTERVAL_1_4 + (int)d.SafeGet<IEnumParameter>("GI").Value;
            d.SafeGet<IEnumParameter>("PAPR_B").Value = d.SafeGet<IEnumParameter>("PAPR").Value;
            d.SafeGet<IEnumParameter>("PilotPattern_B").Value = d.SafeGet<IEnumParameter>("Pilot Pattern").Value;
            d.SafeGet<IEnumParameter>("L1PostMod_B").Value = d.SafeGet<IEnumParameter>("L1Post Mod").Value;
            d.SafeGet<IBooleanParameter>("CarrMode_B").Value = Extended;
            // The P1's S2 field: the FFT size (2K 0, 8K 1, 4K 2, 1K 3, 16K 4, 32K 5), 8K and 32K with the 1/128 and 19/256 guard intervals 6 and 7.
            int gi = (int)d.SafeGet<IEnumParameter>("GI").Value;
            bool newGi = gi >= (int)enumT2GI.GI_1_DIV_128, big = FftSize == 8192 || FftSize == 32768;
            int[] s2 = { 3, 0, 2, 1, 4, 5 };
            SetInt("S2_FFTSize_B", newGi && big ? (FftSize == 8192 ? 6 : 7) : s2[Math.Max(0, Math.Min(5, (int)Math.Round(Math.Log(FftSize / 1024.0, 2))))]);
            SetInt("T2Version_B", (int)d.SafeGet<IEnumParameter>("Version").Value);
            SetInt("PLPNum_B", plps);
            // The P1 and L1-pre fields: the transmission (SISO or MISO) as the P2 type, a transport stream input, the frames
            // and data symbols, one RF channel, and one sub-slice of each type 1 PLP, as long as a frame's data cells.
            string p2Type = Mode.enumT2TransMode.MISO.Equals(d.SafeGet<IEnumParameter>("Transmission Mode").Value) ? "T2_MISO" : "T2_SISO";
            d.SafeGet<IStringParameter>("S1_P2Type_B").Value = p2Type;
            d.SafeGet<IStringParameter>("P2Type_B").Value = p2Type;
            d.SafeGet<IStringParameter>("TxInput_B").Value = "TS";
            int dataSymbols = d.SafeGet<IIntParameter>("Data Symbols").Value;
            SetInt("DataSymbols_B", dataSymbols);
            SetInt("T2Frames_B", (d.SafeGet<IIntParameter>("NumDemodSymbols").Value + dataSymbols) / (dataSymbols + 1));
            SetInt("RFNum_B", 1);
            SetInt("SubSlices_B", 1);
            SetInt("SubSliceIntvl_B", dataSymbols * (CarrierCount - CarrierCount / 12));
            int mod = ModCode(), rate = (int)d.SafeGet<IEnumParameter>("PLP Cod").Value, blocks = d.SafeGet<IIntParameter>("FEC Block Num").Value;
            bool rotation = d.SafeGet<IBooleanParameter>("PLP Rotation").Value, shortFec = enumFECType.Short.Equals(d.SafeGet<IEnumParameter>("FEC Type").Value);
            int[] ids = new int[plps], mods = new int[plps], rates = new int[plps], types = new int[plps], groups = new int[plps], numBlocks = new int[plps],
                starts = new int[plps], payloads = new int[plps], ilLengths = new int[plps], ilTypes = new int[plps], statics = new int[plps];
            bool[] rotations = new bool[plps], shorts = new bool[plps];
            for (int p = 0; p < plps; p++) {
                ids[p] = p; mods[p] = mod; rates[p] = rate; types[p] = plps > 1 ? 1 : 0; numBlocks[p] = blocks;
                starts[p] = p * blocks; payloads[p] = 3; ilLengths[p] = d.SafeGet<IIntParameter>("Time IL Len").Value;
                rotations[p] = rotation; shorts[p] = shortFec;
            }
            SetInts("PLP Modulation Vec", mods); SetInts("PLPIDV_B", ids); SetInts("PLPTypeV_B", types); SetInts("PLPModV_B", mods);
            SetInts("PLPCodeRateV_B", rates); SetInts("PLPGroupIDV_B", groups); SetInts("PLPNumBlocksV_B", numBlocks); SetInts("PLPStartV_B", starts);
            SetInts("PLPPayloadTypeV_B", payloads); SetInts("TimeILLengthV_B", ilLengths); SetInts("TimeILTypeV_B", ilTypes); SetInts("PLPStaticFlagV", statics);
            d.SafeGet<SAListParameter<bool>>("Vector-PLP Rotation").Value = rotations;
            d.SafeGet<SAListParameter<bool>>("PLPRotationV_B").Value = rotations;
            d.SafeGet<SAListParameter<bool>>("PLPShortFECV_B").Value = shorts;
        }

        /// <summary>The L1-pre signalling's cells in the P2 symbol (the L1-post's follow them).</summary>
        private const int L1PreCells = 1840;

        /// <summary>
        /// The bit errors: the cells whose hard decision misses their ideal point, a bit each. The decoded PLP's cells give
        /// the bits before LDPC; the LDPC code (of the set rate, its blocks 64800 or 16200 bits) corrects a block whose errors
        /// stay within a sixteenth of its parity bits, an iteration a doubling of the errors it meets; the BCH code adds
        /// 192 parity bits a block; packets of 188 bytes. The L1 cells' errors set their own iterations; the P1 is found
        /// while the signal is there, and each L1 part's CRC passes while its cells decide right.
        /// </summary>
        private void CountErrors(float[] iq, float[] kinds, int plps) {
            IDataDictionary d = DataDictionary;
            float[] ideal = IdealPoints;
            int plp = Math.Min(d.SafeGet<IIntParameter>("PLPIDForBER").Value, plps - 1), bits = (int)Math.Round(Math.Log(Math.Max(2, List("ConstelRef").Length / 2), 2));
            double limit = d.SafeGet<IDoubleParameter>("BERBitCount").Value, total = 0, errors = 0, l1Pre = 0, l1Post = 0;
            for (int n = 0, cell = 0; 2 * n + 1 < iq.Length && 2 * n + 1 < ideal.Length && n < kinds.Length; n++) {
                bool wrong = kinds[n] != 6 && kinds[n] < 4 ? false : Nearest(iq[2 * n], iq[2 * n + 1]) != Nearest(ideal[2 * n], ideal[2 * n + 1]);
                if (kinds[n] == 4) { if (wrong) l1Pre++; continue; }
                if (kinds[n] == 5) { if (wrong) l1Post++; continue; }
                if (kinds[n] != 6 || cell++ % plps != plp || total + bits > limit) continue;
                total += bits;
                if (wrong) errors++;
            }
            double[] rates = { 1 / 2.0, 3 / 5.0, 2 / 3.0, 3 / 4.0, 4 / 5.0, 5 / 6.0, 1 / 3.0, 2 / 5.0 };
            double rate = rates[(int)d.SafeGet<IEnumParameter>("PLP Cod").Value % rates.Length];
            double block = enumFECType.Short.Equals(d.SafeGet<IEnumParameter>("FEC Type").Value) ? 16200 : 64800, blocks = Math.Max(1, Math.Ceiling(total / block));
            double perBlock = errors / blocks, afterLdpc = perBlock <= block * (1 - rate) / 16 ? 0 : errors;
            double ldpcBits = total * rate, bchBits = Math.Max(0, ldpcBits - 192 * blocks), packets = Math.Floor(bchBits / (188 * 8));
            Func<double, double> iterations = e => 1 + Math.Ceiling(Math.Log(1 + e, 2));
            double[] values = { errors, total, total > 0 ? errors / total : 0, afterLdpc, ldpcBits, ldpcBits > 0 ? afterLdpc / ldpcBits : 0,
                afterLdpc, bchBits, bchBits > 0 ? afterLdpc / bchBits : 0, afterLdpc > 0 ? Math.Ceiling(afterLdpc / (188 * 8)) : 0, packets };
            string[] names = { "ErrBitsBeforeLDPC", "InfoBitsBeforeLDPC", "BERBeforeLDPC", "ErrBitsBeforeBCH", "InfoBitsBeforeBCH", "BERBeforeBCH",
                "ErrBitsAfterBCH", "InfoBitsAfterBCH", "BERAfterBCH", "ErrPackets", "InfoPackets" };
            for (int k = 0; k < names.Length; k++) Set(names[k], values[k]);
            Set("PacketErrRate", packets > 0 ? Math.Min(1, values[9] / packets) : 0);
            foreach (string name in new[] { "AvgLDPCIterNum", "CurrLDPCIterNum", "MaxLDPCIterNum", "MinLDPCIterNum" }) Set(name, iterations(perBlock));
            Set("L1PreCurrLDPCIterNum", iterations(l1Pre));
            Set("L1PostCurrLDPCIterNum", iterations(l1Post));
            d.SafeGet<IBooleanParameter>("P1CheckFlag").Value = iq.Length > 0;
            d.SafeGet<IBooleanParameter>("L1PreCRCCheckFlag").Value = l1Pre == 0;
            d.SafeGet<IBooleanParameter>("L1PostCRCCheckFlag").Value = l1Post == 0;
        }

        // The PLP modulation as the polar view's modulation code (QPSK, 16QAM, 64QAM, 256QAM).
        private int ModCode() {
            switch ((enumPLPMod)DataDictionary.SafeGet<IEnumParameter>("PLP Mod").Value) {
                case enumPLPMod.QPSK: return (int)enumT2FEC_Type.MOD_QPSK;
                case enumPLPMod.QAM16: return (int)enumT2FEC_Type.MOD_16QAM;
                case enumPLPMod.QAM64: return (int)enumT2FEC_Type.MOD_64QAM;
                default: return (int)enumT2FEC_Type.MOD_256QAM;
            }
        }

        private Dtmb.enumModType ModType() {
            switch ((enumPLPMod)DataDictionary.SafeGet<IEnumParameter>("PLP Mod").Value) {
                case enumPLPMod.QPSK: return Dtmb.enumModType.QAM4;
                case enumPLPMod.QAM16: return Dtmb.enumModType.QAM16;
                default: return Dtmb.enumModType.QAM64;
            }
        }

        private float[] List(string name) {
            return (float[])DataDictionary.SafeGet<SAListParameter<float>>(name).Value ?? new float[0];
        }

        private void SetList(string name, float[] values) {
            DataDictionary.SafeGet<SAListParameter<float>>(name).Value = values;
        }

        private void SetInts(string name, int[] values) {
            DataDictionary.SafeGet<SAListParameter<int>>(name).Value = values;
        }

        private void Set(string name, double value) {
            DataDictionary.SafeGet<IDoubleParameter>(name).Value = value;
        }

        private void SetInt(string name, int value) {
            DataDictionary.SafeGet<IIntParameter>(name).Value = value;
        }

        private static double Spread(float[] values) {
            if (values == null || values.Length == 0) return 0;
            float min = float.MaxValue, max = float.MinValue;
            foreach (float v in values) { min = Math.Min(min, v); max = Math.Max(max, v); }
            return max - min;
        }

        public new MarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>Whether the last L1 signalling decoded was not valid (no frame was synchronized since the last restart).</summary>
        public bool L1ResultsInvalid { get; private set; }

        /// <summary>Synchronizes to the next frame now: the measurement restarts, and the L1 results wait for it.</summary>
        public void SyncTrig() {
            L1ResultsInvalid = true;
            AbortAndRestart();
            L1ResultsInvalid = false;
        }

        /// <summary>Copies the measured channel amplitude responses (of each transmitter) into the normalize reference traces.</summary>
        public void DoCopyTrace() {
            SetList("RefCFRTraceStore", List("AmpvsCarrier"));
            SetList("RefCFRTrace2Store", List("AmpvsCarrier2"));
        }
    }
}
