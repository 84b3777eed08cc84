#define MeasureVersion22

#if MeasureVersion22


using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Nr;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class RrcFilterPanelInfo : SoftPanelInfo
    {
        private IAutoSoftKeyInfo m_AutoBtn;
        private IOneOfNSelectionSoftKeyInfo m_OnBtn;
        private IOneOfNSelectionSoftKeyInfo m_OffBtn;
        private IBooleanParameter _rrcFilterAuto;
        private IBooleanParameter _rrcFilterState;
        private IEnumParameter _measMethod;

        public RrcFilterPanelInfo(IDataDictionary data) : base(data)
        {
            _rrcFilterAuto = data.SafeGet<IBooleanParameter>("RRC Filter Auto");

            _rrcFilterState = data.SafeGet<IBooleanParameter>("RRC Filter State");

            _measMethod = data.SafeGet<IEnumParameter>("Meas Method");

            AddKeys();
        }

        private void RRCFilterStateUpdated()
        {
            m_OnBtn.KeyState = SoftKeyStates.Normal;
            m_OffBtn.KeyState = SoftKeyStates.Normal;

            if (_rrcFilterState.Value)
            {
                m_OnBtn.KeyState = SoftKeyStates.Active;
            }
            else
            {
                m_OffBtn.KeyState = SoftKeyStates.Active;
            }
        }

        void AddKeys()
        {
            this.Title = "RRC Filter";
            this.Name = "_rrcFilter";

            //1st column: Auto
            m_AutoBtn = SoftKeyInfoFactory.CreateInstance(m_AutoBtn);
            m_AutoBtn.Name = "m_AutoBtn";
            m_AutoBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_AutoBtn.LabelText1 = "Auto";
            m_AutoBtn.BranchContext = ReturnToPrevious;
            m_AutoBtn.SelectedBooleanParameter = this._rrcFilterAuto;
            this.Add(m_AutoBtn);

            //1st column: on
            m_OnBtn = SoftKeyInfoFactory.CreateInstance(m_OnBtn);
            m_OnBtn.Name = "m_OnBtn";
            m_OnBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_OnBtn.LabelText1 = "On";
            m_OnBtn.ButtonData = true;
            m_OnBtn.BranchContext = ReturnToPrevious;
            this.Add(m_OnBtn);

            //1st column: off
            m_OffBtn = SoftKeyInfoFactory.CreateInstance(m_OffBtn);
            m_OffBtn.Name = "m_OffBtn";
            m_OffBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_OffBtn.LabelText1 = "Off";
            m_OffBtn.ButtonData = false;
            m_OffBtn.BranchContext = ReturnToPrevious;
            this.Add(m_OffBtn);

            // set panel level help
            this.HelpContext = (int)HelpContextIDs.RrcFilterMenu;
            m_AutoBtn.HelpContext = (int)HelpContextIDs.RrcFilterAutoKey;
            m_OnBtn.HelpContext = (int)HelpContextIDs.RrcFilterOnKey;
            m_OffBtn.HelpContext = (int)HelpContextIDs.RrcFilterOnKey;

            OneOfNInfoList list = new OneOfNInfoList(m_OnBtn, m_OffBtn);
            list.BindParameter = _dataDictionary.SafeGet<IBooleanParameter>("RRC Filter State");

            this.OneOfNInfoListCollection.Add(list);
        }//AddKeys

    }//RrcFilterPanelInfo
}//namespace Agilent.SA.Measurements.PowerStep
#endif
