// Stand-in for the host's combined fixed WiMAX measurement: its data dictionary (every name the combined fixed
// WiMAX presentation reads: the burst sequence, the transmit power and output spectrum settings, the RF envelope
// scales, the common input settings) and results computed from its own settings: each burst's power is the
// input range less the burst's attenuation, its peak PSD that power over the profile's bandwidth in dBm/MHz;
// the RF envelope holds each burst between its prefix and suffix; the summary manager lists the powers.
using System;
using System.Collections.Generic;
using System.Globalization;
using Agilent.SA.Graph.SAM;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.CombinedFixWimax {
    public class CombinedFixWimaxMeasurement : MeasurementBase {
        public const int MaxBursts = 12;
        private const double OffPower = -100;
        private readonly SAMManager _manager = new SAMManager();
        private bool _updated = true;
        /// <summary>The standard profile's channel bandwidth (MHz).</summary>
        private const double ProfileBandwidth = 3.5;

        /// <summary>The kinds of burst a sequence is captured as.</summary>
        public enum BurstType { Burst, Continuous }

        public CombinedFixWimaxMeasurement() : base("Combined Fixed WiMAX") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            Freq(d, "Center Frequency", 3.5e9, 10e6, 6e9);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 20001);
            Enum(d, "View Selection", ViewSelect.ResultView);
            Enum(d, "MeasMethod", SenseStateFactory.MeasOpt.BestSpeed);
            Enum(d, "Burst Sync", GsmBurstSyncType.TrainingSequence);
            Bool(d, "m_isPausing", false);
            Bool(d, "_EnforceAutoAtten", false);
            Bool(d, "DirtyMarker", false);
            Freq(d, "Preselector Adjust", 0, -500e6, 500e6);
            Bool(d, "CFWiMAX_Mode_TxOutputSpecOn", true);
            Bool(d, "CFWiMAX_Mode_ModAccuracyOn", false);
            Bool(d, "TXOutputEnable", true);
            Bool(d, "ModAccuracyEnable", false);
            Bool(d, "TxPowerAverageState", false);
            Double(d, "CFWiMAX_Mode_PresetProfile_double", ProfileBandwidth, 1.25, 28);
            Int(d, "TxOutputStartBurst", 1, 1, MaxBursts);
            Int(d, "TxOutputStopBurst", 1, 1, MaxBursts);
            Int(d, "TxPowerStartBurst", 1, 1, MaxBursts);
            Int(d, "TxPowerStopBurst", 1, 1, MaxBursts);
            d["TXP_OutputPwr"] = new DoubleParameterArray("TXP_OutputPwr", 28, 0, -1000, 1000);
            d["TXP_OutputSemPwr"] = new DoubleParameterArray("TXP_OutputSemPwr", 28 * MaxBursts, OffPower, -1000, 1000);

            // The burst sequence.
            Int(d, "BurstCount", 1, 1, MaxBursts);
            Int(d, "BurstIndex", 1, 1, MaxBursts);
            Enum(d, "BurstType", BurstType.Burst);
            Time(d, "CaptureOffset", 0, 0, 1);
            d["BurstCenterFreqArray"] = new FrequencyParameterArray("BurstCenterFreqArray", MaxBursts, 3.5e9, 10e6, 6e9);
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
            Enum(d, "XRefPosition_RfEnv", RefPosition_ViewTimeTraces.RefLevelPosLeft);
            Bool(d, "XAutoScale_RfEnv", true);
            Amp(d, "YRefLevel_RfEnv", 10, -250, 250);
            Rel(d, "YScalePerDiv_RfEnv", 10, 0.1, 20);
            Enum(d, "YRefPosition_RfEnv", RefPosition.RefLevelPosTop);
            Bool(d, "YAutoScale_RfEnv", true);

            _manager.Add(d, "Transmit Power", "Average Output Power", i => SAMManager.ResultText(Number("TXP_OutputPwr", 24), "dBm"), null);
            _manager.Add(d, "Transmit Power", "Maximum Output Power", i => SAMManager.ResultText(Number("TXP_OutputPwr", 26), "dBm"), null);
            _manager.Add(d, "Transmit Power", "Average Peak PSD", i => SAMManager.ResultText(Number("TXP_OutputPwr", 25), "dBm/MHz"), null);
            // Each setting of the parameter list under the name it shows and the command that sets it.
            string[] shown = { "Burst Count", "Tx Power Start Burst", "Tx Power Stop Burst", "Preset Profile", "Range" };
            string[] commands = { ":SENSe:BURSt:COUNt", ":SENSe:TXPower:BURSt:STARt", ":SENSe:TXPower:BURSt:STOP", ":SENSe:RADio:PROFile", ":SENSe:POWer:RANGe" };
            int row = 0;
            foreach (string name in new[] { "BurstCount", "TxPowerStartBurst", "TxPowerStopBurst", "CFWiMAX_Mode_PresetProfile_double", "RangeInDbm" }) {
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

        /// <summary>Sets the output spectrum mask back to the standard's: the mask follows the profile's channel bandwidth.</summary>
        public void FirePresetMask() {
            ((IDataObject)DataDictionary["CFWiMAX_Mode_PresetProfile_double"]).Value = ProfileBandwidth;
        }

        private double Number(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }

        private double Number(string name, int index) { return ((IDoubleParameterArray)DataDictionary[name])[index].Value; }

        /// <summary>Each burst's power and peak PSD, their average and maximum over the measured bursts, and the
        /// envelope of the sequence.</summary>
        private void Compute() {
            IDataDictionary d = DataDictionary;
            int count = (int)Number("BurstCount");
            int first = Math.Min((int)Number("TxPowerStartBurst"), count), last = Math.Min(Math.Max((int)Number("TxPowerStopBurst"), first), count);
            IDoubleParameterArray power = (IDoubleParameterArray)d["TXP_OutputPwr"];
            var atten = (IRelativeAmplitudeParameterArray)d["BurstAttenuationArray"];
            double sum = 0, sumPsd = 0, max = double.MinValue, maxPsd = double.MinValue;
            for (int k = 0; k < MaxBursts; k++) {
                double p = k < count ? Number("RangeInDbm") - atten[k].Value : OffPower;
                double psd = p - 10 * Math.Log10(Number("CFWiMAX_Mode_PresetProfile_double"));
                power[2 * k].Value = p;
                power[2 * k + 1].Value = psd;
                if (k + 1 >= first && k + 1 <= last) {
                    sum += p; sumPsd += psd; max = Math.Max(max, p); maxPsd = Math.Max(maxPsd, psd);
                }
            }
            int n = last - first + 1;
            power[24].Value = sum / n;
            power[25].Value = sumPsd / n;
            power[26].Value = max;
            power[27].Value = maxPsd;

            double interval = Number("ActualSampleInterval");
            var envelope = new List<float>();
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
