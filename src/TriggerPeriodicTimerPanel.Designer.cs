using System;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
	[System.ComponentModel.DesignerCategory("")]
	public class TriggerPeriodicTimerPanel : Agilent.SA.AppCommon.SoftPanel
	{
		#region Private Member Variables

        private Agilent.SA.AppCommon.ActiveFunctionButton m_period;
		private Agilent.SA.AppCommon.ActiveFunctionButton m_offset;
		private Agilent.SA.AppCommon.ImmediateActionButton m_resetOffsetDisplay;
		private Agilent.SA.AppCommon.OneOfNBranchButton m_syncSource;
		private Agilent.SA.AppCommon.ActiveFunctionButton m_trigDelay;
        private Agilent.SA.AppCommon.ActiveFunctionButton m_syncHoldoff;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructors

		public TriggerPeriodicTimerPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
			: base(data)
		{
            InitializeComponent();
            this.BindData();
			this.m_syncHoldoff.Visible = false;

			// Set the help context for the panel.
			HelpContext = 3397;
			this.m_period.HelpContext = 3398;
			this.m_offset.HelpContext = 3399;
			this.m_resetOffsetDisplay.HelpContext = 3400;
			this.m_trigDelay.HelpContext = 3401;
			this.m_syncSource.HelpContext = 3402;
			this.m_syncHoldoff.HelpContext = 3518;

			// Do any necessary setup
			this.CurrentActiveFunction = m_period;
		}

        private void BindData()
        {
            if (m_data.Contains("Periodic Timer Period"))
            {
                m_period.SelectedDataParameter = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("Periodic Timer Period");
            }
            if (m_data.Contains("Periodic Timer Offset MUI"))
            {
                m_offset.SelectedDataParameter = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("Periodic Timer Offset MUI");
            }
            if (m_data.Contains("Periodic Timer Trigger Delay"))
            {
                this.m_trigDelay.SelectedDataParameter = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("Periodic Timer Trigger Delay");
            }
            if (m_data.Contains("Periodic Timer Trigger Delay State"))
            {
                this.m_trigDelay.SelectedBooleanParameter = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Periodic Timer Trigger Delay State");
            }
            var dataParam = m_data["GateFrameSyncHoldoff"] as Keysight.SA.Data.ITimeParameter;
            if (dataParam != null)
            {
                this.m_syncHoldoff.SelectedDataParameter = dataParam;
            }
            var BoolParam = m_data["GateFrameSyncHoldoffState"] as Keysight.SA.Data.IBooleanParameter;
            if (BoolParam != null)
            {
                this.m_syncHoldoff.SelectedBooleanParameter = BoolParam;
            }

        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Public Properties

		public ActiveFunctionButton PeriodBtn
		{
			get { return m_period; }
		}

		public ActiveFunctionButton OffsetBtn
		{
			get { return m_offset; }
		}

		public ImmediateActionButton ResetOffsetDisplayBtn
		{
			get { return m_resetOffsetDisplay; }
		}

		public OneOfNBranchButton SyncSourceBtn
		{
			get { return m_syncSource; }
		}

		public ActiveFunctionButton TrigDelayBtn
		{
			get { return m_trigDelay; }
		}

		public ActiveFunctionButton SyncHoldoffBtn
		{
			get { return m_syncHoldoff; }
		}

		#endregion

		#region System.ComponentModel.IContainer dependent methods

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TriggerPeriodicTimerPanel));
            this.m_period = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_offset = new Agilent.SA.AppCommon.ActiveFunctionButton();
            this.m_resetOffsetDisplay = new Agilent.SA.AppCommon.ImmediateActionButton();
			this.m_syncSource = new Agilent.SA.AppCommon.OneOfNBranchButton();
			this.m_trigDelay = new Agilent.SA.AppCommon.ActiveFunctionButton();
			this.m_syncHoldoff = new Agilent.SA.AppCommon.ActiveFunctionButton();

			this.SuspendLayout();

			//
			// m_Period
			//
			this.m_period.AccessibleDescription = resources.GetString("m_period.AccessibleDescription");
			this.m_period.AccessibleName = resources.GetString("m_period.AccessibleName");
			this.m_period.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("m_period.Anchor");
			this.m_period.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_period.BackgroundImage");
			this.m_period.BinaryLeftText = resources.GetString("m_period.BinaryLeftText");
			this.m_period.BinaryRightText = resources.GetString("m_period.BinaryRightText");
			this.m_period.BoolEnabled = false;
			this.m_period.BoolValue = false;
			this.m_period.DataEnabled = false;
			this.m_period.DataText = "ex) 20 ms";
			this.m_period.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("m_period.Dock");
			this.m_period.Enabled = (bool)resources.GetObject("m_period.Enabled");
			this.m_period.EnumEnabled = false;
			this.m_period.EnumValue = null;
			this.m_period.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("m_period.FlatStyle");
			this.m_period.Font = (System.Drawing.Font)resources.GetObject("m_period.Font");
			this.m_period.HelpContext = -1;
			this.m_period.Hint = "";
			this.m_period.Image = (System.Drawing.Image)resources.GetObject("m_period.Image");
			this.m_period.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_period.ImageAlign");
			this.m_period.ImageIndex = (int)resources.GetObject("m_period.ImageIndex");
			this.m_period.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("m_period.ImeMode");
			this.m_period.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			this.m_period.LabelText1 = resources.GetString("m_period.LabelText1");
			this.m_period.LabelText2 = resources.GetString("m_period.LabelText2");
			this.m_period.Location = (System.Drawing.Point)resources.GetObject("m_period.Location");
			this.m_period.Name = "m_period";
			this.m_period.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("m_period.RightToLeft");
			this.m_period.SelectedBooleanParameter = null;
			this.m_period.SelectedDataParameter = null;
			this.m_period.SelectedEnumParameter = null;
			this.m_period.SelectedKeyState = false;
			this.m_period.Size = (System.Drawing.Size)resources.GetObject("m_period.Size");
			this.m_period.SupplementalText = resources.GetString("m_period.SupplementalText");
			this.m_period.TabIndex = (int)resources.GetObject("m_period.TabIndex");
			this.m_period.Text = resources.GetString("m_period.Text");
			this.m_period.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_period.TextAlign");
			this.m_period.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_period.UserEnabled = false;
			this.m_period.Visible = (bool)resources.GetObject("m_period.Visible");

			//
			// m_offset
			//
			this.m_offset.AccessibleDescription = resources.GetString("m_offset.AccessibleDescription");
			this.m_offset.AccessibleName = resources.GetString("m_offset.AccessibleName");
			this.m_offset.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("m_offset.Anchor");
			this.m_offset.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_offset.BackgroundImage");
			this.m_offset.BinaryLeftText = resources.GetString("m_offset.BinaryLeftText");
			this.m_offset.BinaryRightText = resources.GetString("m_offset.BinaryRightText");
			this.m_offset.BoolEnabled = false;
			this.m_offset.BoolValue = false;
			this.m_offset.DataEnabled = false;
			this.m_offset.DataText = "ex) 0.000 s";
			this.m_offset.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("m_offset.Dock");
			this.m_offset.Enabled = (bool)resources.GetObject("m_offset.Enabled");
			this.m_offset.EnumEnabled = false;
			this.m_offset.EnumValue = null;
			this.m_offset.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("m_offset.FlatStyle");
			this.m_offset.Font = (System.Drawing.Font)resources.GetObject("m_offset.Font");
			this.m_offset.HelpContext = -1;
			this.m_offset.Hint = "";
			this.m_offset.Image = (System.Drawing.Image)resources.GetObject("m_offset.Image");
			this.m_offset.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_offset.ImageAlign");
			this.m_offset.ImageIndex = (int)resources.GetObject("m_offset.ImageIndex");
			this.m_offset.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("m_offset.ImeMode");
			this.m_offset.KeyState = SoftKeyStates.KeyUp;
			this.m_offset.LabelText1 = resources.GetString("m_offset.LabelText1");
			this.m_offset.LabelText2 = resources.GetString("m_offset.LabelText2");
			this.m_offset.Location = (System.Drawing.Point)resources.GetObject("m_offset.Location");
			this.m_offset.Name = "m_offset";
			this.m_offset.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key2;
			this.m_offset.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("m_offset.RightToLeft");
			this.m_offset.SelectedBooleanParameter = null;
			this.m_offset.SelectedDataParameter = null;
			this.m_offset.SelectedEnumParameter = null;
			this.m_offset.SelectedKeyState = false;
			this.m_offset.Size = (System.Drawing.Size)resources.GetObject("m_offset.Size");
			this.m_offset.SupplementalText = resources.GetString("m_offset.SupplementalText");
			this.m_offset.TabIndex = (int)resources.GetObject("m_offset.TabIndex");
			this.m_offset.Text = resources.GetString("m_offset.Text");
			this.m_offset.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_offset.TextAlign");
			this.m_offset.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_offset.UserEnabled = false;
			this.m_offset.Visible = (bool)resources.GetObject("m_offset.Visible");

			//
			// m_resetOffsetDisplay
			//
			this.m_resetOffsetDisplay.AccessibleDescription = resources.GetString("m_resetOffsetDisplay.AccessibleDescription");
			this.m_resetOffsetDisplay.AccessibleName = resources.GetString("m_resetOffsetDisplay.AccessibleName");
			this.m_resetOffsetDisplay.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("m_resetOffsetDisplay.Anchor");
			this.m_resetOffsetDisplay.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_resetOffsetDisplay.BackgroundImage");
			this.m_resetOffsetDisplay.BoolEnabled = false;
			this.m_resetOffsetDisplay.BoolValue = false;
			this.m_resetOffsetDisplay.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.MomentaryButton;  
			this.m_resetOffsetDisplay.DataEnabled = false;
			this.m_resetOffsetDisplay.DataText = "DataText";
			this.m_resetOffsetDisplay.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("m_resetOffsetDisplay.Dock");
			this.m_resetOffsetDisplay.Enabled = (bool)resources.GetObject("m_resetOffsetDisplay.Enabled");
			this.m_resetOffsetDisplay.EnumEnabled = false;
			this.m_resetOffsetDisplay.EnumValue = null;
			this.m_resetOffsetDisplay.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("m_resetOffsetDisplay.FlatStyle");
			this.m_resetOffsetDisplay.Font = (System.Drawing.Font)resources.GetObject("m_resetOffsetDisplay.Font");
			this.m_resetOffsetDisplay.HelpContext = -1;
			this.m_resetOffsetDisplay.Hint = "";
			this.m_resetOffsetDisplay.Image = (System.Drawing.Image)resources.GetObject("m_resetOffsetDisplay.Image");
			this.m_resetOffsetDisplay.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_resetOffsetDisplay.ImageAlign");
			this.m_resetOffsetDisplay.ImageIndex = (int)resources.GetObject("m_resetOffsetDisplay.ImageIndex");
			this.m_resetOffsetDisplay.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("m_resetOffsetDisplay.ImeMode");
			this.m_resetOffsetDisplay.KeyState = SoftKeyStates.KeyUp;
			this.m_resetOffsetDisplay.LabelText1 = resources.GetString("m_resetOffsetDisplay.LabelText1");
			this.m_resetOffsetDisplay.LabelText2 = resources.GetString("m_resetOffsetDisplay.LabelText2");
			this.m_resetOffsetDisplay.LabelText3 = resources.GetString("m_resetOffsetDisplay.LabelText3");
			this.m_resetOffsetDisplay.Location = (System.Drawing.Point)resources.GetObject("m_resetOffsetDisplay.Location");
			this.m_resetOffsetDisplay.Name = "m_resetOffsetDisplay";
			this.m_resetOffsetDisplay.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key3;
			this.m_resetOffsetDisplay.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("m_resetOffsetDisplay.RightToLeft");
			this.m_resetOffsetDisplay.SelectedBooleanParameter = null;
			this.m_resetOffsetDisplay.SelectedDataParameter = null;
			this.m_resetOffsetDisplay.SelectedEnumParameter = null;
			this.m_resetOffsetDisplay.SelectedKeyState = false;
			this.m_resetOffsetDisplay.Size = (System.Drawing.Size)resources.GetObject("m_resetOffsetDisplay.Size");
			this.m_resetOffsetDisplay.SupplementalText = resources.GetString("m_resetOffsetDisplay.SupplementalText");
			this.m_resetOffsetDisplay.SupplementalText2 = resources.GetString("m_resetOffsetDisplay.SupplementalText2");
			this.m_resetOffsetDisplay.TabIndex = (int)resources.GetObject("m_resetOffsetDisplay.TabIndex");
			this.m_resetOffsetDisplay.Text = resources.GetString("m_resetOffsetDisplay.Text");
			this.m_resetOffsetDisplay.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_resetOffsetDisplay.TextAlign");
			this.m_resetOffsetDisplay.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_resetOffsetDisplay.UserEnabled = false;
			this.m_resetOffsetDisplay.Visible = (bool)resources.GetObject("m_resetOffsetDisplay.Visible");

			//
			// m_syncSource
			//
			this.m_syncSource.AccessibleDescription = resources.GetString("m_syncSource.AccessibleDescription");
			this.m_syncSource.AccessibleName = resources.GetString("m_syncSource.AccessibleName");
			this.m_syncSource.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("m_syncSource.Anchor");
			this.m_syncSource.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_syncSource.BackgroundImage");
			this.m_syncSource.BoolEnabled = false;
			this.m_syncSource.BoolValue = false;
			this.m_syncSource.DataEnabled = false;
			this.m_syncSource.DataText = "ex) Off";
			this.m_syncSource.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("m_syncSource.Dock");
			this.m_syncSource.Enabled = (bool)resources.GetObject("m_syncSource.Enabled");
			this.m_syncSource.EnumEnabled = false;
			this.m_syncSource.EnumValue = null;
			this.m_syncSource.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("m_syncSource.FlatStyle");
			this.m_syncSource.Font = (System.Drawing.Font)resources.GetObject("m_syncSource.Font");
			this.m_syncSource.HelpContext = -1;
			this.m_syncSource.Hint = "";
			this.m_syncSource.Image = (System.Drawing.Image)resources.GetObject("m_syncSource.Image");
			this.m_syncSource.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_syncSource.ImageAlign");
			this.m_syncSource.ImageIndex = (int)resources.GetObject("m_syncSource.ImageIndex");
			this.m_syncSource.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("m_syncSource.ImeMode");
			this.m_syncSource.KeyState = SoftKeyStates.KeyUp;
			this.m_syncSource.LabelText1 = resources.GetString("m_syncSource.LabelText1");
			this.m_syncSource.LabelText2 = resources.GetString("m_syncSource.LabelText2");
			this.m_syncSource.Location = (System.Drawing.Point)resources.GetObject("m_syncSource.Location");
			this.m_syncSource.Name = "m_syncSource";
			this.m_syncSource.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key4;
			this.m_syncSource.Readback1 = resources.GetString("m_syncSource.Readback1");
			this.m_syncSource.Readback2 = resources.GetString("m_syncSource.Readback2");
			this.m_syncSource.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("m_syncSource.RightToLeft");
			this.m_syncSource.SelectedBooleanParameter = null;
			this.m_syncSource.SelectedDataParameter = null;
			this.m_syncSource.SelectedEnumParameter = null;
			this.m_syncSource.SelectedKeyState = false;
			this.m_syncSource.Size = (System.Drawing.Size)resources.GetObject("m_syncSource.Size");
			this.m_syncSource.SupplementalText = resources.GetString("m_syncSource.SupplementalText");
			this.m_syncSource.TabIndex = (int)resources.GetObject("m_syncSource.TabIndex");
			this.m_syncSource.Text = resources.GetString("m_syncSource.Text");
			this.m_syncSource.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_syncSource.TextAlign");
			this.m_syncSource.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_syncSource.UserEnabled = false;
			this.m_syncSource.Visible = (bool)resources.GetObject("m_syncSource.Visible");

			//
			// m_trigDelay
			//
			this.m_trigDelay.AccessibleDescription = resources.GetString("m_trigDelay.AccessibleDescription");
			this.m_trigDelay.AccessibleName = resources.GetString("m_trigDelay.AccessibleName");
			this.m_trigDelay.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("m_trigDelay.Anchor");
			this.m_trigDelay.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_trigDelay.BackgroundImage");
			this.m_trigDelay.BinaryLeftText = resources.GetString("m_trigDelay.BinaryLeftText");
			this.m_trigDelay.BinaryRightText = resources.GetString("m_trigDelay.BinaryRightText");
			this.m_trigDelay.BoolEnabled = false;
			this.m_trigDelay.BoolValue = false;
			this.m_trigDelay.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.MomentaryButton;
			this.m_trigDelay.DataEnabled = false;
			this.m_trigDelay.DataText = "ex) 1.000 ms";
			this.m_trigDelay.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("m_trigDelay.Dock");
			this.m_trigDelay.Enabled = (bool)resources.GetObject("m_trigDelay.Enabled");
			this.m_trigDelay.EnumEnabled = false;
			this.m_trigDelay.EnumValue = null;
			this.m_trigDelay.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("m_trigDelay.FlatStyle");
			this.m_trigDelay.Font = (System.Drawing.Font)resources.GetObject("m_trigDelay.Font");
			this.m_trigDelay.HelpContext = -1;
			this.m_trigDelay.Hint = "";
			this.m_trigDelay.Image = (System.Drawing.Image)resources.GetObject("m_trigDelay.Image");
			this.m_trigDelay.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_trigDelay.ImageAlign");
			this.m_trigDelay.ImageIndex = (int)resources.GetObject("m_trigDelay.ImageIndex");
			this.m_trigDelay.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("m_trigDelay.ImeMode");
			this.m_trigDelay.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			this.m_trigDelay.LabelText1 = resources.GetString("m_trigDelay.LabelText1");
			this.m_trigDelay.LabelText2 = resources.GetString("m_trigDelay.LabelText2");
			this.m_trigDelay.Location = (System.Drawing.Point)resources.GetObject("m_trigDelay.Location");
			this.m_trigDelay.Name = "m_trigDelay";
			this.m_trigDelay.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key5;
			this.m_trigDelay.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("m_trigDelay.RightToLeft");
			this.m_trigDelay.SelectedBooleanParameter = null;
			this.m_trigDelay.SelectedDataParameter = null;
			this.m_trigDelay.SelectedEnumParameter = null;
			this.m_trigDelay.SelectedKeyState = false;
			this.m_trigDelay.Size = (System.Drawing.Size)resources.GetObject("m_trigDelay.Size");
			this.m_trigDelay.SupplementalText = resources.GetString("m_trigDelay.SupplementalText");
			this.m_trigDelay.TabIndex = (int)resources.GetObject("m_trigDelay.TabIndex");
			this.m_trigDelay.Text = resources.GetString("m_trigDelay.Text");
			this.m_trigDelay.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_trigDelay.TextAlign");
			this.m_trigDelay.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_trigDelay.UserEnabled = false;
			this.m_trigDelay.Visible = (bool)resources.GetObject("m_trigDelay.Visible");

			//
			// m_syncHoldoff
			//
			this.m_syncHoldoff.AccessibleDescription = resources.GetString("m_syncHoldoff.AccessibleDescription");
			this.m_syncHoldoff.AccessibleName = resources.GetString("m_syncHoldoff.AccessibleName");
			this.m_syncHoldoff.Anchor = (System.Windows.Forms.AnchorStyles)resources.GetObject("m_syncHoldoff.Anchor");
			this.m_syncHoldoff.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_syncHoldoff.BackgroundImage");
			this.m_syncHoldoff.BinaryLeftText = resources.GetString("m_syncHoldoff.BinaryLeftText");
			this.m_syncHoldoff.BinaryRightText = resources.GetString("m_syncHoldoff.BinaryRightText");
			this.m_syncHoldoff.BoolEnabled = false;
			this.m_syncHoldoff.BoolValue = false;
			this.m_syncHoldoff.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.MomentaryButton;
			this.m_syncHoldoff.DataEnabled = false;
			this.m_syncHoldoff.DataText = "NNNNNN AAA";
			this.m_syncHoldoff.Dock = (System.Windows.Forms.DockStyle)resources.GetObject("m_syncHoldoff.Dock");
			this.m_syncHoldoff.Enabled = (bool)resources.GetObject("m_syncHoldoff.Enabled");
			this.m_syncHoldoff.EnumEnabled = false;
			this.m_syncHoldoff.EnumValue = null;
			this.m_syncHoldoff.FlatStyle = (System.Windows.Forms.FlatStyle)resources.GetObject("m_syncHoldoff.FlatStyle");
			this.m_syncHoldoff.Font = (System.Drawing.Font)resources.GetObject("m_syncHoldoff.Font");
			this.m_syncHoldoff.HelpContext = -1;
			this.m_syncHoldoff.Hint = "";
			this.m_syncHoldoff.Image = (System.Drawing.Image)resources.GetObject("m_syncHoldoff.Image");
			this.m_syncHoldoff.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_syncHoldoff.ImageAlign");
			this.m_syncHoldoff.ImageIndex = (int)resources.GetObject("m_syncHoldoff.ImageIndex");
			this.m_syncHoldoff.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("m_syncHoldoff.ImeMode");
			this.m_syncHoldoff.KeyState = Agilent.SA.AppCommon.SoftKeyStates.KeyUp;
			this.m_syncHoldoff.LabelText1 = resources.GetString("m_syncHoldoff.LabelText1");
			this.m_syncHoldoff.LabelText2 = resources.GetString("m_syncHoldoff.LabelText2");
			this.m_syncHoldoff.Location = (System.Drawing.Point)resources.GetObject("m_syncHoldoff.Location");
			this.m_syncHoldoff.Name = "m_syncHoldoff";
			this.m_syncHoldoff.Position = Agilent.SA.AppCommon.SoftKeyPosition.Key6;
			this.m_syncHoldoff.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("m_syncHoldoff.RightToLeft");
			this.m_syncHoldoff.SelectedBooleanParameter = null;
			this.m_syncHoldoff.SelectedDataParameter = null;
			this.m_syncHoldoff.SelectedEnumParameter = null;
			this.m_syncHoldoff.SelectedKeyState = false;
			this.m_syncHoldoff.Size = (System.Drawing.Size)resources.GetObject("m_syncHoldoff.Size");
			this.m_syncHoldoff.SupplementalText = resources.GetString("m_syncHoldoff.SupplementalText");
			this.m_syncHoldoff.TabIndex = (int)resources.GetObject("m_syncHoldoff.TabIndex");
			this.m_syncHoldoff.Text = resources.GetString("m_syncHoldoff.Text");
			this.m_syncHoldoff.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("m_syncHoldoff.TextAlign");
			this.m_syncHoldoff.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.m_syncHoldoff.UserEnabled = false;
			this.m_syncHoldoff.Visible = (bool)resources.GetObject("m_syncHoldoff.Visible");

			//
			// TriggerPeriodicTimerPanel
			//
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
			this.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
			this.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
			this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
			this.Controls.Add(this.m_period);
			this.Controls.Add(this.m_offset);
			this.Controls.Add(this.m_resetOffsetDisplay);
			this.Controls.Add(this.m_syncSource);
			this.Controls.Add(this.m_trigDelay);
			this.Controls.Add(this.m_syncHoldoff);
			this.Enabled = (bool)resources.GetObject("$this.Enabled");
			this.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
			this.ImeMode = (System.Windows.Forms.ImeMode)resources.GetObject("$this.ImeMode");
			this.Location = (System.Drawing.Point)resources.GetObject("$this.Location");
			this.Name = "TriggerPeriodicTimerPanel";
			this.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("$this.RightToLeft");
			this.Size = (System.Drawing.Size)resources.GetObject("$this.Size");
			this.Title = resources.GetString("$this.Title");

			this.ResumeLayout(false);
		}
		#endregion
	}
}
