/*
 * Builds and runs the RF Burst trigger setup soft panel. It binds relative level, absolute level,
 * slope and delay keys to fixed entries in the data dictionary, and adds a selectivity key that
 * stays hidden. The "RFBurst Trigger Level Type" enum decides whether the relative or absolute
 * level key is marked and fed to the active function. Clicking either level key writes that enum.
 * While the panel is active, a change to the enum is posted back to the control and re-applied.
 * The data constructor must create the buttons before binding them, and it subscribes to the level
 * type only between active and inactive context events or disposal.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;

    /// <summary>
    /// Trigger Setup panel
    /// </summary>
    [DesignerCategory("")]
    public class TriggerSetupRfBurst : SoftPanel
    {
        private RotaryButton m_slope;
        private ActiveFunctionButton m_delay;
        private RotaryButton m_selectivity;
        private IContainer components;
        private ActiveFunctionButton m_absLevel;
        private ActiveFunctionButton m_relLevel;
        /// <summary>
        /// Set only by the data constructor and false otherwise; it both enables the relative level
        /// key and is one of the three conditions DoUpdateLevelType needs before it selects the
        /// relative level.
        /// </summary>
        private bool m_isRFBurstRelValAvailable;

        /// <summary>
        /// Constructor
        /// </summary>
        public TriggerSetupRfBurst()
        {
            // InitializeComponent creates the buttons, so it must run before SetHelpID assigns
            // their help contexts.
            this.InitializeComponent();
            this.ActiveContext += this.PanelOnTop;
            this.SetHelpID();
        }

        /// <summary>
        /// Constructor with data and relative level availability
        /// </summary>
        /// <param name="data">Dictionary of data</param>
        /// <param name="isRfBurstRelValAvailable">True if RfBurstLevelRel Val is available else False </param>
        public TriggerSetupRfBurst(IDataDictionary data, bool isRfBurstRelValAvailable)
            : base(data)
        {
            // Stored before BindParameters runs, because BindParameters reads it to enable the
            // relative level key.
            this.m_isRFBurstRelValAvailable = isRfBurstRelValAvailable;
            this.InitializeComponent();
            this.BindParameters(data);
            // Current and previous context activation both connect the level type handler, and
            // both inactive events disconnect it, so the panel listens only while it is showing.
            this.ActiveContext += this.OnActiveContext;
            this.ActivePreviousContext += this.OnActiveContext;
            this.InActiveContext += this.OnInActiveContext;
            this.InActivePreviousContext += this.OnInActiveContext;
            this.SetHelpID();
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Subscribe first, then refresh with force so the active function starts on the
            // correct level parameter.
            this.ConnectEvents();
            this.PanelOnTop(this, EventArgs.Empty);
        }

        private void OnInActiveContext(object sender, EventArgs e)
        {
            this.DisconnectEvents();
        }

        private void SetHelpID()
        {
            this.HelpContext = 3390;

            this.m_relLevel.HelpContext = 4034;
            this.m_absLevel.HelpContext = 3391;
            this.m_slope.HelpContext = 3394;
            this.m_delay.HelpContext = 3395;
        }

        /// <summary>
        /// Binds the parameters on panel load
        /// </summary>
        /// <param name="state">Data dictionary</param>
        public void BindParameters(IDataDictionary state)
        {
            this.m_data = state;

            this.m_relLevel.SelectedDataParameter = state.SafeGet<IParameter>("RFBurst Trigger Level Rel");
            this.m_absLevel.SelectedDataParameter = state.SafeGet<IParameter>("RFBurst Trigger Level Abs");

            var trigSlopePar = state.SafeGet<IEnumParameter>("RFBurst Trigger Slope");
#pragma warning disable 618
            // Warning 618 (obsolete member) is suppressed around these Slope values; the labels
            // map onto the enum values held by the slope parameter.
            this.m_slope.AddElement("Pos", Agilent.SA.Types.Slope.Positive);
            this.m_slope.AddElement("Neg", Agilent.SA.Types.Slope.Negative);
#pragma warning restore 618
            this.m_slope.SelectedEnumParameter = trigSlopePar;

            var delayPar = state.SafeGet<ITimeParameter>("RFBurst Trigger Delay");
            this.m_delay.SelectedDataParameter = delayPar;

            var delayStatePar = state.SafeGet<IBooleanParameter>("RFBurst Trigger Delay State");
            this.m_delay.SelectedBooleanParameter = delayStatePar;
            // Copies the delay state once at bind time as the toggle's starting position.
            this.m_delay.BinaryToggle = delayStatePar.Value;

            // Selectivity gets On/Off elements but no parameter, and it is kept hidden and
            // disabled.
            this.m_selectivity.AddElement("On", true);
            this.m_selectivity.AddElement("Off", false);

            this.m_selectivity.Visible = false;
            this.m_selectivity.Enabled = false;

            // Only the absolute and relative level keys form the one-of-N group handed to the base
            // panel; slope and delay are left out.
            var buttonList = new ArrayList();
            buttonList.Add(this.m_absLevel);
            buttonList.Add(this.m_relLevel);
            this.OneOfNButtonList = buttonList;

            // Push the relative level active only if RFBurstRelative Value is available
            this.m_relLevel.Enabled = this.m_isRFBurstRelValAvailable;
            
            this.m_relLevel.Click += this.RelLevelClicked;
            this.m_absLevel.Click += this.AbsLevelClicked;
            this.m_delay.Click += this.DelayClicked;
        }

        private void ConnectEvents()
        {
            // The Contains guard lets a dictionary without a level type entry skip the
            // subscription; DisconnectEvents mirrors it so the unsubscribe matches.
            if (this.m_data.Contains("RFBurst Trigger Level Type"))
            {
                IEnumParameter levelType = this.m_data.SafeGet<IEnumParameter>("RFBurst Trigger Level Type");
                levelType.AfterValueChanged += this.LevelType_ValueChanged;
            }
        }

        private void DisconnectEvents()
        {
            if (this.m_data.Contains("RFBurst Trigger Level Type"))
            {
                IEnumParameter levelType = this.m_data.SafeGet<IEnumParameter>("RFBurst Trigger Level Type");
                levelType.AfterValueChanged -= this.LevelType_ValueChanged;
            }
        }

        /// <summary>
        /// PanelOnTop - handler for panel activation
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="args">Event arguments</param>
        public void PanelOnTop(Object sender, EventArgs args)
        {
            // Forcing retargets the active function even when another key currently holds it.
            this.DoUpdateLevelType(true);
        }

        /// <summary>
        /// Gets the trigger slope button.
        /// </summary>
        public RotaryButton Slope
        {
            get { return this.m_slope; }
        }

        /// <summary>
        /// Gets the delay button.
        /// </summary>
        public ActiveFunctionButton Delay
        {
            get { return this.m_delay; }
        }

        /// <summary>
        /// Gets the absolute level button.
        /// </summary>
        public ActiveFunctionButton AbsLevel
        {
            get { return this.m_absLevel; }
        }

        /// <summary>
        /// Gets the relative level button.
        /// </summary>
        public ActiveFunctionButton RelLevel
        {
            get { return this.m_relLevel; }
        }

        /// <summary>
        /// Gets the selectivity button.
        /// </summary>
        public RotaryButton Selectivity
        {
            get { return this.m_selectivity; }
        }

        /// <summary>
        /// Dispose any managed resources
        /// </summary>
        /// <param name="disposing">true if disposing of managed resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing here stops the parameter from calling back into the panel once it
                // is disposed.
                this.DisconnectEvents();

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerSetupRfBurst));
            this.m_slope = new Agilent.SA.AppCommon.RotaryButton();
            this.m_delay = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_selectivity = new Agilent.SA.AppCommon.RotaryButton();
            this.m_absLevel = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_relLevel = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.SuspendLayout();
            // 
            // m_slope
            // 
            this.m_slope.BoolEnabled = false;
            this.m_slope.BoolValue = false;
            this.m_slope.BranchContextInfo = null;
            this.m_slope.DataEnabled = false;
            this.m_slope.DataText = "DataText";
            this.m_slope.EnumEnabled = false;
            this.m_slope.EnumValue = null;
            this.m_slope.HelpContext = -1;
            this.m_slope.Hint = "";
            resources.ApplyResources(this.m_slope, "m_slope");
            this.m_slope.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_slope.LabelText1 = "Trig Slope";
            this.m_slope.LabelText2 = null;
            this.m_slope.Name = "m_slope";
            this.m_slope.OwnerClick = false;
            this.m_slope.Position = Agilent.SA.AppCommon.SoftKeyPosition.BottomLeft;
            this.m_slope.SelectedBooleanParameter = null;
            this.m_slope.SelectedDataParameter = null;
            this.m_slope.SelectedEnumParameter = null;
            this.m_slope.SelectedKeyState = false;
            this.m_slope.SupplementalText = "(Supplemental)";
            this.m_slope.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_slope.UserEnabled = false;
            // 
            // m_delay
            // 
            resources.ApplyResources(this.m_delay, "m_delay");
            this.m_delay.BoolEnabled = false;
            this.m_delay.BoolValue = false;
            this.m_delay.BranchContextInfo = null;
            this.m_delay.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryToggle;
            this.m_delay.DataEnabled = false;
            this.m_delay.DataText = "NNNNNN AAA";
            this.m_delay.EnumEnabled = false;
            this.m_delay.EnumValue = null;
            this.m_delay.HelpContext = -1;
            this.m_delay.Hint = "";
            this.m_delay.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_delay.Name = "m_delay";
            this.m_delay.Position = Agilent.SA.AppCommon.SoftKeyPosition.BottomCenter;
            this.m_delay.SelectedBooleanParameter = null;
            this.m_delay.SelectedDataParameter = null;
            this.m_delay.SelectedEnumParameter = null;
            this.m_delay.SelectedKeyState = false;
            this.m_delay.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_delay.UserEnabled = false;
            // 
            // m_selectivity
            // 
            this.m_selectivity.BoolEnabled = false;
            this.m_selectivity.BoolValue = false;
            this.m_selectivity.BranchContextInfo = null;
            this.m_selectivity.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Discrete;
            this.m_selectivity.DataEnabled = false;
            this.m_selectivity.DataText = "DataText";
            this.m_selectivity.EnumEnabled = false;
            this.m_selectivity.EnumValue = null;
            this.m_selectivity.HelpContext = -1;
            this.m_selectivity.Hint = "";
            resources.ApplyResources(this.m_selectivity, "m_selectivity");
            this.m_selectivity.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_selectivity.LabelText1 = "Frequency";
            this.m_selectivity.LabelText2 = "Selectivity";
            this.m_selectivity.Name = "m_selectivity";
            this.m_selectivity.OwnerClick = false;
            this.m_selectivity.Position = Agilent.SA.AppCommon.SoftKeyPosition.TopCenter;
            this.m_selectivity.SelectedBooleanParameter = null;
            this.m_selectivity.SelectedDataParameter = null;
            this.m_selectivity.SelectedEnumParameter = null;
            this.m_selectivity.SelectedKeyState = false;
            this.m_selectivity.SupplementalText = "(Supplemental)";
            this.m_selectivity.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_selectivity.UserEnabled = false;
            // 
            // m_absLevel
            // 
            this.m_absLevel.BinaryDataVisible = false;
            resources.ApplyResources(this.m_absLevel, "m_absLevel");
            this.m_absLevel.BoolEnabled = false;
            this.m_absLevel.BoolValue = false;
            this.m_absLevel.BranchContextInfo = null;
            this.m_absLevel.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.DataEntry;
            this.m_absLevel.DataEnabled = false;
            this.m_absLevel.DataText = "NNNNNN AAA";
            this.m_absLevel.EnumEnabled = false;
            this.m_absLevel.EnumValue = null;
            this.m_absLevel.HelpContext = -1;
            this.m_absLevel.Hint = "";
            this.m_absLevel.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_absLevel.Name = "m_absLevel";
            this.m_absLevel.SelectedBooleanParameter = null;
            this.m_absLevel.SelectedDataParameter = null;
            this.m_absLevel.SelectedEnumParameter = null;
            this.m_absLevel.SelectedKeyState = false;
            this.m_absLevel.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_absLevel.UserEnabled = false;
            // 
            // m_relLevel
            // 
            this.m_relLevel.BinaryDataVisible = false;
            resources.ApplyResources(this.m_relLevel, "m_relLevel");
            this.m_relLevel.BoolEnabled = false;
            this.m_relLevel.BoolValue = false;
            this.m_relLevel.BranchContextInfo = null;
            this.m_relLevel.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.DataEntry;
            this.m_relLevel.DataEnabled = false;
            this.m_relLevel.DataText = "NNNNNN AAA";
            this.m_relLevel.EnumEnabled = false;
            this.m_relLevel.EnumValue = null;
            this.m_relLevel.HelpContext = -1;
            this.m_relLevel.Hint = "";
            this.m_relLevel.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_relLevel.Name = "m_relLevel";
            this.m_relLevel.Position = Agilent.SA.AppCommon.SoftKeyPosition.CenterLeft;
            this.m_relLevel.SelectedBooleanParameter = null;
            this.m_relLevel.SelectedDataParameter = null;
            this.m_relLevel.SelectedEnumParameter = null;
            this.m_relLevel.SelectedKeyState = false;
            this.m_relLevel.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_relLevel.UserEnabled = false;
            // 
            // TriggerSetupRfBurst
            // 
            this.Controls.Add(this.m_relLevel);
            this.Controls.Add(this.m_absLevel);
            this.Controls.Add(this.m_selectivity);
            this.Controls.Add(this.m_slope);
            this.Controls.Add(this.m_delay);
            this.Name = "TriggerSetupRfBurst";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private void LevelType_ValueChanged(object sender, EventArgs e)
        {
            // The change is posted to the control with BeginInvoke instead of being handled
            // inline, and the handle check skips it if the control has no handle by the time it
            // runs.
            ControlsHelper.SafeBeginInvoke(
                this,
                new MethodInvoker(() =>
                    {
                        if (!this.IsHandleCreated)
                        {
                            return;
                        }

                        // force is false, so an external level type change moves only the key
                        // highlight when the user is on an unrelated key such as delay.
                        this.DoUpdateLevelType(false);
                    }));
        }

        private void RelLevelClicked(object sender, EventArgs e)
        {
            // Writing the enum raises AfterValueChanged, which reaches DoUpdateLevelType through
            // the subscription while the panel is active.
            var levelType = this.m_data["RFBurst Trigger Level Type"] as IEnumParameter;
            levelType.Value = RfBurstTriggerLevelType.Rel;
        }

        private void AbsLevelClicked(object sender, EventArgs e)
        {
            var levelType = this.m_data["RFBurst Trigger Level Type"] as IEnumParameter;
            levelType.Value = RfBurstTriggerLevelType.Abs;
        }

        /// <summary>
        /// Delay can take over the active function, so this sets the ActiveFunction key state on
        /// the level key that matches the current level type.
        /// </summary>
        private void DelayClicked(object sender, EventArgs e)
        {
            var levelType = this.m_data["RFBurst Trigger Level Type"] as IEnumParameter;
            var tt = (RfBurstTriggerLevelType)levelType.Value;

            if (tt == RfBurstTriggerLevelType.Rel)
            {
                this.m_relLevel.KeyState = SoftKeyStates.ActiveFunction;
            }
            else
            {
                this.m_absLevel.KeyState = SoftKeyStates.ActiveFunction;
            }
        }

        /// <summary>
        /// The relative branch needs the value to be Rel, a Rel member to exist in the enum
        /// (GetEnumMemberInfo non-null), and m_isRFBurstRelValAvailable to be true. If any one
        /// fails, for example the value is Rel but the constructor passed false, the absolute level
        /// is selected and its key marked instead.
        /// </summary>
        private void DoUpdateLevelType(bool force)
        {
            var levelType = this.m_data["RFBurst Trigger Level Type"] as IEnumParameter;
            bool isRfBurstLevelRelAvailbale = false;
            if (levelType.GetEnumMemberInfo(RfBurstTriggerLevelType.Rel) != null)
            {
                isRfBurstLevelRelAvailbale = true;
            }

            var tt = (RfBurstTriggerLevelType)levelType.Value;
            if (tt.Equals(RfBurstTriggerLevelType.Rel) && isRfBurstLevelRelAvailbale && this.m_isRFBurstRelValAvailable)
            {
                //Relative Ampl is selected

                var dataRel = this.m_data["RFBurst Trigger Level Rel"] as IRelativeAmplitudeParameter;
                // The active function is retargeted only when forced or when no other key owns it.
                // If delay had been marked active, it goes back to Normal because it is no longer
                // the target.
                if (force || this.ShouldUpdateActiveFunc())
                {
                    this.ActiveFunction.SelectedObject = dataRel;
                    if (this.m_delay.KeyState == SoftKeyStates.ActiveFunction)
                    {
                        this.m_delay.KeyState = SoftKeyStates.Normal;
                    }
                }

                // Key states are updated whatever the value of force, so the highlight always
                // follows the level type even when the active function stays elsewhere.
                this.m_relLevel.KeyState = SoftKeyStates.ActiveFunction;
                this.m_absLevel.KeyState = SoftKeyStates.Normal;
            }
            else
            {
                var dataAbs = this.m_data["RFBurst Trigger Level Abs"] as IAmplitudeParameter;
                if (force || this.ShouldUpdateActiveFunc())
                {
                    this.ActiveFunction.SelectedObject = dataAbs;
                    if (this.m_delay.KeyState == SoftKeyStates.ActiveFunction)
                    {
                        this.m_delay.KeyState = SoftKeyStates.Normal;
                    }
                }

                this.m_relLevel.KeyState = SoftKeyStates.Normal;
                this.m_absLevel.KeyState = SoftKeyStates.ActiveFunction;
            }
        }

        private bool ShouldUpdateActiveFunc()
        {
            // True when nothing is active or a level key is. If delay is being edited when the
            // level type changes, delay keeps the active function.
            return this.CurrentActiveFunction == this.m_relLevel || this.CurrentActiveFunction == this.m_absLevel || this.CurrentActiveFunction == null;
        }
    }
}
