// Stand-in for the host's sweep type parameter group: swept or FFT, the rules and the FFT width.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class SweepTypeGroup {
        public SweepTypeGroup(IDataDictionary data) {
            SweepTypeHW = new EnumParameter<AcquisitionTech>("SweepTypeHW", AcquisitionTech.SuperHet);
            SweepTypeUI = new EnumParameter<SweepTypeUI>("SweepTypeUI", InstInterfaces.SweepTypeUI.Swept);
            SweepTypeMode = new BooleanParameter("SweepTypeMode", true);
            SweepTypeRule = new EnumParameter<SwpTypeAutoRule>("SweepTypeRule", SwpTypeAutoRule.DynamicRange);
            SweepTypeRuleAuto = new BooleanParameter("SweepTypeRuleAuto", true);
            FftWidth = new FrequencyParameter("FftWidth", 411.9e3, 4.11e3, 25e6);
            FftWidthAuto = new BooleanParameter("FftWidthAuto", true);
            FftsPerSpan = new IntParameter("FftsPerSpan", 1, 1, 100000);
            // The hardware type follows the user's choice while the choice is manual.
            SweepTypeUI.AfterValueChanged += (s, e) => { if (!SweepTypeMode.Value) SweepTypeHW.Value = ToHardware(SweepTypeUI.Value); };
            SweepTypeMode.AfterValueChanged += (s, e) => SweepTypeHW.Value = SweepTypeMode.Value ? AcquisitionTech.SuperHet : ToHardware(SweepTypeUI.Value);
            foreach (IDataObject p in new IDataObject[] { SweepTypeHW, SweepTypeUI, SweepTypeMode, SweepTypeRule, SweepTypeRuleAuto, FftWidth, FftWidthAuto, FftsPerSpan })
                data[p.Name] = p;
        }

        public EnumParameter<AcquisitionTech> SweepTypeHW { get; private set; }
        public EnumParameter<SweepTypeUI> SweepTypeUI { get; private set; }
        public IBooleanParameter SweepTypeMode { get; private set; }
        public EnumParameter<SwpTypeAutoRule> SweepTypeRule { get; private set; }
        public IBooleanParameter SweepTypeRuleAuto { get; private set; }
        public IFrequencyParameter FftWidth { get; private set; }
        public IBooleanParameter FftWidthAuto { get; private set; }
        public IIntParameter FftsPerSpan { get; private set; }

        private static AcquisitionTech ToHardware(SweepTypeUI ui) {
            return ui == InstInterfaces.SweepTypeUI.FFT ? AcquisitionTech.FFT : AcquisitionTech.SuperHet;
        }
    }
}
