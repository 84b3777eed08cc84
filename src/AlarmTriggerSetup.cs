/*
 * Edits one alarm trigger's settings on a soft-key panel, using eventString as the key that picks
 * the per-event entry from each keyed parameter in the shared state dictionary. The constructor
 * builds the buttons, binds them to the enabled, seconds, fraction, period and repetitions
 * entries, and creates a date setup sub-panel that the Time button opens. Each time the panel
 * becomes active, directly or as the previous context, it subscribes to date and time-of-day
 * changes and refreshes the Time button's text. When it goes inactive, it unsubscribes.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaEngine.UserData;
using Agilent.SA.InstConfiguration;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
    class AlarmTriggerSetup : SoftPanel
    {

        private ActiveFunctionButton m_timeSeconds;
        private ActiveFunctionButton m_timeFraction;
        private ActiveFunctionButton m_repeat;
        private IDataDictionary m_state;
        private SoftPanelContainer m_container;
        private BranchButton m_time;
        private DateParameter m_ymd;
        private ITimeOfDayParameter m_hms;
        private BinaryRotaryButton m_enabled;
        private ActiveFunctionButton m_period;


        private SoftPanel m_timeSetup;
        /// <summary>
        /// Key used with every keyed parameter in m_state to select this alarm's own entry.
        /// </summary>
        private string m_eventString;

        public AlarmTriggerSetup(IDataDictionary state, string eventString, SoftPanelContainer container)
        {
            m_state = state;
            m_eventString = eventString;
            m_container = container;
            InitializeComponent();
            // Replaces the fixed title set in InitializeComponent with one naming the event.
            this.Title = eventString + " Setup";

            // Must follow InitializeComponent, because binding assigns parameters to the buttons
            // created there.
            BindParameters();
            m_timeSetup = new DateSetupPanel(m_state, m_eventString);
            m_time.BranchContext = m_timeSetup;
            // The same handler pair serves both direct entry and return to the panel, so subscribe
            // and unsubscribe stay balanced in both paths.
            this.ActiveContext += OnActiveContext;
            this.InActiveContext += OnInActiveContext;
            this.ActivePreviousContext += OnActiveContext;
            this.InActivePreviousContext += OnInActiveContext;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            var year = m_state[LxiNames.alarmYearKey] as KeyedIntParameter;
            if (year != null)
            {
                m_ymd = year.GetKeyedParameter(m_eventString) as DateParameter;
                m_ymd.AfterValueChanged += OnDateTimeChanged;
            }
            var datetime = m_state[LxiNames.alarmDateTimeKey] as KeyedDateTimeParameter;
            if (datetime != null)
            {
                m_hms = datetime.GetKeyedParameter(m_eventString) as ITimeOfDayParameter;
                m_hms.AfterValueChanged += OnDateTimeChanged;
            }

            // Refreshes the Time text right away, so it shows current values without waiting for a
            // change.
            OnDateTimeChanged(null, null);
       
        }

        /// <summary>
        /// Fetches the same keyed entries again and removes the handler, so repeated activations do
        /// not pile up subscriptions.
        /// </summary>
        private void OnInActiveContext(object sender, EventArgs e)
        {
            var year = m_state[LxiNames.alarmYearKey] as KeyedIntParameter;
            if (year != null)
            {
                m_ymd = year.GetKeyedParameter(m_eventString) as DateParameter;
                m_ymd.AfterValueChanged -= OnDateTimeChanged;
            }
            var datetime = m_state[LxiNames.alarmDateTimeKey] as KeyedDateTimeParameter;
            if (datetime != null)
            {
                m_hms = datetime.GetKeyedParameter(m_eventString) as ITimeOfDayParameter;
                m_hms.AfterValueChanged -= OnDateTimeChanged;
            }
        }

        /// <summary>
        /// Each block looks up a keyed parameter, takes the entry for m_eventString, and binds it
        /// only when it has the expected interface. A missing key or a mismatched type leaves that
        /// button unbound.
        /// </summary>
        private void BindParameters()
        {
            var enable = m_state[LxiNames.triggerAlarmEnabledKey] as KeyedBooleanParameter;
            if (enable != null)
            {
                var seconds = enable.GetKeyedParameter(m_eventString) as IBooleanParameter;
                if (seconds != null)
                {
                    m_enabled.SelectedBooleanParameter = seconds;
                }
            }


            var stime = m_state[LxiNames.alarmSecondsKey] as KeyedTimeParameter;
            if (stime != null)
            {
                var second = stime.GetKeyedParameter(m_eventString);
                var seconds = second as ITimeParameter;
                if (seconds != null)
                {
                    m_timeSeconds.SelectedDataParameter = seconds;
                }
            }
            var ftime = m_state[LxiNames.alarmFractionKey] as KeyedTimeParameter;
            if (ftime != null)
            {
                var second = ftime.GetKeyedParameter(m_eventString);
                var seconds = second as ITimeParameter;
                if (seconds != null)
                {
                    m_timeFraction.SelectedDataParameter = seconds;
                }
            }
            var period = m_state[LxiNames.periodKey] as KeyedTimeParameter;
            if (period != null)
            {
                var second = period.GetKeyedParameter(m_eventString);
                var seconds = second as ITimeParameter;
                if (seconds != null)
                {
                    m_period.SelectedDataParameter = seconds;
                }
            }
            var r = m_state[LxiNames.repetitionsKey] as KeyedIntParameter;
            if (r != null)
            {
                var second = r.GetKeyedParameter(m_eventString);
                var seconds = second as IIntParameter;
                if (seconds != null)
                {
                    m_repeat.SelectedDataParameter = seconds;
                }
            }
        }


        /// <summary>
        /// Splits the display over two lines, "[" plus the formatted date plus "," and then the
        /// formatted time plus "]". This replaces the designer's MM/DD/YYYY and HH:MM:SS.SSS
        /// placeholders.
        /// </summary>
        private void OnDateTimeChanged(object sender, EventArgs e)
        {
            m_time.SupplementalText = "[" + m_ymd.FormattedString + ",";
            m_time.SupplementalText2 = m_hms.FormattedString + "]";

        }

        #region Component Designer generated code

        #region Windows Form Designer generated code
        /// <summary>
        /// The Seconds and Fraction buttons are created hidden (Visible = false). Period,
        /// Repetitions and Enabled sit at positions R2 to R4.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_timeSeconds = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_timeFraction = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_repeat = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_time = new Agilent.SA.AppCommon.BranchButton();
            this.m_enabled = new Agilent.SA.AppCommon.BinaryRotaryButton();
            this.m_period = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.SuspendLayout();
            // 
            // m_timeSeconds
            // 
            this.m_timeSeconds.BinaryLeftText = "AAAA";
            this.m_timeSeconds.BoolEnabled = false;
            this.m_timeSeconds.BoolValue = false;
            this.m_timeSeconds.BranchContextInfo = null;
            this.m_timeSeconds.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.OnOff;
            this.m_timeSeconds.DataEnabled = false;
            this.m_timeSeconds.DataText = "NNNNNN AAA";
            this.m_timeSeconds.EnumEnabled = false;
            this.m_timeSeconds.EnumValue = null;
            this.m_timeSeconds.HelpContext = -1;
            this.m_timeSeconds.Hint = "";
            this.m_timeSeconds.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_timeSeconds.LabelText1 = "Time";
            this.m_timeSeconds.LabelText2 = "(Seconds)";
            this.m_timeSeconds.Location = new System.Drawing.Point(1, 515);
            this.m_timeSeconds.Name = "m_timeSeconds";
            this.m_timeSeconds.Position = Agilent.SA.AppCommon.SoftKeyPosition.R6;
            this.m_timeSeconds.SelectedBooleanParameter = null;
            this.m_timeSeconds.SelectedDataParameter = null;
            this.m_timeSeconds.SelectedEnumParameter = null;
            this.m_timeSeconds.SelectedKeyState = false;
            this.m_timeSeconds.Size = new System.Drawing.Size(153, 81);
            this.m_timeSeconds.SupplementalText = "(Supplemental)";
            this.m_timeSeconds.TabIndex = 0;
            this.m_timeSeconds.Text = "activeFunctionButton1";
            this.m_timeSeconds.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_timeSeconds.UserEnabled = false;
            this.m_timeSeconds.UseVisualStyleBackColor = true;
            this.m_timeSeconds.Visible = false;
            // 
            // m_timeFraction
            // 
            this.m_timeFraction.BinaryLeftText = "AAAA";
            this.m_timeFraction.BoolEnabled = false;
            this.m_timeFraction.BoolValue = false;
            this.m_timeFraction.BranchContextInfo = null;
            this.m_timeFraction.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.OnOff;
            this.m_timeFraction.DataEnabled = false;
            this.m_timeFraction.DataText = "NNNNNN AAA";
            this.m_timeFraction.EnumEnabled = false;
            this.m_timeFraction.EnumValue = null;
            this.m_timeFraction.HelpContext = -1;
            this.m_timeFraction.Hint = "";
            this.m_timeFraction.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_timeFraction.LabelText1 = "Time";
            this.m_timeFraction.LabelText2 = "(Fraction)";
            this.m_timeFraction.Location = new System.Drawing.Point(1, 610);
            this.m_timeFraction.Name = "m_timeFraction";
            this.m_timeFraction.Position = Agilent.SA.AppCommon.SoftKeyPosition.R7;
            this.m_timeFraction.SelectedBooleanParameter = null;
            this.m_timeFraction.SelectedDataParameter = null;
            this.m_timeFraction.SelectedEnumParameter = null;
            this.m_timeFraction.SelectedKeyState = false;
            this.m_timeFraction.Size = new System.Drawing.Size(153, 81);
            this.m_timeFraction.SupplementalText = "(Supplemental)";
            this.m_timeFraction.TabIndex = 1;
            this.m_timeFraction.Text = "m_timeFraction";
            this.m_timeFraction.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_timeFraction.UserEnabled = false;
            this.m_timeFraction.UseVisualStyleBackColor = true;
            this.m_timeFraction.Visible = false;
            // 
            // m_repeat
            // 
            this.m_repeat.BinaryLeftText = "AAAA";
            this.m_repeat.BoolEnabled = false;
            this.m_repeat.BoolValue = false;
            this.m_repeat.BranchContextInfo = null;
            this.m_repeat.DataEnabled = false;
            this.m_repeat.DataText = "NNNNNN AAA";
            this.m_repeat.EnumEnabled = false;
            this.m_repeat.EnumValue = null;
            this.m_repeat.HelpContext = 3573;
            this.m_repeat.Hint = "";
            this.m_repeat.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_repeat.LabelText1 = "Repetitions";
            this.m_repeat.Location = new System.Drawing.Point(1, 230);
            this.m_repeat.Name = "m_repeat";
            this.m_repeat.Position = Agilent.SA.AppCommon.SoftKeyPosition.R3;
            this.m_repeat.SelectedBooleanParameter = null;
            this.m_repeat.SelectedDataParameter = null;
            this.m_repeat.SelectedEnumParameter = null;
            this.m_repeat.SelectedKeyState = false;
            this.m_repeat.Size = new System.Drawing.Size(153, 81);
            this.m_repeat.SupplementalText = "(Supplemental)";
            this.m_repeat.TabIndex = 3;
            this.m_repeat.Text = "activeFunctionButton1";
            this.m_repeat.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_repeat.UserEnabled = false;
            this.m_repeat.UseVisualStyleBackColor = true;
            // 
            // m_time
            // 
            this.m_time.BoolEnabled = false;
            this.m_time.BoolValue = false;
            this.m_time.BranchContextInfo = null;
            this.m_time.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.EnterData;
            this.m_time.DataEnabled = false;
            this.m_time.DataText = "DataText";
            this.m_time.EnumEnabled = false;
            this.m_time.EnumValue = null;
            this.m_time.HelpContext = 3565;
            this.m_time.Hint = "";
            this.m_time.IndirectText = "[Indirect PB]";
            this.m_time.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_time.LabelText1 = "Time";
            this.m_time.Location = new System.Drawing.Point(1, 40);
            this.m_time.Name = "m_time";
            this.m_time.SelectedBooleanParameter = null;
            this.m_time.SelectedDataParameter = null;
            this.m_time.SelectedEnumParameter = null;
            this.m_time.SelectedKeyState = false;
            this.m_time.Size = new System.Drawing.Size(153, 81);
            this.m_time.SupplementalText = "(MM/DD/YYYY)";
            this.m_time.SupplementalText2 = "HH:MM:SS.SSS";
            this.m_time.TabIndex = 4;
            this.m_time.Text = "branchButton1";
            this.m_time.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_time.UserEnabled = false;
            this.m_time.UseVisualStyleBackColor = true;
            this.m_time.Click += new System.EventHandler(this.m_time_Click);
            // 
            // m_enabled
            // 
            this.m_enabled.BinaryLeftText = "True";
            this.m_enabled.BinaryRightText = "False";
            this.m_enabled.BoolEnabled = false;
            this.m_enabled.BoolValue = false;
            this.m_enabled.BranchContextInfo = null;
            this.m_enabled.DataEnabled = false;
            this.m_enabled.DataText = "DataText";
            this.m_enabled.EnumEnabled = false;
            this.m_enabled.EnumValue = null;
            this.m_enabled.HelpContext = 3575;
            this.m_enabled.Hint = "";
            this.m_enabled.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_enabled.LabelText1 = "Enabled";
            this.m_enabled.Location = new System.Drawing.Point(1, 325);
            this.m_enabled.Name = "m_enabled";
            this.m_enabled.Position = Agilent.SA.AppCommon.SoftKeyPosition.R4;
            this.m_enabled.RotaryNElements = null;
            this.m_enabled.SelectedBooleanParameter = null;
            this.m_enabled.SelectedDataParameter = null;
            this.m_enabled.SelectedEnumParameter = null;
            this.m_enabled.SelectedKeyState = false;
            this.m_enabled.Size = new System.Drawing.Size(153, 81);
            this.m_enabled.SupplementalText = "(Supplemental)";
            this.m_enabled.TabIndex = 5;
            this.m_enabled.Text = "binaryRotaryButton1";
            this.m_enabled.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_enabled.UserEnabled = false;
            this.m_enabled.UseVisualStyleBackColor = true;
            // 
            // m_period
            // 
            this.m_period.BinaryLeftText = "AAAA";
            this.m_period.BoolEnabled = false;
            this.m_period.BoolValue = false;
            this.m_period.BranchContextInfo = null;
            this.m_period.DataEnabled = false;
            this.m_period.DataText = "NNNNNN AAA";
            this.m_period.EnumEnabled = false;
            this.m_period.EnumValue = null;
            this.m_period.HelpContext = 3571;
            this.m_period.Hint = "";
            this.m_period.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_period.LabelText1 = "Period";
            this.m_period.Location = new System.Drawing.Point(1, 135);
            this.m_period.Name = "m_period";
            this.m_period.Position = Agilent.SA.AppCommon.SoftKeyPosition.R2;
            this.m_period.SelectedBooleanParameter = null;
            this.m_period.SelectedDataParameter = null;
            this.m_period.SelectedEnumParameter = null;
            this.m_period.SelectedKeyState = false;
            this.m_period.Size = new System.Drawing.Size(153, 81);
            this.m_period.SupplementalText = "(Supplemental)";
            this.m_period.TabIndex = 2;
            this.m_period.Text = "m_period";
            this.m_period.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_period.UserEnabled = false;
            this.m_period.UseVisualStyleBackColor = true;
            // 
            // AlarmTriggerSetup
            // 
            this.Controls.Add(this.m_enabled);
            this.Controls.Add(this.m_time);
            this.Controls.Add(this.m_repeat);
            this.Controls.Add(this.m_period);
            this.Controls.Add(this.m_timeFraction);
            this.Controls.Add(this.m_timeSeconds);
            this.Name = "AlarmTriggerSetup";
            this.Size = new System.Drawing.Size(156, 688);
            this.Title = "LXI Alarm Setup";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Switches the container to the date sub-panel built in the constructor.
        /// </summary>
        private void m_time_Click(object sender, EventArgs e)
        {
            m_container.SetContext(m_timeSetup);
        }
    }
}
