// Stand-in for the host's TD-SCDMA EVM measurement: the QPSK EVM measurement's chip model at the TD-SCDMA chip rate
// (1.28 Mcps, 864 chips a slot), its results also under the names the TD-SCDMA EVM screen reads, with the slot's
// code domain computed from the same chips and the analysis time slot; the subframe's slots (each at its own level)
// give the capture time summary's powers and the captured RF envelope.
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.TdEvm {
    public class TdEvmMeasurement : QpskEvm.QpskEvmMeasurement, IEvmMeasurement {
        public const int Codes = 16;

        public TdEvmMeasurement() : base("TdEvm") {
            IDataDictionary d = DataDictionary;
            ((IFrequencyParameter)d["ChipRate"]).Value = 1.28e6;
            ((IFrequencyParameter)d["InfoBw"]).Value = 1.6e6;
            ((IIntParameter)d["MeasInterval"]).Value = 864;
            // The error graphs span the slot's chips, ten divisions.
            foreach (string g in new[] { "Evm", "Mag", "Phase" })
                ((IDoubleParameter)d["XScaleDiv" + g]).Value = 86.4;
            Enum(d, "ViewSwitch", ViewSelect.IQPOLAR);
            Enum(d, "VecAndConstln", VecConstlnEnum.Vector);
            Enum(d, "Analysis TimeSlot", TdPvT.PvTSlot.TS0);
            Int(d, "Analysis Subframe", 0, 0, 1023);
            Int(d, "Result Length", 864, 1, 6750);
            Int(d, "Scramble Code", 0, 0, 127);
            Bool(d, "Normalize", false);
            Bool(d, "Code Channel Detection", true);
            Bool(d, "Cdp Graticule On", true);
            Bool(d, "Cdp Screen Annotation On", true);
            Bool(d, "Cdp Trace Annotation On", true);
            Bool(d, "PreselHwExists", false);
            Freq(d, "Preselector Adjust", 0, -500e6, 500e6);
            Double(d, "Actural IFBW", 1.6e6, 1e3, 40e6);
            Double(d, "Actural Sample Interval", 1 / 1.28e6 / 4, 1e-9, 1e-3);
            d["Radio Device"] = new EnumParameter<Agilent.SA.Types.RadioDevice>("Radio Device", Agilent.SA.Types.RadioDevice.Bts);
            Int(d, "XScaleDivCdp", Codes, 1, Codes);
            Int(d, "XScaleRefCdp", 0, 0, Codes);
            Enum(d, "XScaleRefPosCdp", XRefPositionIQ.Left);
            Rel(d, "YScaleDivCdp", 10, 0.1, 20);
            Double(d, "YScaleRefCdp", 0, -250, 250);
            Enum(d, "YScaleRefPosCdp", YRefPosition.Top);
            Bool(d, "YScaleAutoCdp", true);
            Bool(d, "YScaleAutoCapTimeDataTrace", true);
            Bool(d, "Pass/Fail Result", true);
            Time(d, "XScaleDivCapTimeDataTrace", 500e-6, 1e-9, 1); // the 5 ms subframe over ten divisions
            Time(d, "XScaleRefCapTimeDataTrace", 0, -1, 1);
            Enum(d, "XScaleRefPosCapTimeDataTrace", XRefPosition.LeftEdge);
            Rel(d, "YScaleDivCapTimeDataTrace", 10, 0.1, 20);
            Double(d, "YScaleRefCapTimeDataTrace", 10, -250, 250);
            Enum(d, "YScaleRefPosCapTimeDataTrace", YRefPosition.Top);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTrace), MarkerTrace.IqPolar);
            d["MarkerXDisplayValue"] = new DoubleParameterArray("MarkerXDisplayValue", MarkerCount, 0, -1e9, 1e9);
            d["MarkerXTimeDisplayValue"] = new TimeParameterArray("MarkerXTimeDisplayValue", MarkerCount, 0, -1, 1);
            foreach (string key in new[] { "EVM Vector", "Mag Error Vector", "Phase Error Vector", "Scalar Results", "Captured RF", "Pass/Fail Vector",
                                            "Display CDP Vector", "Display CD Active Flag Vector", "Display CDP Bar Width Vector", "Cdp Midamble Shift Vector",
                                            "Channel List Cde In Db Vector", "Channel List Cdp In Db Vector", "Channel List Cdp In Dbm Vector",
                                            "Channel List Code Index Vector", "Channel List Code Level Vector", "PhaseShiftForChannel",
                                            "Data Power1 Vector", "Data Power2 Vector", "Midamble Power Vector", "Total Power Vector", "Time Offset Vector" })
                d[key] = new SAListParameter<double>(key);
            // The Limits panel's limits, by radio device (MS, then BTS): RMS and peak EVM in %, rho, peak CDE in dB, frequency error in ppm.
            d["RMS EVM"] = new DoubleParameterArray("RMS EVM", 2, 17.5, 0, 100);
            d["Peak EVM"] = new DoubleParameterArray("Peak EVM", 2, 50, 0, 100);
            d["Rho"] = new DoubleParameterArray("Rho", 2, 0.9, 0, 1);
            d["Peak CDE"] = new RelativeAmplitudeParameterArray("Peak CDE", 2, -20, -100, 0);
            d["Freq Error"] = new DoubleParameterArray("Freq Error", 2, 0.1, 0, 10);
            ((IDoubleParameterArray)d["Freq Error"])[1].Value = 0.05;
            d["Polar Magnitude Vector"] = new SAListParameter<double>("Polar Magnitude Vector");
            // The result list of each marker trace, at the trace's value.
            var results = new SAListParameterArray<double>("MEAS/READ/FETC Results", MarkerTraceLists.Length);
            d["MEAS/READ/FETC Results"] = results;
            MarkerDataHandler = new TdscdmaEvmMarkerDataHandler(MarkerCount, d);
            MarkerDataHandler.ResultTraces = results.ToArray<SAListParameter>();
            MarkerDataHandler.PolarTrace = Array.IndexOf(MarkerTraceLists, "Polar Magnitude Vector");
            RememberPresets();
            MeasureSlot();
            foreach (string key in new[] { "MeasInterval", "ChipOffset", "Alpha", "IFGain", "QpskEvmResultIqOffsetFp", "IqChips", "Analysis TimeSlot", "Center Frequency", "Radio Device", "Normalize" })
                ((IDataObject)d[key]).AfterValueChanged += (s, e) => MeasureSlot();
            foreach (string key in new[] { "RMS EVM", "Peak EVM", "Freq Error", "Peak CDE", "Rho" })
                ((IParameterArray)d[key]).AfterValueChanged += (s, e) => MeasureSlot();
        }

        /// <summary>The slots of the capture time summary, in its order, with their first chip in the subframe and their length.</summary>
        private static readonly TdPvT.PvTSlot[] SummarySlots = { TdPvT.PvTSlot.TS0, TdPvT.PvTSlot.DwPTS, TdPvT.PvTSlot.UpPTS, TdPvT.PvTSlot.TS1,
            TdPvT.PvTSlot.TS2, TdPvT.PvTSlot.TS3, TdPvT.PvTSlot.TS4, TdPvT.PvTSlot.TS5, TdPvT.PvTSlot.TS6 };
        private static readonly int[] SlotStartChip = { 0, 864, 1056, 1216, 2080, 2944, 3808, 4672, 5536 };
        private static readonly int[] SlotChips = { 864, 96, 160, 864, 864, 864, 864, 864, 864 };
        private const int SubframeChips = 6400;
        private const double FloorDbm = -90;

        /// <summary>The result list each marker trace reads, at the trace's value (MarkerTrace): EVM, magnitude and phase
        /// error, the polar points' magnitude, the code domain power, the captured RF; the others read the EVM.</summary>
        protected virtual string[] MarkerTraceLists {
            get { return new[] { "EVM Vector", "Mag Error Vector", "Phase Error Vector", "Polar Magnitude Vector", "Display CDP Vector", "Captured RF", "EVM Vector", "EVM Vector", "EVM Vector" }; }
        }

        /// <summary>Copies each marker trace's result list into its place of "MEAS/READ/FETC Results".</summary>
        protected void FillMarkerTraces() {
            IDataDictionary d = DataDictionary;
            var results = (SAListParameterArray<double>)d["MEAS/READ/FETC Results"];
            string[] lists = MarkerTraceLists;
            for (int t = 0; t < lists.Length && t < results.Length; t++)
                if (d.Contains(lists[t]))
                    results[t].Value = ((SAListParameter<double>)d[lists[t]]).Value;
        }

        public new TdscdmaEvmMarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>The peak search requests of the marker keys.</summary>
        public MarkerParameters MarkerParam { get; } = new MarkerParameters();

        private static double[] Get(IDataDictionary d, string name) {
            return ((SAListParameter<double>)d[name]).Value.ToArray();
        }

        private static void Set(IDataDictionary d, string name, double[] values) {
            ((SAListParameter<double>)d[name]).Value = new SAListValue<double>(values);
        }

        /// <summary>What the code domain graphs read above a code's power relative to the slot's: the slot's power (dBm) unless
        /// Normalize is on.</summary>
        protected double CodePowerShift {
            get { return ((IBooleanParameter)DataDictionary["Normalize"]).Value ? 0 : -10 - 3 * Convert.ToInt32(((IEnumParameter)DataDictionary["Analysis TimeSlot"]).Value); }
        }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            MeasureSlot();
        }

        /// <summary>Takes the chips just measured as the analysis slot: its error traces, metrics, code domain and powers.</summary>
        private void MeasureSlot() {
            IDataDictionary d = DataDictionary;
            lock (SyncRoot) {
                double[] evm = Get(d, "QPSK EVM EVM Vector"), scalar = Get(d, "QPSK EVM Scalar Results");
                double[] i = Get(d, "I Polar Trace"), q = Get(d, "Q Polar Trace");
                Set(d, "EVM Vector", evm);
                Set(d, "Mag Error Vector", Get(d, "QPSK EVM Mag Error Vector"));
                Set(d, "Phase Error Vector", Get(d, "QPSK EVM Phase Error Vector"));
                int slot = Convert.ToInt32(((IEnumParameter)d["Analysis TimeSlot"]).Value);
                double refLevel = -10 - 3 * slot;
                // Code domain: the chips despread by each of the 16 codes; the channel of the slot's own code holds the power.
                int n = i.Length, active = slot % Codes;
                double[] cdp = new double[Codes], flag = new double[Codes], width = new double[Codes], index = new double[Codes];
                for (int c = 0; c < Codes; c++) {
                    double si = 0, sq = 0;
                    for (int k = 0; k < n; k++) {
                        double sign = (((k % Codes) * (c + 1)) & 1) == 0 ? 1 : -1;
                        si += sign * i[k]; sq += sign * q[k];
                    }
                    double power = n == 0 ? 0 : (si * si + sq * sq) / ((double)n * n);
                    cdp[c] = c == active ? 0 : 10 * Math.Log10(Math.Max(1e-10, power));
                    flag[c] = c == active ? 1 : 0;
                    width[c] = 1;
                    index[c] = c;
                }
                Set(d, "Display CDP Vector", cdp.Select(v => v + CodePowerShift).ToArray());
                Set(d, "Display CD Active Flag Vector", flag);
                Set(d, "Display CDP Bar Width Vector", width);
                Set(d, "Channel List Code Index Vector", new double[] { active });
                Set(d, "Channel List Code Level Vector", new double[] { Codes });
                Set(d, "Channel List Cdp In Db Vector", new double[] { 0 });
                Set(d, "Channel List Cdp In Dbm Vector", new double[] { refLevel });
                Set(d, "PhaseShiftForChannel", new double[] { 0 });
                Set(d, "Cdp Midamble Shift Vector", new double[] { 0 });
                // The subframe: each slot at its own level (-10 dBm less 3 dB a place in the slot order), its chips those
                // just measured. Per slot of the summary (TS0, DwPTS, UpPTS, TS1..TS6): total power, the two data parts
                // (352 chips each) and the midamble (144 chips) between them, and its start in chips from the subframe's.
                double[] total = new double[SummarySlots.Length], dataL = new double[SummarySlots.Length], mid = new double[SummarySlots.Length],
                    dataR = new double[SummarySlots.Length], start = new double[SummarySlots.Length];
                double[] envelope = new double[SubframeChips];
                for (int k = 0; k < SubframeChips; k++)
                    envelope[k] = FloorDbm;
                Func<int, int, double> chipPower = (from, count) => 10 * Math.Log10(Math.Max(1e-10,
                    Enumerable.Range(from, count).Average(k => i[k % n] * i[k % n] + q[k % n] * q[k % n])));
                for (int r = 0; r < SummarySlots.Length; r++) {
                    double level = -10 - 3 * (int)SummarySlots[r];
                    int first = SlotStartChip[r], length = SlotChips[r];
                    start[r] = first;
                    total[r] = level + chipPower(0, length);
                    bool traffic = length == 864;
                    dataL[r] = traffic ? level + chipPower(0, 352) : double.NaN;
                    mid[r] = traffic ? level + chipPower(352, 144) : double.NaN;
                    dataR[r] = traffic ? level + chipPower(496, 352) : double.NaN;
                    for (int k = 0; k < length && first + k < SubframeChips; k++)
                        envelope[first + k] = level + 10 * Math.Log10(Math.Max(1e-10, i[k % n] * i[k % n] + q[k % n] * q[k % n]));
                }
                Set(d, "Data Power1 Vector", dataL);
                Set(d, "Data Power2 Vector", dataR);
                Set(d, "Midamble Power Vector", mid);
                Set(d, "Total Power Vector", total);
                Set(d, "Time Offset Vector", start);
                // Captured RF: the subframe's envelope in dBm, a sample a chip.
                Set(d, "Captured RF", envelope);
                ((IDoubleParameter)d["Actural Sample Interval"]).Value = 1 / 1.28e6;
                // Scalar results: each result's average and maximum (one measurement: both alike), laid out as ScalarResultListEnum.
                double rmsEvm = scalar.Length > 0 ? scalar[0] : 0;
                double peakCde = cdp.Where((v, c) => c != active).DefaultIfEmpty(-100).Max();
                int peakCdeCode = Array.IndexOf(cdp, peakCde);
                double[] list = new double[(int)ScalarResultListEnum.LISTEND];
                Action<ScalarResultListEnum, double> pair = (e, v) => { list[(int)e] = v; list[(int)e + 1] = v; };
                pair(ScalarResultListEnum.RhoAvg, 1 / (1 + rmsEvm * rmsEvm / 1e4));
                pair(ScalarResultListEnum.RmsEvmAvg, rmsEvm);
                pair(ScalarResultListEnum.PeakEvmAvg, evm.DefaultIfEmpty(0).Max());
                pair(ScalarResultListEnum.RmsMagErrAvg, scalar.Length > 4 ? scalar[4] : 0);
                pair(ScalarResultListEnum.PeakMagErrAvg, Get(d, "QPSK EVM Mag Error Vector").Select(Math.Abs).DefaultIfEmpty(0).Max());
                pair(ScalarResultListEnum.RmsPhaseErrAvg, scalar.Length > 6 ? scalar[6] : 0);
                pair(ScalarResultListEnum.PeakPhaseErrAvg, Get(d, "QPSK EVM Phase Error Vector").Select(Math.Abs).DefaultIfEmpty(0).Max());
                pair(ScalarResultListEnum.PeakCdeAvg, peakCde);
                // The active channel's code domain error: the error power (the EVM's) spread evenly over the codes.
                double actCde = 20 * Math.Log10(Math.Max(1e-10, rmsEvm / 100)) - 10 * Math.Log10(Codes);
                pair(ScalarResultListEnum.PeakActCdeAvg, actCde);
                Set(d, "Channel List Cde In Db Vector", new double[] { actCde });
                pair(ScalarResultListEnum.IqOffsetAvg, scalar.Length > 10 ? scalar[10] : 0);
                pair(ScalarResultListEnum.TimeOffsetAvg, slot * 675e-6);
                list[(int)ScalarResultListEnum.NumActiveChannel] = 1;
                list[(int)ScalarResultListEnum.TotalPower] = refLevel;
                list[(int)ScalarResultListEnum.PeakActCde] = actCde;
                list[(int)ScalarResultListEnum.PeakActCdeLength] = Codes;
                list[(int)ScalarResultListEnum.PeakActCdeCode] = active;
                list[(int)ScalarResultListEnum.PeakCde] = peakCde;
                list[(int)ScalarResultListEnum.PeakCdeLength] = Codes;
                list[(int)ScalarResultListEnum.PeakCdeCode] = peakCdeCode;
                list[(int)ScalarResultListEnum.NumOfMidShift] = 8;
                Set(d, "Scalar Results", list);
                int dev = Math.Min(1, Convert.ToInt32(((IParameter)d["Radio Device"]).Value));
                Func<string, double> limit = name => ((IDoubleParameterArray)d[name])[dev].Value;
                // Each limit's verdict, a failure 1 (as the metrics mark it F): RMS EVM, peak EVM, rho, peak CDE.
                double[] failed = { rmsEvm <= limit("RMS EVM") ? 0 : 1, evm.DefaultIfEmpty(0).Max() <= limit("Peak EVM") ? 0 : 1,
                    1 / (1 + rmsEvm * rmsEvm / 1e4) >= limit("Rho") ? 0 : 1, peakCde <= limit("Peak CDE") ? 0 : 1 };
                bool pass = failed.All(f => f == 0);
                Set(d, "Pass/Fail Vector", failed);
                ((IBooleanParameter)d["Pass/Fail Result"]).Value = pass;
                MarkerDataHandler.PolarI = i;
                MarkerDataHandler.PolarQ = q;
                Set(d, "Polar Magnitude Vector", i.Select((v, k) => Math.Sqrt(v * v + q[k] * q[k])).ToArray());
                FillMarkerTraces();
            }
        }
    }
}
