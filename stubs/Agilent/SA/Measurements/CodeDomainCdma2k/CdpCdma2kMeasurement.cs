// Stand-in for the host's cdma2000 code domain measurement: its settings (device, sync, long code
// mask, code length and order, code span, capture and measure intervals, view scales, markers) and
// the results of one capture computed from them: the code domain power and error of each code at
// the set base code length, the active channels above the set threshold, the symbol and chip
// power, the selected code's magnitude, phase and EVM error against symbol, its I/Q symbols and
// the metrics (total and channel power, EVM, errors).
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public class CdpCdma2kMeasurement : CdmaDemodMeasurement {
        /// <summary>The number of result traces (see Compute).</summary>
        public const int TraceCount = 13;

        public CdpCdma2kMeasurement() : base("CdpCdma2k") {
            IDataDictionary d = DataDictionary;
            Add("B", NameStrings.ActiveSetThresholdAuto, NameStrings.IsAnyMarkerOn, NameStrings.SresCodeDomainComposite,
                DisplayNameStrings.ChipPowerComposite, DisplayNameStrings.ConsolidatedMarker, "CoupleMarkers", "IFGain", "IFGainAuto");
            GpsaParameters.Double(d, NameStrings.ActiveSetThreshold, -20, -100, 0);
            GpsaParameters.Double(d, NameStrings.LongCodeMask, 0, 0, 4.398e12);
            GpsaParameters.Double(d, "FilterAlpha", 0.2, 0.01, 1);
            GpsaParameters.Double(d, NameStrings.ChipRate, 1.2288e6, 1e6, 1.5e6);
            GpsaParameters.Int(d, NameStrings.PresetThreshold, -20, -100, 0);
            GpsaParameters.Int(d, NameStrings.ViewSwitchNum, 0, 0, 4);
            GpsaParameters.Int(d, NameStrings.WalshCodeQOF, 0, 0, 3);
            GpsaParameters.Int(d, DisplayNameStrings.BaseCodeLength, 64, 4, 128);
            GpsaParameters.Int(d, DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber, 0, 0, 127);
            GpsaParameters.Int(d, DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber, 63, 0, 127);
            GpsaParameters.Int(d, NameStrings.CapturalInterval, 2, 1, 50);
            GpsaParameters.Int(d, NameStrings.MeasInterval, 1, 1, 50);
            GpsaParameters.Int(d, NameStrings.MeasOffset, 0, 0, 49);
            GpsaParameters.Int(d, NameStrings.CodeLength, 64, 4, 128);
            GpsaParameters.Int(d, NameStrings.CodeNumber, 0, 0, 127);
            GpsaParameters.Int(d, NameStrings.PNOffset, 0, 0, 511);
            Add("I", NameStrings.SresBaseCodeLength, NameStrings.SresCodeLevel, NameStrings.SresCodeNumber,
                NameStrings.SresMeasInterval, NameStrings.SresMeasOffset, NameStrings.SresModScheme);
            Add("D", NameStrings.SresAvgChannelPower, NameStrings.SresSymbolEvmPeak, NameStrings.SresSymbolEvmRms,
                NameStrings.SresSymbolMagError, NameStrings.SresSymbolPhaseError, NameStrings.SresTotalPowerByChip);
            Choice(NameStrings.MeasType, MeasResultsType.Relative);
            Choice(NameStrings.SyncTypeBs, DemodSyncTypeBs.NormalF_PICH);
            Choice(NameStrings.ViewSwitch, ViewSelect.CdpAndMetrics);
            Choice(NameStrings.IqBranch, DemodIqBranchType.IBranch);
            Choice(NameStrings.SresIqPart, DemodIqBranchType.IBranch);
            Choice(NameStrings.Spectrum, SpectrumType.Norm);
            Choice(DisplayNameStrings.CodeOrder, CodeOrderType.Hadamard);
            Choice(DisplayNameStrings.BaseCodeLengthFP, BaseCodeLengthType.Type64);
            GpsaParameters.Put(d, new EnumParameter<Agilent.SA.Types.RadioDevice>("Radio Device", Agilent.SA.Types.RadioDevice.BTS));
            // View scales: the symbol graphs (X and Y) and the code domain graphs (Y).
            foreach (string g in new[] { DisplayNameStrings.EvmInSymbol, DisplayNameStrings.MagErrorInSymbol,
                DisplayNameStrings.PhaseErrorInSymbol, DisplayNameStrings.SymbolPower1, DisplayNameStrings.SymbolPower2 }) {
                GpsaParameters.Bool(d, DisplayNameStrings.XScaleAuto + g, true);
                GpsaParameters.Double(d, DisplayNameStrings.XScaleDiv + g, 10, 0.01, 1e5);
                GpsaParameters.Double(d, DisplayNameStrings.XScaleRef + g, 0, -1e5, 1e5);
                Choice(DisplayNameStrings.XScaleRefPos + g, XRefPosition.Left);
            }
            foreach (string g in new[] { DisplayNameStrings.EvmInSymbol, DisplayNameStrings.MagErrorInSymbol, DisplayNameStrings.PhaseErrorInSymbol,
                DisplayNameStrings.SymbolPower1, DisplayNameStrings.SymbolPower2, DisplayNameStrings.CodeDomainError,
                DisplayNameStrings.CodeDomainPower1, DisplayNameStrings.CodeDomainPower2, DisplayNameStrings.CodeDomainPower3, DisplayNameStrings.CodeDomainPower4 }) {
                // The symbol error graphs: 1 % (or degree) a division, the signed errors about their centre.
                bool error = g == DisplayNameStrings.EvmInSymbol || g == DisplayNameStrings.MagErrorInSymbol || g == DisplayNameStrings.PhaseErrorInSymbol;
                GpsaParameters.Bool(d, DisplayNameStrings.YScaleAuto + g, true);
                GpsaParameters.Double(d, DisplayNameStrings.YScaleDiv + g, error ? 1 : 10, 0.01, 100);
                GpsaParameters.Double(d, DisplayNameStrings.YScaleRef + g, 0, -250, 250);
                Choice(DisplayNameStrings.YScaleRefPos + g, error && g != DisplayNameStrings.EvmInSymbol ? YRefPosition.center : YRefPosition.Top);
            }
            Add("B[]", NameStrings.ContinuousPeakSearch);
            Add("D[]", "MarkerXPosition", NameStrings.MarkerAbsXPosition, NameStrings.MarkerInSymbol);
            d[NameStrings.FakeMarkerTrace] = new IntParameterArray(NameStrings.FakeMarkerTrace, MarkerCount, 1, 1, TraceCount);
            Choices("MarkerTraceEnum", MarkerTrace.CodeDomainPower);
            _traces = new SAListParameterArray<float>(NameStrings.TraceArray, TraceCount);
            d[NameStrings.TraceArray] = _traces;
            _symbolWidth = Trace(NameStrings.TraceSymbolWidth);
            _demodBits = Trace(NameStrings.TraceDemodBits);
            RememberPresets();
            foreach (string n in new[] { DisplayNameStrings.BaseCodeLength, NameStrings.ActiveSetThreshold, NameStrings.CodeNumber,
                NameStrings.CodeLength, NameStrings.PNOffset, NameStrings.MeasType, "FilterAlpha", "Radio Device", "Center Frequency", NameStrings.ViewSwitch })
                ((IDataObject)d[n]).AfterValueChanged += (s, e) => Compute();
            Compute();
            IDoubleParameterArray found = (IDoubleParameterArray)d["MarkerXValue"];
            for (int i = 0; i < MarkerCount; i++) {
                int marker = i;
                found[i].AfterValueChanged += (s, e) => MarkerFound(marker);
                ((IEnumParameterArray)d["MarkerTraceEnum"])[i].AfterValueChanged += (s, e) => MarkerFound(marker);
            }
            FollowAnyMarkerOn();
            FollowDeltaMarkers("MarkerTypeEnum", "ReferenceTo", "MarkerTraceEnum", "MarkerXValue", MarkerFound);
        }

        /// <summary>
        /// A marker's search found the point at its trace index (MarkerXValue): the marker's value is that point of its
        /// trace and its position the code (a mobile's code traces hold each code's I and Q in turn) or the symbol, a delta
        /// marker's both from those of its reference marker; the views draw it at their next results. New results give
        /// each marker its value anew.
        /// </summary>
        private void MarkerFound(int marker) {
            if (WriteMarkerPoint(marker, "MarkerTypeEnum", "ReferenceTo", "MarkerYValue", "MarkerXPosition", NameStrings.MarkerAbsXPosition, Point))
                _updated = true;
        }

        /// <summary>The position (code or symbol) and value of the point of its trace a marker stands on; false for none (or a polar marker).</summary>
        private bool Point(int marker, out double x, out double y) {
            IDataDictionary d = DataDictionary;
            x = y = 0;
            int index = (int)Math.Round(((IDoubleParameterArray)d["MarkerXValue"])[marker].Value);
            MarkerTrace trace = (MarkerTrace)((IEnumParameterArray)d["MarkerTraceEnum"])[marker].Value;
            int t;
            switch (trace) {
                case MarkerTrace.CodeDomainError: t = 12; break;
                case MarkerTrace.Evm: t = 5; break;
                case MarkerTrace.MagError: t = 6; break;
                case MarkerTrace.PhaseError: t = 7; break;
                case MarkerTrace.IqPolar: return false;
                case MarkerTrace.SymbolPower: t = 9; break;
                case MarkerTrace.SymbolPowerAverage: t = 10; break;
                default: t = 2; break;
            }
            float[] values = _traces[t].Value;
            if (values == null || index < 0 || index >= values.Length) return false;
            bool code = trace == MarkerTrace.CodeDomainPower || trace == MarkerTrace.CodeDomainError;
            bool ms = ((IEnumParameter<Agilent.SA.Types.RadioDevice>)d["Radio Device"]).Value == Agilent.SA.Types.RadioDevice.MS;
            y = values[index];
            x = code && ms ? index / 2.0 : index;
            return true;
        }

        public event MarkerStateFactory.PeakSearchDelegate OnMarkerMax, OnMarkerMin, OnMarkerNextHigher, OnMarkerNextLower,
            OnMarkerNextLeft, OnMarkerNextRight, OnMarkerPkToPk;
        public event MarkerStateFactory.MarkerDespreadDelegate OnMarkerDespread;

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

        /// <summary>Despreads the code under the given marker (the host's marker command).</summary>
        public void Despread(int marker) {
            if (OnMarkerDespread != null) OnMarkerDespread(marker);
        }

        private volatile bool _updated;

        /// <summary>True once after new results have come in; the view's redraw consumes it.</summary>
        public bool GetStatusForUpdate() {
            if (!_updated)
                return false;
            _updated = false;
            return true;
        }

        private readonly SAListParameterArray<float> _traces;
        private readonly SAListParameter<float> _symbolWidth, _demodBits;

        private void Set(string name, object value) {
            ((IDataObject)DataDictionary[name]).Value = value;
        }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>
        /// Measures one capture. Traces: 0 code domain power and 1 code domain error of each code
        /// (dB), 2 the power by code again (I/Q view), 3 the symbol rate of each code, 4 the active
        /// state of each code (1 above the active set threshold), 5 EVM, 6 magnitude and 7 phase
        /// error against symbol of the selected code, 8 its I/Q symbols (pairs), 9 symbol and 10
        /// chip power, 11 the code number of each position, 12 the error by code again.
        /// </summary>
        public void Compute() {
            lock (DisplaySyncRoot) {
                int len = (int)Number(DisplayNameStrings.BaseCodeLength);
                double threshold = Number(NameStrings.ActiveSetThreshold);
                bool ms = ((IEnumParameter<Agilent.SA.Types.RadioDevice>)DataDictionary["Radio Device"]).Value == Agilent.SA.Types.RadioDevice.MS;
                // Channels: pilot, paging, sync and one traffic channel on the base station; pilot
                // and fundamental on the mobile.
                int[] codes = ms ? new[] { 0, 4 } : new[] { 0, 1, 32 % len, 8 % len };
                double[] powers = ms ? new[] { -3.0, -3.0 } : new[] { -7, -12.3, -16, -10.3 };
                double sigma = 0.02 * (1 + Number("FilterAlpha"));
                Random rnd = new Random((int)Number(NameStrings.PNOffset) * 7919 + len);
                float[] cdp = new float[len], cde = new float[len], rate = new float[len], active = new float[len], code = new float[len];
                double total = 0;
                for (int k = 0; k < len; k++) {
                    int c = Array.IndexOf(codes, k);
                    cdp[k] = (float)(c >= 0 ? powers[c] : -50 + 5 * rnd.NextDouble());
                    cde[k] = (float)(-45 + 20 * Math.Log10(1 + 10 * sigma) + 3 * rnd.NextDouble());
                    rate[k] = (float)(1.2288e6 / len);
                    active[k] = cdp[k] >= threshold ? 1 : 0;
                    code[k] = k;
                    total += Math.Pow(10, cdp[k] / 10);
                }
                int sel = Math.Min((int)Number(NameStrings.CodeNumber), len - 1);
                int symbols = Math.Max(1, 1536 / len) * (int)Number(NameStrings.MeasInterval);
                float[] mag = new float[symbols], phase = new float[symbols], evm = new float[symbols], iq = new float[2 * symbols],
                    symPower = new float[symbols], chipPower = new float[symbols * len];
                double sumEvm = 0, peakEvm = 0, sumMag = 0, sumPhase = 0;
                for (int s = 0; s < symbols; s++) {
                    double ri = rnd.Next(2) == 0 ? -1 : 1, ei = sigma * (rnd.NextDouble() * 2 - 1), eq = sigma * (rnd.NextDouble() * 2 - 1);
                    iq[2 * s] = (float)(ri + ei);
                    iq[2 * s + 1] = (float)eq;
                    mag[s] = (float)(ei * ri * 100);
                    phase[s] = (float)(Math.Atan2(eq * ri, (ri + ei) * ri) * 180 / Math.PI); // from the ideal symbol's phase
                    evm[s] = (float)(Math.Sqrt(ei * ei + eq * eq) * 100);
                    symPower[s] = (float)(cdp[sel] + 20 * Math.Log10(Math.Sqrt((ri + ei) * (ri + ei) + eq * eq)));
                    sumEvm += evm[s] * evm[s];
                    peakEvm = Math.Max(peakEvm, evm[s]);
                    sumMag += mag[s] * mag[s];
                    sumPhase += phase[s] * phase[s];
                }
                for (int k = 0; k < chipPower.Length; k++)
                    chipPower[k] = (float)(10 * Math.Log10(total) + 2 * (rnd.NextDouble() - 0.5));
                float[][] traces = { cdp, cde, cdp, rate, active, evm, mag, phase, iq, symPower, chipPower, code, cde };
                for (int t = 0; t < TraceCount; t++)
                    ((IDataObject)_traces[t]).Value = traces[t];
                float[] widths = new float[len];
                for (int k = 0; k < len; k++) widths[k] = 1;
                ((IDataObject)_symbolWidth).Value = widths;
                // The bits of each symbol: its I bit, then its Q bit.
                float[] bits = new float[2 * symbols];
                for (int s = 0; s < 2 * symbols; s++) bits[s] = iq[s] > 0 ? 0 : 1;
                ((IDataObject)_demodBits).Value = bits;
                bool relative = (MeasResultsType)((IParameter)DataDictionary[NameStrings.MeasType]).Value != MeasResultsType.Absolute;
                double level = Number("ReferenceLevel");
                Set(NameStrings.SresBaseCodeLength, len);
                Set(NameStrings.SresCodeLevel, (int)Math.Round(Math.Log(len, 2)));
                Set(NameStrings.SresCodeNumber, sel);
                Set(NameStrings.SresMeasInterval, (int)Number(NameStrings.MeasInterval));
                Set(NameStrings.SresMeasOffset, (int)Number(NameStrings.MeasOffset));
                Set(NameStrings.SresAvgChannelPower, relative ? cdp[sel] : cdp[sel] + level);
                Set(NameStrings.SresSymbolEvmRms, Math.Sqrt(sumEvm / symbols));
                Set(NameStrings.SresSymbolEvmPeak, peakEvm);
                Set(NameStrings.SresSymbolMagError, Math.Sqrt(sumMag / symbols));
                Set(NameStrings.SresSymbolPhaseError, Math.Sqrt(sumPhase / symbols));
                Set(NameStrings.SresTotalPowerByChip, 10 * Math.Log10(total));
                if (DataDictionary.Contains(NameStrings.MarkerAbsXPosition))
                    for (int m = 0; m < MarkerCount; m++) MarkerFound(m);
                _updated = true;
            }
        }
    }
}
