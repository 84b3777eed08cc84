/*
 * Builds the X Scale soft panel for the _RfEnv parameters as a Windows Forms control with four
 * buttons. Reference value and scale per division are tied to time parameters, reference position
 * to an enum shown as Left, Ctr and Right, and auto scaling to a Boolean. The constructor runs in
 * a fixed order. InitializeComponent creates the buttons, BindData looks up the four parameters in
 * m_data, InitializeEvents subscribes to each AfterValueChanged, InitializeSoftPanel pushes the
 * parameters into the buttons, and help IDs come last. Startup and every later change go through
 * the same DoChange_ method for each button, and Dispose removes the four subscriptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.CombinedFixWimax
{
    [System.ComponentModel.DesignerCategory("")]
	public class RfEnvXScaleInfo : SoftPanel
	{
        private ActiveFunctionButton m_RefValue_Btn;
        private ActiveFunctionButton m_ScalePerDiv_Btn;
        private BinaryRotaryButton m_RefPosition_Btn;
        private BinaryRotaryButton m_AutoScaling_Btn;

        /// <summary>
        /// Nothing in this class assigns a container, so Dispose checks for null before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        // Declare the objects for pointers to the data
        private ITimeParameter m_XRefLevel_RfEnv;
        private ITimeParameter m_XScalePerDiv_RfEnv;
        private IEnumParameter m_XRefPosition_RfEnv;
        private IBooleanParameter m_XAutoScale_RfEnv;

        #region Constructor

        public RfEnvXScaleInfo(IDataDictionary data)
            : base(data)
        {
            // InitializeComponent must run first because BindData sets properties on
            // m_RefPosition_Btn; it lays the four buttons out 95 pixels apart, at y = 28, 123, 218
            // and 313.
            InitializeComponent();
            // Get pointers to the data objects
            BindData();
            // Hook up the update notifications
            InitializeEvents();
            // Initialize the values of the softpanel elements
            InitializeSoftPanel();
            // Hook up help ID's for the soft panel
            InitializeHelpID();
        }

        #endregion Constructor

        #region Form Initialization

        /// <summary>
		/// Cache the pointers to the data objects
        /// </summary>
        private void BindData()
		{
            // Get pointers to the IData objects for future manipulation
            m_XRefLevel_RfEnv = (ITimeParameter)m_data["XRefLevel_RfEnv"];
            // Direct casts: an entry of another type throws InvalidCastException here, while a
            // null entry passes the cast but makes InitializeEvents throw NullReferenceException
            // when it subscribes.
            m_XScalePerDiv_RfEnv = (ITimeParameter)m_data["XScalePerDiv_RfEnv"];

            m_XRefPosition_RfEnv = (IEnumParameter)m_data["XRefPosition_RfEnv"];
            // Unlike the other buttons, this one is bound already in BindData, just before
            // SetRotary3Toggle; InitializeSoftPanel later assigns the same enum again through
            // DoChange_XRefPosition.
            m_RefPosition_Btn.SelectedEnumParameter = m_XRefPosition_RfEnv;
            m_RefPosition_Btn.SetRotary3Toggle(Rotary3Toggle.HighAndCenter);

            m_XAutoScale_RfEnv = (IBooleanParameter)m_data["XAutoScale_RfEnv"];
		}

        /// <summary>
        /// Hook up the update notifications
        /// </summary>
        private void InitializeEvents()
        {
            // Each subscription lets its parameter hold a reference to this panel until Dispose
            // removes it, so BindData must have filled all four fields first.
            m_XRefLevel_RfEnv.AfterValueChanged += new EventHandler(OnXRefLevel_RfEnv_ValueChanged);
            m_XScalePerDiv_RfEnv.AfterValueChanged += new EventHandler(OnXScalePerDiv_RfEnv_ValueChanged);
            m_XRefPosition_RfEnv.AfterValueChanged += new EventHandler(OnXRefPosition_RfEnv_ValueChanged);
            m_XAutoScale_RfEnv.AfterValueChanged += new EventHandler(OnXAutoScale_RfEnv_ValueChanged);
        }

        /// <summary>
        /// Initialize the values of the softpanel elements
        /// </summary>
        private void InitializeSoftPanel()
        {
            // Hands each button its parameter through the same methods the change handlers call,
            // so startup and updates take one path.
            DoChange_XRefLevel();
            DoChange_XScalePerDiv();
            DoChange_XRefPosition();
            DoChange_AutoScaling();
        }

        // Hook up help ID's for the soft panel
        private void InitializeHelpID()
        {
            HelpContext = 31569;
            m_RefValue_Btn.HelpContext = 31570;
            m_ScalePerDiv_Btn.HelpContext = 31571;
            m_RefPosition_Btn.HelpContext = 31572;
            m_AutoScaling_Btn.HelpContext = 31573;
        }

        #endregion Form Initialization

        #region Event Handling


        /// <summary>
        /// Function for updating the softpanel
        /// </summary>
        /// <param name="sender">The objet sending the update event</param>
        /// <param name="e">The arguements from the event</param>
        private void OnXRefLevel_RfEnv_ValueChanged(object sender, System.EventArgs e)
        {
            // Each reference-level change repeats the startup assignment, handing the button the
            // same parameter object again.
            DoChange_XRefLevel();
        }
        private void DoChange_XRefLevel()
        {
            m_RefValue_Btn.SelectedDataParameter = m_XRefLevel_RfEnv; 
        }

        /// <summary>
        /// Function for updating the softpanel
        /// </summary>
        /// <param name="sender">The objet sending the update event</param>
        /// <param name="e">The arguements from the event</param>
        private void OnXScalePerDiv_RfEnv_ValueChanged(object sender, System.EventArgs e)
        {
            DoChange_XScalePerDiv();
        }
        private void DoChange_XScalePerDiv()
        {
            m_ScalePerDiv_Btn.SelectedDataParameter = m_XScalePerDiv_RfEnv; 
        }

        /// <summary>
        /// Function for updating the softpanel
        /// </summary>
        /// <param name="sender">The objet sending the update event</param>
        /// <param name="e">The arguements from the event</param>
        private void OnXRefPosition_RfEnv_ValueChanged(object sender, System.EventArgs e)
        {
            DoChange_XRefPosition();
        }
        private void DoChange_XRefPosition()
        {
            // Re-assigns the enum BindData already bound; through the change handler this runs
            // again on every reference-position change.
            m_RefPosition_Btn.SelectedEnumParameter = m_XRefPosition_RfEnv; 
        }

        /// <summary>
        /// Function for updating the softpanel
        /// </summary>
        /// <param name="sender">The objet sending the update event</param>
        /// <param name="e">The arguements from the event</param>
        private void OnXAutoScale_RfEnv_ValueChanged(object sender, System.EventArgs e)
        {
            DoChange_AutoScaling();
        }
        private void DoChange_AutoScaling()
        {
            // The auto scaling button gets its Boolean only here, not in BindData, so it has no
            // parameter until InitializeSoftPanel runs.
            m_AutoScaling_Btn.SelectedBooleanParameter = m_XAutoScale_RfEnv;
        }

        #endregion Event Handling


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // With disposing false, only the base class runs; the parameter events and the
            // container are left untouched.
            if (disposing)
            {
                // Unhook events here so updates don't go to deleted objects (e.g. BasicPanel)
                m_XRefLevel_RfEnv.AfterValueChanged -= new EventHandler(OnXRefLevel_RfEnv_ValueChanged);
                // Removing a newly created delegate works because delegate equality compares
                // target and method, so it matches the handler added in InitializeEvents.
                m_XScalePerDiv_RfEnv.AfterValueChanged -= new EventHandler(OnXScalePerDiv_RfEnv_ValueChanged);
                m_XRefPosition_RfEnv.AfterValueChanged -= new EventHandler(OnXRefPosition_RfEnv_ValueChanged);
                m_XAutoScale_RfEnv.AfterValueChanged -= new EventHandler(OnXAutoScale_RfEnv_ValueChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs in both branches, so the base control's own cleanup happens whether or not
            // disposing is true.
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_RefValue_Btn = new ActiveFunctionButton();
            this.m_ScalePerDiv_Btn = new ActiveFunctionButton();
            this.m_RefPosition_Btn = new BinaryRotaryButton();
            this.m_AutoScaling_Btn = new BinaryRotaryButton();
            this.SuspendLayout();
            // 
            // m_RefValue_Btn
            // 
            this.m_RefValue_Btn.BoolEnabled = false;
            this.m_RefValue_Btn.BoolValue = false;
            this.m_RefValue_Btn.DataEnabled = false;
            this.m_RefValue_Btn.DataText = "NNNNNN AAA";
            this.m_RefValue_Btn.EnumEnabled = false;
            this.m_RefValue_Btn.EnumValue = null;
            this.m_RefValue_Btn.HelpContext = -1;
            this.m_RefValue_Btn.Hint = "";
            this.m_RefValue_Btn.KeyState = SoftKeyStates.Normal;
            this.m_RefValue_Btn.LabelText1 = SoftpanelResources.RefValue;
            this.m_RefValue_Btn.Location = new System.Drawing.Point(1, 28);
            this.m_RefValue_Btn.Name = "m_RefValue";
            this.m_RefValue_Btn.SelectedBooleanParameter = null;
            this.m_RefValue_Btn.SelectedDataParameter = null;
            this.m_RefValue_Btn.SelectedEnumParameter = null;
            this.m_RefValue_Btn.SelectedKeyState = false;
            this.m_RefValue_Btn.SupplementalText = "(Supplemental)";
            this.m_RefValue_Btn.TabIndex = 7;
            this.m_RefValue_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_RefValue_Btn.UserEnabled = false;
            // 
            // m_ScalePerDiv_Btn
            // 
            this.m_ScalePerDiv_Btn.BoolEnabled = false;
            this.m_ScalePerDiv_Btn.BoolValue = false;
            this.m_ScalePerDiv_Btn.DataEnabled = false;
            this.m_ScalePerDiv_Btn.DataText = "NNNNNN AAA";
            this.m_ScalePerDiv_Btn.EnumEnabled = false;
            this.m_ScalePerDiv_Btn.EnumValue = null;
            this.m_ScalePerDiv_Btn.HelpContext = -1;
            this.m_ScalePerDiv_Btn.Hint = "";
            this.m_ScalePerDiv_Btn.KeyState = SoftKeyStates.Normal;
            this.m_ScalePerDiv_Btn.LabelText1 = SoftpanelResources.ScalePerDiv;
            this.m_ScalePerDiv_Btn.Location = new System.Drawing.Point(1, 123);
            this.m_ScalePerDiv_Btn.Name = "m_ScalePerDiv";
            this.m_ScalePerDiv_Btn.Position = SoftKeyPosition.One;
            this.m_ScalePerDiv_Btn.SelectedBooleanParameter = null;
            this.m_ScalePerDiv_Btn.SelectedDataParameter = null;
            this.m_ScalePerDiv_Btn.SelectedEnumParameter = null;
            this.m_ScalePerDiv_Btn.SelectedKeyState = false;
            this.m_ScalePerDiv_Btn.SupplementalText = "(Supplemental)";
            this.m_ScalePerDiv_Btn.TabIndex = 8;
            this.m_ScalePerDiv_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ScalePerDiv_Btn.UserEnabled = false;
            // 
            // m_RefPosition_Btn
            // 
            this.m_RefPosition_Btn.BoolEnabled = false;
            this.m_RefPosition_Btn.BoolValue = false;
            this.m_RefPosition_Btn.ButtonStyle = BinaryRotaryFunctionStyle.Soft2State;
            this.m_RefPosition_Btn.DataEnabled = false;
            this.m_RefPosition_Btn.DataText = "DataText";
            this.m_RefPosition_Btn.EnumEnabled = false;
            this.m_RefPosition_Btn.EnumValue = null;
            this.m_RefPosition_Btn.HelpContext = -1;
            this.m_RefPosition_Btn.Hint = "";
            this.m_RefPosition_Btn.KeyState = SoftKeyStates.Normal;
            this.m_RefPosition_Btn.LabelText1 = SoftpanelResources.ReferencePosition;
            this.m_RefPosition_Btn.Location = new System.Drawing.Point(1, 218);
            this.m_RefPosition_Btn.Name = "m_RefPosition";
            this.m_RefPosition_Btn.Position = SoftKeyPosition.Two;
            this.m_RefPosition_Btn.RotaryNElements = null;
            this.m_RefPosition_Btn.RotaryText1 = "Left";
            this.m_RefPosition_Btn.RotaryText2 = "Ctr";
            this.m_RefPosition_Btn.RotaryText3 = "Right";
            this.m_RefPosition_Btn.SelectedBooleanParameter = null;
            this.m_RefPosition_Btn.SelectedDataParameter = null;
            this.m_RefPosition_Btn.SelectedEnumParameter = null;
            this.m_RefPosition_Btn.SelectedKeyState = false;
            this.m_RefPosition_Btn.SupplementalText = "(Supplemental)";
            this.m_RefPosition_Btn.TabIndex = 0;
            this.m_RefPosition_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_RefPosition_Btn.UserEnabled = false;
            // 
            // m_AutoScaling_Btn
            // 
            this.m_AutoScaling_Btn.BinaryLeftText = "On";
            this.m_AutoScaling_Btn.BinaryRightText = "Off";
            this.m_AutoScaling_Btn.BoolEnabled = false;
            this.m_AutoScaling_Btn.BoolValue = false;
            this.m_AutoScaling_Btn.DataEnabled = false;
            this.m_AutoScaling_Btn.DataText = "DataText";
            this.m_AutoScaling_Btn.EnumEnabled = false;
            this.m_AutoScaling_Btn.EnumValue = null;
            this.m_AutoScaling_Btn.HelpContext = -1;
            this.m_AutoScaling_Btn.Hint = "";
            this.m_AutoScaling_Btn.KeyState = SoftKeyStates.Normal;
            this.m_AutoScaling_Btn.LabelText1 = SoftpanelResources.AutoScaling;
            this.m_AutoScaling_Btn.Location = new System.Drawing.Point(1, 313);
            this.m_AutoScaling_Btn.Name = "m_AutoScaling";
            this.m_AutoScaling_Btn.Position = SoftKeyPosition.Three;
            this.m_AutoScaling_Btn.RotaryNElements = null;
            this.m_AutoScaling_Btn.SelectedBooleanParameter = null;
            this.m_AutoScaling_Btn.SelectedDataParameter = null;
            this.m_AutoScaling_Btn.SelectedEnumParameter = null;
            this.m_AutoScaling_Btn.SelectedKeyState = false;
            this.m_AutoScaling_Btn.SupplementalText = "(Supplemental)";
            this.m_AutoScaling_Btn.TabIndex = 0;
            this.m_AutoScaling_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AutoScaling_Btn.UserEnabled = false;
            // 
            // RfEnvXScaleInfo
            // 
            this.Controls.Add(this.m_AutoScaling_Btn);
            this.Controls.Add(this.m_RefPosition_Btn);
            this.Controls.Add(this.m_ScalePerDiv_Btn);
            this.Controls.Add(this.m_RefValue_Btn);
            this.Name = "XScalePanel_RfEnv";
            this.Title = SoftpanelResources.XScale;
            this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

        #region Public Properties

        /// <summary>
        /// Exposes the Ref Value button created in InitializeComponent; it is the only button
        /// reachable from outside, and callers get the live control, not a copy.
        /// </summary>
        public ActiveFunctionButton RefValue_Btn
        {
            get { return m_RefValue_Btn; }
        }

        #endregion
    }
}
