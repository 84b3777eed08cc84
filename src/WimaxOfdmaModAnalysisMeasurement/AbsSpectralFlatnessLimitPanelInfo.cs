/*
 * Builds the absolute flatness limit panel. It has an Offset key that opens the A–F offset panel,
 * plus subcarrier range, offset side and upper and lower mask keys, each bound to a named data
 * dictionary parameter. Two blank keys pad the layout between them.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	class AbsSpectralFlatnessLimitPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Shows SetupAbsSpecOffset with a blank readback, stays on every page, and sits at
		/// position 0.
		/// </summary>
		private IOneOfNBranchSoftKeyInfo m_OffsetButton;
		private IActiveFunctionSoftKeyInfo m_StartSubcarrierButton;
		private IActiveFunctionSoftKeyInfo m_StopSubcarrierButton;
		private IRotarySoftKeyInfo m_OffsetSideButton;

		private IActiveFunctionSoftKeyInfo m_UpperMaskStartButton;
		private IActiveFunctionSoftKeyInfo m_UpperMaskStopButton;

		private IActiveFunctionSoftKeyInfo m_LowerMaskStartButton;
		private IActiveFunctionSoftKeyInfo m_LowerMaskStopButton;

        #region Constructors
        /// <summary>
        /// Constructor sets the soft key labels.
        /// </summary>
        public AbsSpectralFlatnessLimitPanelInfo(IDataDictionary data) : base(data)
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Instantiates and configures soft keys for this soft panel
		/// </summary>
		private void InitializeComponent()
		{
			m_OffsetButton = SoftKeyInfoFactory.CreateInstance(m_OffsetButton);
			m_StartSubcarrierButton = SoftKeyInfoFactory.CreateInstance(m_StartSubcarrierButton);
			m_StopSubcarrierButton = SoftKeyInfoFactory.CreateInstance(m_StopSubcarrierButton);
			m_OffsetSideButton = SoftKeyInfoFactory.CreateInstance(m_OffsetSideButton);

			m_OffsetButton.ButtonStyle = OneOfNBranchStyle.Na;
			m_OffsetButton.BranchContext = new SoftPanelActivationInfo(typeof(AbsSpectralFlatnessLimitOffsetPanelInfo));
			m_OffsetButton.HelpContext = 20268;
			m_OffsetButton.LabelText1 = "Offset";
			m_OffsetButton.Name = "m_OffsetButton";
			m_OffsetButton.Readback1 = " ";
			m_OffsetButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupAbsSpecOffset");
			m_OffsetButton.InAllPages = true;
			m_OffsetButton.Position = 0;

			m_StartSubcarrierButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryOrAuto;
			m_StartSubcarrierButton.BinaryLeftText = "On";
			m_StartSubcarrierButton.BinaryRightText = "Off";
			m_StartSubcarrierButton.HelpContext = 20269; 
			m_StartSubcarrierButton.LabelText1 = "Start Subcarrier";
			m_StartSubcarrierButton.Name = "m_StartSubcarrierButton";
			m_StartSubcarrierButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MuiAbsOffsetStart");
            m_StartSubcarrierButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiAbsOffsetState");

			m_StopSubcarrierButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Numeric;
			m_StopSubcarrierButton.HelpContext = 20270;
			m_StopSubcarrierButton.LabelText1 = "Stop Subcarrier";
			m_StopSubcarrierButton.Name = "m_StopSubcarrierButton";
			m_StopSubcarrierButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("MuiAbsOffsetStop");

			m_OffsetSideButton.ButtonStyle = RotaryStyle.StandAlone;
			m_OffsetSideButton.HelpContext = 20271; 
			m_OffsetSideButton.LabelText1 = "Offset Side";
			m_OffsetSideButton.Name = "m_OffsetSideButton";
			m_OffsetSideButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("MuiAbsOffsetSide");
			m_OffsetSideButton.AddElement("Neg", LimitOffsetSide.Negative);
			m_OffsetSideButton.AddElement("Both", LimitOffsetSide.Both);
			m_OffsetSideButton.AddElement("Pos", LimitOffsetSide.Positive);
			
			m_UpperMaskStartButton = SoftKeyInfoFactory.CreateInstance(m_UpperMaskStartButton);
			m_UpperMaskStopButton = SoftKeyInfoFactory.CreateInstance(m_UpperMaskStopButton);
			m_LowerMaskStartButton = SoftKeyInfoFactory.CreateInstance(m_LowerMaskStartButton);
			m_LowerMaskStopButton  = SoftKeyInfoFactory.CreateInstance(m_LowerMaskStopButton);

			m_UpperMaskStartButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryOrAuto;
			m_UpperMaskStartButton.BinaryLeftText = "On";
			m_UpperMaskStartButton.BinaryRightText = "Off";
			m_UpperMaskStartButton.HelpContext = 20273;
			m_UpperMaskStartButton.LabelText1 = "UpperMask Start";
			m_UpperMaskStartButton.Name = "m_UpperMaskStartButton";
			m_UpperMaskStartButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("MuiAbsUpperMaskStart");
			m_UpperMaskStartButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStartState");

			m_UpperMaskStopButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.AutoMan;
			m_UpperMaskStopButton.BinaryLeftText = "Auto";
			m_UpperMaskStopButton.BinaryRightText = "Man";
			m_UpperMaskStopButton.HelpContext = 20274;
			m_UpperMaskStopButton.LabelText1 = "UpperMask Stop";
			m_UpperMaskStopButton.Name = "m_UpperMaskStopButton";
			m_UpperMaskStopButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MuiAbsUpperMaskStop");
			m_UpperMaskStopButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiAbsUpperMaskStopAuto");

			m_LowerMaskStartButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryOrAuto;
			m_LowerMaskStartButton.BinaryLeftText = "On";
			m_LowerMaskStartButton.BinaryRightText = "Off";
			m_LowerMaskStartButton.HelpContext = 20276;
			m_LowerMaskStartButton.LabelText1 = "LowerMask Start";
			m_LowerMaskStartButton.Name = "m_LowerMaskStartButton";
			m_LowerMaskStartButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStart");
			m_LowerMaskStartButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiAbsLowerMaskStartState");

			m_LowerMaskStopButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.AutoMan;
			m_LowerMaskStopButton.BinaryLeftText = "Auto";
			m_LowerMaskStopButton.BinaryRightText = "Man";
			m_LowerMaskStopButton.HelpContext = 20277;
			m_LowerMaskStopButton.LabelText1 = "LowerMask Stop";
			m_LowerMaskStopButton.Name = "m_LowerMaskStopButton";
			m_LowerMaskStopButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("MuiAbsLowerMaskStop");
			m_LowerMaskStopButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MuiAbsLowerMaskStopAuto");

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
			HelpContext = 20378;
			Name = "AbsSpectralFlatnessLimitPanel1";
			Title = "Abs Flatness";

		}

	}
}
