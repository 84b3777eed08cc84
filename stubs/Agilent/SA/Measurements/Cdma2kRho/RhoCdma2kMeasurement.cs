// Stand-in for the host's cdma2000 modulation accuracy (rho) measurement: its settings (averaging,
// limits, sync, radio device and configuration, filter, view scales) and the results of one capture
// computed from them: the chips from the set chip offset over the set I/Q chips, with an error that
// the filter alpha and the multi channel estimator set, the magnitude, phase and EVM error per chip,
// rho, frequency error, time offset, the code channels' power, timing and phase, and the verdicts
// against the set limits.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Cdma2kRho {
    public class RhoCdma2kMeasurement : CdmaDemodMeasurement {
        public RhoCdma2kMeasurement() : base("RhoCdma2k") {
            IDataDictionary d = DataDictionary;
            Add("B", "45DegRot", "Active Set Threshold Auto", "CoupleMarkers", "EVM Result I/Q Offset Limit", "FullVector",
                "IFGainAuto", "Multi Channel Estimator", "Pass/Fail", "_EnforceAutoAtten", "m_isPausing",
                "XScaleAutoEvm", "XScaleAutoMag", "XScaleAutoPhase", "YScaleAutoEvm", "YScaleAutoMag", "YScaleAutoPhase",
                CodeDomainCdma2k.NameStrings.IsAnyMarkerOn, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RrcFilter);
            Add("D", "Active Set Threshold", "Frequency Error Avg", "I/Q Offset", "Mag Error Avg", "Peak Cde Result Max",
                "Peak EVM PeakHold Max", "Phase Error Avg", "RMS EVM Avg", "Rho Result Avg", "Time Offset Result", "X Delta",
                "XScaleRefEvm", "XScaleRefMag", "XScaleRefPhase", "YScaleRefMag", "YScaleRefPhase", "YScaleRefEvm");
            GpsaParameters.Double(d, "Alpha", 0.2, 0.01, 1);
            GpsaParameters.Double(d, "Long Code Mask", 0, 0, 4.398e12);
            GpsaParameters.Double(d, "RMS EVM Limit", 17.5, 0, 100);
            GpsaParameters.Double(d, "Peak EVM Limit", 40, 0, 100);
            GpsaParameters.Double(d, "Phase Error Limit", 10, 0, 360);
            GpsaParameters.Double(d, "Rho (Composite) Limit", 0.912, 0, 1);
            GpsaParameters.Time(d, "Timing Error Limit", 50e-9, 0, 1e-6);
            foreach (string n in new[] { "YScaleDivEvm", "YScaleDivMag", "YScaleDivPhase" })
                GpsaParameters.Double(d, n, 2, 0.01, 100);
            GpsaParameters.Int(d, "ChipOffset", 0, 0, 32767);
            GpsaParameters.Int(d, "IqChips", 256, 64, 32768);
            // The chip graphs span the chips shown, in ten divisions.
            foreach (string n in new[] { "XScaleDivEvm", "XScaleDivMag", "XScaleDivPhase" })
                GpsaParameters.Double(d, n, Number("IqChips") / 10, 0.01, 1e5);
            GpsaParameters.Int(d, "PN Offset", 0, 0, 511);
            Add("I", "Number of Active Channels Averaged", "Peak CDE Code Level", "Peak Cde Channel Number");
            GpsaParameters.Rel(d, "Peak CDE Limit", -33, -100, 0);
            GpsaParameters.Str(d, "Peak CDE Code I/Q Type", "I");
            GpsaParameters.Freq(d, "Chip Rate", 1.2288e6, 1e6, 1.5e6);
            Add("B[]", "ContinuousPeakSearch");
            Add("D[]", "MarkerChip", "MarkerXPosition", CodeDomainCdma2k.NameStrings.MarkerAbsXPosition);
            d[CodeDomainCdma2k.NameStrings.FakeMarkerTrace] = new IntParameterArray(CodeDomainCdma2k.NameStrings.FakeMarkerTrace, MarkerCount, Places[0] + 1, 1, Places.Length + 4);
            Choice("Average Mode", ExpRepeatParameter.ExpRepeat.Repeat);
            Choice("Radio Config", RadioConfig.CDMA2000);
            Choice("Spectrum Inversion", SpectrumType.Normal);
            Choice("Sync Type", SyncType.ForwardChannel);
            Choice("Time Offset Unit", TimeOffsetUnit.Seconds);
            Choice("VecAndConstln", VecConstlnEnum.VecAndConst);
            Choice("ViewSwitch", ViewSelect.Polar);
            foreach (string n in new[] { "XScaleRefPosEvm", "XScaleRefPosMag", "XScaleRefPosPhase" })
                Choice(n, XRefPosition.Left);
            // The error graphs read the reference position as the graph's own position (Top 0, Center 5, Bottom 10 divisions).
            foreach (string n in new[] { "YScaleRefPosEvm", "YScaleRefPosMag", "YScaleRefPosPhase" })
                Choice(n, Agilent.SA.Types.YRefPosition.Center);
            GpsaParameters.Put(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.BTS));
            Choices("MarkerTraceEnum", MarkerTrace.IqTrace);
            _evm = Trace("EVM Vector");
            _mag = Trace("Mag Error Vector");
            _phase = Trace("Phase Error Vector");
            _passFailList = Trace("Pass/Fail List Average");
            _channels = Trace("Power Timing Phase Results Vector");
            foreach (string n in new[] { "I Polar Vector", "Q Polar Vector", "I Full Polar Vector", "Q Full Polar Vector" })
                d[n] = new ListParameter(n, typeof(float), null);
            _traces = new SAListParameterArray<float>("MEAS/READ/FETC Results", 12);
            d["MEAS/READ/FETC Results"] = _traces;
            RememberPresets();
            foreach (string n in new[] { "ChipOffset", "IqChips", "PN Offset", "Alpha", "Multi Channel Estimator", "Center Frequency",
                "RMS EVM Limit", "Peak EVM Limit", "Phase Error Limit", "Rho (Composite) Limit", "Timing Error Limit", "Peak CDE Limit", "Radio Device", "ViewSwitch" })
                ((IDataObject)d[n]).AfterValueChanged += (s, e) => Compute();
            Compute();
            // A marker's search gives it the point of its trace's list of results; its FakeMarkerTrace names that list (from 1).
            IEnumParameterArray traces = (IEnumParameterArray)d["MarkerTraceEnum"];
            IIntParameterArray fake = (IIntParameterArray)d[CodeDomainCdma2k.NameStrings.FakeMarkerTrace];
            for (int i = 0; i < MarkerCount; i++) {
                int marker = i;
                traces[i].AfterValueChanged += (s, e) => fake[marker].Value = Places[Convert.ToInt32(traces[marker].Value)] + 1;
            }
            _placeMarker = FollowMarkerPoints("MarkerXValue", "MarkerXPosition", CodeDomainCdma2k.NameStrings.MarkerAbsXPosition, "MarkerYValue", MarkerPoints);
            FollowAnyMarkerOn();
            RedrawOnMarkerChange(() => _updated = true, "MarkerState", "MarkerTypeEnum", "MarkerTraceEnum", "MarkerXValue", "MarkerChip");
            PlainMarkerValues("MarkerYValue");
        }

        /// <summary>The place in the list of results of each marker trace's points (by MarkerTrace): I/Q, magnitude, phase and EVM error,
        /// code domain power, EVM and peak CDE by slot, frequency error.</summary>
        private static readonly int[] Places = { 5, 3, 4, 2, 8, 9, 10, 11 };

        private readonly Action<int> _placeMarker;

        /// <summary>The results a marker's trace holds, none for the polar trace (its handler places that marker at a chip).</summary>
        private double[] MarkerPoints(int marker) {
            MarkerTrace trace = (MarkerTrace)((IEnumParameterArray)DataDictionary["MarkerTraceEnum"])[marker].Value;
            float[] points = trace == MarkerTrace.IqTrace ? null : _traces[Places[(int)trace]].Value;
            return points == null ? null : Array.ConvertAll(points, v => (double)v);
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

        private volatile bool _updated;
        private DateTime _readyAt;

        /// <summary>The time a capture takes: results computed are drawn from then on.</summary>
        public static readonly TimeSpan CaptureTime = TimeSpan.FromMilliseconds(100);

        /// <summary>True once after new results have come in; the view's redraw consumes it.</summary>
        public bool GetStatusForUpdate() {
            if (!_updated || DateTime.UtcNow < _readyAt)
                return false;
            _updated = false;
            return true;
        }

        private readonly SAListParameter<float> _evm, _mag, _phase, _passFailList, _channels;
        private readonly SAListParameterArray<float> _traces;

        private void Set(string name, object value) {
            ((IDataObject)DataDictionary[name]).Value = value;
        }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>Measures the chips of the set interval and the results that follow from them.</summary>
        public void Compute() {
            lock (DisplaySyncRoot) {
                int n = (int)Number("IqChips"), offset = (int)Number("ChipOffset");
                // The chip error grows with the filter's excess bandwidth; the multi channel
                // estimator halves it.
                double sigma = 0.02 * (1 + Number("Alpha")) * (((IBooleanParameter)DataDictionary["Multi Channel Estimator"]).Value ? 0.5 : 1);
                Random rnd = new Random(offset * 7919 + (int)Number("PN Offset"));
                float[] iq = new float[2 * n], i0 = new float[n], q0 = new float[n], mag = new float[n], phase = new float[n], evm = new float[n];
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
                    sumEvm += evm[k] * evm[k];
                    peakEvm = Math.Max(peakEvm, evm[k]);
                    sumMag += mag[k] * mag[k];
                    sumPhase += phase[k] * phase[k];
                }
                double rmsEvm = Math.Sqrt(sumEvm / n), rho = 1 - rmsEvm * rmsEvm / 1e4;
                double timing = (Number("PN Offset") % 2 == 0 ? 1 : -1) * 5e-9;
                Set("RMS EVM Avg", rmsEvm);
                Set("Peak EVM PeakHold Max", peakEvm);
                Set("Mag Error Avg", Math.Sqrt(sumMag / n));
                Set("Phase Error Avg", Math.Sqrt(sumPhase / n));
                Set("Rho Result Avg", rho);
                Set("Frequency Error Avg", Number("Center Frequency") * 1e-8);
                Set("Time Offset Result", timing);
                Set("I/Q Offset", -50 + 20 * Math.Log10(1 + sigma));
                Set("Peak Cde Result Max", -40 + 20 * Math.Log10(1 + 10 * sigma));
                ((IDataObject)_evm).Value = evm;
                ((IDataObject)_mag).Value = mag;
                ((IDataObject)_phase).Value = phase;
                ((IDataObject)DataDictionary["I Polar Vector"]).Value = i0;
                ((IDataObject)DataDictionary["Q Polar Vector"]).Value = q0;
                ((IDataObject)DataDictionary["I Full Polar Vector"]).Value = i0;
                ((IDataObject)DataDictionary["Q Full Polar Vector"]).Value = q0;
                // Code channels: pilot (code 0), paging (1), sync (32) and one traffic channel (8),
                // six values each: code level, code number, power, timing, phase, CDE.
                bool ms = ((IEnumParameter<RadioDevice>)DataDictionary["Radio Device"]).Value == RadioDevice.MS;
                int level = ms ? 64 : 32;
                int[] codes = { 0, 1, 32, 8 };
                double[] powers = { -7, -12.3, -16, -10.3 };
                float[] channels = new float[codes.Length * 6];
                for (int c = 0; c < codes.Length; c++) {
                    channels[6 * c] = level;
                    channels[6 * c + 1] = codes[c];
                    channels[6 * c + 2] = (float)powers[c];
                    channels[6 * c + 3] = c == 0 ? 0 : (float)(timing * 1e9 * (c % 2 == 0 ? 1 : -1) / 2);
                    channels[6 * c + 4] = c == 0 ? 0 : (float)(sigma * 100 * c);
                    channels[6 * c + 5] = (float)(-45 + 20 * Math.Log10(1 + 10 * sigma) - c);
                }
                ((IDataObject)_channels).Value = channels;
                Set("Number of Active Channels Averaged", codes.Length);
                // Verdicts of the average results against the limits (1 a failure, as the metrics show
                // an F for it, and Pass/Fail true on any): RMS EVM, peak EVM, rho, peak CDE, phase error, time offset.
                float[] verdicts = {
                    rmsEvm <= Number("RMS EVM Limit") ? 0 : 1,
                    peakEvm <= Number("Peak EVM Limit") ? 0 : 1,
                    rho >= Number("Rho (Composite) Limit") ? 0 : 1,
                    Number("Peak Cde Result Max") <= Number("Peak CDE Limit") ? 0 : 1,
                    Math.Sqrt(sumPhase / n) <= Number("Phase Error Limit") ? 0 : 1,
                    Math.Abs(timing) <= Number("Timing Error Limit") ? 0 : 1,
                };
                ((IDataObject)_passFailList).Value = verdicts;
                Set("Pass/Fail", Array.IndexOf(verdicts, 1f) >= 0);
                // The polar graph's points first, then each marker trace's at its place.
                ((IDataObject)_traces[(int)MarkerTrace.IqTrace]).Value = iq;
                ((IDataObject)_traces[Places[(int)MarkerTrace.IqTrace]]).Value = iq;
                ((IDataObject)_traces[Places[(int)MarkerTrace.MagErrorTrace]]).Value = mag;
                ((IDataObject)_traces[Places[(int)MarkerTrace.PhaseErrorTrace]]).Value = phase;
                ((IDataObject)_traces[Places[(int)MarkerTrace.EvmTrace]]).Value = evm;
                for (int m = 0; _placeMarker != null && m < MarkerCount; m++) _placeMarker(m);
                _readyAt = DateTime.UtcNow + CaptureTime;
                _updated = true;
            }
        }
    }
}
