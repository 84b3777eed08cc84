// Stand-in for the host's multi-carrier (LTE-Advanced) channel power measurement: the channel power
// with a carrier configuration (count, reference frequency, offsets, bandwidths, each carrier on or
// off) that it hands to the screen as its parameters adapter (CommonParametersAdapterRef). The sweep
// is centred on the carriers (McChpCenterFrequency), and the span takes 1.5 times their RF bandwidth
// while ChpSpanAutoMan is on; from the swept trace come each carrier's power and density in 90 % of
// its bandwidth (the remote results' carrier lists) and the total power of the carriers that are on. The input
// holds each carrier that is on, across its bandwidth at its frequency.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces.MultiCarrier;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class McChpMeasurement : ChpMeasurement, ICommonParametersAdapter {
        public const int MaxCarriers = 5;
        private readonly string _application;
        private readonly FrequencyParameterArray _offsets;
        private readonly FrequencyParameterArray _bandwidths;
        private readonly BooleanParameterArray _states;
        private bool _centering;

        /// <param name="application">The mode the screen runs in (LTEADVFDD, LTEADVTDD), which picks its bar.</param>
        public McChpMeasurement(string application) : base(MeasMode.LTEADV, 60e6, 36e6) {
            _application = application;
            ParentApplication = new Agilent.SA.Application.ModeApplication(this, application);
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "McView", McView.PowerResults);
            GpsaParameters.Enum(d, "CarrierFreqType", McCarrierFreqType.Offset);
            GpsaParameters.Int(d, "NumOfCarriers", 2, 1, MaxCarriers);
            GpsaParameters.Int(d, "SelectedCarrier", 0, 0, MaxCarriers - 1);
            GpsaParameters.Int(d, "CarrierResult", 0, 0, MaxCarriers - 1);
            GpsaParameters.Freq(d, "CarrierRefFreq", 1e9, 0, 50e9);
            GpsaParameters.Freq(d, "McChpCenterFrequency", 1e9, 0, 50e9);
            GpsaParameters.Bool(d, "MeasResultsReady", true);
            _offsets = new FrequencyParameterArray("CarrierFreqOffsetArray", MaxCarriers, 0, -1e9, 1e9);
            _bandwidths = new FrequencyParameterArray("CarrierBWArray", MaxCarriers, 20e6, 1e3, 1e9);
            _states = new BooleanParameterArray("CarrierStateArray", MaxCarriers, true);
            for (int i = 0; i < MaxCarriers; i++)
                _offsets[i].Value = i * 20e6;
            d["CarrierFreqOffsetArray"] = _offsets;
            d["CarrierBWArray"] = _bandwidths;
            d["CarrierStateArray"] = _states;
            d["MEAS/READ/FETC Results"] = new SAListParameterArray<float>("MEAS/READ/FETC Results", 5);
            d["CommonParametersAdapterRef"] = this;

            // A change of the carriers moves the sweep onto them; a new centre frequency moves the carriers with it.
            EventHandler center = (s, e) => CenterOnCarriers();
            foreach (string name in new[] { "NumOfCarriers", "CarrierRefFreq", "ChpSpanAutoMan" })
                ((IDataObject)d[name]).AfterValueChanged += center;
            for (int i = 0; i < MaxCarriers; i++) {
                _offsets[i].AfterValueChanged += center;
                _bandwidths[i].AfterValueChanged += center;
                _states[i].AfterValueChanged += (s, e) => Compute();
            }
            ((IDataObject)d["Center Frequency"]).AfterValueChanged += (s, e) => {
                if (!_centering) CarrierRefFreq.Value += ((IFrequencyParameter)d["Center Frequency"]).Value - McRFBWCenterFreq;
            };
            CenterOnCarriers();
            Start();
        }

        public override string ApplicationName { get { return _application; } }

        private void CenterOnCarriers() {
            IDataDictionary d = DataDictionary;
            _centering = true;
            try {
                ((IFrequencyParameter)d["McChpCenterFrequency"]).Value = McRFBWCenterFreq;
                ((IFrequencyParameter)d["Center Frequency"]).Value = McRFBWCenterFreq;
                if (((IBooleanParameter)d["ChpSpanAutoMan"]).Value)
                    ((IFrequencyParameter)d["Span"]).Value = 1.5 * McRFBW;
            } finally {
                _centering = false;
            }
            Compute();
        }

        protected override void ComputeResults(double[] dbm, double start, double span) {
            IDataDictionary d = DataDictionary;
            int n = NumOfCarriers.Value;
            float[] power = new float[n], psd = new float[n];
            double total = 0, integ = 0;
            for (int i = 0; i < n; i++) {
                double bw = CarrierChpIntegBw(i), f = CarrierFreq(i);
                double p = BandPower(dbm, start, span, f - bw / 2, f + bw / 2);
                power[i] = (float)p;
                psd[i] = (float)Psd(p, bw);
                if (!CarrierState(i)) continue;
                total += Math.Pow(10, p / 10);
                integ += bw;
            }
            SAListParameterArray<float> results = (SAListParameterArray<float>)d["MEAS/READ/FETC Results"];
            results[(int)ChannelPowerResult.CarrierPower].Value = power;
            results[(int)ChannelPowerResult.CarrierPsd].Value = psd;
            double totalDbm = total > 0 ? 10 * Math.Log10(total) : -200;
            ((IDoubleParameter)d["ChannelPowerResult"]).Value = totalDbm;
            ((IDoubleParameter)d["PowerSpecralDensityResult"]).Value = integ > 0 ? Psd(totalDbm, integ) : double.NaN;
        }

        /// <summary>The input: each carrier that is on, at its frequency across its bandwidth.</summary>
        protected override double Carrier(double f) {
            return CarriersLevel(f, this);
        }

        public IIntParameter NumOfCarriers { get { return (IIntParameter)DataDictionary["NumOfCarriers"]; } }
        public IIntParameter SelectedCarrier { get { return (IIntParameter)DataDictionary["SelectedCarrier"]; } }
        public IFrequencyParameter CarrierRefFreq { get { return (IFrequencyParameter)DataDictionary["CarrierRefFreq"]; } }
        public IFrequencyParameterArray CarrierFreqOffsetArray { get { return _offsets; } }
        public IBooleanParameterArray CarrierStateArray { get { return _states; } }
        public bool PsdVisible { get { return true; } }
        public bool IsAllocationContiguous { get { return true; } }
        public bool AggregatedChanBwSupported { get { return true; } }
        public bool PowerSummaryVisible { get { return true; } }
        public int NumParameterSets { get { return 0; } }
        public IDataObject DemodLteBw(int paramSet) { return null; }

        public double CarrierFreq(int carrier) { return CarrierRefFreq.Value + _offsets[carrier].Value; }
        public double CarrierBW(int carrier) { return _bandwidths[carrier].Value; }
        public string CarrierBWText(int carrier) { return Text(CarrierBW(carrier)); }
        public double CarrierChpIntegBw(int carrier) { return 0.9 * CarrierBW(carrier); }
        public string CarrierChpIntegBwText(int carrier) { return Text(CarrierChpIntegBw(carrier)); }
        public string CarrierRRCFilterStateText(int carrier) { return "Off"; }
        public double CarrierSEMIntegBW(int carrier) { return CarrierChpIntegBw(carrier); }
        public string CarrierSEMIntegBWText(int carrier) { return CarrierChpIntegBwText(carrier); }
        public IFrequencyParameter RFBWCenterFrequencyParameter(IDataDictionary data) { return (IFrequencyParameter)data["Center Frequency"]; }
        public bool CarrierState(int carrier) { return carrier < NumOfCarriers.Value && _states[carrier].Value; }
        public string CarrierName(int carrier) { return "C" + (carrier + 1); }
        public string CarrierAttributeAnnotation(int carrier) { return CarrierName(carrier); }
        public string CarrierRadioFormat(int carrier) { return "LTE"; }
        public string CarrierParamSetName(int carrier) { return ""; }
        public string CarrierAbsFreqFormattedValue(int carrier) { return Text(CarrierFreq(carrier)); }
        public int CarrierSubblockIndex(int carrier) { return 1; }

        private static string Text(double hz) {
            return NumericStringFormatter.ToFourDigitsString(hz) + " " + NumericStringFormatter.FreqUnitString(hz);
        }

        /// <summary>The carriers' RF bandwidth: from the lowest carrier edge to the highest.</summary>
        public double McRFBW { get { return High() - Low(); } }
        public double McRFBWCenterFreq { get { return (High() + Low()) / 2; } }
        public double SubblockCenterFreq(int subblock) { return McRFBWCenterFreq; }
        public double SubblockBw(int subblock) { return McRFBW; }
        public double SubblockGap(int subblock) { return 0; }

        private double Low() {
            double low = double.MaxValue;
            for (int i = 0; i < NumOfCarriers.Value; i++) low = Math.Min(low, CarrierFreq(i) - CarrierBW(i) / 2);
            return low;
        }

        private double High() {
            double high = double.MinValue;
            for (int i = 0; i < NumOfCarriers.Value; i++) high = Math.Max(high, CarrierFreq(i) + CarrierBW(i) / 2);
            return high;
        }
    }
}
