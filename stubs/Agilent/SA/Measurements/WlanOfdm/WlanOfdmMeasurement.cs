// Stand-in for the host's WLAN OFDM measurement: a VSA measurement whose dictionary also holds
// the OFDM demodulation, subcarrier, time and preset settings the WLAN OFDM screen and panels read.
// Preset to Standard sets the standard, and with it the subcarrier spacing and the sync sequence.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanOfdm {
    public class WlanOfdmMeasurement : VsaMeasurementBase {
        /// <summary>The display presets, numbered as the screen's view presets.</summary>
        public enum PresetViewType { Basic, EVM, Power, Diagnostic }

        public WlanOfdmMeasurement() : base("WLAN OFDM") {
            IDataDictionary d = DataDictionary;
            Bool(d, NameStringWlanOfdm.DataModAuto, true);
            Enum(d, NameStringWlanOfdm.DataModFormat, OfdmSubCarrierFormat.QAM64);
            Double(d, NameStringWlanOfdm.GuardInterval, 0.25, 0, 1);
            Enum(d, NameStringWlanOfdm.SubCarrierSet, OfdmSubCarrierSet.All);
            Int(d, NameStringWlanOfdm.SubCarrierNum, 0, -26, 26);
            FrequencyParameter spacing = Freq(d, NameStringWlanOfdm.SubCarrierSpacing, 312.5e3, 1e3, 10e6);
            Double(d, NameStringWlanOfdm.SymbolTimeAdjust, -3.125, -100, 0);
            Enum(d, NameStringWlanOfdm.EqTraining, OfdmEqTraining.ChanEst);
            EnumParameter sync = Enum(d, NameStringWlanOfdm.SyncType, OfdmSyncType.IEEE802_11a);
            Bool(d, NameStringWlanOfdm.Normalize, true);
            EnumParameter standard = Enum(d, NameStringWlanOfdm.Standard, OfdmStandards.Ieee11ag);
            Bool(d, NameStringWlanOfdm.PilotTrackAmpl, false);
            Bool(d, NameStringWlanOfdm.PilotTrackPhase, true);
            Bool(d, NameStringWlanOfdm.PilotTrackTiming, false);
            Time(d, NameStringWlanOfdm.SearchLen, 2.5e-3, 1e-6, 1);
            Bool(d, NameStringWlanOfdm.ResultLenAuto, true);
            Int(d, NameStringWlanOfdm.ResultLen, 60, 1, 1367);
            Int(d, NameStringWlanOfdm.MaxResultLen, 64, 1, 1367);
            Int(d, NameStringWlanOfdm.MeasOffset, 0, 0, 1366);
            Int(d, NameStringWlanOfdm.MeasInterval, 11, 1, 1367);
            EnumParameter presetStd = Enum(d, NameStringWlanOfdm.PresetToStandard, OfdmStandards.Ieee11ag);
            presetStd.AfterValueChanged += (s, e) => {
                OfdmStandards std = (OfdmStandards)presetStd.Value;
                standard.Value = std;
                // Half-clocked (11j) and quarter-clocked (11p) channels have narrower subcarriers.
                spacing.Value = std == OfdmStandards.Ieee11p ? 156.25e3 : std == OfdmStandards.Ieee11j ? 156.25e3 : std == OfdmStandards.Ieee11Turbo ? 625e3 : 312.5e3;
                sync.Value = std == OfdmStandards.Hiperlan ? OfdmSyncType.HIPERLAN2 : OfdmSyncType.IEEE802_11a;
            };
            Enum(d, NameStringWlanOfdm.PresetView, PresetViewType.Basic);
            RememberPresets();
        }
    }
}
