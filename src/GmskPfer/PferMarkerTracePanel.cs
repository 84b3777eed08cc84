/*
 * Provides a soft-key panel for choosing which of four traces the selected marker follows. The
 * constructor binds two parameters from the data dictionary and tags each key with a MarkerTrace
 * value. It also groups the keys as a one-of-N set and wires their clicks. A click writes that
 * value into the selected marker's slot of the marker-trace array, then returns to the previous
 * panel. Each activation lights the key that matches the stored value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;



namespace Agilent.SA.Measurements.GmskPfer
{
	/// <summary>
	/// A panel containing soft-keys.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class PferMarkerTracePanel : SoftPanel
	{
        private OneOfNSelectionButton m_keyIqPolar;
        private OneOfNSelectionButton m_keyPhaseError;
		private System.ComponentModel.IContainer components = null;
        private OneOfNButtonCollection m_buttonCollection;
        private PferViewContainer m_viewContainer;
		/// <summary>
		/// Holds one MarkerTrace per marker; both handlers read and write it at index selected
		/// marker minus one.
		/// </summary>
		private Keysight.SA.Data.IEnumParameterArray m_markerTrace;
        private OneOfNSelectionButton m_keyPhaseErrWithFreq;
        private OneOfNSelectionButton m_keyRfEnvelope;
        /// <summary>
        /// A 1-based marker number, so it must be at least 1 before any click or activation.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_selectedMarker;
		
		/// <summary>
		/// Parameterless constructor; use the constructor that takes an IDataDictionary as a parameter.
		/// </summary>
		public PferMarkerTracePanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
        public PferMarkerTracePanel(PferViewContainer viewContainer, IDataDictionary data)
			: base(data)
		{
			InitializeComponent();
            m_keyIqPolar.HelpContext = 14544;
            m_keyPhaseError.HelpContext = 14544;
			m_keyPhaseErrWithFreq.HelpContext =
                14544;
            m_keyRfEnvelope.HelpContext = 14544;
            HelpContext = 14544;
            
            // Stored before any click can occur, because the click handler calls
            // PanelBase.Previous on it.
            m_viewContainer = viewContainer;

			// Connect parameters:
			BindData();

            // Assign tags for marker trace selections:
            m_keyIqPolar.ButtonData = MarkerTrace.StandardTrajectory;
            m_keyPhaseError.ButtonData = MarkerTrace.PhaseErrorTrajectory;
            m_keyPhaseErrWithFreq.ButtonData = MarkerTrace.PhaseErrorWithFreqErrTraject;
            m_keyRfEnvelope.ButtonData = MarkerTrace.RfEnvelope;

			// Initialize button collection for one-of-N control:
			m_buttonCollection = new OneOfNButtonCollection();
			m_buttonCollection.Add(m_keyIqPolar);
			m_buttonCollection.Add(m_keyPhaseError);
			m_buttonCollection.Add(m_keyPhaseErrWithFreq);
			m_buttonCollection.Add(m_keyRfEnvelope);
			// Hands the group to the base panel so the four keys behave as mutually exclusive
			// choices.
			OneOfNButtonList = m_buttonCollection;

            // Handlers run in the order they were added, so UpdateSelection runs before
            // MarkerTraceMemberButton_Click writes the value and leaves the panel.
            m_keyIqPolar.Click += new EventHandler(SoftPanelUtilities.UpdateSelection);
            m_keyPhaseError.Click += new EventHandler(
                SoftPanelUtilities.UpdateSelection);
            m_keyPhaseErrWithFreq.Click += new EventHandler(
                SoftPanelUtilities.UpdateSelection);
            m_keyRfEnvelope.Click += new EventHandler(
                SoftPanelUtilities.UpdateSelection);
            m_keyIqPolar.Click += new EventHandler(MarkerTraceMemberButton_Click);
            m_keyPhaseError.Click += new EventHandler(MarkerTraceMemberButton_Click);
            m_keyPhaseErrWithFreq.Click += new EventHandler(MarkerTraceMemberButton_Click);
			m_keyRfEnvelope.Click += new EventHandler(MarkerTraceMemberButton_Click);
			// For updating the display, Drive the initial values:
			this.ActiveContext += new EventHandler(OnActiveContext);
			this.ActivePreviousContext += new EventHandler(OnActiveContext);
		}

		private void BindData()
		{
            // Run from the constructor after InitializeComponent. Both handlers use these fields
            // without null checks.
            m_markerTrace = (Keysight.SA.Data.IEnumParameterArray)m_data.SafeGet(
                "MarkerTraceEnum");
            m_selectedMarker = (Keysight.SA.Data.IIntParameter)m_data.SafeGet(
                "SelectedMarker");
		}
        /// <summary>
        /// Event handler for the MarkerTrace soft keys.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MarkerTraceMemberButton_Click(object sender, EventArgs e)
		{
			// Only the four keys wired in the constructor use this handler, so the cast always
			// receives one of them.
			OneOfNSelectionButton b = (OneOfNSelectionButton)sender;
			// For example, with selected marker 3 the value goes to element 2. The ButtonData tag
			// set in the constructor supplies the enum value.
			m_markerTrace[m_selectedMarker.Value - 1].Value = (MarkerTrace)b.ButtonData;
			m_viewContainer.PanelBase.Previous();
		}

		/// <summary>
		/// Called when this panel becomes the active context.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnActiveContext(object sender, EventArgs e)
		{
            // Reset One of N button collection.
 			for (int i = 0; i < m_buttonCollection.Count; i++)
 			{
 				// Every key is reset to Normal first, so at most one key is Lit after the switch
 				// below.
 				SoftKey sk = m_buttonCollection[i] as SoftKey;
 				sk.KeyState = SoftKeyStates.Normal;
 			}
			int marker = m_selectedMarker.Value;
			// Reads the same slot that the click handler writes, so the lit key reflects the
			// stored choice.
			MarkerTrace traj = (MarkerTrace)m_markerTrace[marker - 1].Value;
			switch (traj)
			{
				case MarkerTrace.StandardTrajectory:
					m_keyIqPolar.KeyState = SoftKeyStates.Lit;
					break;
                case MarkerTrace.PhaseErrorTrajectory:
                    m_keyPhaseError.KeyState = SoftKeyStates.Lit;
                    break;
				case MarkerTrace.PhaseErrorWithFreqErrTraject:
					m_keyPhaseErrWithFreq.KeyState = SoftKeyStates.Lit;
					break;
				// Any value not matched above lights the RF envelope key, including RfEnvelope
				// itself.
				default:
					m_keyRfEnvelope.KeyState = SoftKeyStates.Lit;
					break;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, not from a finalizer call.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Exposes the keys and their group to code outside the panel; only two of the four keys
        /// have accessors.
        /// </summary>
        public OneOfNSelectionButton KeyIqPolar
        {
            get { return m_keyIqPolar; }
        }

        public OneOfNSelectionButton KeyPhaseError
        {
            get { return m_keyPhaseError; }
        }

        public OneOfNButtonCollection ButtonCollection
        {
            get { return m_buttonCollection; }
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PferMarkerTracePanel));
			this.m_keyIqPolar = new OneOfNSelectionButton();
			this.m_keyPhaseError = new OneOfNSelectionButton();
			this.m_keyPhaseErrWithFreq = new OneOfNSelectionButton();
			this.m_keyRfEnvelope = new OneOfNSelectionButton();
			this.SuspendLayout();
			// 
			// m_keyIqPolar
			// 
			this.m_keyIqPolar.AccessibleDescription = resources.GetString("m_keyIqPolar.AccessibleDescription");
			this.m_keyIqPolar.AccessibleName = resources.GetString("m_keyIqPolar.AccessibleName");
			this.m_keyIqPolar.Anchor = ((AnchorStyles)(resources.GetObject("m_keyIqPolar.Anchor")));
			this.m_keyIqPolar.BackgroundImage = ((Image)(resources.GetObject("m_keyIqPolar.BackgroundImage")));
			this.m_keyIqPolar.BoolEnabled = false;
			this.m_keyIqPolar.BoolValue = false;
			this.m_keyIqPolar.BranchContextInfo = null;
			this.m_keyIqPolar.DataEnabled = false;
			this.m_keyIqPolar.DataText = "DataText";
			this.m_keyIqPolar.Dock = ((DockStyle)(resources.GetObject("m_keyIqPolar.Dock")));
			this.m_keyIqPolar.Enabled = ((bool)(resources.GetObject("m_keyIqPolar.Enabled")));
			this.m_keyIqPolar.EnumEnabled = false;
			this.m_keyIqPolar.EnumValue = null;
			this.m_keyIqPolar.FlatStyle = ((FlatStyle)(resources.GetObject("m_keyIqPolar.FlatStyle")));
			this.m_keyIqPolar.Font = ((Font)(resources.GetObject("m_keyIqPolar.Font")));
			this.m_keyIqPolar.HelpContext = -1;
			this.m_keyIqPolar.Hint = "";
			this.m_keyIqPolar.Image = ((Image)(resources.GetObject("m_keyIqPolar.Image")));
			this.m_keyIqPolar.ImageAlign = ((ContentAlignment)(resources.GetObject("m_keyIqPolar.ImageAlign")));
			this.m_keyIqPolar.ImageIndex = ((int)(resources.GetObject("m_keyIqPolar.ImageIndex")));
			this.m_keyIqPolar.ImeMode = ((ImeMode)(resources.GetObject("m_keyIqPolar.ImeMode")));
			this.m_keyIqPolar.KeyState = SoftKeyStates.Normal;
			this.m_keyIqPolar.LabelText1 = resources.GetString("m_keyIqPolar.LabelText1");
			this.m_keyIqPolar.LabelText2 = resources.GetString("m_keyIqPolar.LabelText2");
			this.m_keyIqPolar.LabelText3 = resources.GetString("m_keyIqPolar.LabelText3");
			this.m_keyIqPolar.Location = ((Point)(resources.GetObject("m_keyIqPolar.Location")));
			this.m_keyIqPolar.Name = "m_keyIqPolar";
			this.m_keyIqPolar.RightToLeft = ((RightToLeft)(resources.GetObject("m_keyIqPolar.RightToLeft")));
			this.m_keyIqPolar.SelectedBooleanParameter = null;
			this.m_keyIqPolar.SelectedDataParameter = null;
			this.m_keyIqPolar.SelectedEnumParameter = null;
			this.m_keyIqPolar.SelectedKeyState = false;
			this.m_keyIqPolar.Size = ((Size)(resources.GetObject("m_keyIqPolar.Size")));
			this.m_keyIqPolar.SupplementalText = resources.GetString("m_keyIqPolar.SupplementalText");
			this.m_keyIqPolar.SupplementalText2 = resources.GetString("m_keyIqPolar.SupplementalText2");
			this.m_keyIqPolar.TabIndex = ((int)(resources.GetObject("m_keyIqPolar.TabIndex")));
			this.m_keyIqPolar.Text = resources.GetString("m_keyIqPolar.Text");
			this.m_keyIqPolar.TextAlign = ((ContentAlignment)(resources.GetObject("m_keyIqPolar.TextAlign")));
			this.m_keyIqPolar.TextAlignment = ContentAlignment.MiddleRight;
			this.m_keyIqPolar.UserEnabled = false;
			this.m_keyIqPolar.Visible = ((bool)(resources.GetObject("m_keyIqPolar.Visible")));
			// 
			// m_keyPhaseError
			// 
			this.m_keyPhaseError.AccessibleDescription = resources.GetString("m_keyPhaseError.AccessibleDescription");
			this.m_keyPhaseError.AccessibleName = resources.GetString("m_keyPhaseError.AccessibleName");
			this.m_keyPhaseError.Anchor = ((AnchorStyles)(resources.GetObject("m_keyPhaseError.Anchor")));
			this.m_keyPhaseError.BackgroundImage = ((Image)(resources.GetObject("m_keyPhaseError.BackgroundImage")));
			this.m_keyPhaseError.BoolEnabled = false;
			this.m_keyPhaseError.BoolValue = false;
			this.m_keyPhaseError.BranchContextInfo = null;
			this.m_keyPhaseError.DataEnabled = false;
			this.m_keyPhaseError.DataText = "DataText";
			this.m_keyPhaseError.Dock = ((DockStyle)(resources.GetObject("m_keyPhaseError.Dock")));
			this.m_keyPhaseError.Enabled = ((bool)(resources.GetObject("m_keyPhaseError.Enabled")));
			this.m_keyPhaseError.EnumEnabled = false;
			this.m_keyPhaseError.EnumValue = null;
			this.m_keyPhaseError.FlatStyle = ((FlatStyle)(resources.GetObject("m_keyPhaseError.FlatStyle")));
			this.m_keyPhaseError.Font = ((Font)(resources.GetObject("m_keyPhaseError.Font")));
			this.m_keyPhaseError.HelpContext = -1;
			this.m_keyPhaseError.Hint = "";
			this.m_keyPhaseError.Image = ((Image)(resources.GetObject("m_keyPhaseError.Image")));
			this.m_keyPhaseError.ImageAlign = ((ContentAlignment)(resources.GetObject("m_keyPhaseError.ImageAlign")));
			this.m_keyPhaseError.ImageIndex = ((int)(resources.GetObject("m_keyPhaseError.ImageIndex")));
			this.m_keyPhaseError.ImeMode = ((ImeMode)(resources.GetObject("m_keyPhaseError.ImeMode")));
			this.m_keyPhaseError.KeyState = SoftKeyStates.Normal;
			this.m_keyPhaseError.LabelText1 = resources.GetString("m_keyPhaseError.LabelText1");
			this.m_keyPhaseError.LabelText2 = resources.GetString("m_keyPhaseError.LabelText2");
			this.m_keyPhaseError.LabelText3 = resources.GetString("m_keyPhaseError.LabelText3");
			this.m_keyPhaseError.Location = ((Point)(resources.GetObject("m_keyPhaseError.Location")));
			this.m_keyPhaseError.Name = "m_keyPhaseError";
			this.m_keyPhaseError.Position = SoftKeyPosition.Key2;
			this.m_keyPhaseError.RightToLeft = ((RightToLeft)(resources.GetObject("m_keyPhaseError.RightToLeft")));
			this.m_keyPhaseError.SelectedBooleanParameter = null;
			this.m_keyPhaseError.SelectedDataParameter = null;
			this.m_keyPhaseError.SelectedEnumParameter = null;
			this.m_keyPhaseError.SelectedKeyState = false;
			this.m_keyPhaseError.Size = ((Size)(resources.GetObject("m_keyPhaseError.Size")));
			this.m_keyPhaseError.SupplementalText = resources.GetString("m_keyPhaseError.SupplementalText");
			this.m_keyPhaseError.SupplementalText2 = resources.GetString("m_keyPhaseError.SupplementalText2");
			this.m_keyPhaseError.TabIndex = ((int)(resources.GetObject("m_keyPhaseError.TabIndex")));
			this.m_keyPhaseError.Text = resources.GetString("m_keyPhaseError.Text");
			this.m_keyPhaseError.TextAlign = ((ContentAlignment)(resources.GetObject("m_keyPhaseError.TextAlign")));
			this.m_keyPhaseError.TextAlignment = ContentAlignment.MiddleRight;
			this.m_keyPhaseError.UserEnabled = false;
			this.m_keyPhaseError.Visible = ((bool)(resources.GetObject("m_keyPhaseError.Visible")));
			// 
			// m_keyPhaseErrWithFreq
			// 
			this.m_keyPhaseErrWithFreq.AccessibleDescription = resources.GetString("m_keyPhaseErrWithFreq.AccessibleDescription");
			this.m_keyPhaseErrWithFreq.AccessibleName = resources.GetString("m_keyPhaseErrWithFreq.AccessibleName");
			this.m_keyPhaseErrWithFreq.Anchor = ((AnchorStyles)(resources.GetObject("m_keyPhaseErrWithFreq.Anchor")));
			this.m_keyPhaseErrWithFreq.BackgroundImage = ((Image)(resources.GetObject("m_keyPhaseErrWithFreq.BackgroundImage")));
			this.m_keyPhaseErrWithFreq.BoolEnabled = false;
			this.m_keyPhaseErrWithFreq.BoolValue = false;
			this.m_keyPhaseErrWithFreq.BranchContextInfo = null;
			this.m_keyPhaseErrWithFreq.ButtonStyle = ImmediateActionStyle.Selection;
			this.m_keyPhaseErrWithFreq.DataEnabled = false;
			this.m_keyPhaseErrWithFreq.DataText = "DataText";
			this.m_keyPhaseErrWithFreq.Dock = ((DockStyle)(resources.GetObject("m_keyPhaseErrWithFreq.Dock")));
			this.m_keyPhaseErrWithFreq.Enabled = ((bool)(resources.GetObject("m_keyPhaseErrWithFreq.Enabled")));
			this.m_keyPhaseErrWithFreq.EnumEnabled = false;
			this.m_keyPhaseErrWithFreq.EnumValue = null;
			this.m_keyPhaseErrWithFreq.FlatStyle = ((FlatStyle)(resources.GetObject("m_keyPhaseErrWithFreq.FlatStyle")));
			this.m_keyPhaseErrWithFreq.Font = ((Font)(resources.GetObject("m_keyPhaseErrWithFreq.Font")));
			this.m_keyPhaseErrWithFreq.HelpContext = -1;
			this.m_keyPhaseErrWithFreq.Hint = "";
			this.m_keyPhaseErrWithFreq.Image = ((Image)(resources.GetObject("m_keyPhaseErrWithFreq.Image")));
			this.m_keyPhaseErrWithFreq.ImageAlign = ((ContentAlignment)(resources.GetObject("m_keyPhaseErrWithFreq.ImageAlign")));
			this.m_keyPhaseErrWithFreq.ImageIndex = ((int)(resources.GetObject("m_keyPhaseErrWithFreq.ImageIndex")));
			this.m_keyPhaseErrWithFreq.ImeMode = ((ImeMode)(resources.GetObject("m_keyPhaseErrWithFreq.ImeMode")));
			this.m_keyPhaseErrWithFreq.KeyState = SoftKeyStates.Normal;
			this.m_keyPhaseErrWithFreq.LabelText1 = resources.GetString("m_keyPhaseErrWithFreq.LabelText1");
			this.m_keyPhaseErrWithFreq.LabelText2 = resources.GetString("m_keyPhaseErrWithFreq.LabelText2");
			this.m_keyPhaseErrWithFreq.LabelText3 = resources.GetString("m_keyPhaseErrWithFreq.LabelText3");
			this.m_keyPhaseErrWithFreq.Location = ((Point)(resources.GetObject("m_keyPhaseErrWithFreq.Location")));
			this.m_keyPhaseErrWithFreq.Name = "m_keyPhaseErrWithFreq";
			this.m_keyPhaseErrWithFreq.Position = SoftKeyPosition.Key3;
			this.m_keyPhaseErrWithFreq.RightToLeft = ((RightToLeft)(resources.GetObject("m_keyPhaseErrWithFreq.RightToLeft")));
			this.m_keyPhaseErrWithFreq.SelectedBooleanParameter = null;
			this.m_keyPhaseErrWithFreq.SelectedDataParameter = null;
			this.m_keyPhaseErrWithFreq.SelectedEnumParameter = null;
			this.m_keyPhaseErrWithFreq.SelectedKeyState = false;
			this.m_keyPhaseErrWithFreq.Size = ((Size)(resources.GetObject("m_keyPhaseErrWithFreq.Size")));
			this.m_keyPhaseErrWithFreq.SupplementalText = resources.GetString("m_keyPhaseErrWithFreq.SupplementalText");
			this.m_keyPhaseErrWithFreq.SupplementalText2 = resources.GetString("m_keyPhaseErrWithFreq.SupplementalText2");
			this.m_keyPhaseErrWithFreq.TabIndex = ((int)(resources.GetObject("m_keyPhaseErrWithFreq.TabIndex")));
			this.m_keyPhaseErrWithFreq.Text = resources.GetString("m_keyPhaseErrWithFreq.Text");
			this.m_keyPhaseErrWithFreq.TextAlign = ((ContentAlignment)(resources.GetObject("m_keyPhaseErrWithFreq.TextAlign")));
			this.m_keyPhaseErrWithFreq.TextAlignment = ContentAlignment.MiddleRight;
			this.m_keyPhaseErrWithFreq.UserEnabled = false;
			this.m_keyPhaseErrWithFreq.Visible = ((bool)(resources.GetObject("m_keyPhaseErrWithFreq.Visible")));
			// 
			// m_keyRfEnvelope
			// 
			this.m_keyRfEnvelope.AccessibleDescription = resources.GetString("m_keyRfEnvelope.AccessibleDescription");
			this.m_keyRfEnvelope.AccessibleName = resources.GetString("m_keyRfEnvelope.AccessibleName");
			this.m_keyRfEnvelope.Anchor = ((AnchorStyles)(resources.GetObject("m_keyRfEnvelope.Anchor")));
			this.m_keyRfEnvelope.BackgroundImage = ((Image)(resources.GetObject("m_keyRfEnvelope.BackgroundImage")));
			this.m_keyRfEnvelope.BoolEnabled = false;
			this.m_keyRfEnvelope.BoolValue = false;
			this.m_keyRfEnvelope.BranchContextInfo = null;
			this.m_keyRfEnvelope.DataEnabled = false;
			this.m_keyRfEnvelope.DataText = "DataText";
			this.m_keyRfEnvelope.Dock = ((DockStyle)(resources.GetObject("m_keyRfEnvelope.Dock")));
			this.m_keyRfEnvelope.Enabled = ((bool)(resources.GetObject("m_keyRfEnvelope.Enabled")));
			this.m_keyRfEnvelope.EnumEnabled = false;
			this.m_keyRfEnvelope.EnumValue = null;
			this.m_keyRfEnvelope.FlatStyle = ((FlatStyle)(resources.GetObject("m_keyRfEnvelope.FlatStyle")));
			this.m_keyRfEnvelope.Font = ((Font)(resources.GetObject("m_keyRfEnvelope.Font")));
			this.m_keyRfEnvelope.HelpContext = -1;
			this.m_keyRfEnvelope.Hint = "";
			this.m_keyRfEnvelope.Image = ((Image)(resources.GetObject("m_keyRfEnvelope.Image")));
			this.m_keyRfEnvelope.ImageAlign = ((ContentAlignment)(resources.GetObject("m_keyRfEnvelope.ImageAlign")));
			this.m_keyRfEnvelope.ImageIndex = ((int)(resources.GetObject("m_keyRfEnvelope.ImageIndex")));
			this.m_keyRfEnvelope.ImeMode = ((ImeMode)(resources.GetObject("m_keyRfEnvelope.ImeMode")));
			this.m_keyRfEnvelope.KeyState = SoftKeyStates.Normal;
			this.m_keyRfEnvelope.LabelText1 = resources.GetString("m_keyRfEnvelope.LabelText1");
			this.m_keyRfEnvelope.LabelText2 = resources.GetString("m_keyRfEnvelope.LabelText2");
			this.m_keyRfEnvelope.LabelText3 = resources.GetString("m_keyRfEnvelope.LabelText3");
			this.m_keyRfEnvelope.Location = ((Point)(resources.GetObject("m_keyRfEnvelope.Location")));
			this.m_keyRfEnvelope.Name = "m_keyRfEnvelope";
			this.m_keyRfEnvelope.Position = SoftKeyPosition.Key4;
			this.m_keyRfEnvelope.RightToLeft = ((RightToLeft)(resources.GetObject("m_keyRfEnvelope.RightToLeft")));
			this.m_keyRfEnvelope.SelectedBooleanParameter = null;
			this.m_keyRfEnvelope.SelectedDataParameter = null;
			this.m_keyRfEnvelope.SelectedEnumParameter = null;
			this.m_keyRfEnvelope.SelectedKeyState = false;
			this.m_keyRfEnvelope.Size = ((Size)(resources.GetObject("m_keyRfEnvelope.Size")));
			this.m_keyRfEnvelope.SupplementalText = resources.GetString("m_keyRfEnvelope.SupplementalText");
			this.m_keyRfEnvelope.SupplementalText2 = resources.GetString("m_keyRfEnvelope.SupplementalText2");
			this.m_keyRfEnvelope.TabIndex = ((int)(resources.GetObject("m_keyRfEnvelope.TabIndex")));
			this.m_keyRfEnvelope.Text = resources.GetString("m_keyRfEnvelope.Text");
			this.m_keyRfEnvelope.TextAlign = ((ContentAlignment)(resources.GetObject("m_keyRfEnvelope.TextAlign")));
			this.m_keyRfEnvelope.TextAlignment = ContentAlignment.MiddleRight;
			this.m_keyRfEnvelope.UserEnabled = false;
			this.m_keyRfEnvelope.Visible = ((bool)(resources.GetObject("m_keyRfEnvelope.Visible")));
			// 
			// PferMarkerTracePanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_keyRfEnvelope);
			this.Controls.Add(this.m_keyPhaseErrWithFreq);
			this.Controls.Add(this.m_keyPhaseError);
			this.Controls.Add(this.m_keyIqPolar);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((Point)(resources.GetObject("$this.Location")));
			this.Name = "PferMarkerTracePanel";
			this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((Size)(resources.GetObject("$this.Size")));
			this.Title = resources.GetString("$this.Title");
			this.ResumeLayout(false);
		}
		#endregion

	}
}
