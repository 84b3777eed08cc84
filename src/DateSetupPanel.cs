/*
 * A soft-key panel for entering an alarm date and time for one event, identified by the event
 * string passed to the constructor. Becoming active binds the Date and Time keys to that event's
 * keyed parameters in the state dictionary and subscribes testSynched to their value changes;
 * becoming inactive removes those subscriptions. testSynched enables Apply only while the entered
 * values differ from the stored epoch time, and Apply asks the date-time parameter to compute that
 * epoch time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Dsp;
using Agilent.SA.FPGA.Pgc;
using Agilent.SA.FPGA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    using IDataObject = Keysight.SA.Data.IDataObject;
    [DesignerCategory("")]
    internal class DateSetupPanel : SoftPanel
    {
        /// <summary>
        /// Key used to select this panel's entries from every keyed parameter, so one panel class
        /// can serve several events.
        /// </summary>
        private string m_eventString;
        private IDataDictionary m_state;
        private ActiveFunctionButton m_hms;
        private ImmediateActionButton m_set;
        private ActiveFunctionButton m_ymd;

        public DateSetupPanel(IDataDictionary state, string eventString)
        {
            m_state = state;
            m_eventString = eventString;
            this.InitializeComponent();
            // The active and previous-context events both rebind, and both inactive events unbind,
            // so every activation is matched by an unsubscribe.
            ActiveContext += this.OnActiveContext;
            ActivePreviousContext += this.OnActiveContext;
            InActiveContext += this.OnInActiveContext;
            InActivePreviousContext += this.OnInActiveContext;
            HelpContext = 3565;
        }

        private void OnInActiveContext(object sender, EventArgs e)
        {
            // Unbind from parameter update events
            UnBindParameters();
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // The focus key gets set to the data function. Default to the
            // date key since this is the first parameter in the panel.
            if(this.Created)
                CurrentActiveFunction = m_ymd;
            // Set up the bindings to any applicable parameters.
            BindParameters();
        }

        /// <summary>
        /// Runs through SafeBeginInvoke, so the Apply enabled state is changed on the control's
        /// thread rather than on the thread that raised the value change.
        /// </summary>
        private void testSynched(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.m_set.Enabled = !m_dateTime.DateTimeMatchesEpochTime(m_eventString);
            });
        }

        /// <summary>
        /// Set by BindParameters and UnBindParameters, and read by testSynched and the Apply click.
        /// </summary>
        private KeyedDateTimeParameter m_dateTime;

        /// <summary>
        /// Each activation adds handlers again, so UnBindParameters must remove exactly the same
        /// set or testSynched would run several times per change.
        /// </summary>
        private void BindParameters()
        {
            m_dateTime = m_state[LxiNames.alarmDateTimeKey] as KeyedDateTimeParameter;
            if (m_dateTime != null)
            {
                ((IDataObject)m_dateTime.EpochSecond.GetKeyedParameter(m_eventString)).AfterValueChanged
                    += this.testSynched;
                ((IDataObject)m_dateTime.EpochFraction.GetKeyedParameter(m_eventString)).AfterValueChanged
                    += this.testSynched;

                // The time key is bound only when the keyed entry is a double parameter, and the
                // date key only when it is an int parameter; otherwise those keys stay unbound.
                IParameter ipar = m_dateTime.GetKeyedParameter(m_eventString);

                IDoubleParameter hms = ipar as IDoubleParameter;
                if (hms != null)
                {
                    m_hms.SelectedDataParameter = hms;
                    ((IDataObject)hms).AfterValueChanged
                        += this.testSynched;
                }
            }


            KeyedIntParameter kpar = m_state[LxiNames.alarmYearKey] as KeyedIntParameter;
            if (kpar != null)
            {
                IParameter ipar = kpar.GetKeyedParameter(m_eventString);

                IIntParameter ymd = ipar as IIntParameter;
                if (ymd != null)
                {
                    m_ymd.SelectedDataParameter = ymd;
                    ((IDataObject)ymd).AfterValueChanged
                        += this.testSynched;
                }
            }

            // Sets the initial Apply state at once instead of waiting for the first value change.
            testSynched(null, null);
        }

        /// <summary>
        /// Looks up the same parameters as BindParameters, so both methods must change together
        /// when a subscription is added or removed.
        /// </summary>
        private void UnBindParameters()
        {
            m_dateTime = m_state[LxiNames.alarmDateTimeKey] as KeyedDateTimeParameter;
            if (m_dateTime != null)
            {
                ((IDataObject)m_dateTime.EpochSecond.GetKeyedParameter(m_eventString)).AfterValueChanged
                    -= this.testSynched;
                ((IDataObject)m_dateTime.EpochFraction.GetKeyedParameter(m_eventString)).AfterValueChanged
                    -= this.testSynched;

                IParameter ipar = m_dateTime.GetKeyedParameter(m_eventString);

                IDoubleParameter hms = ipar as IDoubleParameter;
                if (hms != null)
                {
                    ((IDataObject)hms).AfterValueChanged
                        -= this.testSynched;
                }
            }


            KeyedIntParameter kpar = m_state[LxiNames.alarmYearKey] as KeyedIntParameter;
            if (kpar != null)
            {
                IParameter ipar = kpar.GetKeyedParameter(m_eventString);

                IIntParameter ymd = ipar as IIntParameter;
                if (ymd != null)
                {
                    ((IDataObject)ymd).AfterValueChanged
                        -= this.testSynched;
                }
            }

        }

        private void InitializeComponent()
        {
            this.m_ymd = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_hms = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_set = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.SuspendLayout();
            // 
            // m_ymd
            // 
            this.m_ymd.BinaryLeftText = "AAAA";
            this.m_ymd.BoolEnabled = false;
            this.m_ymd.BoolValue = false;
            this.m_ymd.BranchContextInfo = null;
            this.m_ymd.DataEnabled = false;
            this.m_ymd.DataText = "NNNNNN AAA";
            this.m_ymd.EnumEnabled = false;
            this.m_ymd.EnumValue = null;
            this.m_ymd.HelpContext = 3568;
            this.m_ymd.Hint = "";
            this.m_ymd.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_ymd.LabelText1 = "Date";
            this.m_ymd.LabelText2 = "YYYYMMDD";
            this.m_ymd.Location = new System.Drawing.Point(1, 40);
            this.m_ymd.Name = "m_ymd";
            this.m_ymd.SelectedBooleanParameter = null;
            this.m_ymd.SelectedDataParameter = null;
            this.m_ymd.SelectedEnumParameter = null;
            this.m_ymd.SelectedKeyState = false;
            this.m_ymd.Size = new System.Drawing.Size(153, 81);
            this.m_ymd.SupplementalText = "YYYYMMDD";
            this.m_ymd.TabIndex = 0;
            this.m_ymd.Text = "activeFunctionButton1";
            this.m_ymd.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ymd.UserEnabled = false;
            this.m_ymd.UseVisualStyleBackColor = true;
            // 
            // m_hms
            // 
            this.m_hms.BinaryLeftText = "AAAA";
            this.m_hms.BoolEnabled = false;
            this.m_hms.BoolValue = false;
            this.m_hms.BranchContextInfo = null;
            this.m_hms.DataEnabled = false;
            this.m_hms.DataText = "NNNNNN AAAAAA";
            this.m_hms.EnumEnabled = false;
            this.m_hms.EnumValue = null;
            this.m_hms.HelpContext = 3569;
            this.m_hms.Hint = "";
            this.m_hms.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_hms.LabelText1 = "Time";
            this.m_hms.LabelText2 = "HHMMSS.SSSS";
            this.m_hms.Location = new System.Drawing.Point(1, 135);
            this.m_hms.Name = "m_hms";
            this.m_hms.Position = Agilent.SA.AppCommon.SoftKeyPosition.Down1;
            this.m_hms.SelectedBooleanParameter = null;
            this.m_hms.SelectedDataParameter = null;
            this.m_hms.SelectedEnumParameter = null;
            this.m_hms.SelectedKeyState = false;
            this.m_hms.Size = new System.Drawing.Size(153, 81);
            this.m_hms.SupplementalText = "(Supplemental)";
            this.m_hms.TabIndex = 5;
            this.m_hms.Text = "activeFunctionButton5";
            this.m_hms.TextAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.m_hms.UserEnabled = false;
            this.m_hms.UseVisualStyleBackColor = true;
            this.m_hms.Click += new System.EventHandler(this.m_seconds_Click);
            // 
            // m_set
            // 
            this.m_set.BoolEnabled = false;
            this.m_set.BoolValue = false;
            this.m_set.BranchContextInfo = null;
            this.m_set.DataEnabled = false;
            this.m_set.DataText = "DataText";
            this.m_set.EnumEnabled = false;
            this.m_set.EnumValue = null;
            this.m_set.HelpContext = 3570;
            this.m_set.Hint = "";
            this.m_set.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_set.LabelText1 = "Apply";
            this.m_set.Location = new System.Drawing.Point(1, 230);
            this.m_set.Name = "m_set";
            this.m_set.Position = Agilent.SA.AppCommon.SoftKeyPosition.Down2;
            this.m_set.SelectedBooleanParameter = null;
            this.m_set.SelectedDataParameter = null;
            this.m_set.SelectedEnumParameter = null;
            this.m_set.SelectedKeyState = false;
            this.m_set.Size = new System.Drawing.Size(153, 81);
            this.m_set.SupplementalText = "(Supplemental)";
            this.m_set.SupplementalText2 = "(Supplemental2)";
            this.m_set.TabIndex = 6;
            this.m_set.Text = "immediateActionButton1";
            this.m_set.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_set.UserEnabled = false;
            this.m_set.UseVisualStyleBackColor = true;
            this.m_set.Click += new System.EventHandler(this.m_set_Click);
            this.m_set.DisabledClick += new System.EventHandler(this.m_set_DisabledClick);
            // 
            // DateSetupPanel
            // 
            this.Controls.Add(this.m_set);
            this.Controls.Add(this.m_hms);
            this.Controls.Add(this.m_ymd);
            this.Name = "DateSetupPanel";
            this.Size = new System.Drawing.Size(156, 688);
            this.Title = "Alarm Time";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disabled Apply means the entered values already match the epoch time, so the user gets
        /// an advisory instead of an action.
        /// </summary>
        private void m_set_DisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if(messageService!=null)
                messageService.PostAdvisoryMsg("Apply is turned off when Alarm Date and Time are already applied.");
        }

        /// <summary>
        /// Storing the epoch time raises the EpochSecond and EpochFraction change events, and
        /// testSynched then turns Apply off again.
        /// </summary>
        private void m_set_Click(object sender, EventArgs e)
        {
            m_dateTime.CalculateEpochTime(m_eventString);
        }


        private void m_seconds_Click(object sender, EventArgs e)
        {

        }
    }
}
