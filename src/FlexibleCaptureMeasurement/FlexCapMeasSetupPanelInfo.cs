/*
 * Builds the measurement-setup soft-key menu for the flexible capture measurement and keeps
 * several of its keys in step with live parameters. The constructor creates the resource manager,
 * lays out three rows of keys in InitializeSoftkeys, and then sets the panel's name, title and
 * help context. Most keys are bound straight to data-dictionary parameters, while branch keys open
 * sub-panels by type. ConnectEvents subscribes to three parameter change events and a
 * disabled-click event, then runs each handler once so the keys show current state.
 * DisconnectEvents removes the same handlers. The preset key resolves the current measurement
 * through the instrument service provider on each click.
 */
using System;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Soft-key panel whose keys and their parameter bindings are all built in the constructor; the
    /// suppression covers the constructor parameter named in the attribute.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Scope = "member", Target = "Agilent.SA.Measurements.FlexibleCaptureMeasurement.FlexCapMeasSetupPanelInfo.#ctor(Agilent.SA.InstInterfaces.IDataDictionary)", Justification = "The parameter is a key name rather than an actual bool.")]
    internal class FlexCapMeasSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Looks up every label and the panel title by key from the resources tied to this class's
        /// type; it must exist before InitializeSoftkeys runs.
        /// </summary>
        private ResourceManager m_ResourceManager;
        /// <summary>
        /// Branch to result type panel
        /// </summary>
        private IBranchSoftKeyInfo m_ResultTypeSoftPanel;
        /// <summary>
        /// Branch to acquisition setup panel
        /// </summary>
        private IBranchSoftKeyInfo m_AcquisitionSetupSoftPanel;
        /// <summary>
        /// Branch to basic measurement setup panel
        /// </summary>
        private IBranchSoftKeyInfo m_BasicMeasSetupSoftPanel;
        /// <summary>
        /// Branch to autorfsetup panel
        /// </summary>
        private IBranchSoftKeyInfo m_AutoSetRf;
        /// <summary>
        /// Active function for the trigger timeout state and value
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_TriggerTimeout;
        /// <summary>
        /// Rotary for include source
        /// </summary>
        private IRotarySoftKeyInfo m_IncludeSource;
        /// <summary>
        /// Soft Key for Abort on limit failure
        /// </summary>
        private IRotarySoftKeyInfo m_AbortOnLimitFailure;
        /// <summary>
        /// Rotary for Abort On Error
        /// </summary>
        private IRotarySoftKeyInfo m_AbortOnError;
        /// <summary>
        /// Branch to input trigger setup panel
        /// </summary>
        private IBranchSoftKeyInfo m_InputTriggerSetupSoftPanel;
        /// <summary>
        /// IF gain value to be used
        /// </summary>
        private IOneOfNBranchSoftKeyInfo m_IFGain;
        /// <summary>
        /// Green soft key for Measurement Preset
        /// </summary>
        private IGreenSoftKeyInfo m_FlexCapMeasPreset;
        /// <summary>
        /// Rotary for the MPA Input Mode(List/Fixed)
        /// </summary>
        private IRotarySoftKeyInfo m_MPAdapterInputMode;
        /// <summary>
        /// Rotational Softkey to display the sequencer RF Input Port Mode(List/Fixed)
        /// </summary>
        private IRotarySoftKeyInfo m_LseqInputPortMode;

        /// <summary>
        /// The data dictionary goes to the base class, and this class then reads parameters by name
        /// from it through _dataDictionary.
        /// </summary>
        public FlexCapMeasSetupPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            // This must come before InitializeSoftkeys, because every label set there is read
            // through m_ResourceManager.
            m_ResourceManager = new ResourceManager(typeof(FlexCapMeasSetupPanelInfo));
            InitializeSoftkeys();
            Name = "MeasSetupPanel";
            Title = m_ResourceManager.GetString("MeasSetup");
            // This runs after InitializeSoftkeys, so it replaces the HelpContext that method
            // assigns at its end, and the panel keeps this value.
            HelpContext = 35022; 
        }

        /// <summary>
        /// Keys are added row by row: positions 0–5, a page break, positions 0, 1, 2, 4 and 5,
        /// another page break, then positions 0 and 1. Position counts restart after each
        /// AddPageBreak, and position 3 in the second row is left empty.
        /// </summary>
        void InitializeSoftkeys()
        {
            // Each field is still unassigned (null) when passed to the factory, and the returned
            // instance replaces it. The same pattern is used for every key below.
            m_ResultTypeSoftPanel = SoftKeyInfoFactory.CreateInstance(m_ResultTypeSoftPanel);
            m_ResultTypeSoftPanel.ButtonStyle = BranchStyle.ActiveParent;
            m_ResultTypeSoftPanel.LabelText1 = m_ResourceManager.GetString("ResultType");
            // ConstructorArgs is passed on so the result-type sub-panel is built with the same
            // arguments this panel received. The auto-set RF and IF gain branches below are built
            // without them.
            m_ResultTypeSoftPanel.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapResultTypePanelInfo), ConstructorArgs);
            m_ResultTypeSoftPanel.Position = 0; 
            m_ResultTypeSoftPanel.HelpContext = 35023;
            Add(m_ResultTypeSoftPanel);

            m_AcquisitionSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_AcquisitionSetupSoftPanel);
            m_AcquisitionSetupSoftPanel.ButtonStyle = BranchStyle.Parent;
            m_AcquisitionSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("Acquisition");
            m_AcquisitionSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("Setup");
            m_AcquisitionSetupSoftPanel.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapAcquisitionSetupPanelInfo), ConstructorArgs);
            m_AcquisitionSetupSoftPanel.Position = 1;
            m_AcquisitionSetupSoftPanel.HelpContext = 35026;
            Add(m_AcquisitionSetupSoftPanel);

            // softkey for the basic measurement setup page
            m_BasicMeasSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_BasicMeasSetupSoftPanel);
            m_BasicMeasSetupSoftPanel.ButtonStyle = BranchStyle.Parent;
            m_BasicMeasSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("BasicMeas");
            m_BasicMeasSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("Setup");
            m_BasicMeasSetupSoftPanel.BranchContext = new SoftPanelActivationInfo(typeof(FlexCapBasicMeasSetupPanelInfo), ConstructorArgs);
            m_BasicMeasSetupSoftPanel.Position = 2;
            m_BasicMeasSetupSoftPanel.HelpContext = 35150;
            Add(m_BasicMeasSetupSoftPanel);

            // softkey to autoset the recommend RF level
            m_AutoSetRf = SoftKeyInfoFactory.CreateInstance(m_AutoSetRf);
            // The branch target is assigned before the style check below, so it is set whether or
            // not the key ends up inactive.
            m_AutoSetRf.BranchContext = new SoftPanelActivationInfo(typeof(AutoSetRFPanelInfo));
            m_AutoSetRf.Position = 3;
            m_AutoSetRf.HelpContext = 35196;

            // Without front-end gain hardware the key is shown inactive with a fixed supplemental
            // text. Once ConnectEvents runs, OnAutoSetRFLevelChanged replaces that text with the
            // parameter's formatted value.
            if (!IoUtils.FeGainAvailable())
            {
                m_AutoSetRf.ButtonStyle = BranchStyle.Inactive;
                m_AutoSetRf.SupplementalText = "On"; // This is the only available option currently, so display it instead of the current state
            }
            else
            {
                // With front-end gain available the key stays a normal branch, and
                // OnAutoSetRFLevelChanged clears its supplemental text.
                m_AutoSetRf.ButtonStyle = BranchStyle.Parent;
            }
            m_AutoSetRf.LabelText1 = m_ResourceManager.GetString("AutoSet");
            m_AutoSetRf.LabelText2 = m_ResourceManager.GetString("RfLevels");
            Add(m_AutoSetRf);
   
            //Soft Key to enable or disable Asa Trigger Time out
            m_TriggerTimeout = SoftKeyInfoFactory.CreateInstance(m_TriggerTimeout);
            m_TriggerTimeout.LabelText1 = m_ResourceManager.GetString("TriggerTimeout");
            m_TriggerTimeout.BinaryLeftText = m_ResourceManager.GetString("On");
            m_TriggerTimeout.BinaryRightText = m_ResourceManager.GetString("Off");
            // As a binary active function, the key is bound to two parameters below: the boolean
            // drives the On/Off toggle and the data parameter holds the timeout value.
            m_TriggerTimeout.ButtonStyle = ActiveFunctionStyle.Binary;
            // The key starts inactive here, and its KeyState is not changed anywhere else in this
            // class.
            m_TriggerTimeout.KeyState = SoftKeyStates.Inactive;
            m_TriggerTimeout.Position = 4;
            m_TriggerTimeout.UserEnabled = true;
            m_TriggerTimeout.Visible = true;
            // The 'as' casts yield null when a parameter with that name is missing or has another
            // type, so the key is left without a binding.
            m_TriggerTimeout.SelectedBooleanParameter = _dataDictionary["Trigger Timeout State"] as IBooleanParameter;
            m_TriggerTimeout.SelectedDataParameter = _dataDictionary["Trigger Timeout"] as IParameter;
            m_TriggerTimeout.HelpContext = 35197;
            Add(m_TriggerTimeout);

            // IncludeSource softkey
            m_IncludeSource = SoftKeyInfoFactory.CreateInstance(m_IncludeSource);
            m_IncludeSource.ButtonStyle = RotaryStyle.Binary;
            m_IncludeSource.LabelText1 = m_ResourceManager.GetString("IncludeSource");
            m_IncludeSource.LabelText2 = m_ResourceManager.GetString("InSequence");
            // The Yes and No elements map onto the YesNo values held by the "Include Source" enum
            // parameter. Clicks on this key while it is disabled go to
            // OnIncludeSourceDisabledClick.
            m_IncludeSource.AddElement(m_ResourceManager.GetString("Yes"), YesNo.Yes);
            m_IncludeSource.AddElement(m_ResourceManager.GetString("No"), YesNo.No);
            m_IncludeSource.SelectedEnumParameter = _dataDictionary["Include Source"] as IEnumParameter;
            m_IncludeSource.Position = 5;
            m_IncludeSource.Visible = true;
            m_IncludeSource.HelpContext = 35198;
            Add(m_IncludeSource);
            // Ends the first row. The key below starts a new row at position 0.
            AddPageBreak(); // Page Break to add next row of SoftKeys

            m_AbortOnLimitFailure = SoftKeyInfoFactory.CreateInstance(m_AbortOnLimitFailure);
            m_AbortOnLimitFailure.ButtonStyle = RotaryStyle.Binary;
            m_AbortOnLimitFailure.LabelText1 = m_ResourceManager.GetString("AbortOn");
            m_AbortOnLimitFailure.LabelText2 = m_ResourceManager.GetString("LimitFail");
            // A single AddElement call with two labels gives the On/Off texts for a key bound to a
            // boolean parameter, rather than an enum parameter.
            m_AbortOnLimitFailure.AddElement(m_ResourceManager.GetString("On"), m_ResourceManager.GetString("Off"));
            m_AbortOnLimitFailure.SelectedBooleanParameter = _dataDictionary["Abort On Limit Fail"] as IBooleanParameter;
            m_AbortOnLimitFailure.Position = 0;
            m_AbortOnLimitFailure.HelpContext = 35199;
            Add(m_AbortOnLimitFailure);

            m_AbortOnError = SoftKeyInfoFactory.CreateInstance(m_AbortOnError);
            // Unlike the Abort On Limit Fail key, this one uses the wide rotary style and a
            // one-line label.
            m_AbortOnError.ButtonStyle = RotaryStyle.Wide;
            m_AbortOnError.LabelText1 = m_ResourceManager.GetString("AbortOnError");
            m_AbortOnError.AddElement(m_ResourceManager.GetString("On"), m_ResourceManager.GetString("Off"));
            m_AbortOnError.SelectedBooleanParameter = _dataDictionary["Abort On Error"] as IBooleanParameter;
            m_AbortOnError.Position = 1;
            m_AbortOnError.HelpContext = 35200;
            Add(m_AbortOnError);

            m_InputTriggerSetupSoftPanel = SoftKeyInfoFactory.CreateInstance(m_InputTriggerSetupSoftPanel);
            m_InputTriggerSetupSoftPanel.ButtonStyle = BranchStyle.Parent;
            m_InputTriggerSetupSoftPanel.LabelText1 = m_ResourceManager.GetString("InputTrigger");
            m_InputTriggerSetupSoftPanel.LabelText2 = m_ResourceManager.GetString("Setup");
            // The global:: prefix resolves the panel type from the global namespace, not from this
            // measurement's namespace.
            m_InputTriggerSetupSoftPanel.BranchContext = new SoftPanelActivationInfo(typeof(global::InputTriggerSetupPanelInfo), ConstructorArgs);
            m_InputTriggerSetupSoftPanel.Position = 2;
            m_InputTriggerSetupSoftPanel.HelpContext = 35201;
            Add(m_InputTriggerSetupSoftPanel);

            m_IFGain = SoftKeyInfoFactory.CreateInstance(m_IFGain);
            // Readback style shows the current IF gain on the key. Readback1 is filled by
            // OnIFGainChanged, because this setup only binds the parameter.
            m_IFGain.ButtonStyle = OneOfNBranchStyle.Readback;
            m_IFGain.LabelText1 = m_ResourceManager.GetString("IFGain");
            // SafeGet is used here, while OnIFGainChanged and the event code read the same name
            // with an indexer and cast it to IEnumParameter.
            m_IFGain.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("List Seq IF Gain");
            m_IFGain.BranchContext = new SoftPanelActivationInfo(typeof(global::IFGainPanelInfo));
            m_IFGain.Position = 4;
            m_IFGain.HelpContext = 35213;
            Add(m_IFGain); 

            m_FlexCapMeasPreset = SoftKeyInfoFactory.CreateInstance(m_FlexCapMeasPreset);
            m_FlexCapMeasPreset.ButtonStyle = GreenButtonStyle.Normal;
            m_FlexCapMeasPreset.LabelText1 = m_ResourceManager.GetString("MeasPreset");
            m_FlexCapMeasPreset.Position = 5;
            // The click goes to OnPresetClicked, which presets whatever measurement is current at
            // the time of the click.
            m_FlexCapMeasPreset.Click = new EventHandler(OnPresetClicked);
            m_FlexCapMeasPreset.HelpContext = 35216; 
            Add(m_FlexCapMeasPreset);        

            //create the source softkey for Multiport Adapter List or Fixed mode
            AddPageBreak(); // create a new row of softkeys

            m_MPAdapterInputMode = SoftKeyInfoFactory.CreateInstance(m_MPAdapterInputMode);
            m_MPAdapterInputMode.ButtonStyle = RotaryStyle.Binary;
            m_MPAdapterInputMode.LabelText1 = m_ResourceManager.GetString("MPAdapter");
            m_MPAdapterInputMode.LabelText2 = m_ResourceManager.GetString("InputMode");
            m_MPAdapterInputMode.AddElement(m_ResourceManager.GetString("List"), ListSequencerParmMode.List);
            m_MPAdapterInputMode.AddElement(m_ResourceManager.GetString("Fixed"), ListSequencerParmMode.Fixed);
            // Visibility is set to true here, but OnMPAdapterReadyValueChanged then hides or shows
            // the key to match the "Multiport Adapter Ready" parameter.
            m_MPAdapterInputMode.SelectedEnumParameter = _dataDictionary["Multiport Adapter Input Mode"] as IEnumParameter;
            m_MPAdapterInputMode.Position = 0;
            m_MPAdapterInputMode.UserEnabled = true;
            m_MPAdapterInputMode.HelpContext = 35288;
            m_MPAdapterInputMode.Visible = true;
            Add(m_MPAdapterInputMode);

            m_LseqInputPortMode = SoftKeyInfoFactory.CreateInstance(m_LseqInputPortMode);
            m_LseqInputPortMode.ButtonStyle = RotaryStyle.Binary;
            m_LseqInputPortMode.LabelText1 = m_ResourceManager.GetString("RFInputPort");
            m_LseqInputPortMode.LabelText2 = m_ResourceManager.GetString("Mode");
            m_LseqInputPortMode.AddElement(m_ResourceManager.GetString("List"), ListSequencerParmMode.List);
            m_LseqInputPortMode.AddElement(m_ResourceManager.GetString("Fixed"), ListSequencerParmMode.Fixed);
            m_LseqInputPortMode.SelectedEnumParameter = _dataDictionary["Sequencer Input Mode"] as IEnumParameter;
            m_LseqInputPortMode.Position = 1;
            m_LseqInputPortMode.UserEnabled = true;
            m_LseqInputPortMode.HelpContext = 37052;
            // Visible copies Enabled, so without an acquisition input port switch the key is not
            // just disabled but left off the panel.
            m_LseqInputPortMode.Enabled = FlexCapCommonFunctions.isAcqInputPortSwitchAvailable();
            m_LseqInputPortMode.Visible = m_LseqInputPortMode.Enabled;            
            Add(m_LseqInputPortMode);
            
            //set the setup panel help context
            HelpContext = 35201;
        }

        /// <summary>
        /// The application container is fetched from the service provider on every access and
        /// nothing is cached. The result is null when the current application is not an
        /// IApplication.
        /// </summary>
        protected IApplication Application
        {
            get
            {
                IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
                return appContainer.CurrentApplication as IApplication;
            }
        }

        /// <summary>
        /// Returns null when there is no application, or when its current measurement is not a
        /// MeasurementBase.
        /// </summary>
        protected MeasurementBase Measurement
        {
            get
            {
                IApplication application = Application;
                if (application != null)
                {
                    return application.CurrentMeasurement as MeasurementBase;
                }
                return null;
            }
        }

        /// <summary>
        /// Measurement is resolved again on every click, so the preset acts on the measurement that
        /// is current at that moment.
        /// </summary>
        protected void OnPresetClicked(object sender, EventArgs e)
        {
            Measurement.Preset();
        }

        /// <summary>
        /// The update is queued onto the SoftPanel control's thread through SafeBeginInvoke, so the
        /// key's visibility changes after this method returns. The key is shown only while
        /// "Multiport Adapter Ready" is true.
        /// </summary>
        private void OnMPAdapterReadyValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(SoftPanel, () =>
            {
                IBooleanParameter mpAdapterReady = _dataDictionary["Multiport Adapter Ready"] as IBooleanParameter;
                if (!mpAdapterReady.Value)
                {
                    m_MPAdapterInputMode.Visible = false;
                }
                else
                {
                    m_MPAdapterInputMode.Visible = true;
                }
            });
        }

        private void OnIFGainChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(SoftPanel, () =>
            {
                // The enum parameter's FormattedValue text becomes the key's readback line. This
                // handler is the only place Readback1 is set.
                IEnumParameter IFGain = _dataDictionary["List Seq IF Gain"] as IEnumParameter;
                m_IFGain.Readback1 = IFGain.FormattedValue.ToString();
            });
        }

        private void OnAutoSetRFLevelChanged(object sender, EventArgs e)
        {
            // The supplemental text shows the parameter value only when the key is inactive, that
            // is, when front-end gain is unavailable; otherwise it is cleared. The same check
            // decides the key's style in InitializeSoftkeys.
            ControlsHelper.SafeBeginInvoke(SoftPanel, () =>
            {
                IBooleanParameter autoSetRF = _dataDictionary["Auto Set RF Levels"] as IBooleanParameter;
                if (!IoUtils.FeGainAvailable())
                {
                    m_AutoSetRf.SupplementalText = autoSetRF.FormattedValue.ToString();
                }
                else
                {
                    m_AutoSetRf.SupplementalText = "";
                }
            });
        }

        /// <summary>
        /// Called when the Include Source key is clicked while disabled. It posts an advisory
        /// message, and does nothing if no message service is registered.
        /// </summary>
        private void OnIncludeSourceDisabledClick(object sender, EventArgs e)
        {
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            if (msgService != null)
            {
                //Display Advisory message if the list sequence state is off
                msgService.PostAdvisoryMsg("Source List Sequence state is Off");
            }
        }

        /// <summary>
        /// Subscriptions are added after the base class connects its own events. The three handlers
        /// are then called directly so the readback, the supplemental text and the adapter key's
        /// visibility match current values before any change event fires.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The same three parameters are looked up again in DisconnectEvents, so each name must
            // match exactly in both places for the handlers to be removed.
            IEnumParameter IFGain = _dataDictionary["List Seq IF Gain"] as IEnumParameter;
            IBooleanParameter autoSetRF = _dataDictionary["Auto Set RF Levels"] as IBooleanParameter;
            IBooleanParameter mpAdapterReady = _dataDictionary["Multiport Adapter Ready"] as IBooleanParameter;

            mpAdapterReady.AfterValueChanged += new EventHandler(OnMPAdapterReadyValueChanged);
            IFGain.AfterValueChanged += new EventHandler(OnIFGainChanged);
            autoSetRF.AfterValueChanged += new EventHandler(OnAutoSetRFLevelChanged);
            m_IncludeSource.DisabledClick += OnIncludeSourceDisabledClick;

            // These calls go through SafeBeginInvoke, so the initial refresh is queued on the
            // panel's UI thread rather than applied at once.
            OnIFGainChanged(this, EventArgs.Empty);
            OnAutoSetRFLevelChanged(this, EventArgs.Empty);
            OnMPAdapterReadyValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every subscription made in ConnectEvents is removed here, in a different order, which
        /// has no effect on the result.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter IFGain = _dataDictionary["List Seq IF Gain"] as IEnumParameter;
            IBooleanParameter autoSetRF = _dataDictionary["Auto Set RF Levels"] as IBooleanParameter;
            IBooleanParameter mpAdapterReady = _dataDictionary["Multiport Adapter Ready"] as IBooleanParameter;

            // Removing a newly created EventHandler works because delegates compare equal when
            // they have the same target and method.
            IFGain.AfterValueChanged -= new EventHandler(OnIFGainChanged);
            autoSetRF.AfterValueChanged -= new EventHandler(OnAutoSetRFLevelChanged);
            m_IncludeSource.DisabledClick -= OnIncludeSourceDisabledClick;
            mpAdapterReady.AfterValueChanged -= new EventHandler(OnMPAdapterReadyValueChanged);
        }

    }
}
