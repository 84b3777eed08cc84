// Stand-in for the host's MotoTalk demodulation measurement: a VSA measurement whose dictionary adds the MotoTalk
// settings (search length, analysis slot, burst search, IQ normalize, symbol rate, Gaussian BT), Preset to Standard
// (which sets them back to the standard's) and the display presets.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.MotoTalk {
    public class MotoTalkMeasurement : VsaMeasurementBase {
        public MotoTalkMeasurement() : base("MotoTalk") {
            IDataDictionary d = DataDictionary;
            Time(d, NameStringDemodMotoTalk.SearchLength, 30e-3, 1e-3, 1);
            Int(d, NameStringDemodMotoTalk.AnalysisSlot, 1, 1, 6);
            Bool(d, NameStringDemodMotoTalk.BurstSearch, true);
            Bool(d, NameStringDemodMotoTalk.Normalize, true);
            Freq(d, NameStringDemodMotoTalk.SymbolRate, 4800, 100, 1e6);
            Double(d, NameStringDemodMotoTalk.GaussianBT, 0.5, 0.05, 10);
            d[NameStringDemodMotoTalk.PresetView] = new VsaImmediateActionEnum<MotoTalkDemodPresetViewEnum>(NameStringDemodMotoTalk.PresetView);
            VsaImmediateAction preset = new VsaImmediateAction(NameStringDemodMotoTalk.PresetToStd);
            preset.OnAction += PresetToStandard;
            d[NameStringDemodMotoTalk.PresetToStd] = preset;
            RememberPresets();
        }

        /// <summary>The standard's demodulation: 4800 symbols a second, Gaussian BT 0.5, bursts searched over 30 ms.</summary>
        private void PresetToStandard() {
            IDataDictionary d = DataDictionary;
            ((IFrequencyParameter)d[NameStringDemodMotoTalk.SymbolRate]).Value = 4800;
            ((IDoubleParameter)d[NameStringDemodMotoTalk.GaussianBT]).Value = 0.5;
            ((ITimeParameter)d[NameStringDemodMotoTalk.SearchLength]).Value = 30e-3;
            ((IBooleanParameter)d[NameStringDemodMotoTalk.BurstSearch]).Value = true;
        }
    }
}
