// Stand-in for the host's output configuration panel (Input/Output > Output Config): the analog output
// key, made by AddAnalogOutKey so a derived panel can add to it; it steps the measurement's analog
// output where the dictionary holds one.
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OutputConfigPanelInfo : SoftPanelInfo {
        protected IRotarySoftKeyInfo m_analogOutBtn;

        public OutputConfigPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "OutputConfigPanelInfo";
            Title = "Output Config";
            AddAnalogOutKey();
        }

        protected virtual void AddAnalogOutKey() {
            m_analogOutBtn = AddRotaryKey(RotaryStyle.Normal, "Analog Out");
            IEnumParameter output = _dataDictionary == null ? null : _dataDictionary.SafeGet<IEnumParameter>("Analog Output");
            if (output != null) {
                m_analogOutBtn.SelectedEnumParameter = output;
                m_analogOutBtn.AddElement(output);
            }
        }
    }
}
