/*
 * Builds a four-page soft-key panel for editing the active acquisition of a list sequence. Each
 * key is bound to a named data dictionary parameter, and the panel keeps key labels, readbacks and
 * enabled or visible states in step with those parameters. The constructor resolves the
 * parameters, reads the preamp band boundary, builds the keys, then runs two change handlers once
 * so the insert, delete, channel and frequency keys start consistent. ConnectEvents and
 * DisconnectEvents add and remove the same set of AfterValueChanged handlers. UpdateAllKeys
 * recomputes most key state from the cooperation type, radio band, auto RF level flag and
 * sequencer input mode, and runs when the panel becomes active or the cooperation type or input
 * port changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.DataUtility;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.SPUI.UIControls;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
   
    /// <summary>
    /// Soft panel for the per-acquisition settings; most of its fields cache data dictionary
    /// parameters so handlers can read current values without repeated lookups.
    /// </summary>
    class FlexCapAcquisitionSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Supplies every label, title and readback text, looked up by key from the resources tied
        /// to this type.
        /// </summary>
        private ResourceManager m_ResourceManager;
        /// <summary>
        /// Index of the acquisition being edited; also used to look up its radio band and to mark
        /// where inserts and deletes happen.
        /// </summary>
        IIntParameter m_CurrentAcquisition;
        /// <summary>
        /// Acquisition count; its changes drive whether the insert and delete keys are enabled.
        /// </summary>
        private IIntParameter m_NumberOfAcquisitions;
        private IEnumParameter m_RadioStandard;
        private IEnumParameter m_DeviceType;
        /// <summary>
        /// Subscribed so band changes re-run the channel versus frequency switch.
        /// </summary>
        private IEnumParameter m_Band;

        // Acquisition Parameters
        private IEnumParameter m_InputTrigger;
        private IEnumParameter m_OutputTrigger;

        //Softkeys:
        IActiveFunctionSoftKeyInfo m_NumberOfAcqKey;
        IActiveFunctionSoftKeyInfo m_ActiveAcqKey;
        IImmediateActionSoftKeyInfo m_InsertAcq;
        IImmediateActionSoftKeyInfo m_DeleteAcq;
        IActiveFunctionSoftKeyInfo m_AcqAvgNumberKey;
        IBranchSoftKeyInfo m_AcqRadioSetupSoftPanel;
        IActiveFunctionSoftKeyInfo m_AcqChannelKey;
        IActiveFunctionSoftKeyInfo m_AcqFreqKey;
        IActiveFunctionSoftKeyInfo m_AcqPeakPower;
        IOneOfNBranchSoftKeyInfo m_AcqInstGainKey;
        IActiveFunctionSoftKeyInfo m_AcqTransitionTimeKey;
        IActiveFunctionSoftKeyInfo m_AcqDurationKey;
        IOneOfNBranchSoftKeyInfo m_AcqInputTrigger;
        IActiveFunctionSoftKeyInfo m_AcqTriggerLevel;
        IActiveFunctionSoftKeyInfo m_AcqTriggerDelay;
        private IOneOfNMenuSoftKeyInfo m_AcqOutputTrigger;
        private IBranchSoftKeyInfo m_FlexCapAnalysisStepSetupSoftPanel;
        private IBranchSoftKeyInfo m_AcqMPAdapterInputSoftPanel;
        /// <summary>
        /// Drives the instrument gain readback text chosen in GetInstGainEnumReadback.
        /// </summary>
        private IEnumParameter m_InstGainEnum;
        /// <summary>
        /// Formatted into the readback only when the gain is Low.
        /// </summary>
        private IRelativeAmplitudeParameter m_ElectronicAtten;
        /// <summary>
        /// When true, the instrument gain key is disabled.
        /// </summary>
        private IBooleanParameter m_AutoSetRfLevels;
        private IOneOfNMenuSoftKeyInfo m_AcqCooperationType;
        /// <summary>
        /// Key for the RF input port, shown only when an input port switch is available.
        /// </summary>
        IOneOfNMenuSoftKeyInfo m_AcqSignalInputPort;
        IEnumParameter m_MPAdapterInputPort;
        IBooleanParameter m_MPAdapterPreamp;
        /// <summary>
        /// Controls whether the multiport adapter key is visible.
        /// </summary>
        IBooleanParameter m_MPAdapterReady;

        IIntParameter m_Channel;
        /// <summary>
        /// Text shown on the channel key, which may differ from the raw channel number in
        /// m_Channel.
        /// </summary>
        IStringParameter m_ChannelNumberText;
        IFrequencyParameter m_Frequency;
        IEnumParameter m_CooperationType;
        IEnumParameter m_AcqInputPort;

        bool m_MPAdapterLicensed;
        /// <summary>
        /// Frequency at or below which the high-gain readback shows the +20 dB text instead of +35
        /// dB.
        /// </summary>
        private double m_PreAmpFreqBandBoundary;


        /// <summary>
        /// The order matters: parameters are fetched first, then the keys are built, then the
        /// handlers that touch the keys run.
        /// </summary>
        public FlexCapAcquisitionSetupPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapAcquisitionSetupPanelInfo));
            // The explicit casts throw InvalidCastException if the dictionary entry has a
            // different type, so each key string must name a parameter of the listed interface.
            m_CurrentAcquisition = (IIntParameter)_dataDictionary.SafeGet("List Seq Acq Active");
            m_NumberOfAcquisitions = (IIntParameter)_dataDictionary.SafeGet("List Seq Number of Acquisitions");
            m_RadioStandard = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Radio Standard");
            m_DeviceType = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Device");
            //RF Frame
            m_Band = (IEnumParameter)_dataDictionary.SafeGet("List Seq Acq Active Band");
            m_Frequency = (IFrequencyParameter)_dataDictionary.SafeGet("List Seq Active Frequency");
            //Channel
            m_Channel = (IIntParameter)_dataDictionary.SafeGet("List Seq Active Channel");
            m_ChannelNumberText = (IStringParameter)_dataDictionary.SafeGet("List Seq Active Channel Key Text");
            m_InstGainEnum = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Inst Gain Enum");
            m_ElectronicAtten = (IRelativeAmplitudeParameter)_dataDictionary.SafeGet("List Seq Inst Gain Low");
            m_AutoSetRfLevels = (IBooleanParameter)_dataDictionary.SafeGet("Auto Set RF Levels");
            m_MPAdapterInputPort = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Multiport Adapter Input Port");
            m_MPAdapterPreamp = (IBooleanParameter)_dataDictionary.SafeGet("List Seq Active Multiport Adapter Preamp");
            m_MPAdapterReady = (IBooleanParameter)_dataDictionary.SafeGet("Multiport Adapter Ready");
            m_CooperationType = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Cooperation type");
            // Acquisition
            m_InputTrigger = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Input Trigger");
            m_OutputTrigger = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Output Trigger");
            m_AcqInputPort = (IEnumParameter)_dataDictionary.SafeGet("List Seq Active Signal Input Port");

            m_MPAdapterLicensed = IoUtils.MPAdapterIsLicensed;

            // Unboxing a missing Hashtable entry (null) to double throws, so the platform database
            // must hold PreampLowBandMaxFreq as a double.
            Hashtable platformDatabase = (Hashtable)_dataDictionary.SafeGet("PlatformDatabase");
            m_PreAmpFreqBandBoundary = (double)platformDatabase["PreampLowBandMaxFreq"];

            // Must come before the two handler calls below, because they set Enabled on keys that
            // are still null until this runs.
            InitializeSoftkeys();


            // Seeds the insert and delete enable states; for example, with one acquisition Delete
            // starts disabled and Insert enabled.
            OnNumberOfAcquisitionsValueChanged(m_NumberOfAcquisitions, null);
            // Seeds the channel and frequency enable states from the current acquisition's radio
            // band; both arguments are ignored by the handler.
            OnRadioBandValueChanged(null, null);
            Name = "AcquisitionSetupPanel";
            Title = m_ResourceManager.GetString("AcqSetup");
            HelpContext = (int)FlexCapHelpContext.FlexCapAcqSetupPanelHelpContext;
        }

        /// <summary>
        /// Creates every key in page order. Position is the slot within the current page, and each
        /// AddPageBreak starts a new page, so the keys land on four pages. The first page leaves
        /// slot 1 empty.
        /// </summary>
        private void InitializeSoftkeys()
        {
            #region Add soft keys to panel
            // acq settings
            m_NumberOfAcqKey = SoftKeyInfoFactory.CreateInstance(m_NumberOfAcqKey);
            m_NumberOfAcqKey.ButtonStyle = ActiveFunctionStyle.IntegerSmall;
            m_NumberOfAcqKey.LabelText1 = m_ResourceManager.GetString("NumberOf");
            m_NumberOfAcqKey.LabelText2 = m_ResourceManager.GetString("Acquisitions");
            // Binding SelectedDataParameter makes the key edit that parameter directly; the as
            // cast leaves it null if the entry is not an IParameter.
            m_NumberOfAcqKey.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Number of Acquisitions") as IParameter;
            m_NumberOfAcqKey.Position = 0;
            m_NumberOfAcqKey.HelpContext = (int)FlexCapHelpContext.NumberOfAcquisitions;
            Add(m_NumberOfAcqKey);

            m_ActiveAcqKey = SoftKeyInfoFactory.CreateInstance(m_ActiveAcqKey);
            m_ActiveAcqKey.ButtonStyle = ActiveFunctionStyle.IntegerSmall;
            m_ActiveAcqKey.LabelText1 = m_ResourceManager.GetString("Current");
            m_ActiveAcqKey.LabelText2 = m_ResourceManager.GetString("Acquisition");
            m_ActiveAcqKey.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Acq Active") as IParameter;
            m_ActiveAcqKey.Position = 2;
            m_ActiveAcqKey.HelpContext = (int)FlexCapHelpContext.CurrentAcquisition;
            Add(m_ActiveAcqKey);

            m_InsertAcq = SoftKeyInfoFactory.CreateInstance(m_InsertAcq);
            m_InsertAcq.ButtonStyle = ImmediateActionStyle.Small;
            m_InsertAcq.LabelText1 = m_ResourceManager.GetString("InsertBefore");
            m_InsertAcq.LabelText2 = m_ResourceManager.GetString("Acquisition");
            // The enabled state set here is replaced at once by OnNumberOfAcquisitionsValueChanged
            // from the constructor.
            m_InsertAcq.Enabled = true;
            m_InsertAcq.KeyState = SoftKeyStates.Active;
            m_InsertAcq.Position = 3;
            m_InsertAcq.Name = "m_InsertAcq";
            m_InsertAcq.UserEnabled = false;
            m_InsertAcq.Visible = true;
            // Inserts a new acquisition before the current one by raising the count.
            m_InsertAcq.Click += new EventHandler(OnInsertAcqClick);
            m_InsertAcq.HelpContext = (int)FlexCapHelpContext.InsertBeforeAcquisition;
            Add(m_InsertAcq);

            m_DeleteAcq = SoftKeyInfoFactory.CreateInstance(m_DeleteAcq);
            m_DeleteAcq.ButtonStyle = ImmediateActionStyle.Small;
            m_DeleteAcq.LabelText1 = m_ResourceManager.GetString("Delete");
            m_DeleteAcq.LabelText2 = m_ResourceManager.GetString("Acquisition");
            m_DeleteAcq.Enabled = true;
            m_DeleteAcq.KeyState = SoftKeyStates.Active;
            m_DeleteAcq.Position = 4;
            m_DeleteAcq.Name = "m_DeleteAcq";
            m_DeleteAcq.UserEnabled = false;
            m_DeleteAcq.Visible = true;
            // Deletes the current acquisition by lowering the count.
            m_DeleteAcq.Click += new EventHandler(OnDeleteAcqClick);
            m_DeleteAcq.HelpContext = (int)FlexCapHelpContext.DeleteAcquisition;
            Add(m_DeleteAcq);

            m_AcqAvgNumberKey = SoftKeyInfoFactory.CreateInstance(m_AcqAvgNumberKey);
            m_AcqAvgNumberKey.ButtonStyle = ActiveFunctionStyle.IntegerStandard;
            m_AcqAvgNumberKey.LabelText1 = m_ResourceManager.GetString("AvgNumber");
            m_AcqAvgNumberKey.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Avg Number") as IParameter;
            m_AcqAvgNumberKey.Position = 5;
            m_AcqAvgNumberKey.UserEnabled = true;
            m_AcqAvgNumberKey.HelpContext = (int)FlexCapHelpContext.AvgNumberAcquisition;
            Add(m_AcqAvgNumberKey);


            AddPageBreak();
            //second page

            // acq radio setup
            m_AcqRadioSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_AcqRadioSetupSoftPanel);
            m_AcqRadioSetupSoftPanel.ButtonStyle = BranchStyle.Large;
            m_AcqRadioSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("RadioSetup");

            // For Evdo, Evdv, or an X9060A instrument, the supplemental text shows only the
            // standard's GUI name. Otherwise it shows the standard and the device type. The device
            // text is looked up in the resources by the device enum's ToString() name.
            if ((ListSequencerRadioStandard)m_RadioStandard.Value == ListSequencerRadioStandard.Evdo
                || (ListSequencerRadioStandard)m_RadioStandard.Value == ListSequencerRadioStandard.Evdv
                || LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.X9060A )
            {
                m_AcqRadioSetupSoftPanel.SupplementalText = "[" + ((Enum)m_RadioStandard.Value).GetGuiName() + "]";
            }
            else
            {
                // If the resource key is missing, GetString returns null, and the concatenation
                // then adds nothing after the comma.
                m_AcqRadioSetupSoftPanel.SupplementalText = "[" + ((Enum)m_RadioStandard.Value).GetGuiName() + "," + m_ResourceManager.GetString(m_DeviceType.Value.ToString()) + "]";

            }

            // Pressing this key opens the radio setup panel.
            m_AcqRadioSetupSoftPanel.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapRadioSetupPanelInfo));
            m_AcqRadioSetupSoftPanel.Position = 0;
            m_AcqRadioSetupSoftPanel.UserEnabled = true;
            m_AcqRadioSetupSoftPanel.HelpContext = (int)FlexCapHelpContext.AcquisitionRadioSetup;
            Add(m_AcqRadioSetupSoftPanel);

            m_AcqChannelKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_AcqChannelKey);
            // The SoftKey is created up front because UpdateChannelKeyText writes to
            // m_AcqChannelKey.SoftKey directly.
            m_AcqChannelKey.CreateSoftKey();
            m_AcqChannelKey.UserEnabled = true;
            m_AcqChannelKey.ButtonStyle = ActiveFunctionStyle.IntegerStandard;
            m_AcqChannelKey.LabelText1 = m_ResourceManager.GetString("Channel");
            // Edits the channel number, while the key's displayed data text comes from
            // m_ChannelNumberText.
            m_AcqChannelKey.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Channel") as IParameter;
            m_AcqChannelKey.Position = 1;

            ListSequencerRadioBand radioBand = FlexCapCommonFunctions.GetRadioBand(m_CurrentAcquisition.Value);
            m_AcqChannelKey.HelpContext = (int)FlexCapHelpContext.Channel;
            Add(m_AcqChannelKey);



            m_AcqFreqKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_AcqFreqKey);
            m_AcqFreqKey.CreateSoftKey();
            m_AcqFreqKey.UserEnabled = true;
            m_AcqFreqKey.ButtonStyle = ActiveFunctionStyle.IntegerStandard;
            m_AcqFreqKey.LabelText1 = m_ResourceManager.GetString("Frequency");
            m_AcqFreqKey.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Frequency") as IParameter;
            m_AcqFreqKey.Position = 2;
            m_AcqFreqKey.HelpContext = (int)FlexCapHelpContext.Frequency;
            Add(m_AcqFreqKey);

            m_AcqPeakPower = SoftKeyInfoFactory.CreateInstance(m_AcqPeakPower);
            m_AcqPeakPower.ButtonStyle = ActiveFunctionStyle.AmplitudeStandard;
            m_AcqPeakPower.LabelText1 = m_ResourceManager.GetString("PeakPower");
            m_AcqPeakPower.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Peak Power") as IParameter;
            m_AcqPeakPower.Position = 3;
            m_AcqPeakPower.UserEnabled = true;
            m_AcqPeakPower.HelpContext = (int)FlexCapHelpContext.PeakPower;
            Add(m_AcqPeakPower);

            // Branches to the gain selection panel; its readback and enabled state come from
            // GetInstGainEnumReadback and EnableInstGain.
            m_AcqInstGainKey = SoftKeyInfoFactory.CreateInstance(m_AcqInstGainKey);
            m_AcqInstGainKey.ButtonStyle = OneOfNBranchStyle.Small;
            m_AcqInstGainKey.LabelText1 = m_ResourceManager.GetString("Instrument");
            m_AcqInstGainKey.LabelText2 = m_ResourceManager.GetString("Gain");
            m_AcqInstGainKey.UserEnabled = true;
            m_AcqInstGainKey.BranchContext = new SoftPanelActivationInfo(typeof(AcqInstGainPanelInfo));
            m_AcqInstGainKey.Position = 4;
            m_AcqInstGainKey.HelpContext = (int)FlexCapHelpContext.InstrumentGain;
            m_AcqInstGainKey.Visible = !IoUtils.FeGainAvailable();  //hide this softkey for instruments supporting FE gain
            Add(m_AcqInstGainKey);

            m_AcqTransitionTimeKey = SoftKeyInfoFactory.CreateInstance(m_AcqTransitionTimeKey);
            m_AcqTransitionTimeKey.ButtonStyle = ActiveFunctionStyle.IntegerStandard;
            m_AcqTransitionTimeKey.LabelText1 = m_ResourceManager.GetString("TransitionTime");
            m_AcqTransitionTimeKey.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Transition Time") as IParameter;
            m_AcqTransitionTimeKey.Position = 5;
            m_AcqTransitionTimeKey.UserEnabled = true;
            m_AcqTransitionTimeKey.HelpContext = (int)FlexCapHelpContext.TransitionTime;
            Add(m_AcqTransitionTimeKey);

            AddPageBreak();
            // third page

            // acq settings

            m_AcqDurationKey = SoftKeyInfoFactory.CreateInstance(m_AcqDurationKey);
            m_AcqDurationKey.ButtonStyle = ActiveFunctionStyle.IntegerSmall;
            m_AcqDurationKey.LabelText1 = m_ResourceManager.GetString("Acquisition");
            m_AcqDurationKey.LabelText2 = m_ResourceManager.GetString("Duration");
            m_AcqDurationKey.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Duration") as IParameter;
            m_AcqDurationKey.Position = 0;
            m_AcqDurationKey.UserEnabled = true;
            m_AcqDurationKey.HelpContext = (int)FlexCapHelpContext.AcquisitionDuration;
            Add(m_AcqDurationKey);

            m_AcqInputTrigger = SoftKeyInfoFactory.CreateInstance(m_AcqInputTrigger);
            m_AcqInputTrigger.ButtonStyle = OneOfNBranchStyle.Small;
            m_AcqInputTrigger.LabelText1 = m_ResourceManager.GetString("InputTrigger");
            m_AcqInputTrigger.LabelText2 = m_ResourceManager.GetString("Type");
            // Initial readback only; OnAcqInputTriggerValueChanged keeps it current afterwards.
            m_AcqInputTrigger.Readback1 = (m_InputTrigger).FormattedValue.ToString();
            m_AcqInputTrigger.BranchContext = new SoftPanelActivationInfo(typeof(AcqInputTriggerPanelInfo));
            m_AcqInputTrigger.Position = 1;
            m_AcqInputTrigger.UserEnabled = true;
            m_AcqInputTrigger.HelpContext = (int)FlexCapHelpContext.InputTriggerType;
            Add(m_AcqInputTrigger);


            m_AcqTriggerLevel = SoftKeyInfoFactory.CreateInstance(m_AcqTriggerLevel);
            m_AcqTriggerLevel.ButtonStyle = ActiveFunctionStyle.AmplitudeSmall;
            m_AcqTriggerLevel.LabelText1 = m_ResourceManager.GetString("RfBurstVideo");
            m_AcqTriggerLevel.LabelText2 = m_ResourceManager.GetString("TriggerLevel");
            m_AcqTriggerLevel.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Trigger Level") as IParameter;
            m_AcqTriggerLevel.Position = 2;
            m_AcqTriggerLevel.UserEnabled = true;
            m_AcqTriggerLevel.HelpContext = (int)FlexCapHelpContext.TriggerLevel;
            Add(m_AcqTriggerLevel);

            m_AcqTriggerDelay = SoftKeyInfoFactory.CreateInstance(m_AcqTriggerDelay);
            m_AcqTriggerDelay.ButtonStyle = ActiveFunctionStyle.TimeSmall;
            m_AcqTriggerDelay.LabelText1 = m_ResourceManager.GetString("InputTrigger");
            m_AcqTriggerDelay.LabelText2 = m_ResourceManager.GetString("Delay");
            m_AcqTriggerDelay.SelectedDataParameter = _dataDictionary.SafeGet("List Seq Active Trigger Delay") as IParameter;
            m_AcqTriggerDelay.Position = 3;
            m_AcqTriggerDelay.UserEnabled = true;
            m_AcqTriggerDelay.HelpContext = (int)FlexCapHelpContext.TriggerDelay;
           
            Add(m_AcqTriggerDelay);
            m_AcqOutputTrigger = SoftKeyInfoFactory.CreateInstance(m_AcqOutputTrigger);
            m_AcqOutputTrigger.ButtonStyle = OneOfNBranchStyle.Small;
            m_AcqOutputTrigger.LabelText1 = m_ResourceManager.GetString("Acquisition");
            m_AcqOutputTrigger.LabelText2 = m_ResourceManager.GetString("OutputTrigger");
            // Initial readback; OnAcqOutputTriggerValueChanged refreshes it.
            m_AcqOutputTrigger.Readback1 = (m_OutputTrigger).FormattedValue.ToString();
            m_AcqOutputTrigger.BranchContext = new SoftPanelActivationInfo(typeof(AcqOutputTriggerPanelInfo));
            m_AcqOutputTrigger.Position = 4;
            m_AcqOutputTrigger.UserEnabled = true;
            m_AcqOutputTrigger.HelpContext = (int)FlexCapHelpContext.OutputTriggerType;
            Add(m_AcqOutputTrigger);

            // analysis step setup
            m_FlexCapAnalysisStepSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_FlexCapAnalysisStepSetupSoftPanel);
            m_FlexCapAnalysisStepSetupSoftPanel.ButtonStyle = BranchStyle.Standard;
            m_FlexCapAnalysisStepSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("AnalysisStep");
            m_FlexCapAnalysisStepSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("Setup");
            // Passes this panel's ConstructorArgs on to the analysis step panel it opens.
            m_FlexCapAnalysisStepSetupSoftPanel.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapAnalysisStepSetupPanelInfo), ConstructorArgs);
            m_FlexCapAnalysisStepSetupSoftPanel.Position = 5;
            m_FlexCapAnalysisStepSetupSoftPanel.HelpContext = (int)FlexCapHelpContext.AnalysisSetup;
            Add(m_FlexCapAnalysisStepSetupSoftPanel);

            AddPageBreak();

            // fourth page
            m_AcqMPAdapterInputSoftPanel = SoftKeyInfoFactory.CreateInstance(m_AcqMPAdapterInputSoftPanel);
            m_AcqMPAdapterInputSoftPanel.ButtonStyle = BranchStyle.ExtraLarge;
            m_AcqMPAdapterInputSoftPanel.LabelText1 = m_ResourceManager.GetString("MultiportAdapter");
            m_AcqMPAdapterInputSoftPanel.LabelText2 = m_ResourceManager.GetString("Input");
            m_AcqMPAdapterInputSoftPanel.UserEnabled = true;
            // Same "[preamp,port]" format that GetMPAdapterSupplementalText builds for later
            // updates.
            m_AcqMPAdapterInputSoftPanel.SupplementalText = "[" + m_MPAdapterPreamp.FormattedValue.ToString() + "," + ((Enum)m_MPAdapterInputPort.Value).GetGuiName() + "]";
            m_AcqMPAdapterInputSoftPanel.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapMPAdapterInputPanelInfo), ConstructorArgs);
            m_AcqMPAdapterInputSoftPanel.Position = 0;
            m_AcqMPAdapterInputSoftPanel.HelpContext = (int)FlexCapHelpContext.MultiportAdapterInput;
            Add(m_AcqMPAdapterInputSoftPanel);

            m_AcqCooperationType = SoftKeyInfoFactory.CreateInstance(m_AcqCooperationType);
            m_AcqCooperationType.ButtonStyle = OneOfNBranchStyle.Small;
            m_AcqCooperationType.LabelText1 = m_ResourceManager.GetString("Acquisition");
            m_AcqCooperationType.LabelText2 = m_ResourceManager.GetString("Integration");
            // Refreshed by UpdateAllKeys whenever the cooperation type changes.
            m_AcqCooperationType.Readback1 = m_CooperationType.FormattedValue.ToString();
            m_AcqCooperationType.BranchContext = new SoftPanelActivationInfo(typeof(AcqCooperationTypePanelInfo));
            m_AcqCooperationType.Position = 1;
            m_AcqCooperationType.HelpContext = (int)FlexCapHelpContext.FlexCapCooperationType;
            Add(m_AcqCooperationType);


            m_AcqSignalInputPort = SoftKeyInfoFactory.CreateInstance(m_AcqSignalInputPort);
            m_AcqSignalInputPort.ButtonStyle = OneOfNBranchStyle.Small;
            m_AcqSignalInputPort.LabelText1 = m_ResourceManager.GetString("Acquisition");
            m_AcqSignalInputPort.LabelText2 = m_ResourceManager.GetString("RFInputPort");
            // Port text from GetAcqInputPortSupplementalText, which may add the half-duplex port
            // for RFIN.
            m_AcqSignalInputPort.Readback1 = GetAcqInputPortSupplementalText();
            m_AcqSignalInputPort.BranchContext = new SoftPanelActivationInfo(typeof(AcqSignalInputPortPanelInfo));
            m_AcqSignalInputPort.Position = 2;
            m_AcqSignalInputPort.UserEnabled = true;
            // Visible is fixed from this first Enabled value. UpdateAllKeys later resets Enabled
            // from the input mode but never changes Visible.
            m_AcqSignalInputPort.Enabled = FlexCapCommonFunctions.isAcqInputPortSwitchAvailable();
            m_AcqSignalInputPort.Visible = m_AcqSignalInputPort.Enabled;
            m_AcqSignalInputPort.HelpContext = (int)FlexCapHelpContext.AcqInputPort;
            Add(m_AcqSignalInputPort);

            #endregion

            HelpContext = (int)FlexCapHelpContext.FlexCapAcqSetupPanelHelpContext;
            // Makes OnActiveContext run when the panel becomes active, so every key is refreshed
            // each time it is shown.
            ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Queues UpdateAllKeys through SafeBeginInvoke so key changes happen on the soft panel's
        /// thread and not inline in the caller.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            SoftPanel.SafeBeginInvoke(() =>
            {
                UpdateAllKeys();
            });            
        }

        /// <summary>
        /// Builds "[&lt;preamp formatted value&gt;,&lt;input port GUI name&gt;]" for the multiport
        /// adapter key.
        /// </summary>
        private string GetMPAdapterSupplementalText()
        {
            string returnString = "[" + m_MPAdapterPreamp.FormattedValue.ToString() + "," + ((Enum)m_MPAdapterInputPort.Value).GetGuiName() + "]";
            return returnString;
        }

        /// <summary>
        /// Chooses the gain readback text. Low shows "Low" plus the electronic attenuation in
        /// parentheses. HighPlus35dB shows the +20 dB text when the frequency is at or below
        /// m_PreAmpFreqBandBoundary, and the +35 dB text above it. Any other value shows the zero
        /// dB text.
        /// </summary>
        private string GetInstGainEnumReadback()
        {
            string returnString = "";

            switch ((ListSequencerInstrumentGain)m_InstGainEnum.Value)
            {
                case ListSequencerInstrumentGain.Low:
                    returnString = m_ResourceManager.GetString("Low");
                    returnString += " (" + m_ElectronicAtten.FormattedValue + ")";
                    break;
                case ListSequencerInstrumentGain.HighPlus35dB:
                    // A frequency equal to the boundary counts as low band and gets the +20 dB
                    // text.
                    if (m_Frequency.Value <= m_PreAmpFreqBandBoundary)
                        returnString = m_ResourceManager.GetString("High_Plus_20_dB");
                    else
                        returnString = m_ResourceManager.GetString("High_Plus_35_dB");
                    break;
                default:
                    returnString = m_ResourceManager.GetString("Zero_dB");
                    break;

            }

            return returnString;

        } 


        /// <summary>
        /// Instrument gain is editable only while Auto Set RF Levels is off.
        /// </summary>
        private bool EnableInstGain()
        {
            if (m_AutoSetRfLevels.Value == true)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Runs when the disabled gain key is pressed and posts an advisory message; nothing is
        /// posted if no message service is registered.
        /// </summary>
        private void OnInstGainDisabledClick(object sender, EventArgs e)
        {
            IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
            if (message != null)
                message.PostAdvisoryMsg("Insturment Gain not available due to Auto Set RF Level is on");
        }

        //Acquisition Parameter related functions
        private void OnAcqInputTriggerValueChanged(object sender, EventArgs e)
        {
            // Marshals the readback update onto the panel's thread, since parameter events may
            // arrive from elsewhere.
            SoftPanel.SafeBeginInvoke(() =>
            {
                m_AcqInputTrigger.Readback1 = m_InputTrigger.FormattedValue.ToString();
            });

        }

        private void OnAcqOutputTriggerValueChanged(object sender, EventArgs e)
        {
            SoftPanel.SafeBeginInvoke(() =>
            {
                m_AcqOutputTrigger.Readback1 = m_OutputTrigger.FormattedValue.ToString();
            });
        }
        /// <summary>
        /// A cooperation type change can enable or disable most keys, so the whole panel is
        /// recomputed.
        /// </summary>
        private void OnAcqCooperationTypeValueChanged(object sender, EventArgs e)
        {
            SoftPanel.SafeBeginInvoke(() =>
            {
                UpdateAllKeys();
            });
        }

        /// <summary>
        /// The input port readback and related states live in UpdateAllKeys, so it is rerun in
        /// full.
        /// </summary>
        private void OnAcqInputPortValueChanged(object sender, EventArgs e)
        {
            SoftPanel.SafeBeginInvoke(() =>
            {
                UpdateAllKeys();
            });
        }

        /// <summary>
        /// Maps the acquisition RF input port to display text. For RFIN, the half-duplex port is
        /// appended in brackets only when the platform reports no high-power RFIO. Full and half
        /// duplex RFIO fill the RFIO resource format with "FD" or "HD". An unrecognized port
        /// asserts in debug builds and gives empty text.
        /// </summary>
        private string GetAcqInputPortSupplementalText()
        {
            string supplementalString = "";
            // Read fresh on every call; a missing HighPowerRFIOAvailable entry makes the Boolean
            // unboxing throw.
            Hashtable platDb = (Hashtable)_dataDictionary.SafeGet("PlatformDatabase");
            Boolean highPowerRFIOAvailable = (Boolean)platDb["HighPowerRFIOAvailable"];

            switch ((RfInputPort)m_AcqInputPort.Value)
            {
                case RfInputPort.RFIO1:
                    supplementalString = m_ResourceManager.GetString("RFIO1");
                    break;
                case RfInputPort.RFIO2:
                    supplementalString = m_ResourceManager.GetString("RFIO2");
                    break;
                case RfInputPort.RFIN:
                    supplementalString = m_ResourceManager.GetString("RFIN") + (highPowerRFIOAvailable == true ? "" : " [" + GetAcqHalfDuplexPortSupplementalText() + "]");
                    break;
                case RfInputPort.RFIO3:
                    supplementalString = m_ResourceManager.GetString("RFIO3");
                    break;
                case RfInputPort.RFIO4:
                    supplementalString = m_ResourceManager.GetString("RFIO4");
                    break;
                case RfInputPort.RFIOFull:
                    supplementalString = string.Format(SoftpanelResources.RFIO, "FD");
                    break;
                case RfInputPort.RFIOHalf:
                    supplementalString = string.Format(SoftpanelResources.RFIO, "HD");
                    break;

                default:
                    AssertUtil.DebugAssert("Unrecognized RF Port", false);
                    supplementalString = "";
                    break;
            }
            return supplementalString;
        }

        /// <summary>
        /// Returns the RF3 or RF4 I/O label for the current half-duplex port; any other value
        /// asserts in debug builds and returns empty text.
        /// </summary>
        private string GetAcqHalfDuplexPortSupplementalText()
        {
            string portText = "";
            IEnumParameter halfDuplexPortParam = _dataDictionary.SafeGet("RF Half Duplex Input Port") as IEnumParameter;
            RfHalfDuplexPort halfDuplexPort = (RfHalfDuplexPort)halfDuplexPortParam.Value;

            if (halfDuplexPort == RfHalfDuplexPort.RF3IO)
            {
                portText = m_ResourceManager.GetString("RF3_I/O");
            }
            else if (halfDuplexPort == RfHalfDuplexPort.RF4IO)
            {
                portText = m_ResourceManager.GetString("RF4_I/O");
            }
            else
            {
                AssertUtil.DebugAssert("UnKnown halfduplex port", false);
            }
            return portText;
        }


        /// <summary>
        /// Used both as an event handler and as a direct call, with the same signature. It copies
        /// m_ChannelNumberText onto the channel key's data text and invalidates the key so it
        /// repaints.
        /// </summary>
        private void UpdateChannelKeyText(object sender, EventArgs e)
        {
            SoftPanel.SafeBeginInvoke(() =>
           {
               m_AcqChannelKey.SoftKey.DataText = m_ChannelNumberText.Value;
               m_AcqChannelKey.SoftKey.Invalidate();
           });

        }

        /// <summary>
        /// Recomputes key state and must run on the panel's thread, which is why callers wrap it in
        /// SafeBeginInvoke. Keys are enabled only for Averaging or Integration cooperation. When
        /// enabled, the gain key and the channel/frequency pair are then refined, and that
        /// refinement has to follow the blanket assignment or it would be overwritten. Example:
        /// Integration with an IF10MHz band leaves Channel disabled and Frequency enabled.
        /// </summary>
        private void UpdateAllKeys()
        {
            m_AcqCooperationType.Readback1 = m_CooperationType.FormattedValue.ToString();
            m_AcqSignalInputPort.Readback1 = GetAcqInputPortSupplementalText();

            ListSequencerCooperationType coopType = (ListSequencerCooperationType)m_CooperationType.Value;
            bool enableKeys = ((coopType == ListSequencerCooperationType.Averaging) || (coopType == ListSequencerCooperationType.Integration));
            m_AcqAvgNumberKey.Enabled = enableKeys;
            m_AcqRadioSetupSoftPanel.Enabled = enableKeys;
            m_AcqChannelKey.Enabled = enableKeys;
            m_AcqFreqKey.Enabled = enableKeys;

            // Peak power follows the cooperation type only while CooperationParamEnable is false;
            // otherwise its enabled state is left as it was.
            if ((_dataDictionary.SafeGet("CooperationParamEnable") as IBooleanParameter).Value == false)
            {
                m_AcqPeakPower.Enabled = enableKeys;
            }
                        

            m_AcqInstGainKey.Enabled = enableKeys;
            m_AcqTransitionTimeKey.Enabled = enableKeys;
            m_AcqDurationKey.Enabled = enableKeys;
            m_AcqTriggerLevel.Enabled = enableKeys;
            m_AcqTriggerDelay.Enabled = enableKeys;
            m_AcqOutputTrigger.Enabled = enableKeys;
            m_AcqMPAdapterInputSoftPanel.Enabled = enableKeys;

            //Forced update of these keys
            UpdateChannelKeyText(null, EventArgs.Empty);
            OnMPAdapterReadyValueChanged(null, EventArgs.Empty);
            m_AcqInstGainKey.Readback1 = GetInstGainEnumReadback();

            if (enableKeys)
            {
                // Narrows the blanket enable: with Auto Set RF Levels on, the gain key stays
                // disabled even under Averaging or Integration.
                m_AcqInstGainKey.Enabled = EnableInstGain();

                ListSequencerRadioBand radioBand = FlexCapCommonFunctions.GetRadioBand(m_CurrentAcquisition.Value);
                // IF10MHz acquisitions are set by frequency, and all other bands by channel, so
                // exactly one of the two keys is enabled.
                if (radioBand == ListSequencerRadioBand.IF10MHz)
                {
                    m_AcqChannelKey.Enabled = false;
                    m_AcqFreqKey.Enabled = true;
                }
                else
                {
                    m_AcqChannelKey.Enabled = true;
                    m_AcqFreqKey.Enabled = false;
                }
            }
            IEnumParameter inputMode;
            // Uses the indexer rather than SafeGet.
            inputMode = _dataDictionary["Sequencer Input Mode"] as IEnumParameter;


            // The RF input port key is enabled only in Source input mode, whatever the cooperation
            // type; this overrides the switch-availability value set at construction.
            m_AcqSignalInputPort.Enabled = (ListSequencerParmMode)inputMode.Value == ListSequencerParmMode.Source ? true : false;

        }


        /// <summary>
        /// Each subscription here has a matching removal in DisconnectEvents. Standard and device
        /// changes share one handler, as do the adapter port and preamp changes.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_NumberOfAcquisitions.AfterValueChanged += new EventHandler(OnNumberOfAcquisitionsValueChanged);
            m_DeviceType.AfterValueChanged += new EventHandler(OnRadioDeviceValueChanged);
            m_Band.AfterValueChanged += new EventHandler(OnRadioBandValueChanged);
            m_RadioStandard.AfterValueChanged += new EventHandler(OnRadioDeviceValueChanged);
            m_Frequency.AfterValueChanged += new EventHandler(OnFreqValueChanged);
            m_InstGainEnum.AfterValueChanged += new EventHandler(OnInstGainEnumChanged);
            m_ElectronicAtten.AfterValueChanged += new EventHandler(OnElecAttenValueChanged);
            m_AutoSetRfLevels.AfterValueChanged += new EventHandler(OnAutoSetRfLevelsValueChanged);
            m_AcqInstGainKey.DisabledClick += new EventHandler(OnInstGainDisabledClick);


            // Acquisition
            m_InputTrigger.AfterValueChanged += new EventHandler(OnAcqInputTriggerValueChanged);
            m_OutputTrigger.AfterValueChanged += new EventHandler(OnAcqOutputTriggerValueChanged);

            //MP Input
            m_MPAdapterInputPort.AfterValueChanged += new EventHandler(OnMPAdapterInputValueChanged);
            m_MPAdapterPreamp.AfterValueChanged += new EventHandler(OnMPAdapterInputValueChanged);
            m_MPAdapterReady.AfterValueChanged += new EventHandler(OnMPAdapterReadyValueChanged);

            m_CooperationType.AfterValueChanged += new EventHandler(OnAcqCooperationTypeValueChanged);
            m_AcqInputPort.AfterValueChanged += new EventHandler(OnAcqInputPortValueChanged);

            m_Channel.AfterValueChanged += new EventHandler(UpdateChannelKeyText);
            m_ChannelNumberText.AfterValueChanged += new EventHandler(UpdateChannelKeyText);

        }

        /// <summary>
        /// Removal works because a new EventHandler for the same target and method compares equal
        /// to the one added. Any handler added to ConnectEvents needs a matching line here.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_NumberOfAcquisitions.AfterValueChanged -= new EventHandler(OnNumberOfAcquisitionsValueChanged);
            m_DeviceType.AfterValueChanged -= new EventHandler(OnRadioDeviceValueChanged);
            m_Band.AfterValueChanged -= new EventHandler(OnRadioBandValueChanged);
            m_RadioStandard.AfterValueChanged -= new EventHandler(OnRadioDeviceValueChanged);
            m_Frequency.AfterValueChanged -= new EventHandler(OnFreqValueChanged);
            m_InstGainEnum.AfterValueChanged -= new EventHandler(OnInstGainEnumChanged);
            m_ElectronicAtten.AfterValueChanged -= new EventHandler(OnElecAttenValueChanged);
            m_AutoSetRfLevels.AfterValueChanged -= new EventHandler(OnAutoSetRfLevelsValueChanged);
            m_AcqInstGainKey.DisabledClick -= new EventHandler(OnInstGainDisabledClick);


            // Acquisition
            m_InputTrigger.AfterValueChanged -= new EventHandler(OnAcqInputTriggerValueChanged);
            m_OutputTrigger.AfterValueChanged -= new EventHandler(OnAcqOutputTriggerValueChanged);


            //MP Input
            m_MPAdapterInputPort.AfterValueChanged -= new EventHandler(OnMPAdapterInputValueChanged);
            m_MPAdapterPreamp.AfterValueChanged -= new EventHandler(OnMPAdapterInputValueChanged);
            m_MPAdapterReady.AfterValueChanged -= new EventHandler(OnMPAdapterReadyValueChanged);

            m_CooperationType.AfterValueChanged -= new EventHandler(OnAcqCooperationTypeValueChanged);
            m_AcqInputPort.AfterValueChanged -= new EventHandler(OnAcqInputPortValueChanged);

            m_Channel.AfterValueChanged -= new EventHandler(UpdateChannelKeyText);
            m_ChannelNumberText.AfterValueChanged -= new EventHandler(UpdateChannelKeyText);


        }

        /// <summary>
        /// The shared insert/delete flags are set before the count changes, so they are already in
        /// place when the count's AfterValueChanged handlers run.
        /// </summary>
        protected void OnInsertAcqClick(object sender, EventArgs e)
        {
            FlexCapCommonFunctions.InsertDelActivity = true;
            FlexCapCommonFunctions.InsertDelAcquisition = m_CurrentAcquisition.Value;
            // Only reachable below the maximum, because the count handler disables Insert at
            // MAX_NUM_OF_ACQUISITIONS.
            m_NumberOfAcquisitions.Value++;
        }

        protected void OnDeleteAcqClick(object sender, EventArgs e)
        {
            FlexCapCommonFunctions.InsertDelActivity = true;
            FlexCapCommonFunctions.InsertDelAcquisition = m_CurrentAcquisition.Value;
            // Delete is disabled at a count of 1, so this does not lower the count from 1 through
            // the key.
            m_NumberOfAcquisitions.Value--;
        }


        /// <summary>
        /// The two checks are independent. A count of 1 disables only Delete, a count of
        /// MAX_NUM_OF_ACQUISITIONS disables only Insert, and any value between enables both.
        /// </summary>
        private void OnNumberOfAcquisitionsValueChanged(object sender, EventArgs e)
        {
            if (m_NumberOfAcquisitions.Value == 1)
            {
                m_DeleteAcq.Enabled = false;
            }
            else
            {
                m_DeleteAcq.Enabled = true;
            }
            if (m_NumberOfAcquisitions.Value == FlexCapConstants.MAX_NUM_OF_ACQUISITIONS)
            {
                m_InsertAcq.Enabled = false;
            }
            else
            {
                m_InsertAcq.Enabled = true;
            }



        }

        /// <summary>
        /// Reads the band of the current acquisition through FlexCapCommonFunctions rather than
        /// m_Band's value, and ignores both arguments, so the constructor can call it with nulls.
        /// </summary>
        private void OnRadioBandValueChanged(object sender, EventArgs e)
        {
            ListSequencerRadioBand radioBand = FlexCapCommonFunctions.GetRadioBand(m_CurrentAcquisition.Value);
            if (radioBand == ListSequencerRadioBand.IF10MHz)
            {
                m_AcqChannelKey.Enabled = false;
                m_AcqFreqKey.Enabled = true;
            }
            else
            {
                m_AcqChannelKey.Enabled = true;
                m_AcqFreqKey.Enabled = false;
            }
        }

        /// <summary>
        /// For Evdo or Evdv it shows only the standard's GUI name; otherwise it adds the device
        /// type text looked up from the resources.
        /// </summary>
        private void OnRadioDeviceValueChanged(object sender, EventArgs e)
        {
            if ((ListSequencerRadioStandard)m_RadioStandard.Value == ListSequencerRadioStandard.Evdo
                || (ListSequencerRadioStandard)m_RadioStandard.Value == ListSequencerRadioStandard.Evdv)
            {
                m_AcqRadioSetupSoftPanel.SupplementalText = "[" + ((Enum)m_RadioStandard.Value).GetGuiName()  + "]";
            }
            else
            {
                m_AcqRadioSetupSoftPanel.SupplementalText = "[" + ((Enum)m_RadioStandard.Value).GetGuiName() + "," + m_ResourceManager.GetString(m_DeviceType.Value.ToString()) + "]";

            }
        }

        /// <summary>
        /// The multiport adapter key is shown only while the adapter reports ready.
        /// </summary>
        private void OnMPAdapterReadyValueChanged(object sender, EventArgs e)
        {
            SoftPanel.SafeBeginInvoke(() =>
            {
                if (m_MPAdapterReady.Value == false)
                {
                    m_AcqMPAdapterInputSoftPanel.Visible = false;
                }
                else
                {
                    m_AcqMPAdapterInputSoftPanel.Visible = true;
                }
            });
        }
        /// <summary>
        /// Rebuilds the "[preamp,port]" text whenever the adapter port or preamp changes.
        /// </summary>
        private void OnMPAdapterInputValueChanged(object sender, EventArgs e)
        {
            m_AcqMPAdapterInputSoftPanel.SupplementalText = GetMPAdapterSupplementalText();
        }

        /// <summary>
        /// The HighPlus35dB readback depends on the frequency relative to the preamp boundary, so a
        /// frequency change reruns the gain readback.
        /// </summary>
        private void OnFreqValueChanged(object sender, EventArgs e)
        {
            OnInstGainEnumChanged(sender, e);
        }

        private void OnInstGainEnumChanged(object sender, EventArgs e)
        {
            m_AcqInstGainKey.Readback1 = GetInstGainEnumReadback();
        }
        /// <summary>
        /// The Low readback embeds the attenuation value, so it is rebuilt when the attenuation
        /// changes.
        /// </summary>
        private void OnElecAttenValueChanged(object sender, EventArgs e)
        {
            m_AcqInstGainKey.Readback1 = GetInstGainEnumReadback();
        }
        /// <summary>
        /// Sets the gain key directly from the auto flag, without the cooperation-type gating that
        /// UpdateAllKeys applies, until UpdateAllKeys next runs.
        /// </summary>
        private void OnAutoSetRfLevelsValueChanged(object sender, EventArgs e)
        {
            m_AcqInstGainKey.Enabled = EnableInstGain();
        }

    }
}
