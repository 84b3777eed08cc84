/*
 * A soft panel with three trigger keys: level, slope and delay. Each key is bound to a parameter
 * fetched by name from a state dictionary. InitializeComponent builds the keys and loads their
 * Enabled flags from resources. Those flags decide which parameters BindParameters looks up and
 * which key PanelOnTop makes active when the panel comes to the top. BindParameters then chooses
 * help context ids from the text that comes before "Level" in the level parameter name.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// A generic Trigger Setup panel that can be used to configure trigger levels, slopes, and delays
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class TriggerSetupGeneric : SoftPanel
    {
        #region Member Variables

        /// <summary>
        /// Created in InitializeComponent and exposed read-only through the Level, Slope and Delay
        /// properties.
        /// </summary>
        private ActiveFunctionButton m_level;
        private RotaryButton m_slope;
        private ActiveFunctionButton m_delay;
        #endregion // Member Variables

        /// <summary>
        /// Preferred constructor
        /// </summary>
        public TriggerSetupGeneric()
        {
            // Must run first, because it creates the three keys that BindParameters and PanelOnTop
            // dereference.
            InitializeComponent();

            // Register for Activate event
            ActiveContext += PanelOnTop;
        }

        /// <summary>
        /// Binds parameters to the trigger setup panel based on the type of trigger
        /// </summary>
        /// <param name="levelName"></param>
        /// <param name="slopeName"></param>
        /// <param name="delayName"></param>
        /// <param name="delayStateName"></param>
        /// <param name="state"></param>
        public void BindParameters(string levelName, string slopeName, string delayName, string delayStateName, IDataDictionary state)
        {
            // A disabled key skips its lookup entirely, so its parameter name is never checked
            // against the state.
            if (m_level.Enabled)
            {
                var paraObj = state[levelName];
                if (paraObj == null)
                    throw new ApplicationException("Cannot find " + levelName + " in state");

                // A missing entry and an entry of the wrong type both end in the same exception
                // message.
                var levelPara = paraObj as IAmplitudeParameter;
                if (levelPara == null)
                    throw new ApplicationException("Cannot find " + levelName + " in state");

                m_level.SelectedDataParameter = levelPara;
            }

            if (m_slope.Enabled)
            {
                // The slope key receives exactly two elements, and the fetched enum parameter is
                // attached only after they are added.
                var slopePara = state.SafeGet<IEnumParameter>(slopeName);
                if (slopePara == null)
                    throw new ApplicationException("Cannot find " + slopeName + " in state");
                m_slope.AddElement("Pos", Agilent.SA.Types.Slope.Positive);
                m_slope.AddElement("Neg", Agilent.SA.Types.Slope.Negative);
                m_slope.SelectedEnumParameter = slopePara;
            }

            if (m_delay.Enabled)
            {
                var delayPara = state.SafeGet<ITimeParameter>(delayName);
                if (delayPara == null)
                    throw new ApplicationException("Cannot find " + delayName + " in state");
                m_delay.SelectedDataParameter = delayPara;

                var delayStatePara = state.SafeGet<IBooleanParameter>(delayStateName);
                if (delayStatePara == null)
                    throw new ApplicationException("Cannot find " + delayStateName + " in state");

                m_delay.SelectedBooleanParameter = delayStatePara;
                // Seeds the toggle from the current boolean value, so the key opens showing the
                // parameter's present on/off state.
                m_delay.BinaryToggle = delayStatePara.Value;
            }

            // Helpcontext can be adjusted for specific trigger sources
            HelpContext = 3382;
            // These defaults match the External1 case, so they stay in force when the name has no
            // "Level" or its prefix matches no case. The Line case leaves the level key at 3383.
            m_level.HelpContext = 3383;
            m_slope.HelpContext = 3384;
            m_delay.HelpContext = 3385;
            // This runs even when the level key is disabled, so levelName must never be null. For
            // example, "Video Trigger Level" gives index 14.
            var levelIndex = levelName.IndexOf("Level");
            if (levelIndex == -1)
                return;

            // The prefix keeps its trailing space: "Video Trigger Level" yields "Video Trigger ",
            // which is why every case label ends with a space.
            var trigNameID = levelName.Substring(0, levelIndex);
            switch (trigNameID)
            {
                case "Video Trigger ":
                    HelpContext = 3374;
                    m_level.HelpContext = 3375;
                    m_slope.HelpContext = 3377;
                    m_delay.HelpContext = 3378;
                    break;

                case "Line Trigger ":
                    HelpContext = 3379;
                    m_slope.HelpContext = 3380;
                    m_delay.HelpContext = 3381;
                    break;

                case "External1 Trigger ":
                    HelpContext = 3382;
                    m_level.HelpContext = 3383;
                    m_slope.HelpContext = 3384;
                    m_delay.HelpContext = 3385;
                    break;

                case "External2 Trigger ":
                    HelpContext = 3386;
                    m_level.HelpContext = 3387;
                    m_slope.HelpContext = 3388;
                    m_delay.HelpContext = 3389;
                    break;
            }
        }

        /// <summary>
        /// Handler for when the panel gets focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void PanelOnTop(object sender, EventArgs args)
        {
            // When the panel comes to the top, Level becomes the active function if it is enabled.
            // Otherwise an enabled Delay becomes the active function, and if neither is enabled the
            // previous active function is left unchanged.
            if (m_level.Enabled == true)
            {
                CurrentActiveFunction = m_level;
            }
            else if (m_delay.Enabled)
            {
                CurrentActiveFunction = m_delay;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest of the
            // control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Trigger Level active function
        /// </summary>
        public ActiveFunctionButton Level
        {
            get
            {
                return m_level;
            }
        }

        /// <summary>
        /// Trigger Slope softkey
        /// </summary>
        public RotaryButton Slope
        {
            get
            {
                return m_slope;
            }
        }

        /// <summary>
        /// Trigger Delay active function
        /// </summary>
        public ActiveFunctionButton Delay
        {
            get
            {
                return m_delay;
            }
        }

        /// <summary>
        /// Every key property, including Enabled and Visible, comes from the type's resources.
        /// Layout is suspended while the three keys are configured and added, and is resumed once
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TriggerSetupGeneric));
            this.m_level = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_slope = new Agilent.SA.AppCommon.RotaryButton();
            this.m_delay = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.SuspendLayout();
            // 
            // m_level
            // 
            this.m_level.AccessibleDescription = resources.GetString("m_level.AccessibleDescription");
            this.m_level.AccessibleName = resources.GetString("m_level.AccessibleName");
            this.m_level.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_level.Anchor")));
            this.m_level.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_level.BackgroundImage")));
            this.m_level.BinaryLeftText = resources.GetString("m_level.BinaryLeftText");
            this.m_level.BinaryRightText = resources.GetString("m_level.BinaryRightText");
            this.m_level.BoolEnabled = false;
            this.m_level.BoolValue = false;
            this.m_level.DataEnabled = false;
            this.m_level.DataText = "NNNNNN AAA";
            this.m_level.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_level.Dock")));
            this.m_level.Enabled = ((bool)(resources.GetObject("m_level.Enabled")));
            this.m_level.EnumEnabled = false;
            this.m_level.EnumValue = null;
            this.m_level.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_level.FlatStyle")));
            this.m_level.Font = ((System.Drawing.Font)(resources.GetObject("m_level.Font")));
            this.m_level.HelpContext = -1;
            this.m_level.Hint = "";
            this.m_level.Image = ((System.Drawing.Image)(resources.GetObject("m_level.Image")));
            this.m_level.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_level.ImageAlign")));
            this.m_level.ImageIndex = ((int)(resources.GetObject("m_level.ImageIndex")));
            this.m_level.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_level.ImeMode")));
            this.m_level.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_level.LabelText1 = resources.GetString("m_level.LabelText1");
            this.m_level.LabelText2 = resources.GetString("m_level.LabelText2");
            this.m_level.Location = ((System.Drawing.Point)(resources.GetObject("m_level.Location")));
            this.m_level.Name = "m_level";
            this.m_level.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_level.RightToLeft")));
            this.m_level.SelectedBooleanParameter = null;
            this.m_level.SelectedDataParameter = null;
            this.m_level.SelectedEnumParameter = null;
            this.m_level.SelectedKeyState = false;
            this.m_level.Size = ((System.Drawing.Size)(resources.GetObject("m_level.Size")));
            this.m_level.SupplementalText = resources.GetString("m_level.SupplementalText");
            this.m_level.TabIndex = ((int)(resources.GetObject("m_level.TabIndex")));
            this.m_level.Text = resources.GetString("m_level.Text");
            this.m_level.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_level.TextAlign")));
            this.m_level.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_level.UserEnabled = false;
            this.m_level.Visible = ((bool)(resources.GetObject("m_level.Visible")));
            // 
            // m_slope
            // 
            this.m_slope.AccessibleDescription = resources.GetString("m_slope.AccessibleDescription");
            this.m_slope.AccessibleName = resources.GetString("m_slope.AccessibleName");
            this.m_slope.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_slope.Anchor")));
            this.m_slope.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_slope.BackgroundImage")));
            this.m_slope.BoolEnabled = false;
            this.m_slope.BoolValue = false;
            this.m_slope.DataEnabled = false;
            this.m_slope.DataText = "DataText";
            this.m_slope.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_slope.Dock")));
            this.m_slope.Enabled = ((bool)(resources.GetObject("m_slope.Enabled")));
            this.m_slope.EnumEnabled = false;
            this.m_slope.EnumValue = null;
            this.m_slope.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_slope.FlatStyle")));
            this.m_slope.Font = ((System.Drawing.Font)(resources.GetObject("m_slope.Font")));
            this.m_slope.HelpContext = -1;
            this.m_slope.Hint = "";
            this.m_slope.Image = ((System.Drawing.Image)(resources.GetObject("m_slope.Image")));
            this.m_slope.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_slope.ImageAlign")));
            this.m_slope.ImageIndex = ((int)(resources.GetObject("m_slope.ImageIndex")));
            this.m_slope.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_slope.ImeMode")));
            this.m_slope.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_slope.LabelText1 = resources.GetString("m_slope.LabelText1");
            this.m_slope.LabelText2 = resources.GetString("m_slope.LabelText2");
            this.m_slope.Location = ((System.Drawing.Point)(resources.GetObject("m_slope.Location")));
            this.m_slope.Name = "m_slope";
            this.m_slope.Position = Agilent.SA.AppCommon.SoftKeyPosition.R2;
            this.m_slope.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_slope.RightToLeft")));
            this.m_slope.SelectedBooleanParameter = null;
            this.m_slope.SelectedDataParameter = null;
            this.m_slope.SelectedEnumParameter = null;
            this.m_slope.SelectedKeyState = false;
            this.m_slope.Size = ((System.Drawing.Size)(resources.GetObject("m_slope.Size")));
            this.m_slope.SupplementalText = resources.GetString("m_slope.SupplementalText");
            this.m_slope.TabIndex = ((int)(resources.GetObject("m_slope.TabIndex")));
            this.m_slope.Text = resources.GetString("m_slope.Text");
            this.m_slope.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_slope.TextAlign")));
            this.m_slope.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_slope.UserEnabled = false;
            this.m_slope.Visible = ((bool)(resources.GetObject("m_slope.Visible")));
            // 
            // m_delay
            // 
            this.m_delay.AccessibleDescription = resources.GetString("m_delay.AccessibleDescription");
            this.m_delay.AccessibleName = resources.GetString("m_delay.AccessibleName");
            this.m_delay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_delay.Anchor")));
            this.m_delay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_delay.BackgroundImage")));
            this.m_delay.BinaryLeftText = resources.GetString("m_delay.BinaryLeftText");
            this.m_delay.BinaryRightText = resources.GetString("m_delay.BinaryRightText");
            this.m_delay.BoolEnabled = false;
            this.m_delay.BoolValue = false;
            this.m_delay.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.BinaryToggle;
            this.m_delay.DataEnabled = false;
            this.m_delay.DataText = "NNNNNN AAA";
            this.m_delay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_delay.Dock")));
            this.m_delay.Enabled = ((bool)(resources.GetObject("m_delay.Enabled")));
            this.m_delay.EnumEnabled = false;
            this.m_delay.EnumValue = null;
            this.m_delay.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_delay.FlatStyle")));
            this.m_delay.Font = ((System.Drawing.Font)(resources.GetObject("m_delay.Font")));
            this.m_delay.HelpContext = -1;
            this.m_delay.Hint = "";
            this.m_delay.Image = ((System.Drawing.Image)(resources.GetObject("m_delay.Image")));
            this.m_delay.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_delay.ImageAlign")));
            this.m_delay.ImageIndex = ((int)(resources.GetObject("m_delay.ImageIndex")));
            this.m_delay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_delay.ImeMode")));
            this.m_delay.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_delay.LabelText1 = resources.GetString("m_delay.LabelText1");
            this.m_delay.LabelText2 = resources.GetString("m_delay.LabelText2");
            this.m_delay.Location = ((System.Drawing.Point)(resources.GetObject("m_delay.Location")));
            this.m_delay.Name = "m_delay";
            this.m_delay.Position = Agilent.SA.AppCommon.SoftKeyPosition.R3;
            this.m_delay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_delay.RightToLeft")));
            this.m_delay.SelectedBooleanParameter = null;
            this.m_delay.SelectedDataParameter = null;
            this.m_delay.SelectedEnumParameter = null;
            this.m_delay.SelectedKeyState = false;
            this.m_delay.Size = ((System.Drawing.Size)(resources.GetObject("m_delay.Size")));
            this.m_delay.SupplementalText = resources.GetString("m_delay.SupplementalText");
            this.m_delay.TabIndex = ((int)(resources.GetObject("m_delay.TabIndex")));
            this.m_delay.Text = resources.GetString("m_delay.Text");
            this.m_delay.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_delay.TextAlign")));
            this.m_delay.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_delay.UserEnabled = false;
            this.m_delay.Visible = ((bool)(resources.GetObject("m_delay.Visible")));
            // 
            // TriggerSetupGeneric
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_level);
            this.Controls.Add(this.m_slope);
            this.Controls.Add(this.m_delay);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "TriggerSetupGeneric";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Title = resources.GetString("$this.Title");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
