// Stand-in for the host's iDEN power measurement: a VSA measurement whose dictionary adds the iDEN power settings
// (power calculation, the OBW and ACP tests, Preset to Standard, the display presets). A test switched on shows its
// result on its trace (OBW on trace 1, ACP on trace 3); Preset to Standard sets the iDEN channel: ACP offsets of
// 25 and 50 kHz measured in 18 kHz, the reference channel 18 kHz wide, the OBW at 99 %.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.IdenPower {
    public class IdenPowerMeasurement : VsaMeasurementBase {
        public IdenPowerMeasurement() : base("iDEN Power") {
            IDataDictionary d = DataDictionary;
            Enum(d, NameStringPowerIden.PowerFrom, PowerFrom.Modulation);
            BooleanParameter obw = Bool(d, NameStringPowerIden.TestObw, true);
            BooleanParameter acp = Bool(d, NameStringPowerIden.TestAcp, true);
            d[NameStringPowerIden.PresetView] = new VsaImmediateActionEnum<IdenPowerPresetViewEnum>(NameStringPowerIden.PresetView);
            VsaImmediateAction preset = new VsaImmediateAction(NameStringPowerIden.PresetToStd);
            preset.OnAction += PresetToStandard;
            d[NameStringPowerIden.PresetToStd] = preset;
            obw.AfterValueChanged += (s, e) => ShowTests();
            acp.AfterValueChanged += (s, e) => ShowTests();
            PresetToStandard();
            ShowTests();
            RememberPresets();
        }

        /// <summary>Each test on shows its result on its trace.</summary>
        private void ShowTests() {
            IDataDictionary d = DataDictionary;
            ((IBooleanParameter)d[NameStringMeas.ObwVisibleArray[IdenPowerHelper.ObwTrc - 1]]).Value = IdenPowerHelper.ObwTestOn(d);
            ((IBooleanParameter)d[NameStringAcp.AcpVisibleArray[IdenPowerHelper.AcpTrc - 1]]).Value = IdenPowerHelper.AcpTestOn(d);
        }

        /// <summary>The iDEN channel: 18 kHz reference channel, ACP offsets at 25 and 50 kHz, OBW at 99 %.</summary>
        private void PresetToStandard() {
            IDataDictionary d = DataDictionary;
            int acp = IdenPowerHelper.AcpTrc - 1;
            ((IFrequencyParameter)d[NameStringAcp.AcpRefBwArray[acp]]).Value = 18e3;
            IFrequencyParameterArray offsets = (IFrequencyParameterArray)d[NameStringAcp.AcpOffsetArray[acp]];
            IFrequencyParameterArray bws = (IFrequencyParameterArray)d[NameStringAcp.AcpBwArray[acp]];
            IBooleanParameterArray on = (IBooleanParameterArray)d[NameStringAcp.AcpOnArray[acp]];
            for (int i = 0; i < 5; i++) {
                offsets[i].Value = 25e3 * (i + 1);
                bws[i].Value = 18e3;
                on[i].Value = i < 2;
            }
            ((IDoubleParameterArray)d[NameStringTrace.ObwPower])[IdenPowerHelper.ObwTrc - 1].Value = 99;
        }
    }
}
