/*
 * Shows the LXI alarm events as a paged column of softkeys, each branching to an AlarmTriggerSetup
 * panel for its event and labelled with whether that event's trigger is enabled. The first panel
 * gives one key to Disable All and adds a More key when there are over six events. More opens a
 * further panel starting after the last event shown and passes on the first panel, so the last
 * page wraps back to it. While a panel is the active context it listens for changes to the event
 * list and rebuilds its keys on each change.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Measurements;
using Agilent.TMFramework.InstrumentIO;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Framework.Data;

using Meas = Agilent.SA.Measurement.Main;
using Agilent.SA.Vsa.DataLib.Interop;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Measurement;
using Keysight.Ccl.Api;
using Keysight.DigitalRadioTest.SpectrumAnalyzer.Options;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class AlarmTriggerPanel : SoftPanel
    {
        private MoreButton m_more;
        private ImmediateActionButton m_disableAll;

        /// <summary>
        /// Index into the event list of the first event this panel shows: 0 on the first page, then
        /// 5, 11, 17 and so on.
        /// </summary>
        private int m_start;
        /// <summary>
        /// Number of key slots left for event buttons after Disable All and More take theirs; set
        /// again on each rebuild.
        /// </summary>
        private int m_numButtons;

        private IDataDictionary m_state;
        private IListParameter m_alarmEvents;

        private SoftPanelContainer m_container;

        /// <summary>
        /// The page that started the chain; it alone shows Disable All, and More on the last page
        /// returns to it.
        /// </summary>
        private AlarmTriggerPanel m_firstAlarmTriggerPanel;


        /// <summary>
        /// Builds the first page: start index 0, and with no first panel passed, the panel takes
        /// itself as the first.
        /// </summary>
        public AlarmTriggerPanel(IDataDictionary state, SoftPanelContainer container)
            : this(state, 0, container, null)
        {
            this.HelpContext = 3564;
        }

        /// <summary>
        /// Maps each shown event name to its button; Hashtable.Add throws ArgumentException if an
        /// event name repeats.
        /// </summary>
        private Hashtable m_stringToKey = new Hashtable();

        public AlarmTriggerPanel(IDataDictionary state, int startIndex, SoftPanelContainer container, AlarmTriggerPanel first)
        {

            this.m_start = startIndex;
            this.m_numButtons = 7;
            this.m_container = container;
            this.m_state = state;
            if (first != null)
            {
                this.m_firstAlarmTriggerPanel = first;
            }
            else
            {
                this.m_firstAlarmTriggerPanel = this;
            }

            m_alarmEvents = m_state[LxiNames.alarmEventKey] as IListParameter;
            if (m_alarmEvents != null)
            {
                BuildButtonList(m_alarmEvents);
            }

            InitializeComponent();
            
            ActiveContext += new EventHandler(OnActiveContext);
            InActiveContext += new EventHandler(OnInActiveContext);
            this.ActivePreviousContext += new EventHandler(OnActiveContext);
            this.InActivePreviousContext += new EventHandler(OnInActiveContext);
        }

        /// <summary>
        /// Stops listening to the event list when this panel leaves the context, so hidden pages do
        /// not rebuild.
        /// </summary>
        void OnInActiveContext(object sender, EventArgs e)
        {
            if (this.m_alarmEvents != null)
            {
                this.m_alarmEvents.AfterValueChanged -= new EventHandler(this.alarmEvents_ValueChanged);
            }
        }

        void OnActiveContext(object sender, EventArgs e)
        {
            if (this.m_alarmEvents != null)
            {
                this.m_alarmEvents.AfterValueChanged += new EventHandler(this.alarmEvents_ValueChanged);
            }
        }


        private void OnDateTimeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The rebuild goes through SafeBeginInvoke, and the sender must be the list parameter
        /// whose new value is rendered.
        /// </summary>
        public void alarmEvents_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke((MethodInvoker)delegate( )
            {
                IListParameter param = sender as IListParameter;
                if (param != null)
                {
                    BuildButtonList(param);
                    this.Invalidate(true); // redraw the softkeys
                }
            }
                    );
        }


        /// <summary>
        /// Each event button carries its own AlarmTriggerSetup, so a click swaps the container to
        /// that setup panel.
        /// </summary>
        private void InitSetupButton(object sender, EventArgs args)
        {
            BranchButton button = sender as BranchButton;
            if (button != null)
            {
                this.m_container.SetContext(button.BranchContext);
            }
        }



        private void BuildButtonList(IListParameter alarmEvents)
        {
            string[] elements = alarmEvents.Value.ToArray() as string[];

            // Controls are cleared before the null check, so a list whose value is not a string
            // array leaves the panel blank.
            this.Controls.Clear();

            m_stringToKey.Clear();
            m_more = null;

            if (elements == null)

                return;

            m_numButtons = 7;

            // Seven slots in all; the first page spends one on Disable All.
            if (m_firstAlarmTriggerPanel == this)
            {
                this.BuildDisableAllButton();
                m_numButtons--;
            }


            // Later pages always carry More so the user can page on or wrap back; the first needs
            // it only when six slots cannot hold all events.
            if (elements.Length > 6 || (this != m_firstAlarmTriggerPanel))
            {
                this.BuildMoreButton(elements.Length);
                m_numButtons--;
            }

            // A page starting at index 6 over exactly seven events gets no event buttons.
            if ((elements.Length == 7) && (m_start == 6))
            {
                return;
            }

            // On the first page with nine events, m_numButtons is 5, so events 0 to 4 are shown;
            // More then opens a page at 5 showing events 5 to 8.
            for (int i = m_start; (i < elements.Length) && (i < m_start + m_numButtons); ++i)
            {
                // The first page shifts its positions up by one so Disable All can take position
                // 0; later pages start at position 0.
                if (m_firstAlarmTriggerPanel == this)
                {
                    BuildOneButton(elements[i], i + 1);

                }
                else
                {
                    BuildOneButton(elements[i], i);
                }
            }
        }

        private void BuildDisableAllButton()
        {
            m_disableAll = new ImmediateActionButton();
            m_disableAll.LabelText1 = "Disable All";
            this.m_disableAll.Click += new System.EventHandler(this.m_disableAll_Click);
            this.m_disableAll.HelpContext = 3563;
            
            this.Controls.Add(this.m_disableAll);
        }

        /// <summary>
        /// Clears every enable flag in the keyed trigger parameter; nothing happens if the state
        /// has no such parameter.
        /// </summary>
        private void m_disableAll_Click(object sender, EventArgs e)
        {
            KeyedBooleanParameter triggerEnables = m_state[LxiNames.triggerAlarmEnabledKey] as KeyedBooleanParameter;

            if (triggerEnables != null)
            {
                foreach ( IBooleanParameter param in triggerEnables )
                {
                    param.Value = false;
                }
            }
        }


        private void BuildMoreButton(int total)
        {
           // Pages after the first start at 5, 11, 17, so (11 - 5) / 6 + 2 gives page 3. At start
           // 0 integer division gives (-5) / 6 = 0 and page 2, hence the override to 1.
           int currentPage = (m_start - 5)/6 + 2;
           if (m_start == 0)
           {
               currentPage = 1;
           }
           // The first page holds five events and each later one six: 11 events give (11 - 6) / 6
           // + 2 = 2 pages, 12 events give 3.
           int totalPages = (total - 1 - 5) / 6 + 2;
           
           m_more = new MoreButton();
            // 
            // m_more
            // 
            this.m_more.BoolEnabled = false;
            this.m_more.BoolValue = false;
            this.m_more.BranchContextInfo = null;
            this.m_more.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            this.m_more.DataEnabled = false;
            this.m_more.DataText = "DataText";
            this.m_more.EnumEnabled = false;
            this.m_more.EnumValue = null;
            this.m_more.HelpContext = -1;
            this.m_more.Hint = "";
            this.m_more.KeyState = Agilent.SA.AppCommon.SoftKeyStates.LabelOnly;
            this.m_more.Name = "m_more";
            this.m_more.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom;
            this.m_more.SelectedBooleanParameter = null;
            this.m_more.SelectedDataParameter = null;
            this.m_more.SelectedEnumParameter = null;
            this.m_more.SelectedKeyState = false;
            this.m_more.TextAlignment = ContentAlignment.MiddleRight;
            this.m_more.UserEnabled = false;            
            this.m_more.LabelText1 = "More";
            this.m_more.SupplementalText = string.Format("{0} of {1}", currentPage,totalPages);
            this.Controls.Add( this.m_more );
            m_more.Click += new EventHandler(this.m_more_Click);
        }

        private void m_more_Click(object sender, EventArgs e)
        {
            // Events remain past this page when start + 6 is below the count; on the first page
            // that means over six events. The next page starts after the last event shown, and
            // otherwise the container returns to the first page.
            if ((m_start + 6) < m_alarmEvents.Value.Length)
            {
                this.m_container.SetContext(new AlarmTriggerPanel(m_state, m_start + m_numButtons, this.m_container, this.m_firstAlarmTriggerPanel));
            }
            else
            {
                this.m_container.SetContext(this.m_firstAlarmTriggerPanel);
            }
        }

        private void BuildOneButton(string element, int c)
        {
            BranchButton button = new BranchButton();
 
            button.LabelText1 = element;
            button.BoolEnabled = false;
            button.BoolValue = false;
            button.BranchContextInfo = null;
            button.DataEnabled = false;
            button.DataText = "DataText";
            button.EnumEnabled = false;
            button.EnumValue = null;
            button.HelpContext = -1;
            button.Hint = "";
            button.KeyState = Agilent.SA.AppCommon.SoftKeyStates.LabelOnly;
            button.Name = element;
            button.SelectedBooleanParameter = null;
            button.SelectedDataParameter = null;
            button.SelectedEnumParameter = null;
            button.SelectedKeyState = false;
            button.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            button.UserEnabled = false;
            button.UseVisualStyleBackColor = true;
            button.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;

            button.Click += new EventHandler(this.InitSetupButton);

            //create the context
            button.BranchContext = new AlarmTriggerSetup(m_state, button.Name, this.m_container);

            KeyedBooleanParameter triggerEnables = m_state[LxiNames.triggerAlarmEnabledKey] as KeyedBooleanParameter;

            if (triggerEnables != null)
            {
                // If the keyed value is not a boolean, param is null and the label reads ERROR.
                IBooleanParameter param = triggerEnables.GetKeyedParameter(element) as IBooleanParameter;
                StringUpdater supplementalText = new StringUpdater(button, param, UpdateSupplemental );
                // The label is set here once from the current value, apart from what the
                // StringUpdater is given.
                button.SupplementalText = UpdateSupplemental(param);
            }
            button.HelpContext = 3564;
            this.Controls.Add(button);
            m_stringToKey.Add(element, button);
            // With the shift applied earlier, first-page keys take positions 1 to 5 or 6 and
            // later-page keys 0 to 5; the number is cast straight to SoftKeyPosition.
            button.Position = (SoftKeyPosition)(c - m_start);
           
        }

        /// <summary>
        /// Turns a trigger enable flag into the bracketed label under an event key; anything that
        /// is not a boolean parameter yields ERROR.
        /// </summary>
        protected virtual string UpdateSupplemental(IParameter p)
        {
            IBooleanParameter param = p as IBooleanParameter;
            if (param != null)
            {
                if (param.Value)
                {
                    {
                        return "[Enabled]";
                    }
                }
                else
                {
                    return "[Disabled]";
                }
            }
            else
                return "ERROR";
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AlarmTriggerPanel
            // 
            this.Name = "AlarmTriggerPanel";
            this.Size = new System.Drawing.Size(156, 688);
            this.Title = "LXI Alarm Trigger";
            this.Load += new EventHandler(this.AlarmTriggerPanel_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void AlarmTriggerPanel_Load(object sender, EventArgs e)
        {

        }
    }
}
