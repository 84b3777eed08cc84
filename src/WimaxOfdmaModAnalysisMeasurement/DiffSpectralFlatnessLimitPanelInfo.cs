/*
 * Builds the "Diff Flatness" limit panel. Its Offset key opens
 * DiffSpectralFlatnessLimitOffsetPanelInfo, and each of its other keys is tied to a data
 * dictionary parameter. The Start keys pair a value with an On/Off switch, and the mask Stop keys
 * pair a value with Auto/Man.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    internal class DiffSpectralFlatnessLimitPanelInfo : SoftPanelInfo
    {
        #region SoftKeys
        private IOneOfNBranchSoftKeyInfo m_OffsetButton;
        private IActiveFunctionSoftKeyInfo m_StartSubcarrierButton;
        private IActiveFunctionSoftKeyInfo m_StopSubcarrierButton;
        private IRotarySoftKeyInfo m_OffsetSideButton;
        private IActiveFunctionSoftKeyInfo m_UpperMaskStartButton;
        private IActiveFunctionSoftKeyInfo m_UpperMaskStopButton;
        private IActiveFunctionSoftKeyInfo m_LowerMaskStartButton;
        private IActiveFunctionSoftKeyInfo m_LowerMaskStopButton;
        #endregion

        #region Constructor
        public DiffSpectralFlatnessLimitPanelInfo(IDataDictionary data)
            : base(data)
        {
            
            InitializeComponent();
        }
        #endregion

        #region Methods
        #region Private Methods and Event Handlers
        
        /// <summary>
        /// Two blank keys separate Stop Subcarrier from Offset Side; the panel then uses help
        /// context 20378.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // m_OffsetButton
            //
            m_OffsetButton = SoftKeyInfoFactory.CreateInstance(m_OffsetButton);
            m_StartSubcarrierButton = SoftKeyInfoFactory.CreateInstance(m_StartSubcarrierButton);
            m_StopSubcarrierButton = SoftKeyInfoFactory.CreateInstance(m_StopSubcarrierButton);
            m_OffsetSideButton = SoftKeyInfoFactory.CreateInstance(m_OffsetSideButton);

            m_OffsetButton.ButtonStyle = OneOfNBranchStyle.SoftPanel;
            m_OffsetButton.BranchContext = new SoftPanelActivationInfo(typeof(DiffSpectralFlatnessLimitOffsetPanelInfo));            
            m_OffsetButton.HelpContext = 20268;
            m_OffsetButton.LabelText1 = "Offset";
            m_OffsetButton.Name = "m_OffsetButton";
            m_OffsetButton.Readback1 = " ";
            m_OffsetButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupDiffSpecOffset");
            m_OffsetButton.InAllPages = true;
            //
            // m_StartSubcarrierButton
            //
            m_StartSubcarrierButton.ButtonStyle = ActiveFunctionStyle.Binary;
            m_StartSubcarrierButton.BinaryLeftText = "On";
            m_StartSubcarrierButton.BinaryRightText = "Off";
            m_StartSubcarrierButton.HelpContext = 20269;
            m_StartSubcarrierButton.LabelText1 = "Start Subcarrier";
            m_StartSubcarrierButton.Name = "m_StartSubcarrierButton";
            m_StartSubcarrierButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MuiDiffOffsetStart");
            m_StartSubcarrierButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiDiffOffsetState");

            // 
            // m_StopSubcarrierButton
            //
            m_StopSubcarrierButton.ButtonStyle = ActiveFunctionStyle.ActiveValue;
            m_StopSubcarrierButton.HelpContext = 20270;
            m_StopSubcarrierButton.LabelText1 = "Stop Subcarrier";
            m_StopSubcarrierButton.Name = "m_StopSubcarrierButton";
            m_StopSubcarrierButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MuiDiffOffsetStop");

            //
            // m_OffsetSideButton
            //
            m_OffsetSideButton.ButtonStyle = RotaryStyle.EnumSelection;
            m_OffsetSideButton.HelpContext = 20271;
            m_OffsetSideButton.LabelText1 = "Offset Side";
            m_OffsetSideButton.Name = "m_OffsetSideButton";
            m_OffsetSideButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MuiDiffOffsetSide");
            m_OffsetSideButton.AddElement("Neg", LimitOffsetSide.Neg);
            m_OffsetSideButton.AddElement("Both", LimitOffsetSide.Both);
            m_OffsetSideButton.AddElement("Pos", LimitOffsetSide.Pos);

            //
            // m_UpperMaskStartButton
            //
            m_UpperMaskStartButton = SoftKeyInfoFactory.CreateInstance(m_UpperMaskStartButton);
            m_UpperMaskStopButton = SoftKeyInfoFactory.CreateInstance(m_UpperMaskStopButton);
            m_LowerMaskStartButton = SoftKeyInfoFactory.CreateInstance(m_LowerMaskStartButton);
            m_LowerMaskStopButton = SoftKeyInfoFactory.CreateInstance(m_LowerMaskStopButton);

            m_UpperMaskStartButton.ButtonStyle = ActiveFunctionStyle.Binary;
            m_UpperMaskStartButton.BinaryLeftText = "On";
            m_UpperMaskStartButton.BinaryRightText = "Off";
            m_UpperMaskStartButton.HelpContext = 20273;
            m_UpperMaskStartButton.LabelText1 = "UpperMask Start";
            m_UpperMaskStartButton.Name = "m_UpperMaskStartButton";
            m_UpperMaskStartButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStart");
            m_UpperMaskStartButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStartState");

            // 
            // m_UpperMaskStopButton
            //
            m_UpperMaskStopButton.ButtonStyle = ActiveFunctionStyle.BinaryAndValue;
            m_UpperMaskStopButton.BinaryLeftText = "Auto";
            m_UpperMaskStopButton.BinaryRightText = "Man";
            m_UpperMaskStopButton.HelpContext = 20274;
            m_UpperMaskStopButton.LabelText1 = "UpperMask Stop";
            m_UpperMaskStopButton.Name = "m_UpperMaskStopButton";
            m_UpperMaskStopButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MuiDiffUpperMaskStop");
            m_UpperMaskStopButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiDiffUpperMaskStopAuto");
            // 
            // m_LowerMaskStartButton
            //
            m_LowerMaskStartButton.ButtonStyle = ActiveFunctionStyle.Binary;
            m_LowerMaskStartButton.BinaryLeftText = "On";
            m_LowerMaskStartButton.BinaryRightText = "Off";
            m_LowerMaskStartButton.HelpContext = 20276;
            m_LowerMaskStartButton.LabelText1 = "LowerMask Start";
            m_LowerMaskStartButton.Name = "m_LowerMaskStartButton";
            m_LowerMaskStartButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStart");
            m_LowerMaskStartButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStartState");

            // 
            // m_LowerMaskStopButton
            //
            m_LowerMaskStopButton.ButtonStyle = ActiveFunctionStyle.BinaryAndValue;
            m_LowerMaskStopButton.BinaryLeftText = "Auto";
            m_LowerMaskStopButton.BinaryRightText = "Man";
            m_LowerMaskStopButton.HelpContext = 20277;
            m_LowerMaskStopButton.LabelText1 = "LowerMask Stop";
            m_LowerMaskStopButton.Name = "m_LowerMaskStopButton";
            m_LowerMaskStopButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MuiDiffLowerMaskStop");
            m_LowerMaskStopButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiDiffLowerMaskStopAuto");

            Add(m_OffsetButton);
            Add(m_StartSubcarrierButton);
            Add(m_StopSubcarrierButton);

            AddBlankKey();
            AddBlankKey();

            Add(m_OffsetSideButton);
            Add(m_UpperMaskStartButton);
            Add(m_UpperMaskStopButton);
            Add(m_LowerMaskStartButton);
            Add(m_LowerMaskStopButton);

            this.HelpContext = 20378;
            this.Name = "DiffSpectralFlatnessLimitPanel1";
            this.Title = "Diff Flatness";
        }
        #endregion
        #endregion
    }
}
