// Stand-in for the host's combined WLAN measurement: its data dictionary (every name the combined WLAN
// presentation reads: the burst sequence, the transmit power and output spectrum limits, the RF envelope
// scales, the common input settings) and results computed from its own settings: each burst's power is the
// input range less the burst's attenuation, its peak PSD that power over a 20 MHz channel in dBm/MHz; the
// RF envelope holds each burst between its prefix and suffix; the summary manager lists the powers.
using System;
using System.Globalization;
using Agilent.SA.Graph.SAM;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.CombinedWlan {
    public class WlanCombinedMeasurement : MeasurementBase {
        public const int MaxBursts = 12;
        private const double OffPower = -100;
        private readonly SAMManager _manager = new SAMManager();
        private bool _updated = true;
        /// <summary>The standard's output spectrum mask: the limit of each offset A to E (dB).</summary>
        private static readonly double[] Mask = { -20, -28, -40, -45, -50 };

        /// <summary>The kinds of burst a sequence is captured as.</summary>
        public enum BurstType { Burst, Continuous }

        public WlanCombinedMeasurement() : base("Combined WLAN") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            Freq(d, "Center Frequency", 2.412e9, 10e6, 6e9);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 20001);
            Enum(d, "RadioStd", WlanModeParamFactory.RadioStd.W11a);
            Enum(d, "MeasOptimization", WlanModeParamFactory.MeasOptimization.Fast);
            Enum(d, "View Selection", ViewSelect.Results);
            Bool(d, "m_isPausing", false);
            Bool(d, "_EnforceAutoAtten", false);
            Bool(d, "DirtyMarker", false);
            Freq(d, "Preselector Adjust", 0, -500e6, 500e6);
            Bool(d, "ModAccuracyOn", false);
            Bool(d, "TxOutputSpecOn", true);
            Bool(d, "TxOutputLimitState", true);
            Bool(d, "FartherOffsetEnable", false);
            for (int i = 0; i < Mask.Length; i++)
                Rel(d, "TxOutputOffset" + (char)('A' + i) + "Limit", Mask[i], -200, 0);
            Int(d, "TxOutputStartBurst", 1, 1, MaxBursts);
            Int(d, "TxOutputToBurst", 1, 1, MaxBursts);
            Int(d, "NumOfOffset", 1, 1, MaxBursts);
            Int(d, "NumOfRealOffset", 1, 1, MaxBursts);
            d["OutputSemPwr"] = new DoubleParameterArray("OutputSemPwr", 10 * MaxBursts, OffPower, -1000, 1000);
            Bool(d, "TxPowerAverageState", false);
            Bool(d, "TxPowerLimitState", true);
            Amp(d, "TxTotalPowerLimit", 20, -150, 50);
            Double(d, "TxPowerPSDLimit", 10, -150, 50);
            Int(d, "TxPowerStartBurst", 1, 1, MaxBursts);
            Int(d, "TxPowerStopBurst", 1, 1, MaxBursts);
            d["OutputPwr"] = new DoubleParameterArray("OutputPwr", 76, 0, -1000, 1000);
            Bool(d, "PassFail", true);

            // The burst sequence.
            Int(d, "BurstCount", 1, 1, MaxBursts);
            Int(d, "BurstIndex", 1, 1, MaxBursts);
            Enum(d, "BurstType", BurstType.Burst);
            Time(d, "CaptureOffset", 0, 0, 1);
            d["BurstCenterFreqArray"] = new FrequencyParameterArray("BurstCenterFreqArray", MaxBursts, 2.412e9, 10e6, 6e9);
            d["BurstAttenuationArray"] = new RelativeAmplitudeParameterArray("BurstAttenuationArray", MaxBursts, 0, 0, 100);
            d["BurstPrefixArray"] = new TimeParameterArray("BurstPrefixArray", MaxBursts, 10e-6, 0, 1);
            d["BurstLengthArray"] = new TimeParameterArray("BurstLengthArray", MaxBursts, 200e-6, 1e-6, 1);
            d["BurstSuffixArray"] = new TimeParameterArray("BurstSuffixArray", MaxBursts, 10e-6, 0, 1);

            // The RF envelope and its scales.
            d["RfEnvelopeTrace"] = new SAListParameter<float>("RfEnvelopeTrace");
            Int(d, "ActualNumOfSamples", 1, 1, 10000000);
            Time(d, "ActualSampleInterval", 50e-9, 1e-9, 1e-3);
            Freq(d, "SampleInterval", 20e6, 1e3, 100e6);
            Time(d, "XRefLevel_RfEnv", 0, -1, 1);
            Time(d, "XScalePerDiv_RfEnv", 25e-6, 1e-9, 1);
            // The RF envelope graph reads the reference position as a ReferencePosition.
            Enum(d, "XRefPosition_RfEnv", ReferencePosition.Left);
            Bool(d, "XAutoScale_RfEnv", true);
            Amp(d, "YRefLevel_RfEnv", 10, -250, 250);
            Rel(d, "YScalePerDiv_RfEnv", 10, 0.1, 20);
            Enum(d, "YRefPosition_RfEnv", Agilent.SA.Types.YRefPosition.Top);
            Bool(d, "YAutoScale_RfEnv", true);
            d["BarStateArray"] = new BooleanParameterArray("BarStateArray", MaxBursts, false);
            d["BarXStartArray"] = new TimeParameterArray("BarXStartArray", MaxBursts, 0, 0, 1);
            Time(d, "BarWidth", 0, 0, 1);

            _manager.Add(d, "Transmit Power", "Average Output Power", i => SAMManager.ResultText(Number("OutputPwr", 72), "dBm"), i => Number("OutputPwr", 72) <= Number("TxTotalPowerLimit"));
            _manager.Add(d, "Transmit Power", "Maximum Output Power", i => SAMManager.ResultText(Number("OutputPwr", 74), "dBm"), null);
            _manager.Add(d, "Transmit Power", "Average Peak PSD", i => SAMManager.ResultText(Number("OutputPwr", 73), "dBm/MHz"), i => Number("OutputPwr", 73) <= Number("TxPowerPSDLimit"));
            // Each setting of the parameter list under the name it shows and the command that sets it.
            string[] shown = { "Burst Count", "Tx Power Start Burst", "Tx Power Stop Burst", "Tx Total Power Limit", "Tx Power PSD Limit", "Tx Power Limit", "Range" };
            string[] commands = { ":SENSe:BURSt:COUNt", ":SENSe:TXPower:BURSt:STARt", ":SENSe:TXPower:BURSt:STOP", ":CALCulate:TXPower:LIMit:TOTal",
                ":CALCulate:TXPower:LIMit:PSD", ":CALCulate:TXPower:LIMit:STATe", ":SENSe:POWer:RANGe" };
            int row = 0;
            foreach (string name in new[] { "BurstCount", "TxPowerStartBurst", "TxPowerStopBurst", "TxTotalPowerLimit", "TxPowerPSDLimit", "TxPowerLimitState", "RangeInDbm" }) {
                _manager.ScpiCommandTable.Add(commands[row], d[name]);
                ((dynamic)d[name]).DisplayName = shown[row++];
                ((IParameter)d[name]).AfterValueChanged += (s, e) => Compute();
            }
            foreach (string name in new[] { "BurstAttenuationArray", "BurstPrefixArray", "BurstLengthArray", "BurstSuffixArray" })
                for (int k = 0; k < MaxBursts; k++)
                    ((IParameterArray)d[name])[k].AfterValueChanged += (s, e) => Compute();
            Int(d, SAMParameterNameString.SelectedRowNum, 1, 1, _manager.ScpiCommandTable.Count);
            // A view chosen anew draws the present results.
            ((IParameter)d["View Selection"]).AfterValueChanged += (s, e) => _updated = true;
            Compute();
            RememberPresets();
        }

        public SAMManager SAMManager { get { return _manager; } }

        /// <summary>True once after new results have come in; the view's redraw consumes it.</summary>
        public bool GetStatusForUpdate() {
            bool updated = _updated;
            _updated = false;
            return updated;
        }

        /// <summary>Sets the output spectrum limits back to the standard's mask.</summary>
        public void FirePresetMask() {
            for (int i = 0; i < Mask.Length; i++)
                ((IDataObject)DataDictionary["TxOutputOffset" + (char)('A' + i) + "Limit"]).Value = Mask[i];
        }

        private double Number(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }

        private double Number(string name, int index) { return ((IDoubleParameterArray)DataDictionary[name])[index].Value; }

        /// <summary>Each burst's power and peak PSD, their average and maximum over the measured bursts, the
        /// pass or fail against the limits, and the envelope of the sequence.</summary>
        private void Compute() {
            IDataDictionary d = DataDictionary;
            int count = (int)Number("BurstCount");
            int first = Math.Min((int)Number("TxPowerStartBurst"), count), last = Math.Min(Math.Max((int)Number("TxPowerStopBurst"), first), count);
            IDoubleParameterArray power = (IDoubleParameterArray)d["OutputPwr"];
            var atten = (IRelativeAmplitudeParameterArray)d["BurstAttenuationArray"];
            double sum = 0, sumPsd = 0, max = double.MinValue, maxPsd = double.MinValue;
            for (int k = 0; k < MaxBursts; k++) {
                double p = k < count ? Number("RangeInDbm") - atten[k].Value : OffPower;
                double psd = p - 10 * Math.Log10(20);
                power[2 * k].Value = p;
                power[2 * k + 1].Value = psd;
                if (k + 1 >= first && k + 1 <= last) {
                    sum += p; sumPsd += psd; max = Math.Max(max, p); maxPsd = Math.Max(maxPsd, psd);
                }
            }
            int n = last - first + 1;
            power[72].Value = sum / n;
            power[73].Value = sumPsd / n;
            power[74].Value = max;
            power[75].Value = maxPsd;
            ((IBooleanParameter)d["PassFail"]).Value = max <= Number("TxTotalPowerLimit") && maxPsd <= Number("TxPowerPSDLimit");

            double interval = Number("ActualSampleInterval");
            var envelope = new System.Collections.Generic.List<float>();
            for (int k = 0; k < count; k++) {
                double prefix = ((ITimeParameterArray)d["BurstPrefixArray"])[k].Value, length = ((ITimeParameterArray)d["BurstLengthArray"])[k].Value, suffix = ((ITimeParameterArray)d["BurstSuffixArray"])[k].Value;
                int off1 = (int)(prefix / interval), on = (int)(length / interval), off2 = (int)(suffix / interval);
                for (int i = 0; i < off1 + on + off2; i++)
                    envelope.Add((float)(i >= off1 && i < off1 + on ? power[2 * k].Value : OffPower));
            }
            ((SAListParameter<float>)d["RfEnvelopeTrace"]).Value = new SAListValue<float>(envelope.ToArray());
            ((IIntParameter)d["ActualNumOfSamples"]).Value = Math.Max(1, envelope.Count);
            _manager.UpdateResults();
            _updated = true;
        }
    }
}
