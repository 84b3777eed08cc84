using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements
{
    [DesignerCategory("")]
	public class ExportTracePanel : SoftPanel
	{
		#region Private Variables
		/// <summary>
		/// Key 1 starts out selected. Setting SelectedButtonId to 1 before any other choice raises
		/// no event.
		/// </summary>
		private int m_selectedButton = 1;
		private OneOfNSelectionButton m_button1;
		private OneOfNSelectionButton m_button2;
		private OneOfNSelectionButton m_button3;
		private OneOfNSelectionButton m_button4;
		private OneOfNSelectionButton m_button5;
		private OneOfNSelectionButton m_button6;
		private OneOfNSelectionButton m_buttonAll;
		private OneOfNButtonCollection m_oneOfNList;
		private System.ComponentModel.Container components;
		#endregion

		#region Public methods
		/// <summary>
		/// Safe to call any updates.
		/// </summary>
		public ExportTracePanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// All controls need to stick, so place the in the oneofN collection so that
			// they actually appear.
			m_oneOfNList = new OneOfNButtonCollection();
			// Each ButtonData is the id that SelectedButtonId and ChangedEvent report for that
			// key.
			m_oneOfNList.Add( m_button1 );
			m_button1.ButtonData = 1;
			m_oneOfNList.Add( m_button2 );
			m_button2.ButtonData = 2;
			m_oneOfNList.Add( m_button3 );
			m_button3.ButtonData = 3;
			m_oneOfNList.Add( m_button4 );
			m_button4.ButtonData = 4;
			m_oneOfNList.Add( m_button5 );
			m_button5.ButtonData = 5;
			m_oneOfNList.Add( m_button6 );
			m_button6.ButtonData = 6;
			m_oneOfNList.Add( m_buttonAll ) ;
			// The All key has id 7, which listeners receive in place of a trace number.
			m_buttonAll.ButtonData = 7;
			// Need to have this statement so that the buttons appear in DrawOneOfNList.
			OneOfNButtonList = m_oneOfNList;

			// Make them all appear in the right order
			m_oneOfNList.SetOrder(new ValueType[]
				{
					1, 2, 3, 4, 5, 6, 7 
				} );
			// The panel has one help context, and all seven keys share a second one.
			HelpContext = 3472;
			m_button1.HelpContext = 3473;
			m_button2.HelpContext = 3473;
			m_button3.HelpContext = 3473;
			m_button4.HelpContext = 3473;
			m_button5.HelpContext = 3473;
			m_button6.HelpContext = 3473;
			m_buttonAll.HelpContext = 3473;
		}
	    #endregion

		#region Protected Members
		/// <summary>
		/// Processes the given message or argument and disposes of any resources.
		/// </summary>
		/// <param name="disposing">Whether or not resources are disposing.</param>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support.  It will initialize all of the
		/// components in this panel.  Do not modify the contents of this method.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportTracePanel));
            this.m_button1 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button2 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button3 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button4 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button5 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button6 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_buttonAll = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_button1
            // 
            this.m_button1.BoolEnabled = false;
            this.m_button1.BoolValue = false;
            this.m_button1.BranchContextInfo = null;
            this.m_button1.DataEnabled = false;
            this.m_button1.DataText = "DataText";
            this.m_button1.EnumEnabled = false;
            this.m_button1.EnumValue = null;
            this.m_button1.HelpContext = -1;
            this.m_button1.Hint = "";
            resources.ApplyResources(this.m_button1, "m_button1");
            this.m_button1.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_button1.Name = "m_button1";
            this.m_button1.SelectedBooleanParameter = null;
            this.m_button1.SelectedDataParameter = null;
            this.m_button1.SelectedEnumParameter = null;
            this.m_button1.SelectedKeyState = false;
            this.m_button1.SelectedStringParameter = null;
            this.m_button1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button1.UserEnabled = false;
            this.m_button1.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button2
            // 
            this.m_button2.BoolEnabled = false;
            this.m_button2.BoolValue = false;
            this.m_button2.BranchContextInfo = null;
            this.m_button2.DataEnabled = false;
            this.m_button2.DataText = "DataText";
            this.m_button2.EnumEnabled = false;
            this.m_button2.EnumValue = null;
            this.m_button2.HelpContext = -1;
            this.m_button2.Hint = "";
            resources.ApplyResources(this.m_button2, "m_button2");
            this.m_button2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_button2.Name = "m_button2";
            this.m_button2.Position = Agilent.SA.AppCommon.SoftKeyPosition.LabelPosition01;
            this.m_button2.SelectedBooleanParameter = null;
            this.m_button2.SelectedDataParameter = null;
            this.m_button2.SelectedEnumParameter = null;
            this.m_button2.SelectedKeyState = false;
            this.m_button2.SelectedStringParameter = null;
            this.m_button2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button2.UserEnabled = false;
            this.m_button2.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button3
            // 
            this.m_button3.BoolEnabled = false;
            this.m_button3.BoolValue = false;
            this.m_button3.BranchContextInfo = null;
            this.m_button3.DataEnabled = false;
            this.m_button3.DataText = "DataText";
            this.m_button3.EnumEnabled = false;
            this.m_button3.EnumValue = null;
            this.m_button3.HelpContext = -1;
            this.m_button3.Hint = "";
            resources.ApplyResources(this.m_button3, "m_button3");
            this.m_button3.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_button3.Name = "m_button3";
            this.m_button3.Position = Agilent.SA.AppCommon.SoftKeyPosition.LabelPosition02;
            this.m_button3.SelectedBooleanParameter = null;
            this.m_button3.SelectedDataParameter = null;
            this.m_button3.SelectedEnumParameter = null;
            this.m_button3.SelectedKeyState = false;
            this.m_button3.SelectedStringParameter = null;
            this.m_button3.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button3.UserEnabled = false;
            this.m_button3.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button4
            // 
            this.m_button4.BoolEnabled = false;
            this.m_button4.BoolValue = false;
            this.m_button4.BranchContextInfo = null;
            this.m_button4.DataEnabled = false;
            this.m_button4.DataText = "DataText";
            this.m_button4.EnumEnabled = false;
            this.m_button4.EnumValue = null;
            this.m_button4.HelpContext = -1;
            this.m_button4.Hint = "";
            resources.ApplyResources(this.m_button4, "m_button4");
            this.m_button4.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_button4.Name = "m_button4";
            this.m_button4.Position = Agilent.SA.AppCommon.SoftKeyPosition.LabelPosition03;
            this.m_button4.SelectedBooleanParameter = null;
            this.m_button4.SelectedDataParameter = null;
            this.m_button4.SelectedEnumParameter = null;
            this.m_button4.SelectedKeyState = false;
            this.m_button4.SelectedStringParameter = null;
            this.m_button4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button4.UserEnabled = false;
            this.m_button4.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button5
            // 
            this.m_button5.BoolEnabled = false;
            this.m_button5.BoolValue = false;
            this.m_button5.BranchContextInfo = null;
            this.m_button5.DataEnabled = false;
            this.m_button5.DataText = "DataText";
            this.m_button5.EnumEnabled = false;
            this.m_button5.EnumValue = null;
            this.m_button5.HelpContext = -1;
            this.m_button5.Hint = "";
            resources.ApplyResources(this.m_button5, "m_button5");
            this.m_button5.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_button5.Name = "m_button5";
            this.m_button5.Position = Agilent.SA.AppCommon.SoftKeyPosition.LabelPosition04;
            this.m_button5.SelectedBooleanParameter = null;
            this.m_button5.SelectedDataParameter = null;
            this.m_button5.SelectedEnumParameter = null;
            this.m_button5.SelectedKeyState = false;
            this.m_button5.SelectedStringParameter = null;
            this.m_button5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button5.UserEnabled = false;
            this.m_button5.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button6
            // 
            this.m_button6.BoolEnabled = false;
            this.m_button6.BoolValue = false;
            this.m_button6.BranchContextInfo = null;
            this.m_button6.DataEnabled = false;
            this.m_button6.DataText = "DataText";
            this.m_button6.EnumEnabled = false;
            this.m_button6.EnumValue = null;
            this.m_button6.HelpContext = -1;
            this.m_button6.Hint = "";
            resources.ApplyResources(this.m_button6, "m_button6");
            this.m_button6.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_button6.Name = "m_button6";
            this.m_button6.Position = Agilent.SA.AppCommon.SoftKeyPosition.LabelPosition05;
            this.m_button6.SelectedBooleanParameter = null;
            this.m_button6.SelectedDataParameter = null;
            this.m_button6.SelectedEnumParameter = null;
            this.m_button6.SelectedKeyState = false;
            this.m_button6.SelectedStringParameter = null;
            this.m_button6.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button6.UserEnabled = false;
            this.m_button6.Click += new System.EventHandler(this.OnClick);
            // 
            // m_buttonAll
            // 
            this.m_buttonAll.BoolEnabled = false;
            this.m_buttonAll.BoolValue = false;
            this.m_buttonAll.BranchContextInfo = null;
            this.m_buttonAll.DataEnabled = false;
            this.m_buttonAll.DataText = "DataText";
            this.m_buttonAll.EnumEnabled = false;
            this.m_buttonAll.EnumValue = null;
            this.m_buttonAll.HelpContext = -1;
            this.m_buttonAll.Hint = "";
            this.m_buttonAll.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            resources.ApplyResources(this.m_buttonAll, "m_buttonAll");
            this.m_buttonAll.Name = "m_buttonAll";
            this.m_buttonAll.Position = Agilent.SA.AppCommon.SoftKeyPosition.LabelPosition06;
            this.m_buttonAll.SelectedBooleanParameter = null;
            this.m_buttonAll.SelectedDataParameter = null;
            this.m_buttonAll.SelectedEnumParameter = null;
            this.m_buttonAll.SelectedKeyState = false;
            this.m_buttonAll.SelectedStringParameter = null;
            this.m_buttonAll.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonAll.UserEnabled = false;
            this.m_buttonAll.Click += new System.EventHandler(this.OnClick);
            // 
            // ExportTracePanel
            // 
            this.Controls.Add(this.m_button1);
            this.Controls.Add(this.m_button2);
            this.Controls.Add(this.m_button3);
            this.Controls.Add(this.m_button4);
            this.Controls.Add(this.m_button5);
            this.Controls.Add(this.m_button6);
            this.Controls.Add(this.m_buttonAll);
            this.Name = "ExportTracePanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}

        #endregion

        #region Events

        /// <summary>
        /// This event occurs when the selected button changes so that front panel key
        /// updates can happen.
        /// </summary>
        public event EventHandler ChangedEvent;

		/// <summary>
		/// Apply the OneOfN function to the active button.
		/// </summary>
		/// <param name="sender">The control for the event.</param>
		/// <param name="e">The EventArgs for the click event.</param>
		void OnClick(object sender, EventArgs e)
		{
			// Storing the id goes through SelectedButtonId, so the highlight and ChangedEvent both
			// happen before the panel returns to the previous one.
			OneOfNSelectionButton b = sender as OneOfNSelectionButton;
			SelectedButtonId = (int)b.ButtonData;

			// The panel only returns to the previous panel when it is hosted in a
			// SoftPanelContainer.
			SoftPanelContainer myContainer = ParentControl as SoftPanelContainer;
			if( myContainer != null )
			{
				//apply exit panel
				myContainer.Previous();
			}
		}

		/// <summary>
		/// Marks the selected OneOfN button as active.
		/// </summary>
		public void UpdateButtonState()
		{
			// Set all of the one of N keys to not enabled
			for(int i = 0; i < m_oneOfNList.Count; i++)
			{
				OneOfNSelectionButton c = m_oneOfNList[i] as OneOfNSelectionButton;
				// Now set the keystate according to the selectedkey.
				c.KeyState = SoftKeyStates.Normal;
				// ButtonData holds the ids 1 to 7 set in the constructor, so this compares
				// directly with SelectedButtonId.
				int data = (int)c.ButtonData;
				if( data == SelectedButtonId )
				{
					// Every key is first reset to Normal, so only the key whose ButtonData matches
					// is left Active.
					c.KeyState = SoftKeyStates.Active;
				}
			}
		}
        #endregion

		#region Public Members
		/// <summary>
        /// Tells the export trace panel which button is active.
		/// </summary>
		public int SelectedButtonId
		{
			get
			{
				return m_selectedButton;
			}
			set
			{
				// Re-selecting the current key changes nothing and raises no event, so listeners
				// see only real changes.
				if(value != m_selectedButton)
				{
					m_selectedButton = value;
					UpdateButtonState();
                    // The sender passed to listeners is the new button id, not the panel.
                    if (ChangedEvent != null)
                        ChangedEvent(m_selectedButton, EventArgs.Empty);
				}
			}
		}
        
        /// <summary>
		/// Paint the panel and highlight the active function
		/// when we come back into this panel.
		/// </summary>
		/// <param name="e">The paint event info</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// have to do this because the selection state is lost by the time we come into the paint event.
			base.OnPaint(e);
			// The highlight is reapplied on every paint so the chosen key shows again when the
			// panel is re-entered.
			UpdateButtonState();
		}

        /// <summary>
        /// Hides the OneOfN buttons whose position exceeds the number of traces.
        /// </summary>
        /// <param name="traceNum">Number of active traces</param>
        public void SetTraceNum(int traceNum)
        {
            // A value of -1 leaves every key's visibility as it is.
            if (traceNum == -1)
                return;
            ArrayList buttons = new ArrayList();
            buttons.Add(m_button1);
            buttons.Add(m_button2);
            buttons.Add(m_button3);
            buttons.Add(m_button4);
            buttons.Add(m_button5);
            buttons.Add(m_button6);
            buttons.Add(m_buttonAll);

            // Keys are numbered from 1, so key i is hidden when i exceeds traceNum. With traceNum
            // 3, keys 4, 5 and 6 are hidden; with 6 or more, none are. The All key is never hidden.
            // This only hides keys, so a key hidden by an earlier call stays hidden after a call
            // with a larger count.
            for (int i = 1; i < buttons.Count; i++)
            {
                if (i > traceNum)
                {
                    ((OneOfNSelectionButton)buttons[i - 1]).Visible = false;
                }
            }
        }
		#endregion

		#region Public Properties
		/// <summary>
        /// Property for one of N button 1.
		/// </summary>
        public OneOfNSelectionButton Button1
		{
			get
			{
                return m_button1;
			}
			set
			{
                m_button1 = value;
			}
		}

		/// <summary>
        /// Property for one of N button 2.
		/// </summary>
        public OneOfNSelectionButton Button2
		{
			get
			{
                return m_button2;
			}
			set
			{
                m_button2 = value;
			}
		}

		/// <summary>
        /// Property for one of N button 3.
		/// </summary>
        public OneOfNSelectionButton Button3
		{
			get
			{
                return m_button3;
			}
			set
			{
                m_button3 = value;
			}
		}

		/// <summary>
        /// Property for one of N button 4.
		/// </summary>
        public OneOfNSelectionButton Button4
		{
			get
			{
                return m_button4;
			}
			set
			{
                m_button4 = value;
			}
		}

		/// <summary>
        /// Property for one of N button 5.
		/// </summary>
        public OneOfNSelectionButton Button5
		{
			get
			{
                return m_button5;
			}
			set
			{
				m_button5 = value;
			}
		}

		/// <summary>
        /// Property for one of N button 6.
		/// </summary>
        public OneOfNSelectionButton Button6
		{
			get
			{
                return m_button6;
			}
			set
			{
                m_button6 = value;
			}
		}

        /// <summary>
		/// Property for one of N button ALL.
		/// </summary>
		public OneOfNSelectionButton ButtonAll
		{
			get
			{
                return m_buttonAll;
			}
			set
			{
                m_buttonAll = value;
			}
		}
		#endregion
	}
}
