// Stand-in for the host's multi-carrier (LTE-Advanced FDD/TDD) ACP measurement: the ACP measurement
// with a carrier configuration (count, reference frequency, offsets, bandwidths, each carrier on or
// off) that it hands to the screen as its parameters adapter (CommonParametersAdapterRef) and as its
// carrier information. The sweep is centred on the carriers; from the swept trace come each
// carrier's power in 90 % of its bandwidth, the total of the carriers that are on, the reference
// power the PowerReferenceType chooses (left and right carriers, the strongest, a carrier by number,
// a manual power, or the carriers together), and each offset's lower power measured from the
// leftmost carrier and upper power from the rightmost, relative to that reference and tested
// against its limit. The span that takes in every offset is its RequiredSpan; Apply Carrier Config
// to Offsets/Limits places the offsets by the first carrier's bandwidth. The input holds each carrier that is on.
using System;
using System.Collections.Generic;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Agilent.SA.Measurements.PowerRefTypeStateFactory;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr {
    public class McAcprMeasurement : AcprMeasurement, ICommonParametersAdapter, IMcAcpCarrierInfoCollection, IAcprSpanCalculation {
        public const int MaxCarriers = 5;
        private bool _centering;

        /// <param name="tdd">Whether the screen is the TDD one (its assumed adjacent channels are TD-SCDMA kinds).</param>
        public McAcprMeasurement(bool tdd) : this(tdd, MeasMode.LTEADV) {
        }

        protected McAcprMeasurement(bool tdd, MeasMode mode) : base(mode) {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "CommonAcprViewSelection", CommonAcprViewSelection.AcPerformance);
            GpsaParameters.Enum(d, "CarrierFreqType", McCarrierFreqType.Offset);
            if (tdd) GpsaParameters.Enum(d, "AssumedAdjChannels", LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE);
            else GpsaParameters.Enum(d, "AssumedAdjChannels", LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE);
            GpsaParameters.Int(d, "NumOfCarriers", 2, 1, MaxCarriers);
            GpsaParameters.Int(d, "SelectedCarrier", 0, 0, MaxCarriers - 1);
            GpsaParameters.Freq(d, "CarrierRefFreq", 1e9, 0, 50e9);
            var offsets = new FrequencyParameterArray("CarrierFreqOffsetArray", MaxCarriers, 0, -1e9, 1e9);
            for (int i = 0; i < MaxCarriers; i++) offsets[i].Value = i * 20e6;
            d["CarrierFreqOffsetArray"] = offsets;
            d["CarrierBWArray"] = new FrequencyParameterArray("CarrierBWArray", MaxCarriers, 20e6, 1e3, 1e9);
            d["CarrierStateArray"] = new BooleanParameterArray("CarrierStateArray", MaxCarriers, true);
            d["CommonParametersAdapterRef"] = this;
            d["ApplyCarrConfToOffsLimitForAcp"] = new ImmediateAction("ApplyCarrConfToOffsLimitForAcp", new Action(ApplyCarrierConfigToOffsets));
            foreach (IParameter p in (IParameterArray)d["PowerReferenceType"]) ((IEnumParameter)p).Value = PowerRefType.Lr;
            d["AcpInnerOffsetFreqDefineArray"] = new EnumParameterArray("AcpInnerOffsetFreqDefineArray", DEVICE_NUM, typeof(InnerOffsetFreqDefineType), InnerOffsetFreqDefineType.SubblockEdgeToMeasBwCenter);
            foreach (string set in new[] { "BS", "MS" }) {
                // The inner offsets (in a gap between carrier blocks) of each set, as the outer ones.
                d["AcpInnerOffsetFrequencyArray_" + set] = new FrequencyParameterArray("AcpInnerOffsetFrequencyArray_" + set, OFFSET_NUM, 2.5e6, 0, 1e9);
                d["AcpInnerOffsetIntegrationBandwidthArray_" + set] = new FrequencyParameterArray("AcpInnerOffsetIntegrationBandwidthArray_" + set, OFFSET_NUM, 3.84e6, 100, 1e9);
                d["AcpInnerOffsetFrequencyStateArray" + set] = new BooleanParameterArray("AcpInnerOffsetFrequencyStateArray" + set, OFFSET_NUM, false);
                d["AcpInnerOffsetSideArray" + set] = new EnumParameterArray("AcpInnerOffsetSideArray" + set, OFFSET_NUM, typeof(OffsetSideSelection), OffsetSideSelection.Both);
                d["AcpInnerOffsetMethodArray" + set] = new BooleanParameterArray("AcpInnerOffsetMethodArray" + set, OFFSET_NUM, false);
                d["AcpInnerOffsetCarrierRelativeLimitArray" + set] = new RelativeAmplitudeParameterArray("AcpInnerOffsetCarrierRelativeLimitArray" + set, OFFSET_NUM, -45, -200, 200);
                d["AcpInnerOffsetPsdRelativeLimitArray" + set] = new RelativeAmplitudeParameterArray("AcpInnerOffsetPsdRelativeLimitArray" + set, OFFSET_NUM, -45, -200, 200);
                d["AcpInnerOffsetAbsoluteLimitArray" + set] = new AmplitudeParameterArray("AcpInnerOffsetAbsoluteLimitArray" + set, OFFSET_NUM, 0, -200, 100);
                d["AcpInnerOffsetFailConditionArray" + set] = new EnumParameterArray("AcpInnerOffsetFailConditionArray" + set, OFFSET_NUM, typeof(FailCondition), FailCondition.Relative);
                d["AcpInnerOffsetFilterAlphaArray" + set] = new DoubleParameterArray("AcpInnerOffsetFilterAlphaArray" + set, OFFSET_NUM, 0.22, 0.01, 1);
                GpsaParameters.SetEach((IParameterArray)d["AcpOffsetFrequencyArray_" + set], 20e6, 40e6);
                GpsaParameters.SetEach((IParameterArray)d["AcpOffsetIntegrationBandwidthArray_" + set], 18e6, 18e6);
            }
            // A change of the carriers moves the sweep onto them; a new centre frequency moves the carriers with it.
            EventHandler center = (s, e) => CenterOnCarriers();
            foreach (string name in new[] { "NumOfCarriers", "CarrierRefFreq" }) ((IDataObject)d[name]).AfterValueChanged += center;
            foreach (string name in new[] { "CarrierFreqOffsetArray", "CarrierBWArray", "CarrierStateArray" })
                foreach (IParameter p in (IParameterArray)d[name]) p.AfterValueChanged += center;
            ((IDataObject)d["Center Frequency"]).AfterValueChanged += (s, e) => {
                if (!_centering) CarrierRefFreq.Value += ((IFrequencyParameter)d["Center Frequency"]).Value - McRFBWCenterFreq;
            };
            foreach (string name in new[] { "PowerReferenceType", "CarrierIndex" })
                foreach (IParameter p in (IParameterArray)d[name]) p.AfterValueChanged += (s, e) => Compute();
            // The graph is centred on the carriers' RF bandwidth.
            GpsaParameters.Freq(d, "McAcpCenterFrequency", McRFBWCenterFreq, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            ((IDataObject)d["Center Frequency"]).AfterValueChanged += (s, e) => ((IFrequencyParameter)d["McAcpCenterFrequency"]).Value = McRFBWCenterFreq;
            ((IFrequencyParameter)d["Span"]).Value = RequiredSpan();
            CenterOnCarriers();
        }

        private void CenterOnCarriers() {
            _centering = true;
            try {
                ((IFrequencyParameter)DataDictionary["Center Frequency"]).Value = McRFBWCenterFreq;
            } finally {
                _centering = false;
            }
            Compute();
        }

        private string Set {
            get { return (Agilent.SA.Types.RadioDevice)((IDataObject)DataDictionary["Radio Device"]).Value == Agilent.SA.Types.RadioDevice.Ms ? "MS" : "BS"; }
        }

        /// <summary>The span from the lowest offset's lower edge to the highest offset's upper edge, with the carriers between.</summary>
        public double RequiredSpan() {
            IDataDictionary d = DataDictionary;
            double reach = 0;
            for (int i = 0; i < OFFSET_NUM; i++)
                if (((IBooleanParameterArray)d["AcpOffsetFrequencyStateArray" + Set])[i].Value)
                    reach = Math.Max(reach, ((IDoubleParameterArray)d["AcpOffsetFrequencyArray_" + Set])[i].Value
                        + ((IDoubleParameterArray)d["AcpOffsetIntegrationBandwidthArray_" + Set])[i].Value / 2);
            return CarrierFreq(NumOfCarriers.Value - 1) - CarrierFreq(0) + 2 * Math.Max(reach, CarrierBW(0));
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            if (!d.Contains("CarrierBWArray")) return;
            int n = NumOfCarriers.Value, device = (int)((IDataObject)d["Radio Device"]).Value;
            var carriers = new ICarrierResultsHolder[n];
            double total = 0, width = 0;
            int left = -1, right = -1, max = -1;
            for (int i = 0; i < n; i++) {
                double bw = CarrierChpIntegBw(i), f = CarrierFreq(i);
                double p = CarrierState(i) ? BandPower(dbm, start, span, f - bw / 2, f + bw / 2) : double.NaN;
                carriers[i] = new AcpResultsHolder.Carrier { ResultPower = p, IntegBW = bw, Filter = "Off", PsdInDbmPerHz = p - 10 * Math.Log10(bw) };
                if (!CarrierState(i)) continue;
                total += Math.Pow(10, p / 10);
                width += bw;
                if (left < 0) left = i;
                right = i;
                if (max < 0 || p > carriers[max].ResultPower) max = i;
            }
            double totalDbm = total > 0 ? 10 * Math.Log10(total) : double.NaN;
            // The reference of the lower offsets (left) and of the upper ones (right): power and bandwidth.
            PowerRefType type = ReferenceType((PowerRefType)((IEnumParameterArray)d["PowerReferenceType"])[device].Value);
            int byNumber = ((IIntParameterArray)d["CarrierIndex"])[device].Value - 1;
            double leftPower, rightPower, leftBw, rightBw;
            if (type == PowerRefType.Lr) {
                Reference(carriers, left, out leftPower, out leftBw);
                Reference(carriers, right, out rightPower, out rightBw);
            } else if (type == PowerRefType.MaxPower || type == PowerRefType.MaxPowerInSubBlock || type == PowerRefType.CarrierIndex) {
                Reference(carriers, type == PowerRefType.CarrierIndex ? (byNumber < n && CarrierState(byNumber) ? byNumber : -1) : max, out leftPower, out leftBw);
                rightPower = leftPower; rightBw = leftBw;
            } else if (type == PowerRefType.ManualPower) {
                leftPower = rightPower = ((IDoubleParameterArray)d["AcpPowerReferenceArray"])[device].Value;
                leftBw = rightBw = width;
            } else {
                leftPower = rightPower = totalDbm;
                leftBw = rightBw = width;
            }
            LeftmostRefResult = new AcpSingleRefCarrierResult { RefIndex = type == PowerRefType.Lr ? left : max };
            RightmostRefResult = new AcpSingleRefCarrierResult { RefIndex = type == PowerRefType.Lr ? right : max };
            ReferencePower = leftPower;
            double mhz = (Agilent.SA.Types.PowerSpectralDensityUnit)((IDataObject)d["PSD Unit"]).Value == Agilent.SA.Types.PowerSpectralDensityUnit.PerHz ? 0 : 60;
            ScpiRes1 = new[] { leftPower, rightPower, leftPower - 10 * Math.Log10(leftBw) + mhz, rightPower - 10 * Math.Log10(rightBw) + mhz, totalDbm };

            var freqs = (IDoubleParameterArray)d["AcpOffsetFrequencyArray_" + Set];
            var bws = (IDoubleParameterArray)d["AcpOffsetIntegrationBandwidthArray_" + Set];
            var states = (IBooleanParameterArray)d["AcpOffsetFrequencyStateArray" + Set];
            var limits = (IDoubleParameterArray)d["AcpOffsetCarrierRelativeLimitArray" + Set];
            var offsets = new List<IOffsetResultsHolder>();
            var powers = new List<double>();
            bool pass = true;
            BarDataResult.BarDataCollection.Clear();
            for (int i = 0; i < n; i++) {
                AddCarrierBar(powers, CarrierFreq(i), CarrierChpIntegBw(i), carriers[i].ResultPower);
            }
            double low = CarrierFreq(0), high = CarrierFreq(n - 1);
            for (int i = 0; i < OFFSET_NUM; i++) {
                if (!states[i].Value) continue;
                double f = freqs[i].Value, bw = bws[i].Value;
                double lower = BandPower(dbm, start, span, low - f - bw / 2, low - f + bw / 2);
                double upper = BandPower(dbm, start, span, high + f - bw / 2, high + f + bw / 2);
                double density = 10 * Math.Log10(bw);
                var o = new AcpResultsHolder.OffsetPair {
                    Offset = (Offset)i, OffsetFrequency = f, IntegBw = bw, Filter = "Off",
                    LowerDBm = lower, UpperDBm = upper, LowerDBc = lower - leftPower, UpperDBc = upper - rightPower,
                    LowerAbsPsd = lower - density, UpperAbsPsd = upper - density,
                    LowerRelPsdInDB = lower - density - (leftPower - 10 * Math.Log10(leftBw)), UpperRelPsdInDB = upper - density - (rightPower - 10 * Math.Log10(rightBw)),
                    LowerRefPowerDBm = leftPower, UpperRefPowerDBm = rightPower,
                    LowerRefPsdDBmPerHz = leftPower - 10 * Math.Log10(leftBw), UpperRefPsdDBmPerHz = rightPower - 10 * Math.Log10(rightBw),
                    LowerReferenceCarrierIndices = new[] { LeftmostRefResult.RefIndex + 1 }, UpperReferenceCarrierIndices = new[] { RightmostRefResult.RefIndex + 1 },
                };
                o.LowerTestPass = !(o.LowerDBc > limits[i].Value);
                o.UpperTestPass = !(o.UpperDBc > limits[i].Value);
                pass &= o.LowerTestPass && o.UpperTestPass;
                offsets.Add(o);
                AddCarrierBar(powers, low - f, bw, lower);
                AddCarrierBar(powers, high + f, bw, upper);
            }
            var results = (AcpResultsHolder)AcpResults;
            results.CarrierResults = carriers;
            results.OffsetResults = offsets.ToArray();
            // Inner-offset results are always left empty here, although the inner offset
            // parameters are set up, and every carrier is put in subblock 1 of a contiguous
            // allocation. The instrument's multi-carrier ACP instead measures the inner offsets
            // that fall in the gaps of a non-contiguous carrier allocation.
            results.InnerOffsetResults = new IOffsetResultsHolder[0];
            results.TotalCarrierPower = totalDbm;
            results.TotalCarrierWidth = width;
            results.PsdReference = totalDbm - 10 * Math.Log10(width);
            results.AllPowerResults = powers.ToArray();
            LimitTestResult.Value = pass;
            _info = new McAcpCarrierInfo {
                NumberOfCarriers = n, CarriersFreqOffset = CarrierFreqOffsetArray, RFBW = McRFBW,
                NumberOfActiveCarriers = carriers.Length - Array.FindAll(carriers, c => double.IsNaN(c.ResultPower)).Length, AggregatedChanMeasBw = width,
                McAcpCarrierInfoList = Array.ConvertAll(new int[n], i => (McAcpCarrierInfo.Carrier)null),
            };
            for (int i = 0; i < n; i++)
                _info.McAcpCarrierInfoList[i] = new McAcpCarrierInfo.Carrier {
                    CarrierAbsFreqFormattedValue = CarrierAbsFreqFormattedValue(i), ACPMeasNoiseBWText = CarrierChpIntegBwText(i),
                    RRCFilterStateText = CarrierRRCFilterStateText(i), MeasureOn = CarrierState(i), SubBlockIndex = CarrierSubblockIndex(i),
                };
        }

        /// <summary>The reference kind that a PowerReferenceType value names (the multi-carrier menu's own values).</summary>
        protected virtual PowerRefType ReferenceType(PowerRefType type) {
            return type;
        }

        /// <summary>Apply Carrier Config to Offsets/Limits: offset n of the current set moves to n times the first carrier's
        /// bandwidth from the edge carrier and is measured in that carrier's integration bandwidth.</summary>
        private void ApplyCarrierConfigToOffsets() {
            var freqs = (IDoubleParameterArray)DataDictionary["AcpOffsetFrequencyArray_" + Set];
            var bws = (IDoubleParameterArray)DataDictionary["AcpOffsetIntegrationBandwidthArray_" + Set];
            for (int i = 0; i < OFFSET_NUM; i++) {
                freqs[i].Value = (i + 1) * CarrierBW(0);
                bws[i].Value = CarrierChpIntegBw(0);
            }
        }

        private static void Reference(ICarrierResultsHolder[] carriers, int index, out double power, out double bw) {
            power = index < 0 ? double.NaN : carriers[index].ResultPower;
            bw = index < 0 ? double.NaN : carriers[index].IntegBW;
        }

        private void AddCarrierBar(List<double> powers, double x, double bw, double power) {
            int index = powers.Count;
            powers.Add(power);
            BarDataResult.BarDataCollection[index] = new ResultBarDataHolder { Index = index, xPosition = x, IntegBw = bw, ReadoutValue = power, MarginPercent = 10 };
        }

        private McAcpCarrierInfo _info = new McAcpCarrierInfo();
        public McAcpCarrierInfo CurrentCarrierInfo { get { return _info; } }

        public IIntParameter NumOfCarriers { get { return (IIntParameter)DataDictionary["NumOfCarriers"]; } }
        public IIntParameter SelectedCarrier { get { return (IIntParameter)DataDictionary["SelectedCarrier"]; } }
        public IFrequencyParameter CarrierRefFreq { get { return (IFrequencyParameter)DataDictionary["CarrierRefFreq"]; } }
        public IFrequencyParameterArray CarrierFreqOffsetArray { get { return (IFrequencyParameterArray)DataDictionary["CarrierFreqOffsetArray"]; } }
        public IBooleanParameterArray CarrierStateArray { get { return (IBooleanParameterArray)DataDictionary["CarrierStateArray"]; } }
        public bool PsdVisible { get { return true; } }
        public bool IsAllocationContiguous { get { return true; } }
        public bool PowerSummaryVisible { get { return true; } }
        public bool AggregatedChanBwSupported { get { return true; } }
        public int NumParameterSets { get { return 0; } }
        public IDataObject DemodLteBw(int paramSet) { return null; }
        /// <summary>The input: each carrier that is on, at its frequency across its bandwidth (the ACP carrier until they are set up).</summary>
        protected override double Carrier(double f) {
            return DataDictionary["CarrierStateArray"] == null ? base.Carrier(f) : CarriersLevel(f, this);
        }

        public double CarrierFreq(int carrier) { return CarrierRefFreq.Value + CarrierFreqOffsetArray[carrier].Value; }
        public double CarrierBW(int carrier) { return ((IDoubleParameterArray)DataDictionary["CarrierBWArray"])[carrier].Value; }
        public string CarrierBWText(int carrier) { return Text(CarrierBW(carrier)); }
        public double CarrierChpIntegBw(int carrier) { return 0.9 * CarrierBW(carrier); }
        public string CarrierChpIntegBwText(int carrier) { return Text(CarrierChpIntegBw(carrier)); }
        public string CarrierRRCFilterStateText(int carrier) { return "Off"; }
        public double CarrierSEMIntegBW(int carrier) { return CarrierChpIntegBw(carrier); }
        public string CarrierSEMIntegBWText(int carrier) { return CarrierChpIntegBwText(carrier); }
        public IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary data) { return (IFrequencyParameter)data["Center Frequency"]; }
        public bool CarrierState(int carrier) { return carrier >= 0 && carrier < NumOfCarriers.Value && CarrierStateArray[carrier].Value; }
        public string CarrierName(int carrier) { return "C" + (carrier + 1); }
        public string CarrierAttributeAnnotation(int carrier) { return CarrierName(carrier); }
        public string CarrierRadioFormat(int carrier) { return "LTE"; }
        public string CarrierParamSetName(int carrier) { return ""; }
        public string CarrierAbsFreqFormattedValue(int carrier) { return Text(CarrierFreq(carrier)); }
        public int CarrierSubblockIndex(int carrier) { return 1; }
        public double SubblockCenterFreq(int subblock) { return McRFBWCenterFreq; }
        public double SubblockBw(int subblock) { return McRFBW; }
        public double SubblockGap(int subblock) { return 0; }

        /// <summary>The carriers' RF bandwidth: from the lowest carrier edge to the highest.</summary>
        public double McRFBW { get { return CarrierFreq(NumOfCarriers.Value - 1) + CarrierBW(NumOfCarriers.Value - 1) / 2 - (CarrierFreq(0) - CarrierBW(0) / 2); } }
        public double McRFBWCenterFreq { get { return (CarrierFreq(NumOfCarriers.Value - 1) + CarrierBW(NumOfCarriers.Value - 1) / 2 + CarrierFreq(0) - CarrierBW(0) / 2) / 2; } }

        private static string Text(double hz) {
            return NumericStringFormatter.ToFourDigitsString(hz) + " " + NumericStringFormatter.FreqUnitString(hz);
        }
    }
}
