// Stand-in for the host's 1xEV-DO forward link modulation accuracy (rho) measurement: its settings
// (averaging, measurement offset and interval, MAC position, limits, filter alpha, chip rate, view
// scales and display choices) and the results of one slot computed from them: the chips of the set
// I/Q chip interval from the set chip offset, with an error that the filter alpha and the multi
// channel estimator set; the EVM, magnitude and phase error per chip, the chip power and I/Q
// waveform, the code domain power of the 16 MAC codes (the active ones above the active set
// threshold), rho of each channel and overall, frequency error, I/Q offset and time offset, and the
// verdicts against the limits.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RhoCdma1xev {
    public class RhoCdma1xevMeasurement : CdmaDemodMeasurement {
        public RhoCdma1xevMeasurement() : base("RhoCdma1xev") {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Filter Alpha", 0.2, 0.01, 1);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Chip Rate", 1.2288e6, 1e6, 1.5e6);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Active Set Ch", -20, -60, 0);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Idl Slot Th", -30, -60, 0);
            GpsaParameters.Int(d, "RhoCdma1xev_Disp_Chip Offset", 0, 0, 2047);
            GpsaParameters.Int(d, "RhoCdma1xev_Disp_IQ Chips", 256, 16, 2048);
            GpsaParameters.Int(d, "RhoCdma1xev_Meas_Meas Offset", 0, 0, 20);
            GpsaParameters.Int(d, "RhoCdma1xev_Meas_Capture Interval", 1, 1, 20);
            GpsaParameters.Int(d, "RhoCdma1xev_Meas_PN Offset", 0, 0, 511);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Rho Pilot", 0.912, 0, 1);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Rho MAC", 0.912, 0, 1);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Rho Data", 0.912, 0, 1);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Rho Overall", 0.912, 0, 1);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Rho Preamble", 0.912, 0, 1);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_RMS EVM", 17.5, 0, 100);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Peak EVM", 40, 0, 100);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Phase", 10, 0, 360);
            GpsaParameters.Double(d, "RhoCdma1xev_Meas_Freq Error", 0.05, 0, 10);
            GpsaParameters.Time(d, "RhoCdma1xev_Meas_Timing", 1e-6, 0, 1e-3);
            GpsaParameters.Time(d, "RhoCdma1xev_Meas_Pilot Offset", 0, 0, 1e-3);
            GpsaParameters.Put(d, new EnumParameter<Agilent.SA.Types.RadioDevice>("Radio Device", Agilent.SA.Types.RadioDevice.BTS));
            // The chip graphs span the chips shown, in ten divisions; the I/Q waveform's unit amplitude spans five.
            foreach (string n in new[] { "XScaleDivChipPower", "XScaleDivEvm", "XScaleDivIQWF", "XScaleDivMag", "XScaleDivPhase" })
                GpsaParameters.Double(d, n, Number("RhoCdma1xev_Disp_IQ Chips") / 10, 0.01, 1e5);
            foreach (string n in new[] { "YScaleDivChipPower", "YScaleDivCDP", "YScaleDivEvm", "YScaleDivIQWF", "YScaleDivMag", "YScaleDivPhase" })
                GpsaParameters.Double(d, n, n == "YScaleDivIQWF" ? 0.2 : 2, 0.01, 100);
            GpsaParameters.Int(d, "XScaleDivCDP", 4, 1, 64);
            Add("B", "IFGainAuto", "IFGain", "RhoCdma1xev_Meas_EVM Result I/Q Offset", "RhoCdma1xev_Meas_Result Preamble", "RhoCdma1xev_Meas_Active Set Ch State", "DirtyMarker", "XScaleAutoChipPower", "YScaleAutoChipPower", "YScaleAutoChangeableChipPower", "YScaleAutoCDP", "YScaleAutoChangeableCDP", "XScaleAutoEvm", "YScaleAutoEvm", "YScaleAutoChangeableEvm", "XScaleAutoIQWF", "YScaleAutoIQWF", "YScaleAutoChangeableIQWF", "XScaleAutoMag", "YScaleAutoMag", "YScaleAutoChangeableMag", "CoupleMarkers", "IsAnyMarkerOn", "XScaleAutoPhase", "YScaleAutoPhase", "YScaleAutoChangeablePhase", "SlotActiveState", "m_isPausing", "EVDO EVM Pass/Fail Result", "RhoCdma1xev_Meas_Preamble Length State", "Average State", "RhoCdma1xev_Meas_Sync Start Slot State");
            Add("D", "RhoCdma1xev_Meas_Filter Alpha", "RhoCdma1xev_Meas_Chip Rate", "RhoCdma1xev_Meas_Active Set Ch", "RhoCdma1xev_Meas_Idl Slot Th", "SlotTotalPower", "XScaleDivChipPower", "XScaleRefChipPower", "YScaleDivChipPower", "YScaleRefChipPower", "YScaleDivCDP", "YScaleRefCDP", "XScaleDivEvm", "XScaleRefEvm", "YScaleDivEvm", "YScaleRefEvm", "XScaleDivIQWF", "XScaleRefIQWF", "YScaleDivIQWF", "YScaleRefIQWF", " MeanPower ", "XScaleDivMag", "XScaleRefMag", "YScaleDivMag", "YScaleRefMag", "X Delta", "XScaleDivPhase", "XScaleRefPhase", "YScaleDivPhase", "YScaleRefPhase", " SlotEvmRms_disp ", " SlotEvmPeak_disp ", " SlotPkCDE_disp ", " SlotMagError_disp ", " SlotPhaseError_disp ", " SlotTimeOffset_disp ", " SlotMaxMacInactivePower ", " SlotMaxDataActivePower ", " SlotMinDataActivePower ", " AvgRho_disp ", " PkHoldRho_disp ", " AvgEvmRms_disp ", " PkHoldEvmRms_disp ", " AvgEvmPeak_disp ", " PkHoldEvmPeak_disp ", " AvgPkCDE_disp ", " PkHoldPkCDE_disp ", " AvgMagError_disp ", " PkHoldMagError_disp ", " AvgPhaseError_disp ", " PkHoldPhaseError_disp ", " AvgFrequencyError_disp ", " PkHoldFrequencyError_disp ", " AvgIqOffset_disp ", " PkHoldIqOffset_disp ", " AvgTimeOffset_disp ", " PkHoldTimeOffset_disp ", " AvgMaxChTimingOffset_disp ", " PkHoldMaxChTimingOffset_disp ", " AvgMaxChPhaseOffset_disp ", " PkHoldMaxChPhaseOffset_disp ", " AvgMaxMacInactivePower ", " PkHoldMaxMacInactivePower ", " AvgMaxDataActivePower ", " PkHoldMaxDataActivePower ", " AvgMinDataActivePower ", " PkHoldMinDataActivePower ", " SlotRho_disp ", " AvgRho_pilot ", " PkHoldRho_pilot ", " AvgRho_MAC ", " PkHoldRho_MAC ", " AvgRho_data ", " PkHoldRho_data ", " AvgRho_all1 ", " PkHoldRho_all1 ", " AvgRho_all2 ", " PkHoldRho_all2 ", "RhoCdma1xev_Meas_Preamble Length", "RhoCdma1xev_Meas_Rho Pilot", "RhoCdma1xev_Meas_Rho MAC", "RhoCdma1xev_Meas_Rho Data", "RhoCdma1xev_Meas_Freq Error", "RhoCdma1xev_Meas_Max MAC Inactive Pwr", "RhoCdma1xev_Meas_Max Data Inactive Pwr", "RhoCdma1xev_Meas_Min Data  Active Pwr", "RhoCdma1xev_Meas_Rho Overall", "RhoCdma1xev_Meas_Rho Preamble", "RhoCdma1xev_Meas_RMS EVM", "RhoCdma1xev_Meas_Peak EVM", "RhoCdma1xev_Meas_Phase", "Average Number", "RhoCdma1xev_Meas_Capture Interval", "RhoCdma1xev_Meas_PN Offset", "RhoCdma1xev_Meas_Sync Start Slot");
            Add("I", " FirstSlotNum ", "SlotActiveChannelNum_disp", "RhoCdma1xev_Meas_Meas Offset", "RhoCdma1xev_Disp_Chip Offset", "RhoCdma1xev_Disp_IQ Chips", "XScaleDivCDP", "XScaleRefCDP", "SelectedMarker", " SlotPkCDECodeLevel_disp ", " SlotPkCDECodeIndex_disp ", " SlotPkCDECodeAxis_disp ", " SlotNumActiveCh_pilot ", " SlotNumActiveCh_MAC ", " SlotNumActiveCh_data ", " SlotModScheme_data ", " SlotPreambleLength ", " SlotPreambleIndex ", " SlotMaxMacInactiveLevel ", " SlotMaxMacInactiveIndex ", " SlotMaxMacInactiveAxis ", " SlotMaxDataActiveLevel ", " SlotMaxDataActiveIndex ", " SlotMaxDataActiveAxis ", " SlotMinDataActiveLevel ", " SlotMinDataActiveIndex ", " SlotMinDataActiveAxis ", " AvgPkCDECodeLevel_disp ", " AvgPkCDECodeIndex_disp ", " AvgPkCDECodeAxis_disp ", " PkHoldPkCDECodeLevel_disp ", " PkHoldPkCDECodeIndex_disp ", " PkHoldPkCDECodeAxis_disp ", " AvgMaxMacInactiveLevel ", " AvgMaxMacInactiveIndex ", " AvgMaxMacInactiveAxis ", " PkHoldMaxMacInactiveLevel ", " PkHoldMaxMacInactiveIndex ", " PkHoldMaxMacInactiveAxis ", " AvgMaxDataActiveLevel ", " AvgMaxDataActiveIndex ", " AvgMaxDataActiveAxis ", " PkHoldMaxDataActiveLevel ", " PkHoldMaxDataActiveIndex ", " PkHoldMaxDataActiveAxis ", " AvgMinDataActiveLevel ", " AvgMinDataActiveIndex ", " AvgMinDataActiveAxis ", " PkHoldMinDataActiveLevel ", " PkHoldMinDataActiveIndex ", " PkHoldMinDataActiveAxis ", "Points per Chip");
            Add("D[]", "MarkerXValue", "MarkerAbsX", "MarkerXPosition", "MarkerYValue", "MarkerChip");
            Choices("MarkerTraceEnum", MarkerTrace.IqMeasuredPolar);
            FakeTraces("MarkerTraceEnum", "FakeMarkerTrace");
            Add("I[]", "ReferenceTo");
            Add("B[]", "MarkerState", "ContinuousPeakSearch");
            d["MeasReadFetchResults"] = new SAListParameterArray<double>("MeasReadFetchResults", 80);
            Add("F", "Preselector Adjust", " SlotFrequencyError_disp ", "Center Frequency");
            Add("R", " SlotIqOffset_disp ", "TotalAtten");
            Add("T", "RhoCdma1xev_Meas_Pilot Offset", "RhoCdma1xev_Meas_Timing");
            OnOff("RhoCdma1xev_Meas_Multi Channel Estimator");
            OnOff("RhoCdma1xev_Meas_Rho Overall State");
            OnOff("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            OnOff("RhoCdma1xev_Disp_Interpolation");
            OnOff("RhoCdma1xev_Disp_Rot 45 degree");
            OnOff("RhoCdma1xev_Disp_Full Vector");
            OnOff("RhoCdma1xev_Disp_Chip Descrambling");
            Choice("CDMA1XEVDO_Mode_Physical Layer SubType", Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType._0_1);
            Choice("RhoCdma1xev_Meas_Data Mod Scheme", Enum_RhoCdma1xev_Meas_DataModScheme.Disabled);
            Choice("RhoCdma1xev_Meas_Timing Estination", OnOffValue.Off);
            // The channel metrics view compares these two with the members' numbers, the other views with the members.
            GpsaParameters.Put(d, new EnumValueParameter("RhoCdma1xev_Meas_Meas Type", Enum_RhoCdma1xev_Meas_MeasType.RelativeLog));
            Choice("XScaleRefPosChipPower", XRefPosition.Left);
            Choice("YScaleRefPosChipPower", YRefPosition.Center);
            Choice("YScaleRefPosCDP", YRefPosition.Center);
            Choice("XScaleRefPosCDP", XRefPosition.Left);
            Choice("RhoCdma1xev_Disp_Code Order", Enum_RhoCdma1xev_Disp_CodeOrder.HadamardCode);
            Choice("XScaleRefPosEvm", XRefPosition.Left);
            // The error graphs read their reference position as divisions from the top: the EVM's at the bottom, the
            // signed errors' and the I/Q waveform's at the center.
            Choice("YScaleRefPosEvm", YRefPosition.ReferenceAtBottom);
            Choice("XScaleRefPosIQWF", XRefPosition.Left);
            Choice("YScaleRefPosIQWF", YRefPosition.ReferenceAtCenter);
            Choice("XScaleRefPosMag", XRefPosition.Left);
            Choice("YScaleRefPosMag", YRefPosition.ReferenceAtCenter);
            Choice("XScaleRefPosPhase", XRefPosition.Left);
            Choice("YScaleRefPosPhase", YRefPosition.ReferenceAtCenter);
            Choice("RhoCdma1xev_Disp_Diaplay Channel Type", Enum_RhoCdma1xev_Disp_DiaplayChannelType.Overall1);
            GpsaParameters.Put(d, new EnumValueParameter("RhoCdma1xev_Meas_MacPosition", Enum_RhoCdma1xev_Meas_MacPosition.FullSlot));
            Choice("RhoCdma1xev_Disp_IQ Polar Vec Constln", Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln);
            Choice("RhoCdma1xev_Disp_View Display", Enum_RhoCdma1xev_Disp_ViewDisplay.PolarView);
            Choice("RhoCdma1xev_Meas_Active Data Chan", OnOffValue.Off);
            Choice("RhoCdma1xev_Meas_Limits Preset", Enum_RhoCdma1xev_Meas_LimitsPreset.ActiveNormal);
            Choice("Average Mode", ExpRepeatParameter.ExpRepeat.Repeat);
            Choice("RhoCdma1xev_Meas_Meas Slot Type", MeasSlotType.Active);
            Choice("RhoCdma1xev_Meas_Spectrum", Cdma2kRho.SpectrumType.Normal);
            foreach (string n in new[] { "ActCh_disp", " ChipPowerTrace ", " SlotCDP_disp ", " Evm_disp ", " IqWaveformTrace ", " MagErr_disp ", " PhaseErr_disp ", " PassFailTraceForDisplay ", " IPolarVector ", " QPolarVector ", " I Full Polar Vector ", " Q Full Polar Vector " })
                d[n] = new SAListParameter<double>(n);
            foreach (string n in new[] { " SlotCdpBarWidth_disp ", " SlotCdpActive_disp ", " SlotCdpCodeRate_disp " })
                d[n] = new SAListParameter<double>(n);
            RememberPresets();
            foreach (string n in new[] { "RhoCdma1xev_Disp_Chip Offset", "RhoCdma1xev_Disp_IQ Chips", "RhoCdma1xev_Meas_PN Offset",
                "RhoCdma1xev_Meas_Filter Alpha", "RhoCdma1xev_Meas_Multi Channel Estimator", "RhoCdma1xev_Meas_Active Set Ch",
                "RhoCdma1xev_Meas_Meas Offset", "Center Frequency", "RhoCdma1xev_Meas_RMS EVM", "RhoCdma1xev_Meas_Peak EVM",
                "RhoCdma1xev_Meas_Rho Overall", "RhoCdma1xev_Meas_MacPosition" })
                ((IDataObject)d[n]).AfterValueChanged += (s, e) => Compute();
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
            return trace == MarkerTrace.IqMeasuredPolar ? null : (double[])((SAListParameterArray<double>)DataDictionary["MeasReadFetchResults"])[(int)trace].Value;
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

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>Measures the chips of the set interval and the results that follow from them.</summary>
        public void Compute() {
            lock (DisplaySyncRoot) {
                int n = (int)Number("RhoCdma1xev_Disp_IQ Chips"), offset = (int)Number("RhoCdma1xev_Disp_Chip Offset");
                bool mce = ((IOnOffParameter)DataDictionary["RhoCdma1xev_Meas_Multi Channel Estimator"]).Value == OnOffValue.On;
                // The chip error grows with the filter's excess bandwidth; the multi channel
                // estimator halves it.
                double sigma = 0.02 * (1 + Number("RhoCdma1xev_Meas_Filter Alpha")) * (mce ? 0.5 : 1);
                // Every chip here comes from a pseudo-random generator seeded only by the chip
                // offset, PN offset and measurement offset. For example, offsets 1, 2 and 0 give
                // the seed 7919 + 62 + 0 = 7981, so the same settings always give the same
                // results. The instrument instead demodulates a captured signal. Chip rate,
                // capture interval, idle slot threshold, data modulation scheme, MAC position and
                // the averaging settings play no part in these numbers.
                Random rnd = new Random(offset * 7919 + (int)Number("RhoCdma1xev_Meas_PN Offset") * 31 + (int)Number("RhoCdma1xev_Meas_Meas Offset"));
                float[] i0 = new float[n], q0 = new float[n], mag = new float[n], phase = new float[n], evm = new float[n], chipPower = new float[n], iq = new float[2 * n];
                double sumEvm = 0, peakEvm = 0, sumMag = 0, sumPhase = 0;
                for (int k = 0; k < n; k++) {
                    double ri = rnd.Next(2) == 0 ? -0.7071 : 0.7071, rq = rnd.Next(2) == 0 ? -0.7071 : 0.7071;
                    double ei = sigma * (rnd.NextDouble() * 2 - 1), eq = sigma * (rnd.NextDouble() * 2 - 1);
                    double mi = ri + ei, mq = rq + eq;
                    iq[2 * k] = i0[k] = (float)mi;
                    iq[2 * k + 1] = q0[k] = (float)mq;
                    mag[k] = (float)((Math.Sqrt(mi * mi + mq * mq) - 1) * 100);
                    phase[k] = (float)((Math.Atan2(mq, mi) - Math.Atan2(rq, ri)) * 180 / Math.PI);
                    evm[k] = (float)(Math.Sqrt(ei * ei + eq * eq) * 100);
                    chipPower[k] = (float)(10 * Math.Log10(mi * mi + mq * mq) + Number("ReferenceLevel") - 10);
                    sumEvm += evm[k] * evm[k];
                    peakEvm = Math.Max(peakEvm, evm[k]);
                    sumMag += mag[k] * mag[k];
                    sumPhase += phase[k] * phase[k];
                }
                double rmsEvm = Math.Sqrt(sumEvm / n), rho = 1 - rmsEvm * rmsEvm / 1e4;
                double magErr = Math.Sqrt(sumMag / n), phaseErr = Math.Sqrt(sumPhase / n);
                // Neither value is measured. The frequency error is always 1e-8 of the center
                // frequency: 10 Hz at 1 GHz, or 0.01 ppm, under the default 0.05 ppm limit. The
                // timing offset is +5 ns for an even PN offset and -5 ns for an odd one.
                double freqErr = Number("Center Frequency") * 1e-8, timing = (Number("RhoCdma1xev_Meas_PN Offset") % 2 == 0 ? 1 : -1) * 5e-9;
                List(" Evm_disp ", evm);
                List(" MagErr_disp ", mag);
                List(" PhaseErr_disp ", phase);
                List(" ChipPowerTrace ", chipPower);
                List(" IqWaveformTrace ", iq);
                double meanPower = 0;
                for (int k = 0; k < n; k++) meanPower += (i0[k] * i0[k] + q0[k] * q0[k]) / (double)n;
                Set(" MeanPower ", 10 * Math.Log10(meanPower) + Number("ReferenceLevel") - 10);
                foreach (string v in new[] { " IPolarVector ", " I Full Polar Vector " }) List(v, i0);
                foreach (string v in new[] { " QPolarVector ", " Q Full Polar Vector " }) List(v, q0);
                // The 16 MAC codes of the slot (64-ary Walsh, shown at 16): pilot power on code 0,
                // the MAC channels falling by 3 dB a code; active above the active set threshold.
                const int codes = 16;
                float[] cdp = new float[codes];
                double[] width = new double[codes], active = new double[codes], rate = new double[codes];
                double threshold = Number("RhoCdma1xev_Meas_Active Set Ch");
                int activeCount = 0, pkIndex = 0;
                for (int c = 0; c < codes; c++) {
                    // The code domain powers are a fixed shape, not a decomposition of the chips.
                    // With the default -20 dB threshold and sigma 0.024, codes 0 to 3 reach at
                    // least -17.8 dB and count as active, while code 4, at about -20.8 dB, is the
                    // highest inactive code.
                    cdp[c] = (float)(c == 0 ? -3 : -9 - 3 * c + 20 * Math.Log10(1 + sigma));
                    width[c] = 1;
                    rate[c] = 76.8e3;
                    active[c] = cdp[c] >= threshold ? 1 : 0;
                    if (active[c] == 1) activeCount++;
                    else if (cdp[c] > cdp[pkIndex] || pkIndex == 0) pkIndex = c;
                }
                List(" SlotCDP_disp ", cdp);
                ((IDataObject)DataDictionary[" SlotCdpBarWidth_disp "]).Value = width;
                ((IDataObject)DataDictionary[" SlotCdpActive_disp "]).Value = active;
                ((IDataObject)DataDictionary[" SlotCdpCodeRate_disp "]).Value = rate;
                List("ActCh_disp", Array.ConvertAll(active, a => (float)a));
                double pkCde = -40 + 20 * Math.Log10(1 + 10 * sigma);
                // The averaged and peak-hold results take the one slot's values unchanged. Average
                // Number and Average Mode therefore change nothing here, whereas the instrument's
                // averaged and peak-hold results accumulate over successive measurements.
                foreach (string p in new[] { " Slot", " Avg", " PkHold" }) {
                    Set(p + "Rho_disp ", rho);
                    Set(p + "EvmRms_disp ", rmsEvm);
                    Set(p + "EvmPeak_disp ", peakEvm);
                    Set(p + "MagError_disp ", magErr);
                    Set(p + "PhaseError_disp ", phaseErr);
                    Set(p + "PkCDE_disp ", pkCde);
                    Set(p + "TimeOffset_disp ", timing);
                    Set(p + "MaxMacInactivePower ", (double)cdp[pkIndex]);
                    Set(p + "MaxDataActivePower ", -3.0);
                    Set(p + "MinDataActivePower ", -3.0 - 20 * Math.Log10(1 + sigma));
                }
                foreach (string p in new[] { " Avg", " PkHold" }) {
                    Set(p + "FrequencyError_disp ", freqErr);
                    Set(p + "IqOffset_disp ", -50 + 20 * Math.Log10(1 + sigma));
                    Set(p + "MaxChTimingOffset_disp ", timing / 2);
                    Set(p + "MaxChPhaseOffset_disp ", sigma * 100);
                    foreach (string ch in new[] { "pilot", "MAC", "data", "all1", "all2" })
                        Set(p + "Rho_" + ch + " ", rho);
                }
                Set(" SlotFrequencyError_disp ", freqErr);
                Set(" SlotIqOffset_disp ", -50 + 20 * Math.Log10(1 + sigma));
                Set(" SlotMaxMacInactiveIndex ", pkIndex);
                Set(" SlotPkCDECodeIndex_disp ", pkIndex);
                Set(" SlotNumActiveCh_MAC ", activeCount);
                Set("SlotActiveChannelNum_disp", activeCount);
                Set("SlotTotalPower", Number("ReferenceLevel") - 10);
                // Verdicts of the results against the limits (1 a failure, as the metrics show an F for
                // it), in the places the metrics read: rho, RMS EVM, peak EVM, frequency error (the limit
                // in ppm), pilot offset, max time and phase offsets, the MAC and data channels' powers
                // (not tested), then the pilot, MAC, data and overall rhos and the overall rho again (the summary reads the five).
                float[] verdicts = {
                    rho >= Number("RhoCdma1xev_Meas_Rho Overall") ? 0 : 1,
                    rmsEvm <= Number("RhoCdma1xev_Meas_RMS EVM") ? 0 : 1,
                    peakEvm <= Number("RhoCdma1xev_Meas_Peak EVM") ? 0 : 1,
                    Math.Abs(freqErr) / Number("Center Frequency") * 1e6 <= Number("RhoCdma1xev_Meas_Freq Error") ? 0 : 1,
                    Math.Abs(timing) <= Number("RhoCdma1xev_Meas_Timing") ? 0 : 1,
                    Math.Abs(timing) / 2 <= Number("RhoCdma1xev_Meas_Timing") ? 0 : 1,
                    phaseErr <= Number("RhoCdma1xev_Meas_Phase") ? 0 : 1,
                    0, 0, 0,
                    rho >= Number("RhoCdma1xev_Meas_Rho Pilot") ? 0 : 1,
                    rho >= Number("RhoCdma1xev_Meas_Rho MAC") ? 0 : 1,
                    rho >= Number("RhoCdma1xev_Meas_Rho Data") ? 0 : 1,
                    rho >= Number("RhoCdma1xev_Meas_Rho Overall") ? 0 : 1,
                    rho >= Number("RhoCdma1xev_Meas_Rho Overall") ? 0 : 1,
                };
                List(" PassFailTraceForDisplay ", verdicts);
                Set("EVDO EVM Pass/Fail Result", Array.IndexOf(verdicts, 1f) < 0);
                SAListParameterArray<double> traces = (SAListParameterArray<double>)DataDictionary["MeasReadFetchResults"];
                // The polar trace's I values, its Q values in the place after them.
                ((IDataObject)traces[(int)MarkerTrace.IqMeasuredPolar]).Value = Array.ConvertAll(i0, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.IqMeasuredPolar + 1]).Value = Array.ConvertAll(q0, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.CompositeEvm]).Value = Array.ConvertAll(evm, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.CompositeMagError]).Value = Array.ConvertAll(mag, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.CompositePhaseError]).Value = Array.ConvertAll(phase, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.CodeDomainPower]).Value = Array.ConvertAll(cdp, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.IQWaveform]).Value = Array.ConvertAll(iq, v => (double)v);
                ((IDataObject)traces[(int)MarkerTrace.ChipPower]).Value = Array.ConvertAll(chipPower, v => (double)v);
                // New results give each marker its value anew.
                for (int m = 0; _placeMarker != null && m < MarkerCount; m++) _placeMarker(m);
            }
        }
    }
}
