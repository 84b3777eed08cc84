/*
 * Builds the Meas Setup panel for the timing measurement. Buffer Depth edits the shared Average
 * Number and has an On/Off state bound to Average State. Buffer Fill Mode rotates between Exp and
 * Repeat on Average Mode. Result Length edits TIM_ResultLength. Advanced branches to
 * MeasSetupAdvancedPanelInfo. The constructor creates all keys first, then makes Buffer Depth the
 * active function and applies the panel properties.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

// This namespace contains everything needed to build soft panels.
namespace Agilent.SA.Measurements.EtcTiming.SoftPanelInfos
{
	public class MeasSetupPanelInfo : SoftPanelInfo
	{

        #region Private Data
        private IActiveFunctionSoftKeyInfo m_BufferCount;
        private IRotarySoftKeyInfo m_BufferMode;
        private IActiveFunctionSoftKeyInfo m_ResultLength;
        private IBranchSoftKeyInfo m_Advanced;
        #endregion

        #region Methods
		public MeasSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic) : base ( dic)
		{
            Title = "Meas Setup";
            Name = "MeasSetupPanelInfo";
            HelpContext = 43503;
            NumberOfPages = 1;
            SetupKeys();
            // m_BufferCount is set only once AddBufferCountKey has run inside SetupKeys.
            ActiveFunction = this.m_BufferCount;
            ApplyProperties();
		}

        private void SetupKeys()
        {
            AddBufferCountKey();
            AddBufferModeKey();
            AddResultLengthKey();
            AddAdvancedKey();
        }

        private void AddBufferCountKey()
        {
            m_BufferCount = SoftKeyInfoFactory.CreateInstance(m_BufferCount);
            m_BufferCount.ButtonStyle = ActiveFunctionStyle.DivBox;
            m_BufferCount.LabelText1 = "Buffer Depth";
            // The left and right binary labels show the Average State boolean as On or Off beside
            // the count.
            m_BufferCount.BinaryLeftText = "On";
            m_BufferCount.BinaryRightText = "Off";
            //Data linking for Avg State
            m_BufferCount.SelectedDataParameter = _dataDictionary["Average Number"] as IIntParameter;
            // Average State is bound through SelectedBooleanParameter, so one key holds both the
            // count and the on/off state.
            m_BufferCount.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            //end of Data linking for Average State
            m_BufferCount.Position = 0;
            m_BufferCount.HelpContext = 43504;
            Add(m_BufferCount);
        }

        private void AddBufferModeKey()
        {
            // Average Mode
            m_BufferMode = SoftKeyInfoFactory.CreateInstance(m_BufferMode);
            m_BufferMode.ButtonStyle = RotaryStyle.SolidDivBox;
            m_BufferMode.LabelText1 = "Buffer Fill Mode";
            // The element order sets the rotation: Exp first, then Repeat.
            m_BufferMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            m_BufferMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
            //Data linking for Average Mode
            m_BufferMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IExpRepeatParameter;
            //end of Data linking for Average Mode
            m_BufferMode.Position = 1;
            m_BufferMode.HelpContext = 43505;
            Add(m_BufferMode);
        }

        private void AddResultLengthKey()
        {
            m_ResultLength = SoftKeyInfoFactory.CreateInstance(m_ResultLength);
            m_ResultLength.ButtonStyle = ActiveFunctionStyle.SolidDivBox;
            m_ResultLength.LabelText1 = "Result Length"; 
            m_ResultLength.SelectedDataParameter = _dataDictionary["TIM_ResultLength"] as IIntParameter;
            m_ResultLength.Position = 2;
            m_ResultLength.HelpContext = 43506;
            Add(m_ResultLength);
        }

        private void AddAdvancedKey()
        {
            m_Advanced = SoftKeyInfoFactory.CreateInstance(m_Advanced);
            m_Advanced.ButtonStyle = BranchStyle.BranchWithoutPages;
            m_Advanced.LabelText1 = "Advanced";
            m_Advanced.BranchContext = new SoftPanelActivationInfo(typeof(MeasSetupAdvancedPanelInfo));
            // The keys use positions 0, 1, 2 and 4, so position 3 stays empty.
            m_Advanced.Position = 4;
            m_Advanced.HelpContext = 43507;
            Add(m_Advanced);
        }

        #endregion
    }
}
