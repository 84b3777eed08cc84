/*
 * Builds the main EVM measurement setup panel. It has an averaging count key with an on/off state,
 * an exponential/repeat averaging-mode key, a branch key that opens EVMMeasSetupAdvancePanelInfo,
 * and a measurement-preset key. The constructor stores the dictionary and runs
 * InitializeComponent, which binds the keys to "Average Number", "Average State" and "Average
 * Mode" and adds them in display order. The count key becomes the active function only if "Average
 * State" is true when the panel is built. Pressing the preset key asks the instrument's state
 * manager for a measurement preset.
 */
using System;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkUtil;
using Agilent.SA.MeasCore;
using Agilent.SA.Measurements;
using Keysight.SA.Data.Rfconn;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Serialize;
using Keysight.NativeMemory.Arrays;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    public class EVMMeasSetupPanelInfo : SoftPanelInfo
    {
        #region Member Variables
        IDataDictionary m_data;
        #endregion

        #region Variable declaration
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_AvgHoldNum;
        protected Agilent.SA.Application.IRotarySoftKeyInfo m_AvgMode;
        protected Agilent.SA.Application.IGreenSoftKeyInfo m_MeasPreset;
        protected Agilent.SA.Application.IBranchSoftKeyInfo m_Advance;
        #endregion


        #region Constructor
        public EVMMeasSetupPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;
            InitializeComponent();
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            // 
            // EVMMeasSetupPanelInfo
            // 
            this.HelpContext = 30949;
            ResourceManager resourceManager = new ResourceManager(typeof(EVMMeasSetupPanelInfo));
            m_AvgHoldNum =  SoftKeyInfoFactory.CreateInstance( m_AvgHoldNum ); 
            m_AvgMode =  SoftKeyInfoFactory.CreateInstance( m_AvgMode ); 
            m_Advance =  SoftKeyInfoFactory.CreateInstance( m_Advance ); 
            m_MeasPreset =  SoftKeyInfoFactory.CreateInstance( m_MeasPreset ); 
            
			
            // 
            // m_AvgHoldNum
            // 
            m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.DataOnOff;
            m_AvgHoldNum.LabelText1 = resourceManager.GetString("AvgHoldNumLabelText1");
            m_AvgHoldNum.BinaryLeftText = resourceManager.GetString("AvgHoldNumBinaryLeftText"); 
            m_AvgHoldNum.BinaryRightText = resourceManager.GetString("AvgHoldNumBinaryRightText");
			m_AvgHoldNum.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<IIntParameter>("Average Number");
			m_AvgHoldNum.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
			m_AvgHoldNum.Position = 0;
            m_AvgHoldNum.HelpContext = 30950;
            // 
            // m_AvgMode
            // 
            m_AvgMode.ButtonStyle = RotaryStyle.Enumerated;
            m_AvgMode.LabelText1 = resourceManager.GetString("AvgModeLabelText1");
            m_AvgMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.exponential);
            m_AvgMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.repeat);
			m_AvgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
			m_AvgMode.Position = 1;
            m_AvgMode.HelpContext = 30951;

            // 
            // m_Advance
            // 
            m_Advance.ButtonStyle = BranchStyle.Branch;
            m_Advance.LabelText1 = resourceManager.GetString("AdvanceLabelText1");
            m_Advance.Enabled = true;
            m_Advance.UserEnabled = false;
			m_Advance.BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.DTMBEvmMeasurement.EVMMeasSetupAdvancePanelInfo));
			m_Advance.Position = 5;
            m_Advance.HelpContext = 30952;
            // 
            // m_MeasPreset
            // 
            m_MeasPreset.ButtonStyle = GreenButtonStyle.Enumerated;
            m_MeasPreset.LabelText1 = resourceManager.GetString("MeasPresetLabelText1");
            m_MeasPreset.Click = this.OnMeasPresetPressed;
            m_MeasPreset.Position = 6;
            m_MeasPreset.HelpContext = 30959;
            // 
            // EVMMeasSetupPanelInfo
            // 
            this.Add(m_AvgHoldNum);
            this.Add(m_AvgMode);
            this.Add(m_Advance);
            this.Add(m_MeasPreset);
            this.Title = resourceManager.GetString("Title");
            this.Name = "EVMMeasSetupPanelInfo";

            if (m_AvgHoldNum != null && ((IDataDictionary)this._dataDictionary).SafeGet<IBooleanParameter>("Average State").Value)
            {
                ActiveFunction = m_AvgHoldNum;
            }

        }
        #endregion

        #region Properties
        public Agilent.SA.Application.IBranchSoftKeyInfo AdvanceButton
        {
            get
            {
                return m_Advance;
            }
        }
        public Agilent.SA.Application.IGreenSoftKeyInfo MeasPresetButton
        {
            get
            {
                return m_MeasPreset;
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Does nothing while AppHelpProvider.State is true. It also does nothing when no
        /// IStateManager service is available, because the null check skips the preset call.
        /// </summary>
        void OnMeasPresetPressed(object sender, System.EventArgs e)
        {
            // Make sure we're not in the middle of taking a help snapshot
            if (!AppHelpProvider.State)
            {
                Agilent.SA.InstInterfaces.IStateManager stateManager =
                    Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<Agilent.SA.InstInterfaces.IStateManager>();
                if (stateManager != null)
                    stateManager.Preset(PresetType.Measurement);
            }
        }
        #endregion //EventHandler
    }
}
