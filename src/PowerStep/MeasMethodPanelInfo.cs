#define MeasureVersion22

#if MeasureVersion22


using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC.PowerStep;
using Agilent.SA.Measurements.Nr;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class MeasMethodPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_ChipPowerBtn;
        private IOneOfNSelectionSoftKeyInfo m_WaveformBtn;
        private IEnumParameter _measMethod;

        public MeasMethodPanelInfo(IDataDictionary data) : base(data)
        {
            _measMethod = data.SafeGet<IEnumParameter>("Meas Method");

            AddKeys();
        }

        private void AddKeys()
        {

            this.Title = "Meas Method";
            this.Name = "measmethod";

            m_ChipPowerBtn = SoftKeyInfoFactory.CreateInstance(m_ChipPowerBtn);
            m_ChipPowerBtn.Name = "m_ChipPowerBtn";
            m_ChipPowerBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_ChipPowerBtn.LabelText1 = "Chip Power";
            m_ChipPowerBtn.ButtonData = MeasMethodEnum.MEM_CHIP_POW;
            // Keyboard action
            m_ChipPowerBtn.Click = (sender, e) =>
            {
                this.Previous();
            };
            this.Add(m_ChipPowerBtn);

            m_WaveformBtn = SoftKeyInfoFactory.CreateInstance(m_WaveformBtn);
            m_WaveformBtn.Name = "m_WaveformBtn";
            m_WaveformBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_WaveformBtn.LabelText1 = "Waveform";
            m_WaveformBtn.ButtonData = MeasMethodEnum.MEM_WAVEFORM;
            // Keyboard action
            m_WaveformBtn.Click = (sender, e) =>
            {
                this.Previous();
            };
            this.Add(m_WaveformBtn);

            OneOfNInfoList list = new OneOfNInfoList(m_ChipPowerBtn, m_WaveformBtn);
            list.BindParameter = _measMethod;

            this.OneOfNInfoListCollection.Add(list);

            this.HelpContext = (int)HelpContextIDs.MeasMenu;
            m_ChipPowerBtn.HelpContext = (int)HelpContextIDs.MeasMenu;
            m_WaveformBtn.HelpContext = (int)HelpContextIDs.MeasMenu;
        }

    }//MeasMethodPanelInfo
}//namespace Agilent.SA.Measurements.PowerStep
#endif
