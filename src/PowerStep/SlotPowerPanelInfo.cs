#define MeasureVersion22

#if MeasureVersion22

using System;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.SCpiEngine.Frame1.Application;
using Agilent.SA.Frame1;
using Agilent.SA.Tm.Application;
using Agilent.SA.MAC.PowerStep;

using Agilent.SA.Measurements.Nr;

namespace Agilent.SA.Measurements.PowerStep
{
    internal class SlotPowerPanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo m_SlotFormatBtn;
        private IActiveFunctionSoftKeyInfo m_SyncStartSltBtn;
        private IActiveFunctionSoftKeyInfo m_SlotOffsetBtn;
        private IActiveFunctionSoftKeyInfo m_MeasDelayBtn;
        private IActiveFunctionSoftKeyInfo m_MeasIntvlBtn;
        private IActiveFunctionSoftKeyInfo m_PCGLengthBtn;
        private IEnumParameter _slotFormat;

        public SlotPowerPanelInfo(IDataDictionary data) : base(data)
        {
            _slotFormat = data.SafeGet<IEnumParameter>("Slot Format");
            AddKeys();
            if (null != _slotFormat)
            {
                this.AddEventInfo(_slotFormat, OnSlotFormatChanged, "AfterValueChanged", true);
            }
            this.ActiveContext = (sender, e) =>
            {
                OnSlotFormatChanged(sender, e);
            };
        }

        private void OnSlotFormatChanged(object sender, EventArgs e)
        {
            switch (((SlotFormatEnum)_slotFormat.Value))
            {
                case SlotFormatEnum.AUTO:
                    m_SlotFormatBtn.Readback1 = "Auto";
                    break;
                case SlotFormatEnum.SF_0:
                    m_SlotFormatBtn.Readback1 = "SF0";
                    break;
                case SlotFormatEnum.SF_1:
                    m_SlotFormatBtn.Readback1 = "SF1";
                    break;
                case SlotFormatEnum.SF_2:
                    m_SlotFormatBtn.Readback1 = "SF2";
                    break;
                case SlotFormatEnum.SF_3:
                    m_SlotFormatBtn.Readback1 = "SF3";
                    break;
                case SlotFormatEnum.SF_4:
                    m_SlotFormatBtn.Readback1 = "SF4";
                    break;
                case SlotFormatEnum.SF_5:
                    m_SlotFormatBtn.Readback1 = "SF5";
                    break;
            }
        }
        
        private void AddKeys()
        {
            this.Title = "Slot Power";
            this.Name = "_slotPower";
            this.HelpContext = (int)HelpContextIDs.SlotPowerMenu;

            //m_SlotFormatBtn
            m_SlotFormatBtn = SoftKeyInfoFactory.CreateInstance(m_SlotFormatBtn);
            m_SlotFormatBtn.Name            = "m_SlotFormatBtn";
            m_SlotFormatBtn.ButtonStyle     = OneOfNBranchStyle.Normal;
            m_SlotFormatBtn.LabelText1      = "Slot Format";
            m_SlotFormatBtn.HelpContext     = (int)HelpContextIDs.SlotFormatKey;
            m_SlotFormatBtn.Readback1       = "SF0";
            m_SlotFormatBtn.BranchContext   = new SoftPanelActivationInfo(typeof(SlotFormatPanelInfo));
            this.Add(m_SlotFormatBtn);


            //m_SyncStartSltBtn
            m_SyncStartSltBtn = SoftKeyInfoFactory.CreateInstance(m_SyncStartSltBtn);
            m_SyncStartSltBtn.Name                  = "m_SyncStartSltBtn";
            m_SyncStartSltBtn.ButtonStyle           = ActiveFunctionStyle.BinaryIntegerUpDown;
            m_SyncStartSltBtn.LabelText1            = "Sync Start Slt";
            m_SyncStartSltBtn.BinaryLeftText        = "On";
            m_SyncStartSltBtn.BinaryRightText       = "Off";
            m_SyncStartSltBtn.HelpContext           = (int)HelpContextIDs.SyncStartSltKey;
            m_SyncStartSltBtn.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("Sync Start Slot State");
            m_SyncStartSltBtn.SelectedDataParameter    = this._dataDictionary.SafeGet<IIntParameter>("Sync Start Slot");
            this.Add(m_SyncStartSltBtn);

            //m_SlotOffsetBtn
            m_SlotOffsetBtn = SoftKeyInfoFactory.CreateInstance(m_SlotOffsetBtn);
            m_SlotOffsetBtn.Name                    = "m_SlotOffsetBtn";
            m_SlotOffsetBtn.ButtonStyle             = ActiveFunctionStyle.NormalOnly;
            m_SlotOffsetBtn.LabelText1              = "Slot Offset";
            m_SlotOffsetBtn.HelpContext             = (int)HelpContextIDs.SlotOffsetKey;
            m_SlotOffsetBtn.SelectedDataParameter   = this._dataDictionary.SafeGet<IDoubleParameter>("Slot Offset");
            this.Add(m_SlotOffsetBtn);

            //m_MeasDelayBtn
            m_MeasDelayBtn = SoftKeyInfoFactory.CreateInstance(m_MeasDelayBtn);
            m_MeasDelayBtn.Name                     = "m_MeasDelayBtn";
            m_MeasDelayBtn.ButtonStyle              = ActiveFunctionStyle.NormalOnly;
            m_MeasDelayBtn.LabelText1               = "Meas Delay";
            m_MeasDelayBtn.HelpContext              = (int)HelpContextIDs.MeasDelayKey;
            m_MeasDelayBtn.SelectedDataParameter    = this._dataDictionary.SafeGet<IDoubleParameter>("Meas Delay");
            this.Add(m_MeasDelayBtn);

            //m_MeasIntvlBtn
            m_MeasIntvlBtn = SoftKeyInfoFactory.CreateInstance(m_MeasIntvlBtn);
            m_MeasIntvlBtn.Name                     = "m_MeasIntvlBtn";
            m_MeasIntvlBtn.ButtonStyle              = ActiveFunctionStyle.NormalOnly;
            m_MeasIntvlBtn.LabelText1               = "Meas Intvl";
            m_MeasIntvlBtn.HelpContext              = (int)HelpContextIDs.MeasIntvlKey;
            m_MeasIntvlBtn.SelectedDataParameter    = this._dataDictionary.SafeGet<IDoubleParameter>("Meas Intvl");
            this.Add(m_MeasIntvlBtn);

            //m_PCGLengthBtn
            m_PCGLengthBtn = SoftKeyInfoFactory.CreateInstance(m_PCGLengthBtn);
            m_PCGLengthBtn.Name                     = "m_PCGLengthBtn";
            m_PCGLengthBtn.ButtonStyle              = ActiveFunctionStyle.NormalOnly;
            m_PCGLengthBtn.LabelText1               = "PCG Length";
            m_PCGLengthBtn.HelpContext              = (int)HelpContextIDs.PCGLengthKey;
            m_PCGLengthBtn.SelectedDataParameter    = this._dataDictionary.SafeGet<IDoubleParameter>("PCG Length");
            this.Add(m_PCGLengthBtn);
        }
    }
}
#endif
