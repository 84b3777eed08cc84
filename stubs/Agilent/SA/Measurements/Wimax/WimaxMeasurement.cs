// Stand-in for the host's WiMAX (802.16 OFDM) demodulation measurement: a VSA measurement whose
// dictionary also holds the demodulation, subcarrier, time and preset settings the WiMAX screen and
// panels read. With data modulation detection off, the data format is the user's to choose.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.Wimax {
    public class WimaxMeasurement : VsaMeasurementBase {
        /// <summary>The display presets, numbered as the screen's view presets.</summary>
        public enum PresetViewType { PresetBasic, PresetEVM, PresetPower, PresetDiag }

        public WimaxMeasurement() : base("WiMAX") {
            IDataDictionary d = DataDictionary;
            EnumParameter modSel = Enum(d, NameStringDemodWMAN.DataModSel, WimaxSubCarrierModType.AUTO_ON);
            EnumParameter modFmt = Enum(d, NameStringDemodWMAN.DataModFmt, WimaxSubCarrierFormat.QAM64);
            modFmt.Enabled = false;
            modSel.AfterValueChanged += (s, e) => modFmt.Enabled = (WimaxSubCarrierModType)modSel.Value == WimaxSubCarrierModType.AUTO_OFF;
            Double(d, NameStringDemodWMAN.GuardInt, 0.125, 0, 1);
            Time(d, NameStringDemodWMAN.SearchLen, 5e-3, 1e-6, 1);
            Enum(d, NameStringDemodWMAN.ResLenSel, WimaxResLenSel.MAX);
            Int(d, NameStringDemodWMAN.ResLen, 20, 1, 1000);
            Int(d, NameStringDemodWMAN.ResLenMax, 64, 1, 1000);
            Int(d, NameStringDemodWMAN.MeasOffset, 0, 0, 1000);
            Int(d, NameStringDemodWMAN.MeasInterval, 20, 1, 1000);
            Bool(d, NameStringDemodWMAN.PulseSrch, true);
            Enum(d, NameStringDemodWMAN.SubCarrierSet, WimaxSubCarrierSet.All);
            Int(d, NameStringDemodWMAN.SubCarrierNum, 0, -100, 100);
            Int(d, NameStringDemodWMAN.SubchanIdx, 0, 0, 31);
            Double(d, NameStringDemodWMAN.SymbolTimeAdjust, -3.125, -100, 0);
            Enum(d, NameStringDemodWMAN.EqTraining, WimaxEqTraining.ChanEst);
            Bool(d, NameStringDemodWMAN.Normalize, true);
            Freq(d, NameStringDemodWMAN.BW, 7e6, 1e3, 40e6);
            Double(d, NameStringDemodWMAN.BWRatio, 8.0 / 7.0, 1, 2);
            Bool(d, NameStringDemodWMAN.BWRatioAuto, true);
            Bool(d, NameStringDemodWMAN.PilotTrackAmpl, false);
            Bool(d, NameStringDemodWMAN.PilotTrackPhase, true);
            Bool(d, NameStringDemodWMAN.PilotTrackTiming, false);
            Enum(d, NameStringDemodWMAN.PresetView, PresetViewType.PresetBasic);
            RememberPresets();
        }
    }
}
