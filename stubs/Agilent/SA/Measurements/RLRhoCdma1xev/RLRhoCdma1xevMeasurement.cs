// Stand-in for the host's 1xEV-DO reverse link modulation accuracy (rho) measurement: its settings
// (averaging, measurement offset, slots averaged, sync type, long code masks, active code channel
// detection and the predefined channels, limits of subtypes 0/1 and 2/3, filter alpha, view scales
// and display choices) and the results of one capture computed from them: the chips of the set I/Q
// chip interval from the set chip offset, with an error that the filter alpha and the multi channel
// estimator set; the EVM, magnitude and phase error per chip, the I/Q polar vectors, the code
// domain power of the 16 Walsh codes (the pilot, RRI, DRC, ACK, data and auxiliary pilot channels
// that are on, their relative powers), rho, frequency error, I/Q offset and time offset, and the
// verdicts against the limits of the mode's subtype.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    /// <summary>
    /// Registers the 1xEV-DO reverse link rho settings and result entries in the data dictionary,
    /// then fills every result in Compute from a pseudo-random QPSK chip sequence rather than by
    /// demodulating a captured signal, as the host measurement does. The constructor hooks a subset
    /// of the settings (chip offset, I/Q chips, filter alpha, the channel switches, subtype and
    /// others) so that changing any of them reruns Compute; changes to the other settings leave the
    /// results as they were. Compute runs under DisplaySyncRoot and ends by placing every marker
    /// anew on the refreshed trace lists. PeakSearch only forwards to whichever handlers subscribed
    /// to the events, so a search with no subscriber does nothing.
    /// </summary>
    public class RLRhoCdma1xevMeasurement : CdmaDemodMeasurement {
        public RLRhoCdma1xevMeasurement() : base("RLRhoCdma1xev") {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Filter Alpha", 0.2, 0.01, 1);
            GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Chip Rate", 1.2288e6, 1e6, 1.5e6);
            GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Active Set Th", -20, -60, 0);
            GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_I Long Code Mask", 0, 0, 4.398e12);
            GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Q Long Code Mask", 0, 0, 4.398e12);
            GpsaParameters.Int(d, "RhoCdma1xev_Disp_Chip Offset", 0, 0, 2047);
            GpsaParameters.Int(d, "RhoCdma1xev_Disp_IQ Chips", 256, 16, 2048);
            GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Meas Offset", 0, 0, 20);
            GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Capture Intvl", 1, 1, 20);
            foreach (string st in new[] { "ST0_1", "ST2_3" }) {
                GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Rho " + st, 0.912, 0, 1);
                GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_RMS EVM " + st, 17.5, 0, 100);
                GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Peak Evm " + st, 40, 0, 100);
                GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Freq Error " + st, 300, 0, 1e4);
                GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Peak CDE " + st, -15, -100, 0);
                GpsaParameters.Double(d, "RLRhoCdma1xev_Meas_Pilot Offset " + st, 1, 0, 1000);
            }
            // The chip graphs span the chips shown, in ten divisions.
            foreach (string n in new[] { "XScaleDivEvm", "XScaleDivMag", "XScaleDivPhase" })
                GpsaParameters.Double(d, n, Number("RhoCdma1xev_Disp_IQ Chips") / 10, 0.01, 1e5);
            foreach (string n in new[] { "YScaleDivCDP", "YScaleDivEvm", "YScaleDivMag", "YScaleDivPhase" })
                GpsaParameters.Double(d, n, 2, 0.01, 100);
            GpsaParameters.Int(d, "XScaleDivCDP", 4, 1, 64);
            Add("D", "MEASOFFSET_TOTAL_POWER", "RLRhoCdma1xev_Meas_Meas Offset", "YScaleDivCDP", "YScaleRefCDP", "XScaleDivEvm", "XScaleRefEvm", "YScaleDivEvm", "YScaleRefEvm", "XScaleDivMag", "XScaleRefMag", "YScaleDivMag", "YScaleRefMag", "X Delta", "XScaleDivPhase", "XScaleRefPhase", "YScaleDivPhase", "YScaleRefPhase", "RLRhoCdma1xev_Meas_RMS EVM ST2_3", "RLRhoCdma1xev_Meas_Peak Evm ST2_3", "RLRhoCdma1xev_Meas_Rho ST2_3", "RLRhoCdma1xev_Meas_Peak CDE ST2_3", "RLRhoCdma1xev_Meas_Freq Error ST2_3", "RLRhoCdma1xev_Meas_Pilot Offset ST2_3", "RLRhoCdma1xev_Meas_Inactive CDP ST2_3", "RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3", "RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3", "RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3", "RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3", "RLRhoCdma1xev_Meas_T2P Total ST2_3", "RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3", "RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3", "RLRhoCdma1xev_Meas_Active Set Th", "RLRhoCdma1xev_Meas_Chip Rate", "RLRhoCdma1xev_Meas_Filter Alpha", "RLRhoCdma1xev_Meas_Sync Start Slt", "RLRhoCdma1xev_Meas_Capture Intvl", "RLRhoCdma1xev_Meas_RMS EVM ST0_1", "RLRhoCdma1xev_Meas_Peak Evm ST0_1", "RLRhoCdma1xev_Meas_Rho ST0_1", "RLRhoCdma1xev_Meas_Peak CDE ST0_1", "RLRhoCdma1xev_Meas_Freq Error ST0_1", "RLRhoCdma1xev_Meas_Pilot Offset ST0_1", "RLRhoCdma1xev_Meas_Inactive CDP ST0_1", "RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1", "RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1", "RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1", "RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1", "RLRhoCdma1xev_Meas_Data Chan Gain ST0_1", "MEASOFFSET_RHO", "MEASOFFSET_RMSEVM", "MEASOFFSET_PEAKEVM", "MEASOFFSET_PEAK_CDE", "MEASOFFSET_MAG_ERROR", "MEASOFFSET_PHASE_ERROR", "MEASOFFSET_TIME_OFFSET", "AVG_RHO", "PkHold_RHO", "AVG_RMS_EVM", "PkHold_RMS_EVM", "AVG_PEAK_EVM", "PkHold_PEAK_EVM", "AVG_PEAK_CDE", "PkHold_PEAK_CDE", "AVG_RMS_MAG_ERR", "PkHold_RMS_MAG_ERR", "AVG_RMS_PHASE_ERR", "PkHold_RMS_PHASE_ERR", "AVG_FREQ_ERR", "PkHold_FREQ_ERR", "AVG_IQ_OFFSET", "PkHold_IQ_OFFSET", "AVG_TIME_OFFSET", "PkHold_TIME_OFFSET", "PkHold_MAX_INACTIVE_CHANNEL_CDP", "AVG_RRI_REL_POWER", "PkHold_RRI_REL_POWER", "AVG_RRIPILOT_POWER", "PkHold_RRIPILOT_POWER", "AVG_ACK_POWER", "AVG_ACK_REL_POWER", "PkHold_ACK_POWER", "PkHold_ACK_REL_POWER", "AVG_DRC_POWER", "AVG_DRC_REL_POWER", "PkHold_DRC_POWER", "PkHold_DRC_REL_POWER", "AVG_DATA_POWER", "AVG_DATA_REL_POWER", "PkHold_DATA_POWER", "PkHold_DATA_REL_POWER", "AVG_PILOT_POWER", "PkHold_PILOT_POWER", "AVG_RRI_POWER", "PkHold_RRI_POWER", "AVG_DSC_POWER", "AVG_DSC_REL_POWER", "PkHold_DSC_POWER", "PkHold_DSC_REL_POWER", "AVG_AUX_PILOT_POWER", "AVG_AUX_PILOT_REL_POWER", "PkHold_AUX_PILOT_POWER", "PkHold_AUX_PILOT_REL_POWER");
            Add("I", "FIRST_SLOT_INDEX", "MEASOFFSET_NUM_OF_ACTIVE_CHANNELS", "XScaleDivCDP", "XScaleRefCDP", "SelectedMarker", "RhoCdma1xev_Disp_IQ Chips", "RhoCdma1xev_Disp_Chip Offset", "Average Number", "MEASOFFSET_PEAK_CDE_CODE_LEVEL", "MEASOFFSET_PEAK_CDE_CODE_INDEX", "MEASOFFSET_PEAK_CDE_IQPART", "PkHold_MAX_INACTIVE_CHANNEL_LEVEL", "PkHold_MAX_INACTIVE_CHANNEL_INDEX", "PkHold_MAX_INACTIVE_CHANNEL_IQ", "PkHold_PEAK_CDE_CODE_LEVEL", "PkHold_PEAK_CDE_CODE_INDEX", "PkHold_PEAK_CDE_IQPART");
            Add("B", "DirtyMarker", "XScaleAutoEvm", "YScaleAutoEvm", "XScaleAutoMag", "YScaleAutoMag", "CoupleMarkers", "IsAnyMarkerOn", "XScaleAutoPhase", "YScaleAutoPhase", "RLRhoCdma1xev_Meas_EVM Result I/Q Offset", "m_isPausing", "EVDO RL EVM Pass/Fail Result", "YScaleAutoCDP", "IFGain", "IFGainAuto", "RLRhoCdma1xev_Meas_Active Set Th State", "Average State", "RLRhoCdma1xev_Meas_Sync Start Slt State");
            Add("B[]", "MarkerState", "ContinuousPeakSearch");
            Add("D[]", "MarkerAbsX", "MarkerXValue", "MarkerXPosition", "MarkerYValue", "MarkerChip");
            Choices("MarkerTraceEnum", MarkerTrace.PolrTrace);
            FakeTraces("MarkerTraceEnum", "FakeMarkerTrace");
            Add("I[]", "ReferenceTo");
            d["MeasReadFetchResults"] = new SAListParameterArray<double>("MeasReadFetchResults", 8);
            Add("F", "Preselector Adjust", "Center Frequency", "MEASOFFSET_FREQ_ERROR");
            Add("S", "IHexString", "QHexString", "DATA_INFO_STR");
            Add("R", "MEASOFFSET_IQ_OFFSET");
            OnOff("RLRhoCdma1xev_Meas_Multi Channel Estimator");
            OnOff("RhoCdma1xev_Disp Consolidated Marker");
            OnOff("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            OnOff("RhoCdma1xev_Disp_Interpolation");
            OnOff("RhoCdma1xev_Disp_Rot 45 degree");
            OnOff("RhoCdma1xev_Disp_Full Vector");
            OnOff("RLRhoCdma1xev_Meas_Pilot/RRI Chan");
            OnOff("RLRhoCdma1xev_Meas_DRC Chan");
            OnOff("RLRhoCdma1xev_Meas_ACK Chan");
            OnOff("RLRhoCdma1xev_Meas_Data Chan");
            OnOff("RLRhoCdma1xev_Meas_RRI Chan");
            OnOff("RLRhoCdma1xev_Meas_ACK/DSC Chan");
            OnOff("RLRhoCdma1xev_Meas_Aux-Pilot Chan");
            Choice("RhoCdma1xev_Disp_IQ Polar Vec Constln", Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln);
            Choice("YScaleRefPosCDP", YRefPosition.Center);
            Choice("XScaleRefPosCDP", XRefPosition.Left);
            Choice("RhoCdma1xev_Disp_Code Order", Enum_RhoCdma1xev_Disp_CodeOrder.Hadamard);
            Choice("CDMA1XEVDO_Mode_Physical Layer SubType", Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType._0_1);
            Choice("XScaleRefPosEvm", XRefPosition.Left);
            // The error graphs read their reference position as divisions from the top: the EVM's at the bottom, the
            // signed errors' at the center.
            Choice("YScaleRefPosEvm", YRefPosition.ReferenceAtBottom);
            Choice("XScaleRefPosMag", XRefPosition.Left);
            Choice("YScaleRefPosMag", YRefPosition.ReferenceAtCenter);
            Choice("XScaleRefPosPhase", XRefPosition.Left);
            Choice("YScaleRefPosPhase", YRefPosition.ReferenceAtCenter);
            Choice("RhoCdma1xev_Disp_View Display", Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView);
            Choice("RLRhoCdma1xev_Meas_Active Code Chan", RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan._Auto);
            Choice("RLRhoCdma1xev_Meas_Freq Error Tol Range", RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange._Normal);
            Choice("RLRhoCdma1xev_Meas_Timing Estimation", OnOffValue.Off);
            Choice("RLRhoCdma1xev_Meas_Sync Type", RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType._Pilot);
            Choice("RLRhoCdma1xev_Meas_Avg Slots", RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot);
            Choice("Average Mode", ExpRepeatParameter.ExpRepeat.Repeat);
            Choice("RLRhoCdma1xev_Meas_Spectrum", Cdma2kRho.SpectrumType.Normal);
            Choice("RLRhoCdma1xev_Meas_Data Chan ST2_3", RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._OFF);
            foreach (string n in new[] { "RLRHO_ACTIVE_CHANNEL_DISP", "RLRHO_CODE_SYMBOL_WIDTH", "RLRHO_CODE_POWERS", "RLRHO_CODE_ACTIVE_STATES", "RLRHO_CODE_SYMBOL_RATE", "RLRHO_EVM", "RLRHO_MAG_ERR", "RLRHO_PHASE_ERR", "RHRHO_I_POLAR", "RHRHO_Q_POLAR", "RHRHO_I_FULL_POLAR", "RHRHO_Q_FULL_POLAR", "RLRHO_PASS_FAIL_MEASOFFSET", "RLRHO_PASS_FAIL" })
                d[n] = new SAListParameter<double>(n);
            RememberPresets();
            foreach (string n in new[] { "RhoCdma1xev_Disp_Chip Offset", "RhoCdma1xev_Disp_IQ Chips", "RLRhoCdma1xev_Meas_Filter Alpha",
                "RLRhoCdma1xev_Meas_Multi Channel Estimator", "RLRhoCdma1xev_Meas_Active Set Th", "RLRhoCdma1xev_Meas_Meas Offset",
                "Center Frequency", "RLRhoCdma1xev_Meas_Pilot/RRI Chan", "RLRhoCdma1xev_Meas_DRC Chan", "RLRhoCdma1xev_Meas_ACK Chan",
                "RLRhoCdma1xev_Meas_Data Chan", "RLRhoCdma1xev_Meas_Aux-Pilot Chan", "RLRhoCdma1xev_Meas_Rho ST0_1",
                "RLRhoCdma1xev_Meas_RMS EVM ST0_1", "CDMA1XEVDO_Mode_Physical Layer SubType", "RLRhoCdma1xev_Meas_Active Code Chan" })
                ((IDataObject)d[n]).AfterValueChanged += (s, e) => Compute();
            ((IDataObject)d["RLRhoCdma1xev_Meas_Pilot/RRI Chan"]).Value = OnOffValue.On;
            Compute();
            // A marker's search gives it the point of its trace's list of results (at its marker trace's place).
            _placeMarker = FollowMarkerPoints("MarkerXPosition", "MarkerXValue", "MarkerAbsX", "MarkerYValue", MarkerPoints);
            FollowAnyMarkerOn();
            PlainMarkerValues("MarkerYValue");
        }

        private readonly Action<int> _placeMarker;

        /// <summary>The results a marker's trace holds, none for the polar trace (its handler places that marker at a symbol).</summary>
        private double[] MarkerPoints(int marker) {
            MarkerTrace trace = (MarkerTrace)((IEnumParameterArray)DataDictionary["MarkerTraceEnum"])[marker].Value;
            return trace == MarkerTrace.PolrTrace ? null : (double[])((SAListParameterArray<double>)DataDictionary["MeasReadFetchResults"])[(int)trace].Value;
        }

        public event MarkerStateFactory.PeakSearchDelegate OnMarkerMax, OnMarkerMin, OnMarkerNextHigher, OnMarkerNextLower,
            OnMarkerNextLeft, OnMarkerNextRight, OnMarkerPkToPk;

        /// <summary>Runs the peak search the host's marker command names on the given marker (1 to 12).</summary>
        public void PeakSearch(MarkerPeakSearchType type, int marker) {
            MarkerStateFactory.PeakSearchDelegate handler;
            switch (type) {
                case MarkerPeakSearchType.MinimumPeak: handler = OnMarkerMin; break;
                case MarkerPeakSearchType.NextHigher: handler = OnMarkerNextHigher; break;
                case MarkerPeakSearchType.NextLower: handler = OnMarkerNextLower; break;
                case MarkerPeakSearchType.NextLeft: handler = OnMarkerNextLeft; break;
                case MarkerPeakSearchType.NextRight: handler = OnMarkerNextRight; break;
                case MarkerPeakSearchType.PeakToPeak: handler = OnMarkerPkToPk; break;
                default: handler = OnMarkerMax; break;
            }
            if (handler != null) handler(marker);
        }

        private void Set(string name, object value) {
            ((IDataObject)DataDictionary[name]).Value = value;
        }

        /// <summary>Sets a result list (the host's lists hold doubles).</summary>
        private void List(string name, float[] values) {
            ((IDataObject)DataDictionary[name]).Value = Array.ConvertAll(values, v => (double)v);
        }

        private static int BitCount(int v) {
            int b = 0;
            for (; v != 0; v &= v - 1) b++;
            return b;
        }

        private bool On(string name) {
            return ((IOnOffParameter)DataDictionary[name]).Value == OnOffValue.On;
        }

        /// <summary>The reverse link channels: name, Walsh code (of 16), power relative to the pilot in dB.</summary>
        private static readonly object[][] Channels = {
            new object[] { "PILOT", 0, 0.0 }, new object[] { "RRI", 0, -3.0 }, new object[] { "DRC", 8, -1.5 },
            new object[] { "ACK", 4, 3.0 }, new object[] { "DATA", 2, 3.75 }, new object[] { "AUX_PILOT", 14, -6.0 },
            new object[] { "DSC", 12, -3.0 },
        };

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>Measures the chips of the set interval and the results that follow from them.</summary>
        public void Compute() {
            lock (DisplaySyncRoot) {
                int n = (int)Number("RhoCdma1xev_Disp_IQ Chips"), offset = (int)Number("RhoCdma1xev_Disp_Chip Offset");
                double sigma = 0.02 * (1 + Number("RLRhoCdma1xev_Meas_Filter Alpha")) * (On("RLRhoCdma1xev_Meas_Multi Channel Estimator") ? 0.5 : 1);
                // The seed comes only from the chip offset and the whole part of the measurement
                // offset. The same pair of settings therefore draws the same chip signs and noise
                // on every run, and only sigma scales the noise. Example: an offset of 2 and a
                // measurement offset of 0 seed 15838.
                Random rnd = new Random(offset * 7919 + (int)Number("RLRhoCdma1xev_Meas_Meas Offset"));
                float[] i0 = new float[n], q0 = new float[n], mag = new float[n], phase = new float[n], evm = new float[n], iq = new float[2 * n];
                double[] errI = new double[n], errQ = new double[n];
                double sumEvm = 0, peakEvm = 0, sumMag = 0, sumPhase = 0;
                for (int k = 0; k < n; k++) {
                    double ri = rnd.Next(2) == 0 ? -0.7071 : 0.7071, rq = rnd.Next(2) == 0 ? -0.7071 : 0.7071;
                    double ei = sigma * (rnd.NextDouble() * 2 - 1), eq = sigma * (rnd.NextDouble() * 2 - 1);
                    double mi = ri + ei, mq = rq + eq;
                    errI[k] = ei;
                    errQ[k] = eq;
                    iq[2 * k] = i0[k] = (float)mi;
                    iq[2 * k + 1] = q0[k] = (float)mq;
                    mag[k] = (float)((Math.Sqrt(mi * mi + mq * mq) - 1) * 100);
                    phase[k] = (float)((Math.Atan2(mq, mi) - Math.Atan2(rq, ri)) * 180 / Math.PI);
                    evm[k] = (float)(Math.Sqrt(ei * ei + eq * eq) * 100);
                    sumEvm += evm[k] * evm[k];
                    peakEvm = Math.Max(peakEvm, evm[k]);
                    sumMag += mag[k] * mag[k];
                    sumPhase += phase[k] * phase[k];
                }
                double rmsEvm = Math.Sqrt(sumEvm / n), rho = 1 - rmsEvm * rmsEvm / 1e4;
                double magErr = Math.Sqrt(sumMag / n), phaseErr = Math.Sqrt(sumPhase / n);
                // The pilot (time) offset in µs.
                double freqErr = Number("Center Frequency") * 1e-8, timing = 5e-3 * (1 + offset % 3);
                List("RLRHO_EVM", evm);
                List("RLRHO_MAG_ERR", mag);
                List("RLRHO_PHASE_ERR", phase);
                List("RHRHO_I_POLAR", i0);
                List("RHRHO_Q_POLAR", q0);
                List("RHRHO_I_FULL_POLAR", i0);
                List("RHRHO_Q_FULL_POLAR", q0);
                // Code domain power of the 16 Walsh codes: the channels that are on at their gains
                // over the pilot, the others at the noise floor the chip error sets. Under Auto detection the signal
                // carries the pilot, RRI, DRC, ACK and data channels.
                const int codes = 16;
                bool auto = Convert.ToInt32(((IParameter)DataDictionary["RLRhoCdma1xev_Meas_Active Code Chan"]).Value) == 0;
                bool[] on = { On("RLRhoCdma1xev_Meas_Pilot/RRI Chan"), On("RLRhoCdma1xev_Meas_RRI Chan"),
                    On("RLRhoCdma1xev_Meas_DRC Chan"), On("RLRhoCdma1xev_Meas_ACK Chan") || On("RLRhoCdma1xev_Meas_ACK/DSC Chan"),
                    On("RLRhoCdma1xev_Meas_Data Chan"), On("RLRhoCdma1xev_Meas_Aux-Pilot Chan"), On("RLRhoCdma1xev_Meas_ACK/DSC Chan") };
                for (int ch = 0; ch < 5; ch++) on[ch] |= auto;
                double floor = -40 + 20 * Math.Log10(1 + 10 * sigma), total = 0;
                float[] cdp = new float[codes], width = new float[codes], active = new float[codes], rate = new float[codes];
                for (int c = 0; c < codes; c++) { cdp[c] = (float)floor; width[c] = 1; rate[c] = 76.8e3f; }
                for (int ch = 0; ch < Channels.Length; ch++)
                    if (on[ch]) {
                        int code = (int)Channels[ch][1];
                        double p = (double)Channels[ch][2];
                        total += Math.Pow(10, p / 10);
                        cdp[code] = (float)(10 * Math.Log10(Math.Pow(10, cdp[code] / 10.0) + Math.Pow(10, p / 10)));
                    }
                double threshold = Number("RLRhoCdma1xev_Meas_Active Set Th"), norm = 10 * Math.Log10(Math.Max(total, 1e-6));
                int activeCount = 0, pkIndex = 0;
                for (int c = 0; c < codes; c++) {
                    cdp[c] = (float)(cdp[c] - norm);
                    active[c] = cdp[c] >= threshold ? 1 : 0;
                    if (active[c] == 1) activeCount++;
                    else if (active[pkIndex] == 1 || cdp[c] > cdp[pkIndex]) pkIndex = c;
                }
                List("RLRHO_CODE_POWERS", cdp);
                List("RLRHO_CODE_SYMBOL_WIDTH", width);
                List("RLRHO_CODE_ACTIVE_STATES", active);
                List("RLRHO_CODE_SYMBOL_RATE", rate);
                List("RLRHO_ACTIVE_CHANNEL_DISP", active);
                // Code domain error: the chip errors despread on each Walsh code, symbol by symbol, relative to the
                // chips' power; the peak is that of the largest code.
                int cdeIndex = 0;
                double[] cde = new double[codes];
                for (int c = 0; c < codes; c++) {
                    for (int sym = 0; sym + codes <= n; sym += codes) {
                        double si = 0, sq = 0;
                        for (int k = 0; k < codes; k++) {
                            int w = BitCount(c & k) % 2 == 0 ? 1 : -1;
                            si += w * errI[sym + k];
                            sq += w * errQ[sym + k];
                        }
                        cde[c] += (si * si + sq * sq) / codes / codes / (n / codes);
                    }
                    cde[c] = 10 * Math.Log10(cde[c]);
                    if (cde[c] > cde[cdeIndex]) cdeIndex = c;
                }
                double pkCde = cde[cdeIndex];
                Set("MEASOFFSET_NUM_OF_ACTIVE_CHANNELS", activeCount);
                Set("MEASOFFSET_PEAK_CDE_CODE_INDEX", cdeIndex);
                // The codes' level: 2^4 = 16 chips a code.
                Set("MEASOFFSET_PEAK_CDE_CODE_LEVEL", 4);
                Set("PkHold_PEAK_CDE_CODE_INDEX", cdeIndex);
                Set("PkHold_PEAK_CDE_CODE_LEVEL", 4);
                Set("PkHold_MAX_INACTIVE_CHANNEL_LEVEL", 4);
                Set("PkHold_MAX_INACTIVE_CHANNEL_INDEX", pkIndex);
                Set("PkHold_MAX_INACTIVE_CHANNEL_CDP", (double)cdp[pkIndex]);
                // Total power is simply ten dB below the reference level; no captured power is
                // involved.
                Set("MEASOFFSET_TOTAL_POWER", Number("ReferenceLevel") - 10);
                Set("MEASOFFSET_FREQ_ERROR", freqErr);
                Set("MEASOFFSET_IQ_OFFSET", -50 + 20 * Math.Log10(1 + sigma));
                Set("MEASOFFSET_RHO", rho);
                Set("MEASOFFSET_RMSEVM", rmsEvm);
                Set("MEASOFFSET_PEAKEVM", peakEvm);
                Set("MEASOFFSET_PEAK_CDE", pkCde);
                Set("MEASOFFSET_MAG_ERROR", magErr);
                Set("MEASOFFSET_PHASE_ERROR", phaseErr);
                Set("MEASOFFSET_TIME_OFFSET", timing);
                foreach (string p in new[] { "AVG_", "PkHold_" }) {
                    Set(p + "RHO", rho);
                    Set(p + "RMS_EVM", rmsEvm);
                    Set(p + "PEAK_EVM", peakEvm);
                    Set(p + "PEAK_CDE", pkCde);
                    Set(p + "RMS_MAG_ERR", magErr);
                    Set(p + "RMS_PHASE_ERR", phaseErr);
                    Set(p + "FREQ_ERR", freqErr);
                    Set(p + "IQ_OFFSET", -50 + 20 * Math.Log10(1 + sigma));
                    Set(p + "TIME_OFFSET", timing);
                    for (int ch = 0; ch < Channels.Length; ch++) {
                        double rel = on[ch] ? (double)Channels[ch][2] : floor;
                        Set(p + Channels[ch][0] + "_POWER", rel - norm);
                        if (ch > 0 && DataDictionary.Contains(p + Channels[ch][0] + "_REL_POWER"))
                            Set(p + Channels[ch][0] + "_REL_POWER", rel);
                    }
                    Set(p + "RRIPILOT_POWER", (double)cdp[0]);
                }
                // Verdicts against the limits of the mode's subtype (1 a failure, as the metrics show
                // an F for it): rho, RMS EVM, peak EVM, frequency error, pilot (time) offset in µs, peak CDE.
                string st = Convert.ToInt32(((IParameter)DataDictionary["CDMA1XEVDO_Mode_Physical Layer SubType"]).Value) == 0 ? "ST0_1" : "ST2_3";
                float[] verdicts = {
                    rho >= Number("RLRhoCdma1xev_Meas_Rho " + st) ? 0 : 1,
                    rmsEvm <= Number("RLRhoCdma1xev_Meas_RMS EVM " + st) ? 0 : 1,
                    peakEvm <= Number("RLRhoCdma1xev_Meas_Peak Evm " + st) ? 0 : 1,
                    Math.Abs(freqErr) <= Number("RLRhoCdma1xev_Meas_Freq Error " + st) ? 0 : 1,
                    Math.Abs(timing) <= Number("RLRhoCdma1xev_Meas_Pilot Offset " + st) ? 0 : 1,
                    pkCde <= Number("RLRhoCdma1xev_Meas_Peak CDE " + st) ? 0 : 1,
                };
                // The average and peak hold verdicts: the six, the maximum inactive channel and the six channel powers after
                // them (thirteen places, the channel powers not tested).
                float[] averaged = new float[13];
                verdicts.CopyTo(averaged, 0);
                List("RLRHO_PASS_FAIL", averaged);
                List("RLRHO_PASS_FAIL_MEASOFFSET", verdicts);
                Set("EVDO RL EVM Pass/Fail Result", Array.IndexOf(verdicts, 1f) < 0);
                SAListParameterArray<double> traces = (SAListParameterArray<double>)DataDictionary["MeasReadFetchResults"];
                ((IDataObject)traces[(int)MarkerTrace.PolrTrace]).Value = Array.ConvertAll(iq, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.EvmTrace]).Value = Array.ConvertAll(evm, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.MagErrTrace]).Value = Array.ConvertAll(mag, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.PhaseErrTrace]).Value = Array.ConvertAll(phase, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.CdpOvsfTrace]).Value = Array.ConvertAll(cdp, v => (double)v);
                // New results give each marker its value anew.
                for (int m = 0; _placeMarker != null && m < MarkerCount; m++) _placeMarker(m);
            }
        }
    }
}
