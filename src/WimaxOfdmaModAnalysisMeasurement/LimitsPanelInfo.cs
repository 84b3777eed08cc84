/*
 * Builds the limits soft-key panel: a menu key into the RMS RCE limits, five On/Off limit keys and
 * two spectral-flatness menu keys. Each limit key is bound to a state boolean and a limit value.
 * Those two values are taken from parameter arrays indexed by the current Radio Device. BindData
 * redoes that binding at activation and on every Radio Device change while the panel is active;
 * the listener is removed on deactivation.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class LimitsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The three branch keys only open other panels and are not touched by BindData.
        /// </summary>
        private IBranchSoftKeyInfo m_rmsRCEButton;
        private IActiveFunctionSoftKeyInfo m_peakRCELimitButton;
        private IActiveFunctionSoftKeyInfo m_pilotRCELimitButton;
        private IActiveFunctionSoftKeyInfo m_freqErrorLimitButton;
        private IActiveFunctionSoftKeyInfo m_timeOffsetLimitButton;
        private IActiveFunctionSoftKeyInfo m_IqOffsetLimitButton;
        private IBranchSoftKeyInfo m_AbsSpectralFlatnessBranchButton;
        private IBranchSoftKeyInfo m_DiffSpectralFlatnessBranchButton;

        public LimitsPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();

            // The Radio Device subscription is tied to panel visibility through these handlers.
            ActiveContext = new EventHandler(OnActivated);
            InactiveContext = new EventHandler(OnInactivated);
        }

        private void OnActivated(object sender, EventArgs e)
        {
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
            radioDevice.AfterValueChanged += new EventHandler(radioDevice_ValueChanged);

            // Binds immediately so the keys point at the current device's limits even if the
            // device changed while the panel was hidden.
            BindData();
        }

        private void OnInactivated(object sender, EventArgs e)
        {
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
            // Equal delegates let this remove the handler added in OnActivated.
            radioDevice.AfterValueChanged -= new EventHandler(radioDevice_ValueChanged);
        }

        private void BindData()
        {
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_dataDictionary["Radio Device"];
            // The enum's integer value is the array index, so every limit array needs an element
            // for each device; if Value casts to 1, all five keys edit element 1.
            int index = (int)radioDevice.Value;

            // The `as` cast gives null rather than throwing if an element is not of the expected
            // parameter type.
            m_peakRCELimitButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("SetupPeakRceLimitState").Value[index] as IBooleanParameter; ;
            m_peakRCELimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupPeakRceLimit").Value[index] as IDoubleParameter;

            m_pilotRCELimitButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("SetupPilotRceLimitState").Value[index] as IBooleanParameter;
            m_pilotRCELimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupPilotRceLimit").Value[index] as IDoubleParameter;

            m_freqErrorLimitButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("SetupFreqErrLimitState").Value[index] as IBooleanParameter;
            m_freqErrorLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupFreqErrLimit").Value[index] as IDoubleParameter;

            m_timeOffsetLimitButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("SetupTimeOffsetLimitState").Value[index] as IBooleanParameter;
            // Each key's data parameter type follows the limit's unit: doubles for RCE and
            // frequency error, time for time offset, relative amplitude for IQ offset.
            m_timeOffsetLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameterArray>("SetupTimeOffsetLimit").Value[index] as ITimeParameter;

            m_IqOffsetLimitButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("SetupIqOffsetLimitState").Value[index] as IBooleanParameter;
            m_IqOffsetLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("SetupIqOffsetLimit").Value[index] as IRelativeAmplitudeParameter;
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LimitsPanelInfo));
            this.m_rmsRCEButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_rmsRCEButton);
            this.m_peakRCELimitButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_peakRCELimitButton);
            this.m_pilotRCELimitButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_pilotRCELimitButton);
            this.m_freqErrorLimitButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_freqErrorLimitButton);
            this.m_timeOffsetLimitButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_timeOffsetLimitButton);
            this.m_IqOffsetLimitButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_IqOffsetLimitButton);
            
            // 
            // m_rmsRCEButton
            // 
            this.m_rmsRCEButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Menu;
            this.m_rmsRCEButton.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(RmsRceLimitPanelInfo));
            this.m_rmsRCEButton.HelpContext = 0x00004F99;
            this.m_rmsRCEButton.LabelText1 = resources.GetString("m_rmsRCEButton.LabelText1");
            this.m_rmsRCEButton.LabelText2 = resources.GetString("m_rmsRCEButton.LabelText2");
            this.m_rmsRCEButton.Name = "m_rmsRCEButton";
            // 
            // m_peakRCELimitButton
            // 
            this.m_peakRCELimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryLeftRight;
            this.m_peakRCELimitButton.BinaryLeftText = "On";
            this.m_peakRCELimitButton.BinaryRightText = "Off";
            this.m_peakRCELimitButton.HelpContext = 0x00004F6E;
            this.m_peakRCELimitButton.LabelText1 = resources.GetString("m_peakRCELimitButton.LabelText1");
            this.m_peakRCELimitButton.Name = "m_peakRCELimitButton";
            // 
            // m_pilotRCELimitButton
            // 
            this.m_pilotRCELimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryLeftRight;
            this.m_pilotRCELimitButton.BinaryLeftText = "On";
            this.m_pilotRCELimitButton.BinaryRightText = "Off";
            this.m_pilotRCELimitButton.HelpContext = 0x00004F6F;
            this.m_pilotRCELimitButton.LabelText1 = resources.GetString("m_pilotRCELimitButton.LabelText1");
            this.m_pilotRCELimitButton.Name = "m_pilotRCELimitButton";
            // 
            // m_freqErrorLimitButton
            // 
            this.m_freqErrorLimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryLeftRight;
            this.m_freqErrorLimitButton.BinaryLeftText = "On";
            this.m_freqErrorLimitButton.BinaryRightText = "Off";
            this.m_freqErrorLimitButton.HelpContext = 0x00004F70;
            this.m_freqErrorLimitButton.LabelText1 = resources.GetString("m_freqErrorLimitButton.LabelText1");
            this.m_freqErrorLimitButton.Name = "m_freqErrorLimitButton";
            //
            // m_timeOffsetLimitButton
            // 
            this.m_timeOffsetLimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryLeftRight;
            this.m_timeOffsetLimitButton.BinaryLeftText = "On";
            this.m_timeOffsetLimitButton.BinaryRightText = "Off";
            this.m_timeOffsetLimitButton.HelpContext = 0x00004F71;
            this.m_timeOffsetLimitButton.LabelText1 = resources.GetString("m_timeOffsetLimitButton.LabelText1");
            this.m_timeOffsetLimitButton.Name = "m_timeOffsetLimitButton";
            // 
            // m_IqOffsetLimitButton
            // 
            this.m_IqOffsetLimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryLeftRight;
            this.m_IqOffsetLimitButton.BinaryLeftText = "On";
            this.m_IqOffsetLimitButton.BinaryRightText = "Off";
            this.m_IqOffsetLimitButton.HelpContext = 0x00004F7E;
            this.m_IqOffsetLimitButton.LabelText1 = resources.GetString("m_IqOffsetLimitButton.LabelText1");
            this.m_IqOffsetLimitButton.Name = "m_IqOffsetLimitButton";
            // 
            // m_AbsSpectralFlatnessBranchButton
            //
            this.m_AbsSpectralFlatnessBranchButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_AbsSpectralFlatnessBranchButton);
            this.m_AbsSpectralFlatnessBranchButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Menu;
            this.m_AbsSpectralFlatnessBranchButton.HelpContext = 0x00004F9A;
            this.m_AbsSpectralFlatnessBranchButton.LabelText1 = resources.GetString("m_AbsSpectralFlatnessBranchButton.LabelText1");
            this.m_AbsSpectralFlatnessBranchButton.LabelText2 = resources.GetString("m_AbsSpectralFlatnessBranchButton.LabelText2");
            this.m_AbsSpectralFlatnessBranchButton.Name = "m_AbsSpectralFlatnessBranchButton";

            this.m_AbsSpectralFlatnessBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(AbsSpectralFlatnessLimitPanelInfo)); ;

            this.m_DiffSpectralFlatnessBranchButton = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_DiffSpectralFlatnessBranchButton);
            this.m_DiffSpectralFlatnessBranchButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Menu;
            this.m_DiffSpectralFlatnessBranchButton.HelpContext = 0x00004F9B;
            this.m_DiffSpectralFlatnessBranchButton.LabelText1 = resources.GetString("m_DiffSpectralFlatnessBranchButton.LabelText1");
            this.m_DiffSpectralFlatnessBranchButton.LabelText2 = resources.GetString("m_DiffSpectralFlatnessBranchButton.LabelText2");
            this.m_DiffSpectralFlatnessBranchButton.Name = "m_DiffSpectralFlatnessBranchButton";
            this.m_DiffSpectralFlatnessBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(DiffSpectralFlatnessLimitPanelInfo)); ;
            
            // 
            // LimitsPanelInfo
            // 
            this.Add(this.m_rmsRCEButton);
            this.Add(this.m_peakRCELimitButton);
            this.Add(this.m_pilotRCELimitButton);
            this.Add(this.m_freqErrorLimitButton);
            this.Add(this.m_timeOffsetLimitButton);
            this.Add(this.m_IqOffsetLimitButton);
            this.Add(this.m_AbsSpectralFlatnessBranchButton);
            this.Add(this.m_DiffSpectralFlatnessBranchButton);
            this.HelpContext = 0x00004F98;
            this.Name = "LimitsPanelInfo";
            this.Title = resources.GetString("$this.Title");

        }

        #endregion

        /// <summary>
        /// Rebinding on change redirects the same keys to the other device's array elements; values
        /// for the previous device stay in their own elements.
        /// </summary>
        private void radioDevice_ValueChanged(object sender, EventArgs e)
        {
            this.BindData();
        }
    }
}
