/*
 * Provides the Sweep/Control soft key panel for the ACPR measurement and keeps its keys in step
 * with the measurement's data dictionary. The constructor builds the keys, points the Gate branch
 * key at the gate panel and hooks the panel's context events. When the panel becomes active,
 * OnActivatePrevious binds keys to parameters, subscribes to their change events and runs each
 * refresh handler once. Every refresh handler queues its key updates with
 * ControlsHelper.SafeBeginInvoke, so the updates run in the order they were queued. OnInactivate
 * reverses the bindings and subscriptions, and Dispose calls it before releasing the keys.
 */
namespace Agilent.SA.Measurements.Acpr
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.GPSA.Rules;
    using Agilent.SA.MAC;
    using Agilent.SA.Measurements;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    [System.ComponentModel.DesignerCategory("")]
    public class SweepControlPanel : SoftPanel
	{
		private System.ComponentModel.Container components;
        /// <summary>
        /// Set only at the end of Dispose; a later call to Dispose returns at once, so keys are not
        /// disposed twice and base.Dispose is not repeated.
        /// </summary>
        private bool m_isDisposed = false;
        private ActiveFunctionButton m_keySweepTime;
        private BranchButton m_keySweepSetup;
        private ImmediateActionButton m_keyPause;
        private BranchButton m_keyGate;
        private ActiveFunctionButton m_keyPoints;
        private RotaryButton m_ifDithering;
        private RotaryButton m_imageProtection;

        /// <summary>
        /// Read only by the Aclr branch of OnMeasMethodChanged, whose MeasurementMode decides which
        /// keys stay enabled.
        /// </summary>
        private AcprMeasurement m_acprMeasurement;


        /// <summary>
        /// InitializeComponent must run before the rest of the constructor, because the lines after
        /// it use m_keyGate, m_ifDithering and m_imageProtection. Those lines also read m_data,
        /// which the base constructor supplies.
        /// </summary>
        public SweepControlPanel(Agilent.SA.InstInterfaces.IDataDictionary data, AcprMeasurement acprMeasurement, TriggerPanel1 gateSourcePanel)
            : base(data)
        {
            InitializeComponent();

            m_acprMeasurement = acprMeasurement;
            // The measurement mode is passed in directly, and the fourth argument is true only
            // when that mode is MeasMode.Normal. The gate source panel is handed through
            // unchanged.
            m_keyGate.BranchContextInfo = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(AcprGatePanelInfo), data, true, 
                                                                       acprMeasurement.MeasurementMode == MeasMode.Normal, false, 
                                                                      gateSourcePanel, true, true, acprMeasurement.MeasurementMode );

            // Binds each rotary key's On/Off choices to its boolean parameter by name;
            // OnActivatePrevious later sets SelectedBooleanParameter on the same keys again.
            m_ifDithering.AddElement("On", "Off", m_data.SafeGet<IBooleanParameter>("IF Dithering"));
            m_imageProtection.AddElement("On", "Off", m_data.SafeGet<IBooleanParameter>("Image Protection"));
            
            // Runs last so that no context event can reach a handler before every key exists.
            SubscribeEvents();
        }

        /// <summary>
        /// ActiveContext runs the full activation, which includes the OnActivatePrevious work.
        /// ActivePreviousContext runs only that binding step. Both inactive events share one
        /// delegate instance, so either one undoes the activation.
        /// </summary>
        void SubscribeEvents()
        {
            ActiveContext += OnActivate;
            ActivePreviousContext += OnActivatePrevious;
            EventHandler inactivateHandler = OnInactivate;
            InActiveContext += inactivateHandler;
            InActivePreviousContext += inactivateHandler;
        }

        #region Dispose Controls
		/// <summary> 
		///Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Makes Dispose idempotent.
            if(m_isDisposed)
                return;
            
			if(disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }

                //release events
                OnInactivate(this, EventArgs.Empty);

                // dispose any children
                if (m_keySweepTime != null)
                {
                    // Keys are released only after OnInactivate above has run, because
                    // OnInactivate reaches them through the key properties. Each field is then set
                    // to null, so those properties return null after disposal.
                    m_keySweepTime.Dispose();
                    m_keySweepTime = null;
                }

                if (m_keySweepSetup != null)
                {
                    m_keySweepSetup.Dispose();
                    m_keySweepSetup = null;
                }

                if (m_keyPause != null)
                {
                    m_keyPause.Dispose();
                    m_keyPause = null;
                }

                if (m_keyGate != null)
                {
                    m_keyGate.Dispose();
                    m_keyGate = null;
                }
                

                if (m_keyPoints != null)
                {
                    m_keyPoints.Dispose();
                    m_keyPoints = null;
                }

                if (m_ifDithering != null)
                {
                    m_ifDithering.Dispose();
                    m_ifDithering = null;
                }

                if (m_imageProtection != null)
                {
                    m_imageProtection.Dispose();
                    m_imageProtection = null;
                }
			}

            // Runs whether or not disposing is true; m_isDisposed is set only after base.Dispose
            // returns.
            components = null;
			base.Dispose(disposing);
            m_isDisposed = true;
		}
        #endregion

        #region keys properties
        /// <summary>
        /// The event handlers reach the keys through these properties instead of the fields.
        /// </summary>
        public ActiveFunctionButton SweepTimeKey { get { return m_keySweepTime; } }

        public BranchButton SweepSetupKey { get { return m_keySweepSetup; } }

        public ImmediateActionButton PauseKey { get { return m_keyPause; } }

        public BranchButton GateKey { get { return m_keyGate; } }

        public ActiveFunctionButton PointsKey { get { return m_keyPoints; } }

        public RotaryButton IfDitheringKey { get { return m_ifDithering; } }

        public RotaryButton ImageProtectionKey { get { return m_imageProtection; } }
        #endregion
       
        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_keySweepTime = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_keySweepSetup = new Agilent.SA.AppCommon.BranchButton();
            this.m_keyPause = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_keyGate = new Agilent.SA.AppCommon.BranchButton();
            this.m_keyPoints = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_ifDithering = new Agilent.SA.AppCommon.RotaryButton();
            this.m_imageProtection = new Agilent.SA.AppCommon.RotaryButton();
            this.SuspendLayout();
            // 
            // m_keySweepTime
            // 
            this.m_keySweepTime.BoolEnabled = false;
            this.m_keySweepTime.BoolValue = false;
            this.m_keySweepTime.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.TimeRel;
            this.m_keySweepTime.DataEnabled = false;
            this.m_keySweepTime.DataText = "NNNNNN AAA";
            this.m_keySweepTime.EnumEnabled = false;
            this.m_keySweepTime.EnumValue = null;
            this.m_keySweepTime.HelpContext = -1;
            this.m_keySweepTime.Hint = "";
            this.m_keySweepTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keySweepTime.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_keySweepTime.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SweepTime;
            this.m_keySweepTime.Location = new System.Drawing.Point(1, 40);
            this.m_keySweepTime.Name = "m_keySweepTime";
            this.m_keySweepTime.SelectedBooleanParameter = null;
            this.m_keySweepTime.SelectedDataParameter = null;
            this.m_keySweepTime.SelectedEnumParameter = null;
            this.m_keySweepTime.SelectedKeyState = false;
            this.m_keySweepTime.SupplementalText = "(Supplemental)";
            this.m_keySweepTime.TabIndex = 0;
            this.m_keySweepTime.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keySweepTime.UserEnabled = true;
            // 
            // m_keySweepSetup
            // 
            this.m_keySweepSetup.BoolEnabled = false;
            this.m_keySweepSetup.BoolValue = false;
            this.m_keySweepSetup.DataEnabled = false;
            this.m_keySweepSetup.DataText = "DataText";
            this.m_keySweepSetup.EnumEnabled = false;
            this.m_keySweepSetup.EnumValue = null;
            this.m_keySweepSetup.HelpContext = -1;
            this.m_keySweepSetup.Hint = "";
            this.m_keySweepSetup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keySweepSetup.IndirectText = "[Indirect PB]";
            this.m_keySweepSetup.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_keySweepSetup.LabelText1 = "Sweep Setup";
            this.m_keySweepSetup.Location = new System.Drawing.Point(1, 135);
            this.m_keySweepSetup.Name = "m_keySweepSetup";
            this.m_keySweepSetup.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key2;
            this.m_keySweepSetup.SelectedBooleanParameter = null;
            this.m_keySweepSetup.SelectedDataParameter = null;
            this.m_keySweepSetup.SelectedEnumParameter = null;
            this.m_keySweepSetup.SelectedKeyState = false;
            this.m_keySweepSetup.SupplementalText = "(Supplemental)";
            this.m_keySweepSetup.SupplementalText2 = "(Supplemental2)";
            this.m_keySweepSetup.TabIndex = 1;
            this.m_keySweepSetup.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keySweepSetup.UserEnabled = false;
            // 
            // m_keyPause
            // 
            this.m_keyPause.BoolEnabled = false;
            this.m_keyPause.BoolValue = false;
            this.m_keyPause.DataEnabled = false;
            this.m_keyPause.DataText = "DataText";
            this.m_keyPause.EnumEnabled = false;
            this.m_keyPause.EnumValue = null;
            this.m_keyPause.HelpContext = -1;
            this.m_keyPause.Hint = "";
            this.m_keyPause.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keyPause.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_keyPause.LabelText1 = "Pause";
            this.m_keyPause.Location = new System.Drawing.Point(1, 230);
            this.m_keyPause.Name = "m_keyPause";
            this.m_keyPause.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key3;
            this.m_keyPause.SelectedBooleanParameter = null;
            this.m_keyPause.SelectedDataParameter = null;
            this.m_keyPause.SelectedEnumParameter = null;
            this.m_keyPause.SelectedKeyState = false;
            this.m_keyPause.SupplementalText = "(Supplemental)";
            this.m_keyPause.SupplementalText2 = "(Supplemental2)";
            this.m_keyPause.TabIndex = 2;
            this.m_keyPause.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keyPause.UserEnabled = false;
            this.m_keyPause.Click += new System.EventHandler(this.OnPauseResume_Button);
            // 
            // m_ifDithering
            // 
            this.m_ifDithering.BoolEnabled = false;
            this.m_ifDithering.BoolValue = false;
            this.m_ifDithering.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.BinaryOffOn;
            this.m_ifDithering.DataEnabled = false;
            this.m_ifDithering.DataText = "DataText";
            this.m_ifDithering.EnumEnabled = false;
            this.m_ifDithering.EnumValue = null;
            this.m_ifDithering.HelpContext = -1;
            this.m_ifDithering.Hint = "";
            this.m_ifDithering.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_ifDithering.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_ifDithering.LabelText1 = "IfDithering";
            this.m_ifDithering.Location = new System.Drawing.Point(1, 325);
            this.m_ifDithering.Name = "m_ifDithering";
            this.m_ifDithering.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key4;
            this.m_ifDithering.SelectedBooleanParameter = null;
            this.m_ifDithering.SelectedDataParameter = null;
            this.m_ifDithering.SelectedEnumParameter = null;
            this.m_ifDithering.SelectedKeyState = false;
            this.m_ifDithering.SupplementalText = "(Supplemental)";
            this.m_ifDithering.SupplementalText2 = "(Supplemental2)";
            this.m_ifDithering.TabIndex = 3;            
            this.m_ifDithering.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ifDithering.UserEnabled = false;
            this.m_ifDithering.Visible = InputOutputUtility.IsIfDitheringSupported(m_data);
            // 
            // m_imageProtection
            // 
            this.m_imageProtection.BoolEnabled = false;
            this.m_imageProtection.BoolValue = false;
            this.m_imageProtection.ButtonStyle = AppCommon.RotaryStyle.BinaryOffOn;
            this.m_imageProtection.DataEnabled = false;
            this.m_imageProtection.DataText = "DataText";
            this.m_imageProtection.EnumEnabled = false;
            this.m_imageProtection.EnumValue = null;
            this.m_imageProtection.HelpContext = -1;
            this.m_imageProtection.Hint = "";
            this.m_imageProtection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_imageProtection.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_imageProtection.LabelText1 = "ImageProtection";
            this.m_imageProtection.Location = new System.Drawing.Point(1, 420);
            this.m_imageProtection.Name = "m_imageProtection";
            this.m_imageProtection.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key5;
            this.m_imageProtection.SelectedBooleanParameter = null;
            this.m_imageProtection.SelectedDataParameter = null;
            this.m_imageProtection.SelectedEnumParameter = null;
            this.m_imageProtection.SelectedKeyState = false;
            this.m_imageProtection.SupplementalText = "(Supplemental)";
            this.m_imageProtection.SupplementalText2 = "(Supplemental2)";
            this.m_imageProtection.TabIndex = 4;
            this.m_imageProtection.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_imageProtection.UserEnabled = false;
            this.m_imageProtection.Visible = InputOutputUtility.IsImageProtectionSupported(m_data);
            // 
            // m_keyGate
            // 
            this.m_keyGate.BoolEnabled = false;
            this.m_keyGate.BoolValue = false;
            this.m_keyGate.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.BranchVerySmallCentered;
            this.m_keyGate.DataEnabled = false;
            this.m_keyGate.DataText = "DataText";
            this.m_keyGate.EnumEnabled = false;
            this.m_keyGate.EnumValue = null;
            this.m_keyGate.HelpContext = -1;
            this.m_keyGate.Hint = "";
            this.m_keyGate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keyGate.IndirectText = "[LO]";
            this.m_keyGate.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_keyGate.LabelText1 = "Gate";
            this.m_keyGate.Location = new System.Drawing.Point(1, 515);
            this.m_keyGate.Name = "m_keyGate";
            this.m_keyGate.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key6;
            this.m_keyGate.SelectedBooleanParameter = null;
            this.m_keyGate.SelectedDataParameter = null;
            this.m_keyGate.SelectedEnumParameter = null;
            this.m_keyGate.SelectedKeyState = false;
            this.m_keyGate.SupplementalText = "(Supplemental)";
            this.m_keyGate.SupplementalText2 = "(Supplemental2)";
            this.m_keyGate.TabIndex = 5;
            this.m_keyGate.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keyGate.UserEnabled = false;
            // 
            // m_keyPoints
            // 
            this.m_keyPoints.BinaryLeftText = "AAAA";
            this.m_keyPoints.BoolEnabled = false;
            this.m_keyPoints.BoolValue = false;
            this.m_keyPoints.DataEnabled = false;
            this.m_keyPoints.DataText = "NNNNNN AAA";
            this.m_keyPoints.EnumEnabled = false;
            this.m_keyPoints.EnumValue = null;
            this.m_keyPoints.HelpContext = -1;
            this.m_keyPoints.Hint = "";
            this.m_keyPoints.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keyPoints.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_keyPoints.LabelText1 = "Points";
            this.m_keyPoints.Location = new System.Drawing.Point(1, 610);
            this.m_keyPoints.Name = "m_keyPoints";
            this.m_keyPoints.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key7;
            this.m_keyPoints.SelectedBooleanParameter = null;
            this.m_keyPoints.SelectedDataParameter = null;
            this.m_keyPoints.SelectedEnumParameter = null;
            this.m_keyPoints.SelectedKeyState = false;
            this.m_keyPoints.SupplementalText = "(Supplemental)";
            this.m_keyPoints.TabIndex = 6;
            this.m_keyPoints.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keyPoints.UserEnabled = false;
            // 
            // SweepControlPanel
            // 
            this.Controls.Add(this.m_keySweepTime);
            this.Controls.Add(this.m_keySweepSetup);
            this.Controls.Add(this.m_keyPause);
            this.Controls.Add(this.m_ifDithering);
            this.Controls.Add(this.m_imageProtection);
            this.Controls.Add(this.m_keyGate);
            this.Controls.Add(this.m_keyPoints);
            this.Name = "SweepControlPanel";
            this.Size = new System.Drawing.Size(156, 704);
            this.Title = "Sweep/Control";
            this.ResumeLayout(false);

		}
		#endregion		                   

        #region implement event handlers

        /// <summary>
        /// Does everything OnActivatePrevious does, then clears the current active function.
        /// </summary>
        private void OnActivate(object sender, EventArgs e)
        {
            OnActivatePrevious(sender, e);

            // Clears Fn, and updates [NNN]  [AAA] etc fields
            CurrentActiveFunction = null;
        }

        /// <summary>
        /// Binds keys to their parameters and subscribes to five AfterValueChanged events. It then
        /// calls the four refresh handlers directly with null arguments, so the keys show current
        /// values without waiting for a change.
        /// </summary>
        private void OnActivatePrevious(object sender, EventArgs e)
        {
            // The as casts return null when a parameter is missing or has another type, which
            // leaves that key unbound.
            SweepTimeKey.SelectedDataParameter = m_data.SafeGet("Sweep Time") as ITimeParameter;
            SweepTimeKey.SelectedBooleanParameter = m_data.SafeGet("Sweep Time Auto") as IBooleanParameter;
            PointsKey.SelectedDataParameter = m_data.SafeGet("Sweep Points") as IIntParameter;
            IfDitheringKey.SelectedBooleanParameter = m_data.SafeGet("IF Dithering") as IBooleanParameter;
            ImageProtectionKey.SelectedBooleanParameter = m_data.SafeGet("Image Protection") as IBooleanParameter;

            IEnumParameter sweepTypePara = m_data.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if (sweepTypePara != null)
            {
                sweepTypePara.AfterValueChanged += OnSweepTypeChanged;
            }

            IBooleanParameter isPausingParam = m_data.SafeGet("m_isPausing") as IBooleanParameter;
            if (isPausingParam != null)
            {
                isPausingParam.AfterValueChanged += OnIsPausingChanged;
            }

            IBooleanParameter gateStateParam = m_data.SafeGet("GateState") as IBooleanParameter;
            if (gateStateParam != null)
            {
                gateStateParam.AfterValueChanged += OnGateStateMethodChanged;
            }
            // GateMethod feeds the same handler as GateState, because the Gate key's text is built
            // from both.
            IEnumParameter gateMethodParam = m_data.SafeGet<IEnumParameter>("GateMethod");
             gateMethodParam.AfterValueChanged += OnGateStateMethodChanged;

            IEnumParameter measMethodParam = m_data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged += OnMeasMethodChanged;
            }

            // The handlers ignore their sender and EventArgs, so null is enough here.
            OnSweepTypeChanged(this, null);
            OnIsPausingChanged(this, null);
            OnGateStateMethodChanged(this, null);
            OnMeasMethodChanged(this, null);

            // This runs after the four refresh calls above, but those calls only queue their work
            // with BeginInvoke. The queued sweep-type and meas-method updates run later and set
            // SweepTimeKey.Enabled and SweepSetupKey.Visible/Enabled back to true. So this block is
            // queued as well, so that in stepped-buckets mode it runs after the queued work.
            MethodInvoker hideSteppedBucketsKeys = delegate
            {
                // The check runs when the queued delegate executes, not when it is queued.
                if (InputOutputUtility.IsSteppedBucketsModeSupported(m_data))
                {
                    SweepTimeKey.Enabled = false;
                    SweepTimeKey.BinaryDataVisible = false;

                    SweepSetupKey.Enabled = false;
                    SweepSetupKey.Visible = false;
                }
            };

            // Queued after the four refresh delegates above, so in stepped-buckets mode its hiding
            // of keys is applied last.
            ControlsHelper.SafeBeginInvoke(this, hideSteppedBucketsKeys);
        }


        /// <summary>
        /// Reverses OnActivatePrevious. It clears the key bindings and removes the same handlers
        /// from the same parameters. Dispose also calls it.
        /// </summary>
        private void OnInactivate(object sender, EventArgs e)
        {
            SweepTimeKey.SelectedDataParameter = null;
            SweepTimeKey.SelectedBooleanParameter = null;
            PointsKey.SelectedDataParameter = null;
            IfDitheringKey.SelectedBooleanParameter = null;
            ImageProtectionKey.SelectedBooleanParameter = null;

            IEnumParameter sweepTypePara = m_data.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if (sweepTypePara != null)
            {
                sweepTypePara.AfterValueChanged -= OnSweepTypeChanged;
            }

            IBooleanParameter isPausingParam = m_data.SafeGet("m_isPausing") as IBooleanParameter;
            if (isPausingParam != null)
            {
                isPausingParam.AfterValueChanged -= OnIsPausingChanged;
            }

            IBooleanParameter gateStateParam = m_data.SafeGet("GateState") as IBooleanParameter;
            if (gateStateParam != null)
            {
                gateStateParam.AfterValueChanged -= OnGateStateMethodChanged;
            }
            IEnumParameter gateMethodParam = m_data.SafeGet<IEnumParameter>("GateMethod");
             gateMethodParam.AfterValueChanged -= OnGateStateMethodChanged;
            IEnumParameter measMethodParam = m_data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged -= OnMeasMethodChanged;
            }
        }

        /// <summary>
        /// Toggles m_isPausing if the parameter exists. The key label follows through
        /// OnIsPausingChanged while the panel is active.
        /// </summary>
        private void OnPauseResume_Button(object sender, EventArgs e)
        {
            IBooleanParameter isPausingParam = m_data.SafeGet("m_isPausing") as IBooleanParameter;
            if (isPausingParam != null)
            {
                isPausingParam.Value = !isPausingParam.Value;
            }
        }

        // Update Sweep Time lable and Meas Setup lable by the sweep type changes from measurement of spectrum/Zero Span
        private void OnSweepTypeChanged(object sender, EventArgs e)
        {
            // The parameter is read again when the delegate runs, so the latest value is used even
            // if several changes were queued.
            MethodInvoker updateSweepTypeUi = delegate
            {
                IEnumParameter measSweepTypeUiParm = m_data.SafeGet("MeasSweepTypeUI") as IEnumParameter;
                if (measSweepTypeUiParm != null)
                {
                    AcquisitionTech  sweepTypeInMeasui = (AcquisitionTech )measSweepTypeUiParm.Value;
                    switch (sweepTypeInMeasui)
                    {
                        case AcquisitionTech.Fft:      
                            // Step sweep
                            SweepTimeKey.LabelText1 = SoftpanelResources.SweepTime;

                                // in fft manual, sweep time is enabled
                            SweepTimeKey.Enabled = SweepTimeRule.FftManualSweepTimeEnabled();
                            // In FFT both keys take the same rule result.
                            SweepSetupKey.Enabled = SweepTimeRule.FftManualSweepTimeEnabled();
                            break;
                        case AcquisitionTech.Sweep:    
                        case AcquisitionTech.FastSweep:
                            SweepTimeKey.LabelText1 = SoftpanelResources.SweepTime;
                            SweepTimeKey.Enabled = true;
                            SweepSetupKey.Enabled = true;
                            break;
                        // Only the Fft, Sweep and FastSweep cases reset the label; any other
                        // acquisition technique leaves the current label text in place.
                        default:                       
                            // For zero span, sweep time is enabled
                            SweepTimeKey.Enabled = true;
                            SweepSetupKey.Enabled = true;
                            break;
                    }


                    // Applies in every case, which is why the stepped-buckets block in
                    // OnActivatePrevious must run after this delegate.
                    SweepSetupKey.Visible = true; 
                }
            };

            ControlsHelper.SafeBeginInvoke(this, updateSweepTypeUi);
        }

        /// <summary>
        /// The label reads Resume while m_isPausing is true and Pause while it is false. For
        /// example, pressing Pause when the value is false flips it to true, and the label becomes
        /// Resume.
        /// </summary>
        private void OnIsPausingChanged(object sender, EventArgs e)
        {
            MethodInvoker updateIsPausing = delegate
            {
                IBooleanParameter isPausingParam = m_data.SafeGet("m_isPausing") as IBooleanParameter;
                if (isPausingParam != null)
                {
                    PauseKey.LabelText1 = isPausingParam.Value ? SoftpanelResources.Resume : SoftpanelResources.Pause;
                }
            };

            ControlsHelper.SafeBeginInvoke(this, updateIsPausing);
        }

        /// <summary>
        /// Updates the display of Gate [0, VBW] type
        /// </summary>
        /// <param name="sender">The object that sends this event</param>
        /// <param name="e">Standard Event Args</param>
        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            // Builds the Gate key's indirect text from the two parameters' string forms, in
            // brackets and separated by a comma, in state-then-method order.
            MethodInvoker updateIsPausing = delegate
            {
                IBooleanParameter gateStateParam = m_data.SafeGet("GateState") as IBooleanParameter;
                IEnumParameter gateMethodParam = m_data.SafeGet<IEnumParameter>("GateMethod");
                        GateKey.IndirectText =
                            string.Format("[{0}, {1}]", gateStateParam.ToString(), gateMethodParam.ToString());
            };

            ControlsHelper.SafeBeginInvoke(this, updateIsPausing);
        }

        /// <summary>
        /// Shows or hides parts of the panel and enables or disables its keys according to the ACP
        /// measurement method.
        /// </summary>
        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            MethodInvoker updateMeasMethodParam = delegate
            {
                IEnumParameter measMethodParam = m_data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                if (measMethodParam != null)
                {
                    // Only IbwPc1 hides the binary part of the Sweep Time key; every other method
                    // shows it.
                    if ((AclrEnum.MeasurementMethod)measMethodParam.Value == AclrEnum.MeasurementMethod.IbwPc1)
                    {
                        SweepTimeKey.BinaryDataVisible = false;
                    }
                    else
                    {
                        SweepTimeKey.BinaryDataVisible = true;
                    }

                    switch ((AclrEnum.MeasurementMethod)measMethodParam.Value)
                    {
                        case AclrEnum.MeasurementMethod.Acp:
                        case AclrEnum.MeasurementMethod.IbwPc2:
                        case AclrEnum.MeasurementMethod.IbwPc1:
                            // this.Enabled applies to the whole panel, not to one key.
                            this.Enabled = true;
                            SweepTimeKey.Enabled = true;
                            SweepSetupKey.Enabled = true;
                            GateKey.Enabled = true;
                            break;
                        case AclrEnum.MeasurementMethod.Aclr:
                            SweepTimeKey.Enabled = true; 
                            // Starts as the measurement mode. Only in Normal mode is it replaced
                            // by the boxed RadioStandard value, so later comparisons may see
                            // either enum type.
                            object radioStandardIntValue = m_acprMeasurement.MeasurementMode; 
                            if (m_acprMeasurement.MeasurementMode == MeasMode.Normal)
                            {
                                radioStandardIntValue = m_data.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                            }
                            // Equals on a boxed enum matches only the same enum type with the same
                            // value, so both MeasMode and RadioStandard members are tested. For
                            // example, a WCdma measurement mode or a Normal mode with CdmaWcdma
                            // selected both take this branch.
                            if (radioStandardIntValue.Equals(MeasMode.WCdma) || radioStandardIntValue.Equals(RadioStandard.CdmaWcdma))
                            {
                                this.Enabled = true;
                                SweepSetupKey.Enabled = false;
                                GateKey.Enabled = false;
                            }
                            else if (radioStandardIntValue.Equals(MeasMode.Rfid) || radioStandardIntValue.Equals(RadioStandard.Rfid))
                            {
                                // For RFID the whole panel is disabled, not only the setup and
                                // gate keys.
                                this.Enabled = false;
                                SweepSetupKey.Enabled = false;
                                GateKey.Enabled = false;
                            }
                            else
                            {
                                this.Enabled = true;
                                SweepSetupKey.Enabled = true;
                                GateKey.Enabled = true;
                            }
                            break;
                        // Sweep time and sweep setup stay enabled; only the gate key is turned
                        // off.
                        case AclrEnum.MeasurementMethod.RrcPc2:
                            this.Enabled = true;
                            SweepTimeKey.Enabled = true;      
                            SweepSetupKey.Enabled = true;
                            // gate function is off for pc2 
                            GateKey.Enabled = false;
                            break;
                        // Any other method enables the panel and all three keys.
                        default:
                            this.Enabled = true;
                            SweepTimeKey.Enabled = true;
                            SweepSetupKey.Enabled = true;
                            GateKey.Enabled = true;
                            break;
                    }
                }
            };

            // Queued after any earlier updates, so for Sweep Time enabling this delegate's
            // settings win over those from the sweep-type refresh.
            ControlsHelper.SafeBeginInvoke(this, updateMeasMethodParam);
        }
        #endregion
    }
}
