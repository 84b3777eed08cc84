/*
 * Builds the two-page soft panel for the disturbance setup table. The constructor first caches a
 * resource manager and several data-dictionary parameters, then builds page one (frequency,
 * terminal, limit, attenuation, click rate, table display), inserts a page break, and builds page
 * two (duration, click correction, click count, factor F). Each key is bound to a named
 * data-dictionary parameter or branches to another panel class. The ActiveContext handlers rewrite
 * the readback and supplemental text from current parameter values each time the panel is
 * activated. Disabled keys share one handler that posts a "measurement running" advisory.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The SetupTablePanelInfo class provides the information for the custom softpanel designed to allow
    /// access to and display of the setup table.
    /// </summary>
    public class SetupTablePanelInfo : SoftPanelInfo
    {
        #region Protected Fields

        /// <summary>
        /// Softkey for Selecting Terminal Type
        /// </summary>
        protected IBranchSoftKeyInfo m_terminalType;

        /// <summary>
        /// Cispr Limit Value Softkey
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_limit;

        /// <summary>
        /// Frequency Softkey
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_frequency;
        
        /// <summary>
        /// Select Disturbances Softkey
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_selectDist;

        /// <summary>
        /// Attenuation Softkey
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_attenuation;
        
        /// <summary>
        /// Softkey for Click Rate
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_clickRateLq;

        /// <summary>
        /// Softkey for Duration. Shows hours,minutes,seconds after closing duration panel
        /// </summary>
        protected IBranchSoftKeyInfo m_duration;

        /// <summary>
        /// Softkey for Correction
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_correction;

        /// <summary>
        /// Click Count Value
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_clickLimit;

        /// <summary>
        /// Factor F Softkey
        /// </summary>
        protected IBranchSoftKeyInfo m_factorF;

        /// <summary>
        /// Softkey for Factory preset
        /// </summary>
        protected IGreenSoftKeyInfo m_measPreset;

        /// <summary>
        /// Display Setup Table Softkey
        /// </summary>
        protected IRotarySoftKeyInfo m_displaySetupTable;

        #endregion

        /// <summary>
        /// Private variables
        /// </summary>
        private IAmplitudeParameter m_cisprLimit;
        /// <summary>
        /// These parameter fields are filled once in the constructor with `as` casts. A missing or
        /// differently typed dictionary entry therefore leaves the field null rather than throwing
        /// at that point.
        /// </summary>
        private IAmplitudeParameter m_userLimit;
        private IEnumParameter m_limitSelection;
        /// <summary>
        /// Read only by OnClickLimitButtonClick to decide whether the click-count warning dialog is
        /// shown.
        /// </summary>
        private IBooleanParameter m_clickLimitState;
        /// <summary>
        /// Must be set before InitializePanel1 runs, because that method reads its Value to decide
        /// how the limit key is built.
        /// </summary>
        private IFrequencyParameter m_freq;

        /// <summary>
        /// Supplies the localized text posted by OnButton_DisabledClick. It is looked up by name
        /// from the factory obtained from the service provider.
        /// </summary>
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        /// <summary>Constructor for the SetupTablePanelInfo class</summary>
        /// <param name="data">A reference to the data dictionary containing all user settings that need 
        /// to be attached to the buttons and graph for this measurement.</param>
        public SetupTablePanelInfo(IDataDictionary data)
            : base(data)
        {
            // Runs before either page is built, so the disabled-click handler attached to the keys
            // can always reach m_resources.
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            m_cisprLimit = _dataDictionary[NameStrings.CisprLimit] as IAmplitudeParameter;
            m_userLimit = _dataDictionary[NameStrings.UserLimit] as IAmplitudeParameter;
            m_limitSelection = _dataDictionary[NameStrings.LimitSelection] as IEnumParameter;
            m_clickLimitState = _dataDictionary[NameStrings.ClickLimitState] as IBooleanParameter;
            m_freq = _dataDictionary[NameStrings.Frequency] as IFrequencyParameter;

            // InitializePanel1 must run before the page break and InitializePanel2 after it, so
            // each group of keys lands on its own page.
            this.InitializePanel1();

            //Pagebreak
            this.AddPageBreak();

            //Second panel
            this.InitializePanel2();
        }

        /// <summary>
        /// Intializes the first panel that appears
        /// </summary>
        private void InitializePanel1()
        {
            // Name, title and help topic set here apply to the panel as a whole. InitializePanel2
            // sets the same title again for the second page.
            base.Name = "SetupTablePanelInfo";
            base.Title = SoftpanelResources.SetupTableTitle;
            base.HelpContext = 47046;

            // m_frequency is still null when passed here. The instance that comes back is stored
            // in the same field and, unlike keys made by the Add* helpers, is added to the panel
            // explicitly further down with base.Add.
            this.m_frequency = SoftKeyInfoFactory.CreateInstance(this.m_frequency);
            this.m_frequency.ButtonStyle = OneOfNBranchStyle.TopMultiline;
            this.m_frequency.SetMultilineLabels(SoftpanelResources.Frequency);
            this.m_frequency.Position = SoftFunctionPosition.Position0;
	    // Pressing this key opens SetupTableFreqPanelInfo. Its readback lines are filled in later
	    // by OnActivated, not here.
	    m_frequency.BranchContext = new SoftPanelActivationInfo(typeof(SetupTableFreqPanelInfo));
	    this.m_frequency.DisabledClick += this.OnButton_DisabledClick;
            this.m_frequency.HelpContext = 47047;
            base.Add(this.m_frequency);

            // AddBranchKey creates and adds the key in one step. Its supplemental text is set by
            // OnActivated from the TerminalType parameter.
            this.m_terminalType = base.AddBranchKey(BranchStyle.TopMultiline, SoftpanelResources.Terminal);
            this.m_terminalType.BranchContext = new SoftPanelActivationInfo(typeof(TerminalPanelInfo));
            this.m_terminalType.Position = SoftFunctionPosition.Position1;
            this.m_terminalType.HelpContext = 47053;

            // The key edits the Limit double parameter. Whether it also gets an Auto/Man binary
            // toggle depends on the frequency check below.
            this.m_limit = base.AddActiveFunctionKey(ActiveFunctionStyle.ClickOnly, SoftpanelResources.Limit);
            this.m_limit.SelectedDataParameter = _dataDictionary[NameStrings.Limit] as IDoubleParameter;
            this.m_limit.KeyState = SoftKeyStates.Normal;
            this.m_limit.DisabledClick = this.OnButton_DisabledClick;
            // The frequency is sampled once, when the panel is constructed. For example, 1000000
            // falls inside 150000–30000000 inclusive, so the key is bound to LimitState with
            // Auto/Man labels and its own help topic. A value of 50000000 skips that block,
            // leaving the key with only the value parameter.
            Double freq = m_freq.Value;
            if (freq >= 150000 && freq <= 30000000)
            {
                this.m_limit.SelectedBooleanParameter = _dataDictionary[NameStrings.LimitState] as IBooleanParameter;
                this.m_limit.HelpContext = 47054;
                this.m_limit.BinaryLeftText = SoftpanelResources.Auto;
                this.m_limit.BinaryRightText = SoftpanelResources.Man;
            }
            this.m_limit.Position = SoftFunctionPosition.Position2;

            this.m_attenuation = base.AddActiveFunctionKey(ActiveFunctionStyle.ClickOnly, SoftpanelResources.Attenuation);
            this.m_attenuation.Position = SoftFunctionPosition.Position3;
            // SafeGet is used here rather than the indexer-plus-`as` pattern used for most other
            // keys. The attenuation value and its on/off state come from two separate entries.
            this.m_attenuation.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Attenuation);
            this.m_attenuation.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AttenuationState);
            this.m_attenuation.DisabledClick = OnButton_DisabledClick;
            this.m_attenuation.HelpContext = 47055;

            // ClickMenu style, with the boolean ClickRateLqState shown as Measured on the left and
            // User on the right.
            this.m_clickRateLq = base.AddActiveFunctionKey(ActiveFunctionStyle.ClickMenu, SoftpanelResources.ClickRate);
            this.m_clickRateLq.SelectedDataParameter = _dataDictionary[NameStrings.ClickRateLq] as IDoubleParameter;
            this.m_clickRateLq.SelectedBooleanParameter = _dataDictionary[NameStrings.ClickRateLqState] as IBooleanParameter;
            this.m_clickRateLq.KeyState = SoftKeyStates.Normal;
            this.m_clickRateLq.DisabledClick = this.OnButton_DisabledClick;
            this.m_clickRateLq.HelpContext = 47056;
            this.m_clickRateLq.BinaryLeftText = SoftpanelResources.Measured;
            this.m_clickRateLq.BinaryRightText = SoftpanelResources.User;
            this.m_clickRateLq.Position = SoftFunctionPosition.Position4;

            // The two elements map On to true and Off to false on the DisplaySetupTable boolean.
            this.m_displaySetupTable = base.AddRotaryKey(RotaryStyle.FalseLeftBranchTrueRightBranch, SoftpanelResources.DisplaySetupTable);
            this.m_displaySetupTable.Position = SoftFunctionPosition.Position5;
            this.m_displaySetupTable.HelpContext = 47058;
            this.m_displaySetupTable.AddElement(SoftpanelResources.On, true);
            this.m_displaySetupTable.AddElement(SoftpanelResources.Off, false);
            this.m_displaySetupTable.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.DisplaySetupTable);

            // The limit key is the one whose value is active when the panel opens.
            base.ActiveFunction = this.m_limit;
            // Assigned with `=`, so it replaces any earlier ActiveContext handler.
            // InitializePanel2 then appends to it with `+=`.
            base.ActiveContext = this.OnActivated;
        }

        /// <summary>
        /// Intializes the second panel that appears after the pagebreak
        /// </summary>
        private void InitializePanel2()
        {
            // The title is repeated because this runs after the page break, for the second page's
            // keys.
            base.Title = SoftpanelResources.SetupTableTitle;

            this.m_duration = base.AddBranchKey(BranchStyle.TopMultiline, SoftpanelResources.Duration);
            this.m_duration.Position = SoftFunctionPosition.Position0;
            this.m_duration.BranchContext = new SoftPanelActivationInfo(typeof(DurationPanelInfo));
            this.m_duration.HelpContext = 47059;

            // Unlike the other value keys, this uses the Normal style and has no boolean
            // parameter, so it only edits the Correction amplitude.
            this.m_correction = base.AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.ClickCorrection);
            this.m_correction.SelectedDataParameter = _dataDictionary[NameStrings.Correction] as IRelativeAmplitudeParameter;
            this.m_correction.KeyState = SoftKeyStates.Normal;
            this.m_correction.DisabledClick = this.OnButton_DisabledClick;
            this.m_correction.HelpContext = 47063;
            this.m_correction.Position = SoftFunctionPosition.Position1;

            // ClickDouble style pairs the ClickLimit count with the ClickLimitState boolean. That
            // same boolean gates the warning in OnClickLimitButtonClick.
            this.m_clickLimit = base.AddActiveFunctionKey(ActiveFunctionStyle.ClickDouble, SoftpanelResources.ClickCount);
            this.m_clickLimit.SelectedDataParameter = _dataDictionary[NameStrings.ClickLimit] as IDoubleParameter;
            this.m_clickLimit.SelectedBooleanParameter = _dataDictionary[NameStrings.ClickLimitState] as IBooleanParameter;
            this.m_clickLimit.KeyState = SoftKeyStates.Normal;
            this.m_clickLimit.DisabledClick = this.OnButton_DisabledClick;
            this.m_clickLimit.HelpContext = 47064;
            this.m_clickLimit.Position = SoftFunctionPosition.Position2;
            // Branches to FactorFPanelInfo. The text shown beside the key is produced by
            // UpdateSupplemental from the Factorf enum.
            m_factorF = base.AddBranchKey(BranchStyle.TopMultiline, SoftpanelResources.FactorF);
            m_factorF.BranchContext = new SoftPanelActivationInfo(typeof(FactorFPanelInfo));
            m_factorF.DisabledClick = this.OnButton_DisabledClick;
            this.m_factorF.HelpContext = 47065;
            m_factorF.Position = SoftFunctionPosition.Position3;

            // Appended with `+=`, so activation runs both OnActivated and UpdateSupplemental
            // instead of only the latest handler.
            base.ActiveContext += this.UpdateSupplemental;
        }

        #region Private Methods

        /// <summary>
        /// Used to determine the context if different softkeys are active within the same panel
        /// </summary>
        /// <param name="sender">Object which was clicked</param>
        /// <param name="e">The event associated with the click</param>
        private void OnActivated(object sender, EventArgs e)
        {
            // Both entries are dereferenced without null checks, so they must exist with these
            // types whenever the panel activates.
            IEnumParameter cisprBand = _dataDictionary[NameStrings.FrequencyRange] as IEnumParameter;
            IFrequencyParameter frequency = _dataDictionary[NameStrings.Frequency] as IFrequencyParameter;
            
            // Bands 1–4 each show a fixed start frequency on the first readback line. Any other
            // range value is treated as manual.
            if (cisprBand.Value.Equals(FrequencyRange.Band1))
            {
                m_frequency.Readback1 = "150 KHz";
            }
            else if (cisprBand.Value.Equals(FrequencyRange.Band2))
            {
                m_frequency.Readback1 = "500 KHz";
            }
            else if (cisprBand.Value.Equals(FrequencyRange.Band3))
            {
                m_frequency.Readback1 = "1.4 MHz";
            }
            else if (cisprBand.Value.Equals(FrequencyRange.Band4))
            {
                m_frequency.Readback1 = "30.0 MHz";
            }
            else
            {
                // Manual case splits the text over two lines. For example, the first line shows
                // "[Man, " and the second shows the parameter's FormattedValue followed by "]".
                m_frequency.Readback1 = "[Man, ";
                m_frequency.Readback2 = frequency.FormattedValue + "]";
            }

            // Four terminal values map to fixed labels. Every other value, not only MotorPower3,
            // falls through to "Motor Power 3".
            IEnumParameter terminal = _dataDictionary[NameStrings.TerminalType] as IEnumParameter;
            if (terminal.Value.Equals(TerminalType.Mains))
            {
                m_terminalType.SupplementalText = "Mains";
            }
            else if (terminal.Value.Equals(TerminalType.Load))
            {
                m_terminalType.SupplementalText = "Load";
            }
            else if (terminal.Value.Equals(TerminalType.MotorPower1))
            {
                m_terminalType.SupplementalText = "Motor Power 1";
            }
            else if (terminal.Value.Equals(TerminalType.MotorPower2))
            {
                m_terminalType.SupplementalText = "Motor Power 2";
            }
            else
            {
                m_terminalType.SupplementalText = "Motor Power 3";
            }
        }

        /// <summary>
        /// Updates supplemental data
        /// </summary>
        /// <param name="sender">Object which was clicked</param>
        /// <param name="e">The event associated with the click</param>
        private void UpdateSupplemental(object sender, EventArgs e)
        {
            // Hours, Minutes, Seconds
            IIntParameter hours = _dataDictionary[NameStrings.Hours] as IIntParameter;
            // Like OnActivated, this relies on these entries being present as int parameters.
            IIntParameter minutes = _dataDictionary[NameStrings.Minutes] as IIntParameter;
            IIntParameter seconds = _dataDictionary[NameStrings.Seconds] as IIntParameter;

            // D2 pads each part to at least two digits, so 1 h, 5 min and 9 s show as
            // "[01:05:09]". A value of 100 or more prints all its digits.
            m_duration.SupplementalText = "[" +
                hours.Value.ToString("D2") + ":" + minutes.Value.ToString("D2") + ":" + seconds.Value.ToString("D2") + "]";

            // FactorF 
            IEnumParameter factorF = _dataDictionary[NameStrings.Factorf] as IEnumParameter;
            // Mapping from enum to shown text: FactorfOff gives "1", OneandHalf gives "0.5",
            // TwoandThird gives "0.66", and any other value gives "Off".
            if (factorF.Value.Equals(Factorf.FactorfOff))
            {
                m_factorF.SupplementalText = "1";
            }
            else if (factorF.Value.Equals(Factorf.OneandHalf))
            {
                m_factorF.SupplementalText = "0.5";
            }
            else if (factorF.Value.Equals(Factorf.TwoandThird))
            {
                m_factorF.SupplementalText = "0.66";
            }
            else
            {
                m_factorF.SupplementalText = "Off";
            }
        }

        /// <summary>
        /// Displays a message to indicate that buttons are not accessible when
        /// measurement is running
        /// </summary>
        /// <param name="sender">Object which was clicked</param>
        /// <param name="e">The event associated with the click</param>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            // If no message service is registered, the click is ignored silently instead of
            // throwing.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
            }
        }

        /// <summary>
        /// Displays a dialog box to indicate when the test will stop
        /// </summary>
        /// <param name="sender">Object which was clicked</param>
        /// <param name="e">The event associated with the click</param>
        private void OnClickLimitButtonClick(object sender, EventArgs e)
        {
            // The dialog appears only when the click-count limit is enabled. MessageBox.Show is
            // modal, so the handler returns only after the user closes it.
            if (m_clickLimitState.Value == true)
            {
                string msgstring = "For your information, test will stop when measured clicks is equal to or more than entered Click Count value. " +
                    "\n\nPlease press Enter or OK to close this dialog";
                string caption = "Warning";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                System.Windows.Forms.MessageBox.Show(msgstring, caption, buttons, MessageBoxIcon.Warning);
            }
        }

        #endregion
    }
}
