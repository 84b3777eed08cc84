// Stand-in for the host's W-CDMA code domain measurement: the front end settings and markers of the demodulation
// measurements, its own settings (every name the code domain views and panels read), the flag that tells the view
// new results have come in, and results computed from the settings: a downlink (or uplink, I and Q) signal of a few
// active channels whose code powers stand against the active set threshold over a noise floor set by the filter
// alpha and the IF gain; the code domain error, the despread code's (code number, symbol rate) symbol power, EVM,
// magnitude and phase error and I/Q symbols over the measurement interval, its bits, and the scalar results.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Measurements.DemodMeasUtil;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public class CdpWcdmaMeasurement : CdmaDemodMeasurement {
        private volatile bool _updated;

        private const int BaseCodes = 512;

        /// <summary>Active channels: symbol rate (symbols a second), code number, power (dB to the total).</summary>
        private static readonly double[][] DownlinkChannels = { new[] { 15e3, 0, -10 }, new[] { 15e3, 1, -12 }, new[] { 30e3, 1, -13 }, new[] { 120e3, 6, -10 }, new[] { 240e3, 4, -3.5 } };
        private static readonly double[][] UplinkChannels = { new[] { 15e3, 0, -5.5 }, new[] { 960e3, 1, -1.5 } };

        public CdpWcdmaMeasurement() : base("CdpWcdma") {
            IDataDictionary d = DataDictionary;
            Put(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.BTS));
            Freq(d, NameStrings.ChipRate, 3.84e6, 1e6, 10e6);
            Double(d, "Filter Alpha", 0.22, 0.05, 1);
            Double(d, NameStrings.CaptureIntervalScpi, 2, 0.067, 16);
            Double(d, NameStrings.TxDiversityIqAxisRotationScpi, 0, -135, 180);
            Rel(d, NameStrings.ActiveSetThreshold, -20, -100, 0);
            Int(d, NameStrings.CodeNumber, 4, 0, 511);
            Int(d, NameStrings.SymbolRate, 240000, 7500, 960000);
            Int(d, NameStrings.MeasInterval, 1, 1, 240);
            Int(d, NameStrings.MeasOffset, 0, 0, 239);
            Int(d, "Scramble Code", 0, 0, 8191);
            Str(d, "Scramble Code Hex", "0");
            Int(d, "S-CCPCH Sync Code Number", 0, 0, 255);
            Int(d, "S-CCPCH Sync Symbol Rate", 15000, 7500, 960000);
            Int(d, NameStrings.PrimaryScrambleCode, 0, 0, 511);
            Int(d, NameStrings.ScrambleCodeOffset, 0, 0, 15);
            Int(d, NameStrings.SyncCodeNumber, 0, 0, 255);
            Int(d, NameStrings.SyncSymbolRate, 15000, 7500, 960000);
            Int(d, NameStrings.SyncStartSlot, 0, 0, 14);
            Int(d, NameStrings.MichCodeNumber, 0, 0, 255);
            Int(d, NameStrings.PichCodeNumber, 0, 0, 255);
            Int(d, NameStrings.PrachPreambleSignature, 0, 0, 15);
            Int(d, NameStrings.TDpch, 0, 0, 149);
            Int(d, NameStrings.THsDpcch, 0, 0, 149);
            Add("B", "Hsdpa Enable", "Hspa Plus Enable", "fineTimingFlag", "m_isPausing", "IFGain", NameStrings.DtxBurstDetect, NameStrings.FrequencyCompensation,
                NameStrings.IsAnyMarkerOn, NameStrings.MichCodeNumberEnable, NameStrings.MultiChannelEstimator, NameStrings.PhaseCompensation,
                NameStrings.SchSuppression, NameStrings.SyncStartSlotEnable, NameStrings.MarkerCoupling, DisplayNameStrings.CodeSpan + DisplayNameStrings.Expand);
            Bool(d, "IFGainAuto", true);
            Bool(d, "RRC Filter", true);
            Bool(d, NameStrings.ActiveSetThresholdAuto, true);
            Bool(d, NameStrings.PrimaryScrambleCodeAuto, true);
            Bool(d, NameStrings.PrachPreambleSignatureAuto, true);
            Bool(d, NameStrings.TDpchAuto, true);
            Bool(d, NameStrings.SresCodeDomainComposite, true);
            // The marker readout's names of the composite code domain setting and its symbol rate.
            d[DisplayNameStrings.CodeDomainComposite] = d[NameStrings.SresCodeDomainComposite];
            Int(d, DisplayNameStrings.CodeDomainCompositeSymbolRate, 7500, 7500, 960000);
            Bool(d, DisplayNameStrings.ChipPowerComposite, false);
            Choice("Symbol Boundary BTS", Agilent.SA.Measurements.TestModel.TestModelWcdmaBsType.Auto);
            Choice("Symbol Boundary MS", Agilent.SA.Measurements.TestModel.TestModelWcdmaMsType.None);
            Choice("MEqualizer Mode", MEqualizerModeType.Off);
            Choice(NameStrings.DemodBitsFormat, DemodBitsFormatType.Binary);
            Choice(NameStrings.FrequencyErrorToleranceRange, FrequencyToleranceRangeType.Normal);
            Choice(NameStrings.MeasType, MeasResultsType.Abs);
            Choice(NameStrings.ModScheme, DemodModSchemeType.Auto);
            Choice(NameStrings.ScrambleCodeType, AlternativeScrambleCodeType.Left);
            Choice(NameStrings.SlotFormat, SlotFormatType.Automatic);
            Choice(NameStrings.Spectrum, SpectrumType.Inverted);
            Choice(NameStrings.SyncTypeBs, DemodSyncTypeBs.Cpich);
            Choice(NameStrings.SyncTypeMs, DemodSyncTypeMs.Dpcch);
            Choice(NameStrings.TimingEstimation, TimingEstimationType.ChByCh);
            Choice(NameStrings.TxDiversityIqAxisRotationFp, IqAxisRotationType.Deg0);
            Choice(NameStrings.ULDpchConfig, UplinkDpchConfigType.Config1);
            Choice(NameStrings.ViewSwitch, ViewSelect.CdpAndMetricsViewDownlink);
            Choice(NameStrings.SresChannelType, WcdmaChannelType.CpichDlQpsk);
            Choice(NameStrings.SresIqPart, Agilent.SA.Measurements.WcdmaEnums.DemodIqBranchType.IQBranch);
            Choices(NameStrings.MarkerTrace, MarkerTrace.CDP);
            d[NameStrings.MarkerType] = d["MarkerTypeEnum"];
            d[NameStrings.MarkerRefTrace] = d["ReferenceTo"];
            foreach (string n in new[] { NameStrings.MarkerAbsXPosition, NameStrings.MarkerInSymbol, NameStrings.MarkerXIndex, NameStrings.MarkerXPosition, NameStrings.MarkerYPosition })
                d[n] = new DoubleParameterArray(n, MarkerCount, 0, -1e9, 1e9);
            d[NameStrings.ContinuousPeakSearch] = new BooleanParameterArray(NameStrings.ContinuousPeakSearch, MarkerCount, false);
            d[NameStrings.FakeMarkerTrace] = new IntParameterArray(NameStrings.FakeMarkerTrace, MarkerCount, TracePlace[(int)MarkerTrace.CDP], 1, 14);
            FollowAnyMarkerOn();
            FollowDeltaMarkers(NameStrings.MarkerType, NameStrings.MarkerRefTrace, NameStrings.MarkerTrace, NameStrings.MarkerXIndex, m => MoveMarker(m + 1, MarkerIndex(m + 1)));
            Int(d, DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber, 0, 0, 511);
            Int(d, DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber, 511, 0, 511);
            foreach (string g in new[] { DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.CodeDomainPower2, DisplayNameStrings.CodeDomainPower3, DisplayNameStrings.CodeDomainPower4,
                                         DisplayNameStrings.CodeDomainError, DisplayNameStrings.SymbolPower1, DisplayNameStrings.SymbolPower2, DisplayNameStrings.SymbolPower3,
                                         DisplayNameStrings.EvmInSymbol, DisplayNameStrings.MagErrorInSymbol, DisplayNameStrings.PhaseErrorInSymbol }) {
                bool power = g.StartsWith("CodeDomainPower") || g.StartsWith("SymbolPower");
                Double(d, DisplayNameStrings.YScaleDiv + g, power ? 10 : g == DisplayNameStrings.CodeDomainError ? 5 : 2, 0.01, 100);
                Double(d, DisplayNameStrings.YScaleRef + g, power ? 0 : g == DisplayNameStrings.CodeDomainError ? -20 : 20, -1000, 1000);
                // The symbol power graph puts its reference on the top line for MIN, the others for Top.
                Choice(DisplayNameStrings.YScaleRefPos + g, g.StartsWith("SymbolPower") ? YRefPosition.MIN : YRefPosition.Top);
                Bool(d, DisplayNameStrings.YScaleAuto + g, true);
                Double(d, DisplayNameStrings.XScaleDiv + g, 10, 0.1, 38400);
                Double(d, DisplayNameStrings.XScaleRef + g, 0, -38400, 38400);
                Choice(DisplayNameStrings.XScaleRefPos + g, XRefPosition.Left);
                Bool(d, DisplayNameStrings.XScaleAuto + g, true);
            }
            // Results of the despread code.
            Add("D", NameStrings.SresAvgChannelPower, NameStrings.SresDetectedPscrambleCode, NameStrings.SresSymbolEvmPeak, NameStrings.SresSymbolEvmRms,
                NameStrings.SresSymbolMagError, NameStrings.SresSymbolPhaseError, NameStrings.SresTotalPowerByChip);
            Int(d, NameStrings.SresCodeLevel, 4, 0, 9);
            Add("I", NameStrings.SresCodeNumber, NameStrings.SresDpcchSlotFormat, NameStrings.SresFirstSlotNumberCh, NameStrings.SresMeasInterval, NameStrings.SresMeasOffset,
                NameStrings.SresMeasOffsetSlotIndex, NameStrings.SresModScheme, NameStrings.SresNumPilotBits, NameStrings.SresTDpch);
            d[NameStrings.TraceArray] = new SAListParameterArray<double>(NameStrings.TraceArray, 14);
            d[NameStrings.TraceSymbolWidth] = new SAListParameter<double>(NameStrings.TraceSymbolWidth);
            d[NameStrings.TraceSlotHArqCqi] = new SAListParameter<double>(NameStrings.TraceSlotHArqCqi);
            d[NameStrings.TraceDemodBits] = new SAListParameter<float>(NameStrings.TraceDemodBits);
            ((IParameterArray)d[NameStrings.MarkerTrace]).AfterValueChanged += (o, e) => MapMarkerTraces();
            ((IDataObject)d[NameStrings.ViewSwitch]).AfterValueChanged += (o, e) => MapView();
            ((IDataObject)d["Radio Device"]).AfterValueChanged += (o, e) => MapView();
            RememberPresets();
            Measure();
            foreach (string key in new[] { "Radio Device", "Filter Alpha", "IFGain", NameStrings.ActiveSetThreshold, NameStrings.CodeNumber, NameStrings.SymbolRate,
                                            NameStrings.MeasInterval, NameStrings.MeasOffset, "Ref Value" })
                if (d.Contains(key))
                    ((IDataObject)d[key]).AfterValueChanged += (o, e) => Measure();
        }

        /// <summary>The trace array place (counted from 1) of each marker trace: code power, code error, symbol and chip power, EVM, magnitude and phase error, I/Q symbols.</summary>
        private static readonly int[] TracePlace = { 14, 3, 6, 9, 7, 8, 10, 11 };

        /// <summary>Points each marker at the trace array list of its marker trace (FakeMarkerTrace).</summary>
        private void MapMarkerTraces() {
            var traces = (IEnumParameterArray)D[NameStrings.MarkerTrace];
            var places = (IIntParameterArray)D[NameStrings.FakeMarkerTrace];
            for (int m = 0; m < MarkerCount; m++) places[m].Value = TracePlace[Convert.ToInt32(traces[m].Value)];
        }

        /// <summary>The view's layout for the link of the radio device: a mobile's uplink, a base station's downlink.</summary>
        private void MapView() {
            var view = (IEnumParameter)D[NameStrings.ViewSwitch];
            ViewSelect[] down = { ViewSelect.CdpAndMetricsViewDownlink, ViewSelect.CdpAndCdeViewDownlink, ViewSelect.IqSybmolPolorViewDownlink, ViewSelect.DemodBitsViewDownlink };
            ViewSelect[] up = { ViewSelect.CdpAndMetricsViewUplink, ViewSelect.CdpAndCdeViewUplink, ViewSelect.IqSymbolPolorViewUplink, ViewSelect.DemodBitsViewUplink };
            bool isBase = ((IEnumParameter<RadioDevice>)D["Radio Device"]).Value == RadioDevice.BTS;
            int at = Array.IndexOf(isBase ? up : down, (ViewSelect)view.Value);
            if (at >= 0) view.Value = (isBase ? down : up)[at];
        }

        private IDataDictionary D { get { return DataDictionary; } }

        private void Write(string name, object value) { ((IParameter)D[name]).Value = value; }

        private void SetTrace(int index, double[] values) {
            ((SAListParameterArray<double>)D[NameStrings.TraceArray])[index].Value = new SAListValue<double>(values);
        }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Measure();
        }

        /// <summary>Measures the code domain of the slot at the offset and the despread code over the interval.</summary>
        public void Measure() {
            bool isBase = ((IEnumParameter<RadioDevice>)D["Radio Device"]).Value == RadioDevice.BTS;
            double noise = 0.02 + Math.Abs(Number("Filter Alpha") - 0.22) * 0.2 + (((IBooleanParameter)D["IFGain"]).Value ? 0 : 0.01);
            double threshold = Number(NameStrings.ActiveSetThreshold);
            double total = (D.Contains("Ref Value") ? Number("Ref Value") : 0) - 10;
            int slots = (int)Number(NameStrings.MeasInterval), offset = (int)Number(NameStrings.MeasOffset);
            var random = new Random(17 * slots + offset);
            double floor = 20 * Math.Log10(noise / 8);

            // Code power (dB to the total), width (spreading factor) and colour of each base code; uplink: I at even, Q at odd places.
            double[] cdp = new double[BaseCodes], cde = new double[BaseCodes], width = new double[BaseCodes], colour = new double[BaseCodes];
            for (int k = 0; k < BaseCodes; k++) { cdp[k] = floor + random.NextDouble() * 3; cde[k] = floor - 10 + random.NextDouble() * 3; width[k] = BaseCodes; }
            int despreadLevel = WcdmaCommonUtil.GetCodeLevel((int)Number(NameStrings.SymbolRate));
            foreach (double[] ch in isBase ? DownlinkChannels : UplinkChannels) {
                int sf = (int)Math.Round(3.84e6 / ch[0]);
                int span = (isBase ? BaseCodes : BaseCodes / 2) / sf, first = (int)ch[1] * span;
                for (int k = first; k < first + span; k++) {
                    int at = isBase ? k : 2 * k + (ch[1] % 2 == 0 ? 0 : 1);
                    if (at >= BaseCodes) continue;
                    cdp[at] = ch[2]; width[at] = sf; colour[at] = ch[2] >= threshold ? 1 : 0;
                }
            }
            SetTrace((int)CodeDomainDataTypes.TypeTriangleExpand, colour);
            SetTrace((int)CodeDomainDataTypes.CodePower, cdp);
            SetTrace((int)CodeDomainDataTypes.CodeError, cde);
            SetTrace(4, colour);
            // Each code's symbol rate, which the marker readout names the code by.
            SetTrace(3, Array.ConvertAll(width, sf => 3.84e6 / sf));
            ((SAListParameter<double>)D[NameStrings.TraceSymbolWidth]).Value = new SAListValue<double>(width);

            // The despread code: its symbols over the interval (symbol power, EVM, magnitude and phase error, I/Q pairs), chip power and bits.
            int level = Math.Max(2, Math.Min(9, despreadLevel));
            int code = Math.Min((int)Number(NameStrings.CodeNumber), (1 << level) - 1);
            int perSlot = 2560 >> level, symbols = perSlot * slots;
            double power = floor;
            foreach (double[] ch in isBase ? DownlinkChannels : UplinkChannels)
                if (WcdmaCommonUtil.GetCodeLevel((int)ch[0]) == level && (int)ch[1] == code) power = ch[2];
            double amplitude = Math.Pow(10, power / 20);
            double[] symPower = new double[symbols], evm = new double[symbols], mag = new double[symbols], phase = new double[symbols], iq = new double[2 * symbols];
            double[] chipPower = new double[2560 * slots];
            float[] bits = new float[2 * symbols];
            double evmSum = 0, magSum = 0, phaseSum = 0, evmPeak = 0;
            for (int k = 0; k < symbols; k++) {
                double ri = random.Next(2) == 0 ? 1 : -1, rq = random.Next(2) == 0 ? 1 : -1;
                double i = ri + noise * 4 * (random.NextDouble() * 2 - 1) / amplitude * 0.1, q = rq + noise * 4 * (random.NextDouble() * 2 - 1) / amplitude * 0.1;
                evm[k] = 100 * Math.Sqrt(((i - ri) * (i - ri) + (q - rq) * (q - rq)) / 2);
                mag[k] = 100 * (Math.Sqrt((i * i + q * q) / 2) - 1);
                phase[k] = (Math.Atan2(q, i) - Math.Atan2(rq, ri)) * 180 / Math.PI;
                symPower[k] = total + power + 10 * Math.Log10((i * i + q * q) / 2);
                iq[2 * k] = i * amplitude; iq[2 * k + 1] = q * amplitude;
                bits[2 * k] = (float)i; bits[2 * k + 1] = (float)q;
                evmSum += evm[k] * evm[k]; magSum += mag[k] * mag[k]; phaseSum += phase[k] * phase[k]; evmPeak = Math.Max(evmPeak, evm[k]);
            }
            for (int k = 0; k < chipPower.Length; k++) chipPower[k] = total + (random.NextDouble() - 0.5) * noise * 10;
            SetTrace(5, evm); SetTrace(6, mag); SetTrace(7, phase); SetTrace((int)ArrayTrace.ResultSymbolData, iq); SetTrace(9, symPower); SetTrace(10, chipPower);
            ((SAListParameter<float>)D[NameStrings.TraceDemodBits]).Value = new SAListValue<float>(bits);
            ((SAListParameter<double>)D[NameStrings.TraceSlotHArqCqi]).Value = new SAListValue<double>(new double[slots]);
            int n = Math.Max(1, symbols);
            Write(NameStrings.SresSymbolEvmRms, Math.Sqrt(evmSum / n));
            Write(NameStrings.SresSymbolEvmPeak, evmPeak);
            Write(NameStrings.SresSymbolMagError, Math.Sqrt(magSum / n));
            Write(NameStrings.SresSymbolPhaseError, Math.Sqrt(phaseSum / n));
            Write(NameStrings.SresAvgChannelPower, total + power);
            Write(NameStrings.SresTotalPowerByChip, total);
            Write(NameStrings.SresDetectedPscrambleCode, Number(NameStrings.PrimaryScrambleCode));
            Write(NameStrings.SresCodeLevel, level);
            Write(NameStrings.SresCodeNumber, code);
            Write(NameStrings.SresMeasInterval, slots);
            Write(NameStrings.SresMeasOffset, offset);
            Write(NameStrings.SresMeasOffsetSlotIndex, offset % 15);
            Write(NameStrings.SresNumPilotBits, isBase ? 4 : 6);
            _updated = true;
        }

        /// <summary>The marker's result trace (the trace array's list its FakeMarkerTrace names, counted from 1) and its point.</summary>
        private double[] MarkerTraceValues(int marker) {
            var traces = (SAListParameterArray<double>)DataDictionary[NameStrings.TraceArray];
            int index = ((IIntParameterArray)DataDictionary[NameStrings.FakeMarkerTrace])[marker - 1].Value - 1;
            if (index < 0 || index >= traces.Length) return new double[0];
            Keysight.Ccl.Api.UI.ListValue list = traces[index].Value;
            double[] values = new double[list == null ? 0 : list.Length];
            for (int i = 0; i < values.Length; i++) values[i] = list.GetDouble(i);
            return values;
        }

        private int MarkerIndex(int marker) {
            return (int)System.Math.Round(((IDoubleParameterArray)DataDictionary[NameStrings.MarkerXIndex])[marker - 1].Value);
        }

        private void MoveMarker(int marker, int index) {
            if (index < 0) return;
            // The marker's value, which its readout shows: the point of its trace it now stands on; a delta marker's, its
            // code and value from those of its reference marker.
            double[] t = MarkerTraceValues(marker);
            int reference = DeltaReference(marker - 1, NameStrings.MarkerType, NameStrings.MarkerRefTrace), from = reference < 0 ? 0 : MarkerIndex(reference + 1);
            double[] r = reference < 0 ? null : MarkerTraceValues(reference + 1);
            if (index < t.Length) ((IDoubleParameterArray)DataDictionary[NameStrings.MarkerYPosition])[marker - 1].Value = t[index] - (r != null && from >= 0 && from < r.Length ? r[from] : 0);
            ((IDoubleParameterArray)DataDictionary[NameStrings.MarkerXPosition])[marker - 1].Value = index - from;
            ((IDoubleParameterArray)DataDictionary[NameStrings.MarkerXIndex])[marker - 1].Value = index;
            ((IDoubleParameterArray)DataDictionary[NameStrings.MarkerAbsXPosition])[marker - 1].Value = index;
            // The views draw the moved marker and its readout with their next results.
            _updated = true;
        }

        /// <summary>The point of the trace that is best by the order, among those the filter lets through; -1 for none.</summary>
        private static int Best(double[] t, System.Func<int, bool> filter, bool highest) {
            int best = -1;
            for (int i = 0; i < t.Length; i++)
                if (filter(i) && (best < 0 || (highest ? t[i] > t[best] : t[i] < t[best]))) best = i;
            return best;
        }

        public void MarkerMax(int marker) { MoveMarker(marker, Best(MarkerTraceValues(marker), i => true, true)); }

        public void MarkerMin(int marker) { MoveMarker(marker, Best(MarkerTraceValues(marker), i => true, false)); }

        /// <summary>The highest point below the marker's value.</summary>
        public void MarkerNextLower(int marker) {
            double[] t = MarkerTraceValues(marker);
            int at = MarkerIndex(marker);
            if (at < 0 || at >= t.Length) return;
            MoveMarker(marker, Best(t, i => t[i] < t[at], true));
        }

        /// <summary>The highest point left, or right, of the marker.</summary>
        public void MarkerNextLeft(int marker) {
            int at = MarkerIndex(marker);
            MoveMarker(marker, Best(MarkerTraceValues(marker), i => i < at, true));
        }

        public void MarkerNextRight(int marker) {
            int at = MarkerIndex(marker);
            MoveMarker(marker, Best(MarkerTraceValues(marker), i => i > at, true));
        }

        /// <summary>The marker to the highest point, its reference marker (a delta marker's) to the lowest.</summary>
        public void MarkerPkToPk(int marker) {
            double[] t = MarkerTraceValues(marker);
            MoveMarker(marker, Best(t, i => true, true));
            int reference = ((IIntParameterArray)DataDictionary["ReferenceTo"])[marker - 1].Value;
            if (reference != marker && reference >= 1 && reference <= MarkerCount) MoveMarker(reference, Best(t, i => true, false));
        }

        /// <summary>Despreads the code under the marker: it becomes the code the symbol results are taken of.</summary>
        public void MarkerDespread(int marker) {
            ((IIntParameter)DataDictionary[NameStrings.CodeNumber]).Value = MarkerIndex(marker);
        }

        /// <summary>True once after new results have come in; the view's redraw consumes it.</summary>
        public bool GetStatusForUpdate() {
            if (!_updated)
                return false;
            _updated = false;
            return true;
        }
    }
}
