/*
 * Provides a soft-key panel for one LAN trigger event, chosen by the event string passed in.
 * Whenever the panel becomes the active or previous context, BindParameters takes that event's
 * delay, detection and enabled parameters from keyed parameters in the shared state dictionary and
 * attaches them to the keys. Leaving either context removes the detection change handler again.
 * The Enabled and Disabled keys form a one-of-N pair whose ButtonData is written to the enabled
 * parameter when clicked. The Detection key opens a LanTriggerDetection sub-panel built during
 * binding, and its supplemental text follows the current detection value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
	public class LanTriggerSetup : SoftPanel
	{
	    private ActiveFunctionButton m_delay;
		private BranchButton m_detection;
	    private string m_eventString;
        private IDataDictionary m_state;
	    private SoftPanelContainer m_container;
	    private OneOfNSelectionButton m_enabled;
	    private OneOfNSelectionButton m_disabled;
	    private SoftPanel m_detectionSetup;
	    private OneOfNButtonCollection m_enabledStates;
	    /// <summary>
	    /// Maps a boolean value to the key that shows it, so the parameter's stored value can pick
	    /// which key to highlight; true maps to m_enabled and false to m_disabled.
	    /// </summary>
	    private Hashtable m_enumToKey;
	    private IBooleanParameter m_enabledParameter;

		public LanTriggerSetup(IDataDictionary state, string eventString, SoftPanelContainer container)
		{
            m_state = state;
		    m_eventString = eventString;
		    m_container = container;
			InitializeComponent();
            // Set after InitializeComponent so it replaces the fixed designer title; an event
            // string of "LAN0" gives "LAN0 Setup".
            Title = eventString + " Setup";

		    // Each activation event rebinds and each deactivation event unbinds, so the detection
		    // handler stays attached only while the panel is in context.
		    ActiveContext += OnActiveContext;
            ActivePreviousContext += OnActiveContext;
            InActiveContext += OnInActiveContext;
            InActivePreviousContext += OnInActiveContext;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            BindParameters();
        }

        private void OnInActiveContext(object sender, EventArgs e)
        {
            UnBindParameters();
        }

        private void BindParameters()
	    {
	        // Lookups use `as` with null checks, so a missing or differently typed state entry
	        // leaves that key unbound instead of throwing.
	        var delayKeyParam = m_state[LxiNames.delayKey] as KeyedTimeParameter;
	        if (delayKeyParam != null)
	        {
	            var param = delayKeyParam.GetKeyedParameter(m_eventString);
	            var time = param as ITimeParameter;
	            if (time != null)
	            {
	                m_delay.SelectedDataParameter = time;
	            }
	        }

	        var detectKeyParameter = m_state[LxiNames.detectionKey] as KeyedEnumParameter<LxiLanDetection>;
	        if (detectKeyParameter != null)
	        {
	            var parameter = detectKeyParameter.GetKeyedParameter(m_eventString) as IEnumParameter<LxiLanDetection>;
	            if (parameter != null)
	            {
	                parameter.AfterValueChanged += OnDetectionChanged;
	                // Called once directly so the supplemental text shows the current value before
	                // any change event fires.
	                OnDetectionChanged(parameter, null);
	            }
	        }

	        // The collection and the boolean ButtonData are rebuilt on every bind, before the
	        // enabled parameter is attached to them.
	        m_enabledStates = new OneOfNButtonCollection();
	        m_enabledStates.Add(m_enabled);
	        m_enabledStates.Add(m_disabled);
	        m_enabled.ButtonData = true;
	        m_disabled.ButtonData = false;
	        m_enabledStates.SetOrder(true, false);
	        var triggerKeyParameter = m_state[LxiNames.triggerLanEnabledKey] as KeyedBooleanParameter;
	        if (triggerKeyParameter != null)
	        {
	            m_enabledParameter = triggerKeyParameter.GetKeyedParameter(m_eventString) as IBooleanParameter;
	            if (m_enabledParameter != null)
	            {
	                m_enabledStates.SelectedBooleanParameter = m_enabledParameter;
	            }
	        }

	        OneOfNButtonList = m_enabledStates;

	        m_enumToKey = new Hashtable();
	        m_enumToKey[true] = m_enabled;
	        m_enumToKey[false] = m_disabled;

	        m_enabled.Click += OnEnabledStateSelected;
	        m_disabled.Click += OnEnabledStateSelected;

	        // Highlights the key for the stored value; with Value false, m_enumToKey[false] gives
	        // m_disabled, which becomes Selected while m_enabled becomes Normal, and false is
	        // written back unchanged.
	        if (m_enabledParameter != null)
	        {
	            OnEnabledStateSelected(m_enumToKey[m_enabledParameter.Value], null);
	        }

	        // A new sub-panel is made on each bind and kept in a field so m_detection_Click can
	        // switch the container to it.
	        m_detectionSetup = new LanTriggerDetection(m_state, m_eventString, m_container, this);
	        m_detection.BranchContext = m_detectionSetup;
	    }

	    private void UnBindParameters()
	    {
            // Looks up the same per-event parameter as BindParameters and removes only the
            // detection handler.
            var detectKeyParameter = m_state[LxiNames.detectionKey] as KeyedEnumParameter<LxiLanDetection>;
            if (detectKeyParameter != null)
            {
                var parameter = detectKeyParameter.GetKeyedParameter(m_eventString) as IEnumParameter<LxiLanDetection>;
                if (parameter != null)
                {
                    parameter.AfterValueChanged -= OnDetectionChanged;
                }
            }
        }

	    private void OnEnabledStateSelected(object sender, EventArgs e)
	    {
            // Expects a key from m_enabledStates with bool ButtonData, and m_enabledParameter
            // already set by BindParameters.
            var key = sender as SoftKey;
            foreach (SoftKey button in m_enabledStates)
            {
                if (button == key)
                {
                    button.KeyState = SoftKeyStates.Selected;
                }
                else
                {
                    button.KeyState = SoftKeyStates.Normal;
                }
            }

            m_enabledParameter.Value = (bool)key.ButtonData;
        }

	    private void OnDetectionChanged(object sender, EventArgs ea)
        {
	        // Any value other than the four handled cases leaves the supplemental text as it was.
	        var enumParam = sender as IEnumParameter;
	        if (enumParam != null)
	        {
	            switch ((LxiLanDetection) enumParam.Value)
	            {
	                case LxiLanDetection.Low:
	                    m_detection.SupplementalText = "[Low]";
                        break;

                    case LxiLanDetection.High:
                        m_detection.SupplementalText = "[High]";
                        break;

                    case LxiLanDetection.Rising:
                        m_detection.SupplementalText = "[Rise]";
                        break;

                    case LxiLanDetection.Falling:
                        m_detection.SupplementalText = "[Fall]";
                        break;
                }
            }
        }

        #region Component Designer generated code

		/// <summary>
		/// Creates and places the four keys; only the Detection click is wired here, while the
		/// Enabled and Disabled clicks and all parameters are attached in BindParameters.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_delay = new Agilent.SA.AppCommon.ActiveFunctionButton();
			this.m_detection = new Agilent.SA.AppCommon.BranchButton();
			this.m_enabled = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.m_disabled = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.SuspendLayout();
			// 
			// m_delay
			// 
			this.m_delay.BinaryLeftText = "On";
			this.m_delay.BinaryRightText = "Off";
			this.m_delay.BoolEnabled = false;
			this.m_delay.BoolValue = false;
			this.m_delay.BranchContextInfo = null;
			this.m_delay.DataEnabled = false;
			this.m_delay.DataText = "NNNNNN AAA";
			this.m_delay.EnumEnabled = false;
			this.m_delay.EnumValue = null;
			this.m_delay.HelpContext = 3582;
			this.m_delay.Hint = "";
			this.m_delay.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this.m_delay.LabelText1 = "Delay";
			this.m_delay.Location = new System.Drawing.Point(1, 135);
			this.m_delay.Name = "m_delay";
			this.m_delay.Position = Agilent.SA.AppCommon.SoftKeyPosition.Right;
			this.m_delay.SelectedBooleanParameter = null;
			this.m_delay.SelectedDataParameter = null;
			this.m_delay.SelectedEnumParameter = null;
			this.m_delay.SelectedKeyState = false;
			this.m_delay.Size = new System.Drawing.Size(153, 81);
			this.m_delay.SupplementalText = "(Supplemental)";
			this.m_delay.TabIndex = 0;
			this.m_delay.Text = "activeFunctionButton1";
			this.m_delay.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_delay.UserEnabled = false;
			this.m_delay.UseVisualStyleBackColor = true;
			// 
			// m_detection
			// 
			this.m_detection.BoolEnabled = false;
			this.m_detection.BoolValue = false;
			this.m_detection.BranchContextInfo = null;
			this.m_detection.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.BranchAndIndirect;
			this.m_detection.DataEnabled = false;
			this.m_detection.DataText = "DataText";
			this.m_detection.EnumEnabled = false;
			this.m_detection.EnumValue = null;
			this.m_detection.HelpContext = 3580;
			this.m_detection.Hint = "";
			this.m_detection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_detection.IndirectText = "[Indirect PB]";
			this.m_detection.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this.m_detection.LabelText1 = "Detection";
			this.m_detection.LabelText2 = null;
			this.m_detection.Location = new System.Drawing.Point(1, 40);
			this.m_detection.Name = "m_detection";
			this.m_detection.SelectedBooleanParameter = null;
			this.m_detection.SelectedDataParameter = null;
			this.m_detection.SelectedEnumParameter = null;
			this.m_detection.SelectedKeyState = false;
			this.m_detection.Size = new System.Drawing.Size(153, 81);
			this.m_detection.SupplementalText = "(Supplemental)";
			this.m_detection.SupplementalText2 = "(Supplemental2)";
			this.m_detection.TabIndex = 2;
			this.m_detection.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_detection.UserEnabled = false;
			this.m_detection.Click += new System.EventHandler(this.m_detection_Click);
			// 
			// m_enabled
			// 
			this.m_enabled.BoolEnabled = false;
			this.m_enabled.BoolValue = false;
			this.m_enabled.BranchContextInfo = null;
			this.m_enabled.DataEnabled = false;
			this.m_enabled.DataText = "DataText";
			this.m_enabled.EnumEnabled = false;
			this.m_enabled.EnumValue = null;
			this.m_enabled.HelpContext = 3584;
			this.m_enabled.Hint = "";
			this.m_enabled.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this.m_enabled.LabelText1 = "Enabled";
			this.m_enabled.Location = new System.Drawing.Point(1, 230);
			this.m_enabled.Name = "m_enabled";
			this.m_enabled.Position = Agilent.SA.AppCommon.SoftKeyPosition.Center;
			this.m_enabled.SelectedBooleanParameter = null;
			this.m_enabled.SelectedDataParameter = null;
			this.m_enabled.SelectedEnumParameter = null;
			this.m_enabled.SelectedKeyState = false;
			this.m_enabled.SelectedStringParameter = null;
			this.m_enabled.Size = new System.Drawing.Size(153, 81);
			this.m_enabled.SupplementalText = "(Supplemental)";
			this.m_enabled.SupplementalText2 = "(Supplemental2)";
			this.m_enabled.TabIndex = 3;
			this.m_enabled.Text = "oneOfNSelectionButton1";
			this.m_enabled.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_enabled.UserEnabled = false;
			this.m_enabled.UseVisualStyleBackColor = true;
			// 
			// m_disabled
			// 
			this.m_disabled.BoolEnabled = false;
			this.m_disabled.BoolValue = false;
			this.m_disabled.BranchContextInfo = null;
			this.m_disabled.DataEnabled = false;
			this.m_disabled.DataText = "DataText";
			this.m_disabled.EnumEnabled = false;
			this.m_disabled.EnumValue = null;
			this.m_disabled.HelpContext = 3584;
			this.m_disabled.Hint = "";
			this.m_disabled.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
			this.m_disabled.LabelText1 = "Disabled";
			this.m_disabled.Location = new System.Drawing.Point(1, 325);
			this.m_disabled.Name = "m_disabled";
			this.m_disabled.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom;
			this.m_disabled.SelectedBooleanParameter = null;
			this.m_disabled.SelectedDataParameter = null;
			this.m_disabled.SelectedEnumParameter = null;
			this.m_disabled.SelectedKeyState = false;
			this.m_disabled.SelectedStringParameter = null;
			this.m_disabled.Size = new System.Drawing.Size(153, 81);
			this.m_disabled.SupplementalText = "(Supplemental)";
			this.m_disabled.SupplementalText2 = "(Supplemental2)";
			this.m_disabled.TabIndex = 4;
			this.m_disabled.Text = "oneOfNSelectionButton1";
			this.m_disabled.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_disabled.UserEnabled = false;
			this.m_disabled.UseVisualStyleBackColor = true;
			// 
			// LanTriggerSetup
			// 
			this.Controls.Add(this.m_disabled);
			this.Controls.Add(this.m_enabled);
			this.Controls.Add(this.m_detection);
			this.Controls.Add(this.m_delay);
			this.Name = "LanTriggerSetup";
			this.Size = new System.Drawing.Size(156, 688);
			this.Title = "LXI LAN Setup";
			this.ResumeLayout(false);

		}

        private void m_detection_Click(object sender, EventArgs e)
        {
            // Uses the sub-panel from the last BindParameters call.
            m_container.SetContext(m_detectionSetup);
        }

        #endregion
	}
}
