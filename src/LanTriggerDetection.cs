/*
 * Shows a four-button soft panel for choosing how one LAN trigger event is detected: rising or
 * falling edge, high or low level. The constructor stores the dictionary, event string, container
 * and parent, creates the buttons, then binds them. Binding fetches the detection parameter keyed
 * by the event string, groups the buttons into a one-of-N collection tied to that parameter, and
 * lights the button matching its current value. A click on any of the four buttons returns the
 * container to the parent panel.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements
{
	[System.ComponentModel.DesignerCategoryAttribute("")]
	public class LanTriggerDetection : SoftPanel
	{
		#region Component Designer generated code

	    private Agilent.SA.AppCommon.OneOfNSelectionButton m_rise;
        private Agilent.SA.AppCommon.OneOfNSelectionButton m_fall;
        private Agilent.SA.AppCommon.OneOfNSelectionButton m_high;
        private Agilent.SA.AppCommon.OneOfNSelectionButton m_low;
		#endregion

		#region Constructor/Destructor
        OneOfNButtonCollection m_instrumentEvents;
        IDataDictionary m_dict;
        string m_eventString;
        IEnumParameter<LxiLanDetection> m_lanTriggerDetection;
        /// <summary>
        /// Maps each detection enum value to its button, so the current parameter value can find
        /// the key to light.
        /// </summary>
        System.Collections.Hashtable m_enumToKey;
        SoftPanelContainer m_container;
        SoftPanel m_parent;
		public LanTriggerDetection(IDataDictionary dict, string eventString, SoftPanelContainer container, SoftPanel parent)
		{
		    m_dict = dict;
		    m_eventString = eventString;
		    m_container = container;
		    m_parent = parent;

			// This call is required by the Designer.
			InitializeComponent();
			HelpContext = 3580;
			// Must run after InitializeComponent, since binding reads the four button fields it
			// creates.
			BindParameters();
		}

        void OnInstrumentEventSelected(object sender, EventArgs e)
        {
            m_container.SetContext(m_parent);
        }
        
        void BindParameters()
        {
            if (m_dict[LxiNames.detectionKey] is KeyedEnumParameter<LxiLanDetection> kep)
            {
                // The detection setting is kept per event, and the event string picks this panel's
                // entry from the keyed parameter.
                m_lanTriggerDetection = kep.GetKeyedParameter(m_eventString) as IEnumParameter<LxiLanDetection>;
            }

		    m_instrumentEvents = new OneOfNButtonCollection();
	        m_instrumentEvents.Add(m_rise);
	        m_instrumentEvents.Add(m_fall);
	        m_instrumentEvents.Add(m_high);
            m_instrumentEvents.Add(m_low);
	        m_instrumentEvents.SelectedEnumParameter = m_lanTriggerDetection;
            // The enum order given here matches the order the buttons were added, pairing rise,
            // fall, high and low with their own values.
            m_instrumentEvents.SetOrder(LxiLanDetection.edgeRising, LxiLanDetection.edgeFalling, LxiLanDetection.levelHigh, LxiLanDetection.levelLow);
		    OneOfNButtonList = m_instrumentEvents;

		    m_enumToKey = new System.Collections.Hashtable();
            m_enumToKey[LxiLanDetection.edgeRising] = m_rise;
            m_enumToKey[LxiLanDetection.edgeFalling] = m_fall;
            m_enumToKey[LxiLanDetection.levelHigh] = m_high;
            m_enumToKey[LxiLanDetection.levelLow] = m_low;

            m_rise.Click += new EventHandler(OnInstrumentEventSelected);
            m_fall.Click += new EventHandler(OnInstrumentEventSelected);
            m_high.Click += new EventHandler(OnInstrumentEventSelected);
            m_low.Click += new EventHandler(OnInstrumentEventSelected);

            // Only the button whose enum matches the stored value is lit. For example, a stored
            // levelHigh lights m_high and sets the other three to Normal.
            SoftKey initializedKey = m_enumToKey[m_lanTriggerDetection.Value] as SoftKey;
            foreach (SoftKey key in m_instrumentEvents)
            {
                if (key == initializedKey)
                    key.KeyState = SoftKeyStates.KeyedLighted;
                else
                    key.KeyState = SoftKeyStates.Normal;
            }
            
        }
	    


	    private void InitializeComponent()
        {
            this.m_rise = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_fall = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_high = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_low = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_waitingForTrigger
            // 
            this.m_rise.BoolEnabled = false;
            this.m_rise.BoolValue = false;
            this.m_rise.BranchContextInfo = null;
            this.m_rise.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.PushButton;
            this.m_rise.DataEnabled = false;
            this.m_rise.DataText = "DataText";
            this.m_rise.EnumEnabled = false;
            this.m_rise.EnumValue = null;
            this.m_rise.HelpContext = -1;
            this.m_rise.Hint = "";
            this.m_rise.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_rise.LabelText1 = "Rise";
            this.m_rise.Location = new System.Drawing.Point(1, 40);
            this.m_rise.Name = "m_waitingForTrigger";
            this.m_rise.SelectedBooleanParameter = null;
            this.m_rise.SelectedDataParameter = null;
            this.m_rise.SelectedEnumParameter = null;
            this.m_rise.SelectedKeyState = false;
            this.m_rise.SelectedStringParameter = null;
            this.m_rise.Size = new System.Drawing.Size(153, 81);
            this.m_rise.SupplementalText = "(Supplemental)";
            this.m_rise.SupplementalText2 = "(Supplemental2)";
            this.m_rise.TabIndex = 0;
            this.m_rise.Text = "oneOfNSelectionButton1";
            this.m_rise.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_rise.UserEnabled = false;
            this.m_rise.UseVisualStyleBackColor = true;
            
            // 
            // m_measuring
            // 
            this.m_fall.BoolEnabled = false;
            this.m_fall.BoolValue = false;
            this.m_fall.BranchContextInfo = null;
            this.m_fall.DataEnabled = false;
            this.m_fall.DataText = "DataText";
            this.m_fall.EnumEnabled = false;
            this.m_fall.EnumValue = null;
            this.m_fall.HelpContext = -1;
            this.m_fall.Hint = "";
            this.m_fall.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_fall.LabelText1 = "Fall";
            this.m_fall.Location = new System.Drawing.Point(1, 135);
            this.m_fall.Name = "m_measuring";
            this.m_fall.Position = Agilent.SA.AppCommon.SoftKeyPosition.Two;
            this.m_fall.SelectedBooleanParameter = null;
            this.m_fall.SelectedDataParameter = null;
            this.m_fall.SelectedEnumParameter = null;
            this.m_fall.SelectedKeyState = false;
            this.m_fall.SelectedStringParameter = null;
            this.m_fall.Size = new System.Drawing.Size(153, 81);
            this.m_fall.SupplementalText = "(Supplemental)";
            this.m_fall.SupplementalText2 = "(Supplemental2)";
            this.m_fall.TabIndex = 1;
            this.m_fall.Text = "oneOfNSelectionButton2";
            this.m_fall.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_fall.UserEnabled = false;
            this.m_fall.UseVisualStyleBackColor = true;
   
            // 
            // m_sweeping
            // 
            this.m_high.BoolEnabled = false;
            this.m_high.BoolValue = false;
            this.m_high.BranchContextInfo = null;
            this.m_high.DataEnabled = false;
            this.m_high.DataText = "DataText";
            this.m_high.EnumEnabled = false;
            this.m_high.EnumValue = null;
            this.m_high.HelpContext = -1;
            this.m_high.Hint = "";
            this.m_high.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_high.LabelText1 = "High";
            this.m_high.Location = new System.Drawing.Point(1, 230);
            this.m_high.Name = "m_sweeping";
            this.m_high.Position = Agilent.SA.AppCommon.SoftKeyPosition.Three;
            this.m_high.SelectedBooleanParameter = null;
            this.m_high.SelectedDataParameter = null;
            this.m_high.SelectedEnumParameter = null;
            this.m_high.SelectedKeyState = false;
            this.m_high.SelectedStringParameter = null;
            this.m_high.Size = new System.Drawing.Size(153, 81);
            this.m_high.SupplementalText = "(Supplemental)";
            this.m_high.SupplementalText2 = "(Supplemental2)";
            this.m_high.TabIndex = 2;
            this.m_high.Text = "oneOfNSelectionButton3";
            this.m_high.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_high.UserEnabled = false;
            this.m_high.UseVisualStyleBackColor = true;

            // 
            // m_operationComplete
            // 
            this.m_low.BoolEnabled = false;
            this.m_low.BoolValue = false;
            this.m_low.BranchContextInfo = null;
            this.m_low.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.PushButton;
            this.m_low.DataEnabled = false;
            this.m_low.DataText = "DataText";
            this.m_low.EnumEnabled = false;
            this.m_low.EnumValue = null;
            this.m_low.HelpContext = -1;
            this.m_low.Hint = "";
            this.m_low.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_low.LabelText1 = "Low";
            this.m_low.Location = new System.Drawing.Point(1, 325);
            this.m_low.Name = "m_operationComplete";
            this.m_low.Position = Agilent.SA.AppCommon.SoftKeyPosition.Four;
            this.m_low.SelectedBooleanParameter = null;
            this.m_low.SelectedDataParameter = null;
            this.m_low.SelectedEnumParameter = null;
            this.m_low.SelectedKeyState = false;
            this.m_low.SelectedStringParameter = null;
            this.m_low.Size = new System.Drawing.Size(153, 81);
            this.m_low.SupplementalText = "(Supplemental)";
            this.m_low.SupplementalText2 = "(Supplemental2)";
            this.m_low.TabIndex = 3;
            this.m_low.Text = "oneOfNSelectionButton4";
            this.m_low.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_low.UserEnabled = false;
            this.m_low.UseVisualStyleBackColor = true;
     
            // 
            // LanTriggerDetection
            // 
            this.Controls.Add(this.m_low);
            this.Controls.Add(this.m_high);
            this.Controls.Add(this.m_fall);
            this.Controls.Add(this.m_rise);
            this.Name = "LANTriggerDetection";
            this.Size = new System.Drawing.Size(156, 688);
            this.Title = "Detection";
            this.ResumeLayout(false);
        }
        
		#endregion

	}
}
