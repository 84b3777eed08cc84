/*
 * A soft-key panel that chooses between two LXI trigger sources, LAN event and alarm, and keeps a
 * local enum selection in step with the data dictionary's "TriggerSource" parameter and the parent
 * trigger panel's LXI key. BindParameters creates the local selection, seeds it from the shared
 * parameter when that already holds LAN or ALARM, and puts the two branch buttons into a one-of-N
 * collection. Events are connected when the panel becomes the active context, and disconnected
 * when it becomes inactive or is disposed, so ConnectEvents and DisconnectEvents must stay paired.
 * SourceChanged sends each local change out to the parent key, the shared parameter and the button
 * highlight.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class LxiSelectionPanel : SoftPanel
    {
        /// <summary>
        /// Local LXI selection with default LAN, exposed through LxiTriggerSource; the values this
        /// class assigns to it are LAN or ALARM.
        /// </summary>
        Keysight.SA.Data.IEnumParameter m_lxiTriggerSource;

        /// <summary>
        /// Shared trigger source from the data dictionary; it is null if the key is missing or is
        /// not an IEnumParameter, so every use checks it.
        /// </summary>
        IEnumParameter m_triggerSource;
        private OneOfNSelectionBranchButton m_lanTrigger;
        private OneOfNSelectionBranchButton m_alarmTrigger;
        OneOfNButtonCollection m_oneOfNList;
        SoftPanelContainer m_container;
        /// <summary>
        /// Maps each source value to its button, so SourceChanged can find which key to highlight.
        /// </summary>
        Hashtable m_enumToKey;
        
        /// <summary>
        /// Built on the first activation of its branch button and reused after that.
        /// </summary>
        LanTriggerPanel m_lanTriggerPanel;
        AlarmTriggerPanel m_alarmTriggerPanel;
        TriggerPanel2 m_parentPanel;

        public LxiSelectionPanel(Agilent.SA.InstInterfaces.IDataDictionary data, SoftPanelContainer container, TriggerPanel2 parentPanel)
        {
            // Must run before BindParameters, which puts m_lanTrigger and m_alarmTrigger into the
            // map and the collection; before this call both are null.
            InitializeComponent();
            
            m_data = data; 
            m_container = container;
            m_parentPanel = parentPanel;

            // m_data has to be assigned first, because BindParameters reads "TriggerSource" from
            // it.
            BindParameters();

            //OnActivecontext:  connect events
            this.ActiveContext += new EventHandler(OnActiveContext);
            this.ActivePreviousContext += new EventHandler(OnActiveContext);

            // on Inactive Context: disconnect events
            this.InActiveContext += new EventHandler(OnInActiveContext);
            this.InActivePreviousContext += new EventHandler(OnInActiveContext);
        }

        void OnInActiveContext(object sender, EventArgs e)
        {
            DisconnectEvents();
        }
        void OnActiveContext(object sender, EventArgs e)
        {
            ConnectEvents();
        }
        
        public Keysight.SA.Data.IEnumParameter LxiTriggerSource
       {
            get
            {
                return m_lxiTriggerSource; 
            }
        }
        
        void BindParameters()
        {
            m_lxiTriggerSource = new EnumParameter<TriggerSource>(true, null);
            m_lxiTriggerSource.DefaultValue = TriggerSource.LAN;
            m_lxiTriggerSource.Value = TriggerSource.LAN;
            
            m_triggerSource = m_data["TriggerSource"] as IEnumParameter;
            
            if(m_triggerSource != null)
            {
                // The local selection copies the shared source only when it is an LXI value; if
                // the shared source is anything else, the local selection stays LAN.
                if( ((TriggerSource) m_triggerSource.Value == Agilent.SA.Types.TriggerSource.LAN) ||
                    ((TriggerSource) m_triggerSource.Value == Agilent.SA.Types.TriggerSource.ALARM))
                {
                    m_lxiTriggerSource.Value = m_triggerSource.Value;
                }
            }
                
            m_enumToKey = new Hashtable();
            m_enumToKey[TriggerSource.LAN] = m_lanTrigger;
            m_enumToKey[TriggerSource.ALARM] = m_alarmTrigger;

            m_oneOfNList = new OneOfNButtonCollection();
            m_oneOfNList.Add(m_lanTrigger);
            m_oneOfNList.Add(m_alarmTrigger);

            m_oneOfNList.SelectedEnumParameter = m_lxiTriggerSource;
            m_oneOfNList.SetOrder(new ValueType[] {TriggerSource.LAN,TriggerSource.ALARM});

            OneOfNButtonList = m_oneOfNList;
            // Called directly so the parent key text and the highlight are right before any event
            // is connected.
            SourceChanged(this, null);
        }

        void ConnectEvents()
        {
            if(m_triggerSource !=null)
            {
               m_triggerSource.AfterValueChanged += new EventHandler(OnTriggerSourceChanged);
            }
            // The collection is bound to the local selection again here (DisconnectEvents lets it
            // go), so key presses change it and SourceChanged reacts to it.
            m_oneOfNList.SelectedEnumParameter = m_lxiTriggerSource;
            m_lxiTriggerSource.AfterValueChanged += new EventHandler(SourceChanged);
            m_lanTrigger.BranchButtonActive += new EventHandler(InitLanTriggerSetup);
            m_alarmTrigger.BranchButtonActive += new EventHandler(InitAlarmTriggerSetup);
            // Refreshes the parent key and the highlight from the current local selection each
            // time the panel becomes active.
            SourceChanged(this, null);
        }

        void DisconnectEvents()
        {
            if(m_triggerSource != null)
            {
                // Removing a new delegate still works, because delegates compare equal by target
                // and method, so this detaches the handler added in ConnectEvents.
                m_triggerSource.AfterValueChanged -= new EventHandler(OnTriggerSourceChanged);
            }
            m_oneOfNList.Disconnect();
            m_lxiTriggerSource.AfterValueChanged -= new EventHandler(SourceChanged);
            m_lanTrigger.BranchButtonActive -= new EventHandler(InitLanTriggerSetup);
            m_alarmTrigger.BranchButtonActive -= new EventHandler(InitAlarmTriggerSetup);
        }

        void InitLanTriggerSetup(object sender, EventArgs e)
        {
            if (m_lanTriggerPanel == null)
            {
                // Attached as the button's branch context on first activation; later activations
                // find it non-null and keep the same panel.
                m_lanTriggerPanel = new LanTriggerPanel(m_data, m_container, Agilent.SA.Types.LxiNames.lanEventKey, Agilent.SA.Types.LxiNames.triggerLanEnabledKey);
                m_lanTrigger.BranchContext = m_lanTriggerPanel;
            }
        }

         void InitAlarmTriggerSetup(object sender, EventArgs e)
        {
            if (m_alarmTriggerPanel == null)
            {
                m_alarmTriggerPanel = new AlarmTriggerPanel(m_data, m_container);
                m_alarmTrigger.BranchContext = m_alarmTriggerPanel;
            }
        }


       /// <summary>
       /// Mirrors outside changes of the shared source into the local selection, but only for LXI
       /// values; a change to any other source leaves the last LXI choice in place.
       /// </summary>
       void  OnTriggerSourceChanged (object sender, EventArgs e)
        {
            IEnumParameter currentTriggerSource = sender as IEnumParameter;

            if (currentTriggerSource != null)
            {
                if ((TriggerSource)(currentTriggerSource.Value) == TriggerSource.ALARM
                     || (TriggerSource)(currentTriggerSource.Value) == TriggerSource.LAN)
                {
                    m_lxiTriggerSource.Value = currentTriggerSource.Value;
                }
            }
        }

        /// <summary>
        /// For example, choosing Alarm while the shared source is LAN marks the parent key and
        /// switches the shared source to ALARM; if the shared source is some other value, only the
        /// parent key's data and text change.
        /// </summary>
        void SourceChanged (object sender, EventArgs e)
        {
            if (m_lxiTriggerSource != null)
            {
                m_parentPanel.LxiTrigger.ButtonData = m_lxiTriggerSource.Value;  

                // if parent trigger selection is an LXI source set it to the current lxi selection
                if (m_triggerSource != null &&
                    ((TriggerSource)(m_triggerSource.Value) == TriggerSource.LAN ||   
                     ((TriggerSource) m_triggerSource.Value) == TriggerSource.ALARM))
                 {
                     m_parentPanel.LxiTrigger.KeyState = SoftKeyStates.BlackOnWhite; 
                     m_triggerSource.Value = m_lxiTriggerSource.Value;
                 }

                switch ((TriggerSource)(m_lxiTriggerSource.Value))
                {
                    case TriggerSource.ALARM:
                        m_parentPanel.LxiTrigger.SupplementalText = "Alarm";
                        break;
                    case TriggerSource.LAN:
                        m_parentPanel.LxiTrigger.SupplementalText = "LAN Event";  
                        break;
                    // Reached only if the local selection holds a value other than LAN or ALARM.
                    default:
                         m_parentPanel.LxiTrigger.SupplementalText = "ERROR";
                        break;
                }
              
                TriggerSource lxiSource=(TriggerSource)(m_lxiTriggerSource.Value);
                // Hashtable returns null for a missing key, and with a null key UpdateSelection
                // matches no button, so both end up unhighlighted.
                Object key=m_enumToKey[lxiSource];
                
                UpdateSelection(key,null);
            }
        }

        /// <summary>
        /// update the view
        /// </summary>
        private void UpdateSelection(object sender, EventArgs args)
        {
            // The sender here is the button to highlight, not an event source; the matching button
            // turns BlackOnWhite and selected, and every other button turns WhiteOnBlack and
            // unselected.
            OneOfNSelectionBranchButton selectedCommand = sender as OneOfNSelectionBranchButton;

            for( int x = 0; x < m_oneOfNList.Count; x++)
            {
                if (m_oneOfNList[x] != null)
                {
                    OneOfNSelectionBranchButton currentCommand = m_oneOfNList[x] as OneOfNSelectionBranchButton;

                    if (currentCommand == selectedCommand)
                    {
                        currentCommand.KeyState = SoftKeyStates.BlackOnWhite;
                        currentCommand.SelectedKeyState = true;
                    }
                    else
                    {
                        currentCommand.KeyState = SoftKeyStates.WhiteOnBlack;
                        currentCommand.SelectedKeyState = false;
                    }
                }  //if not null
            }
        }

        /// <summary>
        /// Disconnecting on dispose removes the handlers that the shared parameter and the buttons
        /// hold on this panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisconnectEvents();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lanTrigger = new OneOfNSelectionBranchButton();
            this.m_alarmTrigger = new OneOfNSelectionBranchButton();
            this.SuspendLayout();
            // 
            // m_lanTrigger
            // 
            this.m_lanTrigger.BoolEnabled = false;
            this.m_lanTrigger.BoolValue = false;
            this.m_lanTrigger.BranchContextInfo = null;
            this.m_lanTrigger.DataEnabled = false;
            this.m_lanTrigger.DataText = "DataText";
            this.m_lanTrigger.EnumEnabled = false;
            this.m_lanTrigger.EnumValue = null;
            this.m_lanTrigger.HelpContext = 3577;
            this.m_lanTrigger.Hint = "";
            this.m_lanTrigger.IndirectText = "[Indirect PB]";
            this.m_lanTrigger.KeyState = Agilent.SA.AppCommon.SoftKeyStates.WhiteOnBlack;
            this.m_lanTrigger.LabelText1 = "LAN Event";
            this.m_lanTrigger.Location = new Point(1, 40);
            this.m_lanTrigger.Name = "m_lanTrigger";
            this.m_lanTrigger.SelectedBooleanParameter = null;
            this.m_lanTrigger.SelectedDataParameter = null;
            this.m_lanTrigger.SelectedEnumParameter = null;
            this.m_lanTrigger.SelectedKeyState = false;
            this.m_lanTrigger.Size = new Size(153, 81);
            this.m_lanTrigger.SupplementalText = "(Supplemental)";
            this.m_lanTrigger.SupplementalText2 = "(Supplemental2)";
            this.m_lanTrigger.TabIndex = 0;
            this.m_lanTrigger.TextAlignment = ContentAlignment.MiddleRight;
            this.m_lanTrigger.UserEnabled = false;
            this.m_lanTrigger.UseVisualStyleBackColor = true;
            // 
            // m_alarmTrigger
            // 
            this.m_alarmTrigger.BoolEnabled = false;
            this.m_alarmTrigger.BoolValue = false;
            this.m_alarmTrigger.BranchContextInfo = null;
            this.m_alarmTrigger.DataEnabled = false;
            this.m_alarmTrigger.DataText = "DataText";
            this.m_alarmTrigger.EnumEnabled = false;
            this.m_alarmTrigger.EnumValue = null;
            this.m_alarmTrigger.HelpContext = 3562;
            this.m_alarmTrigger.Hint = "";
            this.m_alarmTrigger.IndirectText = "[Indirect PB]";
            this.m_alarmTrigger.KeyState = Agilent.SA.AppCommon.SoftKeyStates.WhiteOnBlack;
            this.m_alarmTrigger.LabelText1 = "Alarm";
            this.m_alarmTrigger.Location = new Point(1, 135); 
            this.m_alarmTrigger.Name = "m_alarmTrigger";
            this.m_alarmTrigger.Position = Agilent.SA.AppCommon.SoftKeyPosition.Left2of8;
            this.m_alarmTrigger.SelectedBooleanParameter = null;
            this.m_alarmTrigger.SelectedDataParameter = null;
            this.m_alarmTrigger.SelectedEnumParameter = null;
            this.m_alarmTrigger.SelectedKeyState = false;
            this.m_alarmTrigger.Size = new Size(153, 81);  
            this.m_alarmTrigger.SupplementalText = "(Supplemental)";
            this.m_alarmTrigger.SupplementalText2 = "(Supplemental2)";
            this.m_alarmTrigger.TabIndex = 1;
            this.m_alarmTrigger.TextAlignment = ContentAlignment.MiddleRight;
            this.m_alarmTrigger.UserEnabled = false;
            this.m_alarmTrigger.UseVisualStyleBackColor = true;

            // 
            // LxiSelectionPanel
            // 
            this.Controls.Add(this.m_lanTrigger);
            this.Controls.Add(this.m_alarmTrigger);
            this.Name = "LxiSelectionPanel";
            this.Size = new Size(156, 433);
            this.Title = "LXI Trigger";
            this.ResumeLayout(false);

        }
		
        #endregion

    }

}
