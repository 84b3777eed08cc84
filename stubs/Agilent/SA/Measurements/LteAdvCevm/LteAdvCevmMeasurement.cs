// Stand-in for the host's LTE-Advanced composite EVM measurement: up to five component carriers (bandwidth of
// each, the selected one, its bandwidth copied to others by Copy To), the summary manager and its general category switches, averaging, and the RF envelope
// of the captured burst: magnitude-squared samples at the input level across the capture (the number of samples
// and their interval follow the widest carrier's bandwidth), with its peak power; its result table, one category a
// component carrier: the carrier's share of the capture's power, and its EVM against the noise floor of its bandwidth.
using System;
using System.Collections.Generic;
using System.Globalization;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvCevm {
    public class LteAdvCevmMeasurement : MeasurementBase {
        public const int MaxComponentCarriers = 5;

        public LteAdvCevmMeasurement() : base("CEVM") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            GpsaParameters.Shown(d, GpsaParameters.Freq(d, "Center Frequency", 1e9, 10e6, 26.5e9), GpsaParameters.Freq(d, "Frequency Offset", 0, -500e9, 500e9));
            GpsaParameters.Freq(d, "Center Frequency Step", 1e6, 1, 1e9);
            GpsaParameters.Bool(d, "Center Frequency Step State", false);
            GpsaParameters.FillLteAdvCarrier(d);
            GpsaParameters.Bool(d, "Average State", false);
            GpsaParameters.Int(d, "Average Number", 10, 1, 10000);
            GpsaParameters.Bool(d, "Lte Adv Avg/Hold State", false);
            GpsaParameters.Int(d, "Lte Adv Avg/Hold Number", 10, 1, 10000);
            GpsaParameters.Double(d, "ProgressPercentage", 100, 0, 100);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Enum(d, "Themes", Themes.Default);
            GpsaParameters.Enum(d, "MeasMethod", MeasMethodType.Normal);
            GpsaParameters.LteDirection(d, LteLinkType.Downlink);
            // The mode's settings that Mode Setup > Predefined Params reads.
            GpsaParameters.Enum(d, "DemodLTEDuplexMode", LteDuplexDivisionMode.Fdd);
            GpsaParameters.Enum(d, "PredefPRACHFormat", PRACHPreambleFormat.Off);
            GpsaParameters.Enum(d, "ModeLTEPresetToStandardState", OnOffValue.Off);
            GpsaParameters.Enum(d, "NbIotSubCarrierSpacing", NBIoTSubCarrierSpacingMode.SubCarrierSpacing15);
            GpsaParameters.Enum(d, "AnalysisSlot", FddLteAnalysisSlotSelection.S0);
            GpsaParameters.Enum(d, "PredefCpLengthMode", PreCpLengthMode.Normal);
            GpsaParameters.Enum(d, "TddConfigRelativeToComponentCarrier", LteAdvComponentCarrier.CC0);
            GpsaParameters.Int(d, "LTEPowerMeasureInterval", 10, 1, 20);
            GpsaParameters.Enum(d, SAMParameterNameString.ViewSelect, ViewSelect.Results);
            GpsaParameters.Int(d, SAMParameterNameString.SelectedRowNum, 1, 1, 4);
            GpsaParameters.Bool(d, SAMParameterNameString.ShowAllSummaryItems, true);
            GpsaParameters.Int(d, "NumComponentCarriers", 2, 1, MaxComponentCarriers);
            GpsaParameters.Enum(d, "CevmSelectedComponentCarrier", LteAdvComponentCarrier.CC0);
            d["ModeDemodLTEBW"] = new EnumParameterArray("ModeDemodLTEBW", MaxComponentCarriers, typeof(LteBWType), LteBWType.Bw10MHz);
            GpsaParameters.Put(d, new CopyToComponentCarrierParameter("CevmCopyToComponentCarrier", (IIntParameter)d["NumComponentCarriers"], (IEnumParameter)d["CevmSelectedComponentCarrier"], (IParameterArray)d["ModeDemodLTEBW"]));
            d["SammGeneralCategoryEnable"] = new BooleanParameterArray("SammGeneralCategoryEnable", 4, true);
            d["SammGeneralMeasEnable"] = new BooleanParameterArray("SammGeneralMeasEnable", 8, true);
            GpsaParameters.Freq(d, "ActualIFBW", 10e6, 1e3, 160e6);
            GpsaParameters.Int(d, "ActualNumOfSamples", 0, 0, 1 << 24);
            GpsaParameters.Time(d, "ActualSampleInterval", 0, 0, 1);
            GpsaParameters.Double(d, "MaxRfEnvPower", 0, -300, 300);
            GpsaParameters.Double(d, "TriggerDelayResult", 0, -1, 1);
            GpsaParameters.Double(d, "DetectedPeakPowerLevelRFBurstRel", 0, -300, 300);
            GpsaParameters.Put(d, new SAListParameter<float>("TraceIQFloat"));
            GpsaParameters.Put(d, new SAListParameter<float>("TraceMagSqr"));
            foreach (IParameter p in (IParameterArray)d["ModeDemodLTEBW"]) p.AfterValueChanged += (s, e) => Capture();
            ((IParameter)d["NumComponentCarriers"]).AfterValueChanged += (s, e) => Capture();
            // The parameter list: the settings of the capture, by their commands.
            SAMManager.ScpiCommandTable.Add(":SENSe:FREQuency:CENTer", d["Center Frequency"]);
            SAMManager.ScpiCommandTable.Add(":SENSe:CEVM:CCARrier:COUNt", d["NumComponentCarriers"]);
            SAMManager.ScpiCommandTable.Add(":SENSe:CEVM:AVERage:COUNt", d["Lte Adv Avg/Hold Number"]);
            SAMManager.ScpiCommandTable.Add(":SENSe:CEVM:AVERage:STATe", d["Lte Adv Avg/Hold State"]);
            ((dynamic)d["NumComponentCarriers"]).DisplayName = "Component Carriers";
            ((dynamic)d["Lte Adv Avg/Hold Number"]).DisplayName = "Avg/Hold Number";
            ((dynamic)d["Lte Adv Avg/Hold State"]).DisplayName = "Avg/Hold";
            for (int i = 0; i < MaxComponentCarriers; i++) {
                int index = i;
                Func<string> name = () => "CC" + index;
                Func<bool> counted = () => index < ((IIntParameter)d["NumComponentCarriers"]).Value;
                List<ICategoryItem> items = new List<ICategoryItem>();
                for (int j = 0; j < Metrics.Length; j++) {
                    int metric = j;
                    items.Add(new ResultCategoryItem(name, Metrics[metric], counted, () => CarrierResult(index, metric)));
                }
                _categories.Add(new ResultCategory(name, counted, items));
            }
            RememberPresets();
            Capture();
        }

        public LteAdvSAMManager SAMManager { get; } = new LteAdvSAMManager();
        public LteAdvParameterSetSerializer FormatParameterSetSerializer { get; } = new LteAdvParameterSetSerializer(MaxComponentCarriers);
        public bool ProgressChanged { get; set; }
        private readonly List<ICategory> _categories = new List<ICategory>();

        /// <summary>The result table: one category a component carrier, enabled for the carriers counted.</summary>
        public IEnumerable<ICategory> ResultCategories { get { return _categories; } }

        /// <summary>The capture: one 10 ms frame sampled at 1.536 times the widest carrier's bandwidth (an OFDM envelope at 0 dBm mean).</summary>
        private void Capture() {
            IDataDictionary d = DataDictionary;
            int carriers = ((IIntParameter)d["NumComponentCarriers"]).Value;
            double widest = 0;
            IParameterArray bws = (IParameterArray)d["ModeDemodLTEBW"];
            for (int i = 0; i < carriers; i++) widest = Math.Max(widest, Megahertz((LteBWType)((IEnumParameter)bws[i]).Value));
            double rate = 1.536e6 * widest * carriers;
            int n = (int)(rate * 10e-3 / 64);
            float[] magSqr = new float[n];
            double peak = 0;
            for (int k = 0; k < n; k++) {
                // The envelope of a sum of subcarriers: unit mean power with a slow ripple.
                double v = 1 + 0.5 * Math.Sin(2 * Math.PI * k / 97.0) * Math.Cos(2 * Math.PI * k / 13.0);
                // Drawn against the graph's dBm scale.
                magSqr[k] = (float)(10 * Math.Log10(v));
                peak = Math.Max(peak, v);
            }
            ((IIntParameter)d["ActualNumOfSamples"]).Value = n;
            ((ITimeParameter)d["ActualSampleInterval"]).Value = 64 / rate;
            ((IFrequencyParameter)d["ActualIFBW"]).Value = widest * 1e6 * carriers;
            ((SAListParameter<float>)d["TraceMagSqr"]).Value = new SAListValue<float>(magSqr);
            ((IDoubleParameter)d["MaxRfEnvPower"]).Value = 10 * Math.Log10(peak);
            ((IDoubleParameter)d["DetectedPeakPowerLevelRFBurstRel"]).Value = 10 * Math.Log10(peak);
            ProgressChanged = true;
            // A new envelope for the RF Envelope view to draw.
            SAMManager.ResultsUpdated = true;
        }

        private static double Megahertz(LteBWType bw) {
            switch (bw) {
                case LteBWType.Bw1p4MHz: return 1.4;
                case LteBWType.Bw3MHz: return 3;
                case LteBWType.Bw5MHz: return 5;
                case LteBWType.Bw15MHz: return 15;
                case LteBWType.Bw20MHz: return 20;
                default: return 10;
            }
        }

        private static readonly string[] Metrics = { "Power", "RMS EVM", "Peak EVM" };

        private string CarrierResult(int index, int metric) {
            IDataDictionary d = DataDictionary;
            // The capture's 0 dBm shared by the carriers; thermal noise with a 20 dB noise figure over the carrier's bandwidth.
            double power = -10 * Math.Log10(((IIntParameter)d["NumComponentCarriers"]).Value);
            double bw = Megahertz((LteBWType)((IEnumParameter)((IParameterArray)d["ModeDemodLTEBW"])[index]).Value) * 1e6;
            double evm = 100 * Math.Pow(10, (-174 + 20 + 10 * Math.Log10(bw) - power) / 20);
            double peakToMean = Math.Pow(10, ((IDoubleParameter)d["MaxRfEnvPower"]).Value / 20);
            switch (metric) {
                case 0: return power.ToString("0.00", CultureInfo.InvariantCulture) + " dBm";
                case 1: return evm.ToString("0.0000", CultureInfo.InvariantCulture) + " %";
                default: return (evm * peakToMean).ToString("0.0000", CultureInfo.InvariantCulture) + " %";
            }
        }
    }
}
