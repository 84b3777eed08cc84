// Stand-in for the host's MSR composite EVM measurement: up to six carriers, each with its radio format and
// measure switch; per format the results it can show (result and display selection lists) and its averaging;
// its result table as one category a measured carrier, whose rows are computed from the carrier's power and
// format: the noise floor of the format's bandwidth gives the EVM, the carrier's offset the frequency error.
using System;
using System.Collections.Generic;
using System.Globalization;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.MsrCevm {
    public class MsrCevmMeasurement : MeasurementBase {
        public const int MaxCarriers = 6;
        private static readonly string[] Metrics = { "RMS EVM", "Peak EVM", "Frequency Error", "Power" };
        private readonly List<ICategory> _categories = new List<ICategory>();

        public MsrCevmMeasurement() : base("MSR Composite EVM") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            GpsaParameters.Bool(d, "Average State", false);
            GpsaParameters.Int(d, "Average Number", 10, 1, 10000);
            GpsaParameters.Shown(d, GpsaParameters.Freq(d, "Center Frequency", 1e9, 10e6, 26.5e9), GpsaParameters.Freq(d, "Frequency Offset", 0, -500e9, 500e9));
            GpsaParameters.Freq(d, "CarrierRefFreq", 1e9, 10e6, 26.5e9);
            GpsaParameters.Freq(d, "CenterFreqOffset", 0, -1e9, 1e9);
            GpsaParameters.Freq(d, "Center Frequency Step", 1e6, 1, 1e9);
            GpsaParameters.Bool(d, "Center Frequency Step State", false);
            GpsaParameters.Bool(d, "CenterFrequencyAuto", true);
            GpsaParameters.Enum(d, "Themes", Themes.Default);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Double(d, "ProgressPercentage", 100, 0, 100);
            GpsaParameters.Enum(d, "Spectrum", SpectrumType.INV_SPECTRUM_OFF);
            GpsaParameters.Enum(d, SAMParameterNameString.ViewSelect, SAMDisplayStateFactory.ViewSelect.ResultMetrics);
            GpsaParameters.Int(d, SAMParameterNameString.SelectedRowNum, 1, 1, 1);
            GpsaParameters.Put(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.BTS));
            IIntParameter numOfCarriers = GpsaParameters.Int(d, "NumOfCarriers", 2, 1, MaxCarriers);
            GpsaParameters.Int(d, "ResultMetricsCarrierIndex", 1, 1, MaxCarriers);
            EnumParameterArray formats = new EnumParameterArray("CarrierRadioFormat", MaxCarriers, typeof(MsrRadioFormat), MsrRadioFormat.LteFdd);
            ((IEnumParameter)formats[1]).Value = MsrRadioFormat.Wcdma;
            BooleanParameterArray measure = new BooleanParameterArray("MeasureCarrier", MaxCarriers, true);
            AmplitudeParameterArray power = new AmplitudeParameterArray("CarrierPower", MaxCarriers, -10, -150, 30);
            FrequencyParameterArray offset = new FrequencyParameterArray("CarrierFreqOffset", MaxCarriers, 0, -100e6, 100e6);
            d["CarrierRadioFormat"] = formats;
            d["MeasureCarrier"] = measure;
            d["CarrierPower"] = power;
            d["CarrierFreqOffset"] = offset;
            foreach (string format in new[] { "Gsm", "Wcdma", "WcdmaUl", "LteFdd", "LteFddUl", "Cdma2k", "EvdoFwd", "EvdoRev", "LteTddDl", "LteTddUl", "Tdscdma" })
                SelectionList(d, format + "ResultSelectionList");
            foreach (string format in new[] { "Gsm", "Wcdma", "WcdmaUl", "LteFddUl", "Cdma2k", "EvdoFwd", "EvdoRev", "Tdscdma", "LteTddUl" })
                SelectionList(d, format + "DisplayResultSelectionList");
            SelectionList(d, "LteFddDisplayResultSelectionlist");
            SelectionList(d, "LteTddDisplayResultSelectionlist");
            foreach (string format in new[] { "Wcdma", "Gsm", "Cdma2k", "Evdo" }) {
                GpsaParameters.Int(d, format + "AverageNumber", 10, 1, 10000);
                GpsaParameters.Bool(d, format + "AverageState", false);
            }
            foreach (string format in new[] { "LteFdd", "LteTdd", "Tdscdma" }) {
                GpsaParameters.Int(d, format + "AverageCount", 10, 1, 10000);
                GpsaParameters.Bool(d, format + "AverageState", false);
            }
            for (int n = 0; n < MaxCarriers; n++) {
                int index = n;
                Func<string> name = () => "Carrier " + (index + 1) + " " + ((int)Format(index) < FormatWords.Length ? FormatWords[(int)Format(index)] : Format(index).ToString());
                List<ICategoryItem> items = new List<ICategoryItem>();
                for (int j = 0; j < Metrics.Length; j++) {
                    int metric = j;
                    items.Add(new ResultCategoryItem(name, Metrics[metric], () => Shown(index, metric), () => CarrierResult(index, metric)));
                }
                _categories.Add(new ResultCategory(name, () => Measured(index), items));
            }
            foreach (object setting in new object[] { numOfCarriers, formats, measure, power, offset, d["Radio Device"] }) {
                IParameterArray array = setting as IParameterArray;
                if (array == null) ((IParameter)setting).AfterValueChanged += OnSettingChanged;
                else foreach (IParameter element in array) element.AfterValueChanged += OnSettingChanged;
            }
            RememberPresets();
        }

        /// <summary>The result table: one category a carrier, enabled when the carrier is measured.</summary>
        public IEnumerable<ICategory> ResultCategories { get { return _categories; } }
        public object ResultUpdateSyncRoot { get; } = new object();
        /// <summary>The summary manager the summary screen base reads (the results are in the result table).</summary>
        public SAMManager SAMManager { get; } = new SAMManager();
        public bool ProgressChanged { get; set; }
        public event EventHandler ResultUpdated;

        private void OnSettingChanged(object sender, EventArgs e) {
            ProgressChanged = true;
            ResultUpdated?.Invoke(this, EventArgs.Empty);
        }

        private static void SelectionList(IDataDictionary d, string name) {
            ListParameter list = GpsaParameters.Put(d, new ListParameter(name, typeof(bool), new BooleanParameter(name, true)));
            foreach (string metric in Metrics) list.Value.Add(true);
        }

        /// <summary>The bandwidth a format's EVM is measured over.</summary>
        private static double Bandwidth(MsrRadioFormat format) {
            switch (format) {
                case MsrRadioFormat.Gsm: return 200e3;
                case MsrRadioFormat.Wcdma: return 3.84e6;
                case MsrRadioFormat.Cdma2k: case MsrRadioFormat.Evdo: return 1.2288e6;
                case MsrRadioFormat.Tdscdma: return 1.28e6;
                default: return 9e6;
            }
        }

        /// <summary>The selection lists of a carrier's format for the radio device; null for no format.</summary>
        private string[] Lists(MsrRadioFormat format) {
            bool bts = (RadioDevice)((IEnumParameter)DataDictionary["Radio Device"]).Value == RadioDevice.BTS;
            switch (format) {
                case MsrRadioFormat.Gsm: return new[] { "GsmResultSelectionList", "GsmDisplayResultSelectionList" };
                case MsrRadioFormat.Wcdma: return bts ? new[] { "WcdmaResultSelectionList", "WcdmaDisplayResultSelectionList" } : new[] { "WcdmaUlResultSelectionList", "WcdmaUlDisplayResultSelectionList" };
                case MsrRadioFormat.LteFdd: return bts ? new[] { "LteFddResultSelectionList", "LteFddDisplayResultSelectionlist" } : new[] { "LteFddUlResultSelectionList", "LteFddUlDisplayResultSelectionList" };
                case MsrRadioFormat.Cdma2k: return new[] { "Cdma2kResultSelectionList", "Cdma2kDisplayResultSelectionList" };
                case MsrRadioFormat.Evdo: return bts ? new[] { "EvdoFwdResultSelectionList", "EvdoFwdDisplayResultSelectionList" } : new[] { "EvdoRevResultSelectionList", "EvdoRevDisplayResultSelectionList" };
                case MsrRadioFormat.LteTdd: return bts ? new[] { "LteTddDlResultSelectionList", "LteTddDisplayResultSelectionlist" } : new[] { "LteTddUlResultSelectionList", "LteTddUlDisplayResultSelectionList" };
                case MsrRadioFormat.Tdscdma: return new[] { "TdscdmaResultSelectionList", "TdscdmaDisplayResultSelectionList" };
                default: return null;
            }
        }

        // The radio formats' names as the screen writes them (None, Gsm, ... Tdscdma).
        private static readonly string[] FormatWords = { "", "GSM", "W-CDMA", "LTE FDD", "LTE TDD", "CDMA2000", "1xEV-DO", "TD-SCDMA" };

        private MsrRadioFormat Format(int index) {
            return (MsrRadioFormat)((IEnumParameter)((IParameterArray)DataDictionary["CarrierRadioFormat"])[index]).Value;
        }

        /// <summary>Whether carrier index is counted, has a format and is measured.</summary>
        private bool Measured(int index) {
            IDataDictionary d = DataDictionary;
            return index < ((IIntParameter)d["NumOfCarriers"]).Value && Format(index) != MsrRadioFormat.None
                && ((IBooleanParameter)((IParameterArray)d["MeasureCarrier"])[index]).Value;
        }

        /// <summary>
        /// These rows are worked out from the carrier's settings, not measured. A composite EVM
        /// measurement gives EVM and frequency error from the demodulated signal, but here the
        /// frequency error is the set offset and the power is the set power. For example, a W-CDMA
        /// carrier at -10 dBm gives a floor of -174 + 20 + 65.84 = -88.16 dBm, so EVM = 100 ×
        /// 10^(-78.16/20) ≈ 0.012 %, and peak EVM is that × √2 ≈ 0.017 %.
        /// </summary>
        private object CarrierResult(int index, int metric) {
            IDataDictionary d = DataDictionary;
            double power = ((IAmplitudeParameter)((IParameterArray)d["CarrierPower"])[index]).Value;
            double offset = ((IFrequencyParameter)((IParameterArray)d["CarrierFreqOffset"])[index]).Value;
            // Thermal noise with a 20 dB noise figure over the format's bandwidth.
            double floor = -174 + 20 + 10 * Math.Log10(Bandwidth(Format(index)));
            double evm = 100 * Math.Pow(10, (floor - power) / 20);
            switch (metric) {
                case 0: return evm.ToString("0.000", CultureInfo.InvariantCulture) + " %";
                case 1: return (evm * Math.Sqrt(2)).ToString("0.000", CultureInfo.InvariantCulture) + " %";
                case 2: return offset.ToString("0.00", CultureInfo.InvariantCulture) + " Hz";
                default: return power.ToString("0.00", CultureInfo.InvariantCulture) + " dBm";
            }
        }

        /// <summary>Whether a result row of carrier index is chosen in both selection lists of its format.</summary>
        private bool Shown(int index, int metric) {
            string[] lists = Lists(Format(index));
            if (lists == null) return false;
            ParameterList result = ((IListParameter)DataDictionary[lists[0]]).Value;
            ParameterList display = ((IListParameter)DataDictionary[lists[1]]).Value;
            return metric < Math.Min(result.Length, display.Length) && (bool)result[metric] && (bool)display[metric];
        }
    }
}
