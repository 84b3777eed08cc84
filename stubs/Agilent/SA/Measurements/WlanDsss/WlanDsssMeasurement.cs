// Stand-in for the host's WLAN DSSS measurement: a VSA measurement whose dictionary also holds
// the DSSS demodulation, filter, time and preset settings the WLAN DSSS screen and panels read.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanDsss {
    public class WlanDsssMeasurement : VsaMeasurementBase {
        /// <summary>The display presets, numbered as the screen's view presets.</summary>
        public enum PresetViewType { Basic, EVM, Power, Diag }

        public WlanDsssMeasurement() : base("WLAN DSSS") {
            IDataDictionary d = DataDictionary;
            Bool(d, NameStringWlanDsss.DataModAuto, true);
            Enum(d, NameStringWlanDsss.DataModFormat, DsssDataModFmt.CCK11);
            Enum(d, NameStringWlanDsss.RefFilterType, DsssRefFilter.Gaussian);
            Double(d, NameStringWlanDsss.FilterBT, 0.3, 0.05, 100);
            Freq(d, NameStringWlanDsss.ChipRate, 11e6, 1e3, 100e6);
            Freq(d, NameStringWlanDsss.ClockAdjust, 0, -1e6, 1e6);
            Bool(d, NameStringWlanDsss.TrackPhase, true);
            Bool(d, NameStringWlanDsss.EqFilt, false);
            Int(d, NameStringWlanDsss.EqFiltLen, 21, 3, 99);
            Enum(d, NameStringWlanDsss.Descramble, DsssDescrambleMode.On);
            Bool(d, NameStringWlanDsss.Normalize, true);
            Time(d, NameStringWlanDsss.SearchLen, 5e-3, 1e-6, 1);
            Bool(d, NameStringWlanDsss.ResultLenAuto, true);
            Int(d, NameStringWlanDsss.ResultLen, 2800, 1, 100000);
            Int(d, NameStringWlanDsss.MaxResultLen, 2800, 1, 100000);
            Int(d, NameStringWlanDsss.MeasOffset, 0, 0, 100000);
            Int(d, NameStringWlanDsss.MeasInterval, 2800, 1, 100000);
            EnumParameter presetStd = Enum(d, NameStringWlanDsss.PresetToStandard, DsssStandards.None);
            // A preset to a standard brings the demodulation back to the standard's defaults.
            presetStd.AfterValueChanged += (s, e) => {
                if ((DsssStandards)presetStd.Value == DsssStandards.None) return;
                ((IBooleanParameter)d[NameStringWlanDsss.DataModAuto]).Value = true;
                ((IEnumParameter)d[NameStringWlanDsss.DataModFormat]).Value = DsssDataModFmt.CCK11;
                ((IDoubleParameter)d[NameStringWlanDsss.ChipRate]).Value = 11e6;
            };
            Enum(d, NameStringWlanDsss.PresetView, PresetViewType.Basic);
            RememberPresets();
        }
    }
}
