// Stand-in for the host's multi-carrier monitor spectrum: the monitor spectrum with a carrier
// configuration (count, reference frequency, offsets and bandwidths, in one or two sub-blocks) that
// it hands to the screen as its parameters adapter (CommonParametersAdapterRef). Sub-blocks, RF
// bandwidth and gap are worked out from the carriers; Adjust Span sets the span to the RF bandwidth.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    /// <summary>
    /// Models a carrier set of up to 12 carriers for the monitor spectrum and serves as the
    /// screen's carrier adapter, stored under CommonParametersAdapterRef. The constructor registers
    /// the carrier count, reference frequency, offsets (preset 20 MHz apart), bandwidths (20 MHz)
    /// and sub-block numbers (1 or 2). A change to the count, the reference, any offset or any
    /// bandwidth sweeps again. Carrier adds the linear power of the first NumOfCarriers carriers at
    /// f, giving -200 when none contribute. Edges finds the lowest and highest carrier edges, for
    /// one sub-block or for all (0), and the RF bandwidth, sub-block figures and gap come from
    /// those edges. For example, the preset pair around 1 GHz spans 990 to 1030 MHz, so the RF
    /// bandwidth is 40 MHz centred at 1010 MHz, which Adjust Span copies to Center Frequency and
    /// Span.
    /// </summary>
    public class McMonitorSpectrum : MonitorSpecMeasurement, ICommonParametersAdapter {
        public const int MaxCarriers = 12;

        private readonly FrequencyParameterArray _offsets;
        private readonly FrequencyParameterArray _bandwidths;
        private readonly IntParameterArray _subblocks;

        public McMonitorSpectrum() {
            IDataDictionary d = DataDictionary;
            Enum(d, "McMonitorSpecViewSelection", McViewSelection.ResultTrace);
            Bool(d, "McMonitorSpecCarrierAttribute", true);
            Bool(d, "McMonitorSpecSubBlockAttribute", false);
            Enum(d, "CarrierFreqType", McCarrierFreqType.RelativeToCenter);
            Int(d, "NumOfCarriers", 2, 1, MaxCarriers);
            Int(d, "SelectedCarrier", 0, 0, MaxCarriers - 1);
            Freq(d, "CarrierRefFreq", 1e9, 0, 50e9);
            _offsets = new FrequencyParameterArray("CarrierFreqOffsetArray", MaxCarriers, 0, -1e9, 1e9);
            _bandwidths = new FrequencyParameterArray("CarrierBWArray", MaxCarriers, 20e6, 1e3, 1e9);
            _subblocks = new IntParameterArray("CarrierSubblockArray", MaxCarriers, 1, 1, 2);
            for (int i = 0; i < MaxCarriers; i++)
                _offsets[i].Value = i * 20e6;
            d["CarrierFreqOffsetArray"] = _offsets;
            d["CarrierBWArray"] = _bandwidths;
            d["CarrierSubblockArray"] = _subblocks;
            d["CommonParametersAdapterRef"] = this;
            // The carriers are the input: a change of them sweeps again.
            NumOfCarriers.AfterValueChanged += (s, e) => Compute();
            CarrierRefFreq.AfterValueChanged += (s, e) => Compute();
            for (int i = 0; i < MaxCarriers; i++) {
                _offsets[i].AfterValueChanged += (s, e) => Compute();
                _bandwidths[i].AfterValueChanged += (s, e) => Compute();
            }
            GpsaParameters.RememberPresets(d);
            Compute();
        }

        /// <summary>The TDD multi-carrier monitor: the analysis slot and each component carrier's
        /// uplink/downlink allocation, which its measurement bar shows.</summary>
        public McMonitorSpectrum(LteDuplexDivisionMode duplex) : this() {
            IDataDictionary d = DataDictionary;
            Enum(d, "DemodLTEDuplexMode", duplex);
            Enum(d, "AnalysisSlot", TddLteAnalysisSlotSelection.TS0);
            d["ModeUlDlAlloc"] = new EnumParameterArray("ModeUlDlAlloc", 5, typeof(LteUlDlAllocationType), LteUlDlAllocationType.Type0Config);
            RememberPresets(d);
        }

        /// <summary>The input: each carrier that is on, at its frequency across its bandwidth.</summary>
        protected override double Carrier(double f) {
            double sum = 0;
            if (_bandwidths == null) return -200;
            for (int i = 0; i < NumOfCarriers.Value; i++)
                if (CarrierState(i)) sum += Math.Pow(10, CarrierLevel(f, CarrierFreq(i), CarrierBW(i)) / 10);
            return sum > 0 ? 10 * Math.Log10(sum) : -200;
        }

        /// <summary>The span takes the carriers' RF bandwidth, around its centre.</summary>
        public void AdjustSpanToCarrierConfig() {
            ((IFrequencyParameter)DataDictionary["Center Frequency"]).Value = McRFBWCenterFreq;
            ((IFrequencyParameter)DataDictionary["Span"]).Value = McRFBW;
        }

        public IIntParameter NumOfCarriers { get { return (IIntParameter)DataDictionary["NumOfCarriers"]; } }
        public IIntParameter SelectedCarrier { get { return (IIntParameter)DataDictionary["SelectedCarrier"]; } }
        public IFrequencyParameter CarrierRefFreq { get { return (IFrequencyParameter)DataDictionary["CarrierRefFreq"]; } }
        public IFrequencyParameterArray CarrierFreqOffsetArray { get { return _offsets; } }
        public bool PsdVisible { get { return false; } }

        public bool IsAllocationContiguous {
            get {
                for (int i = 0; i < NumOfCarriers.Value; i++)
                    if (_subblocks[i].Value != 1) return false;
                return true;
            }
        }

        private double Low(int i) { return CarrierRefFreq.Value + _offsets[i].Value - _bandwidths[i].Value / 2; }
        private double High(int i) { return CarrierRefFreq.Value + _offsets[i].Value + _bandwidths[i].Value / 2; }

        /// <summary>The lowest and highest edge of the carriers of a sub-block (0: all carriers).</summary>
        private void Edges(int subblock, out double low, out double high) {
            low = double.NaN;
            high = double.NaN;
            for (int i = 0; i < NumOfCarriers.Value; i++) {
                if (subblock != 0 && _subblocks[i].Value != subblock) continue;
                if (double.IsNaN(low) || Low(i) < low) low = Low(i);
                if (double.IsNaN(high) || High(i) > high) high = High(i);
            }
        }

        public double McRFBW { get { double l, h; Edges(0, out l, out h); return h - l; } }
        public double McRFBWCenterFreq { get { double l, h; Edges(0, out l, out h); return (h + l) / 2; } }
        public double CarrierBW(int carrier) { return _bandwidths[carrier].Value; }
        public string CarrierBWText(int carrier) { return NumericStringFormatter.ToFourDigitsString(CarrierBW(carrier)) + " " + NumericStringFormatter.FreqUnitString(CarrierBW(carrier)); }
        public bool CarrierState(int carrier) { return carrier < NumOfCarriers.Value; }
        public string CarrierName(int carrier) { return "C" + (carrier + 1); }
        public string CarrierAttributeAnnotation(int carrier) { return CarrierName(carrier); }
        public string CarrierRadioFormat(int carrier) { return ""; }
        public string CarrierParamSetName(int carrier) { return ""; }

        public string CarrierAbsFreqFormattedValue(int carrier) {
            double f = CarrierRefFreq.Value + _offsets[carrier].Value;
            return NumericStringFormatter.DoubleToFrequencyString(f) + " " + NumericStringFormatter.FreqUnitString(f);
        }

        public int CarrierSubblockIndex(int carrier) { return _subblocks[carrier].Value; }
        public double SubblockCenterFreq(int subblock) { double l, h; Edges(subblock, out l, out h); return double.IsNaN(l) ? 0 : (h + l) / 2; }
        public double SubblockBw(int subblock) { double l, h; Edges(subblock, out l, out h); return double.IsNaN(l) ? 0 : h - l; }

        /// <summary>The gap between sub-block 1's top edge and sub-block 2's bottom edge.</summary>
        public double SubblockGap(int subblock) {
            double l1, h1, l2, h2;
            Edges(1, out l1, out h1);
            Edges(2, out l2, out h2);
            return double.IsNaN(h1) || double.IsNaN(l2) ? 0 : Math.Max(0, l2 - h1);
        }

        // The channel power screens' carrier settings: each carrier on, integrated over its bandwidth, no RRC filter, no LTE parameter set.
        public IBooleanParameterArray CarrierStateArray { get; } = new BooleanParameterArray("CarrierStateArray", MaxCarriers, true);
        public int NumParameterSets { get { return 0; } }
        public IDataObject DemodLteBw(int paramSet) { return null; }
        public double CarrierFreq(int carrier) { return CarrierRefFreq.Value + _offsets[carrier].Value; }
        public double CarrierChpIntegBw(int carrier) { return CarrierBW(carrier); }
        public string CarrierChpIntegBwText(int carrier) { return CarrierBWText(carrier); }
        public string CarrierRRCFilterStateText(int carrier) { return "Off"; }
        public bool AggregatedChanBwSupported { get { return true; } }
        public bool PowerSummaryVisible { get { return false; } }
        public double CarrierSEMIntegBW(int carrier) { return CarrierBW(carrier); }
        public string CarrierSEMIntegBWText(int carrier) { return CarrierBWText(carrier); }
        public IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary data) { return (IFrequencyParameter)data["Center Frequency"]; }
    }
}
