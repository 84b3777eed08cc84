/*
 * X-scale soft panel for the RF envelope view, binding four buttons to four data-dictionary
 * parameters: a time reference value, a time scale per division, an enum reference position and a
 * boolean auto scaling. The constructor order matters. InitializeComponent creates the buttons,
 * BindData looks up the parameters and attaches them, and InitializeEvents subscribes to each
 * parameter's AfterValueChanged. InitializeSoftPanel then runs every DoChange_ method once, and
 * InitializeHelpID replaces the placeholder help contexts. Each change handler calls its matching
 * DoChange_ method, and Dispose removes the four subscriptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedWlan
{
    /// <summary>
    /// This SoftPanel controls the 'X' scale display
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // This prevents VSTS from trying to put this into the designer
    public class RfEnvXScaleInfo : SoftPanel
    {
        #region constructors and destructors
        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="data"></param>
        public RfEnvXScaleInfo(IDataDictionary data)
            : base(data)
        {
            // Must come first, because BindData and InitializeHelpID dereference the buttons
            // created here.
            InitializeComponent();
            // Must precede InitializeEvents, since the parameter fields stay null until BindData
            // assigns them.
            BindData();
            InitializeEvents();
            InitializeSoftPanel();
            InitializeHelpID();
        }

        /// <summary>
        /// Each lookup uses a direct cast, so an entry of the wrong type throws
        /// InvalidCastException during construction. Every parameter is kept in a field, because
        /// InitializeEvents and Dispose need the same objects.
        /// </summary>
        private void BindData()
        {
            //XRefLevel_RfEnv
            this.m_XRefLevel_RfEnv = (ITimeParameter)(m_data)["XRefLevel_RfEnv"];
            this.m_RefValue_Btn.SelectedDataParameter = m_XRefLevel_RfEnv;

            //XScalePerDiv_RfEnv
            this.m_XScalePerDiv_RfEnv = (ITimeParameter)(m_data)["XScalePerDiv_RfEnv"];
            this.m_ScalePerDiv_Btn.SelectedDataParameter = m_XScalePerDiv_RfEnv;

            //XRefPosition_RfEnv
            this.m_XRefPosition_RfEnv = (IEnumParameter)(m_data)["XRefPosition_RfEnv"];
            this.m_RefPosition_Btn.SelectedEnumParameter = m_XRefPosition_RfEnv;
            this.m_RefPosition_Btn.SetRotary3Toggle(Rotary3Toggle.RightLeft);

            //XAutoScale_RfEnv
            this.m_XAutoScale_RfEnv = (IBooleanParameter)(m_data)["XAutoScale_RfEnv"];
            this.m_AutoScaling_Btn.SelectedBooleanParameter = m_XAutoScale_RfEnv;
        }

        /// <summary>
        /// Each subscription is matched by a removal in Dispose. A new EventHandler for the same
        /// method on the same instance compares equal, so the "-=" there removes it.
        /// </summary>
        private void InitializeEvents()
        {
            //XRefLevel_RfEnv
            this.m_XRefLevel_RfEnv.AfterValueChanged += new EventHandler(OnXRefLevel_RfEnv_ValueChanged);

            //XScalePerDiv_RfEnv
            this.m_XScalePerDiv_RfEnv.AfterValueChanged += new EventHandler(OnXScalePerDiv_RfEnv_ValueChanged);

            //XRefPosition_RfEnv
            this.m_XRefPosition_RfEnv.AfterValueChanged += new EventHandler(OnXRefPosition_RfEnv_ValueChanged);

            //XAutoScale_RfEnv
            this.m_XAutoScale_RfEnv.AfterValueChanged += new EventHandler(OnXAutoScale_RfEnv_ValueChanged);
        }

        /// <summary>
        /// Runs each DoChange_ once so the panel starts from the values present at construction,
        /// not only from later changes.
        /// </summary>
        private void InitializeSoftPanel()
        {
            DoChange_XRefLevel();
            DoChange_XScalePerDiv();
            DoChange_XRefPosition();
            DoChange_AutoScaling();
        }

        private void InitializeHelpID()
        {
            // Overwrites the -1 help contexts that InitializeComponent assigned to the panel and
            // each button.
            this.HelpContext = (int)Application.HelpContext.X_Scale_RFEnv_Menu;
            this.m_RefValue_Btn.HelpContext = (int)Application.HelpContext.X_Ref_Value_RFEnv;
            this.m_ScalePerDiv_Btn.HelpContext = (int)Application.HelpContext.X_Scale_RFEnv;
            this.m_RefPosition_Btn.HelpContext = (int)Application.HelpContext.X_Ref_Position_RFEnv;
            this.m_AutoScaling_Btn.HelpContext = (int)Application.HelpContext.X_Auto_Scaling_RFEnv;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Event handler when the value of the X-axis Reference Level Value changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXRefLevel_RfEnv_ValueChanged(object sender, EventArgs e)
        {
            DoChange_XRefLevel();
        }

        private void DoChange_XRefLevel()
        {
        }

        /// <summary>
        /// Event handler when the value of the X-axis Scale per Division changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXScalePerDiv_RfEnv_ValueChanged(object sender, EventArgs e)
        {
            DoChange_XScalePerDiv();
        }

        private void DoChange_XScalePerDiv()
        {
        }

        /// <summary>
        /// Event handler when the value of the X-axis Reference Position changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXRefPosition_RfEnv_ValueChanged(object sender, EventArgs e)
        {
            DoChange_XRefPosition();
        }

        private void DoChange_XRefPosition()
        {
            // Reassigns the parameter object that BindData already bound, both at construction and
            // on every reference-position change.
            this.m_RefPosition_Btn.SelectedEnumParameter = this.m_XRefPosition_RfEnv;
        }

        /// <summary>
        /// Event handler when the value of the X-axis Auto scaling changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnXAutoScale_RfEnv_ValueChanged(object sender, EventArgs e)
        {
            DoChange_AutoScaling();
        }

        private void DoChange_AutoScaling()
        {
        }

        #endregion

        #region Dispose and InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribes only on explicit disposal; otherwise the parameters' handler lists
            // would keep references to this panel.
            if (disposing)
            {
                //XRefLevel_RfEnv
                this.m_XRefLevel_RfEnv.AfterValueChanged -= new EventHandler(OnXRefLevel_RfEnv_ValueChanged);

                //XScalePerDiv_RfEnv
                this.m_XScalePerDiv_RfEnv.AfterValueChanged -= new EventHandler(OnXScalePerDiv_RfEnv_ValueChanged);

                //XRefPosition_RfEnv
                this.m_XRefPosition_RfEnv.AfterValueChanged -= new EventHandler(OnXRefPosition_RfEnv_ValueChanged);

                //XAutoScale_RfEnv
                this.m_XAutoScale_RfEnv.AfterValueChanged -= new EventHandler(OnXAutoScale_RfEnv_ValueChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Called whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the four buttons with parameters null, help context -1 and user input disabled,
        /// leaving BindData and InitializeHelpID to fill these in. The buttons stack at y = 28,
        /// 123, 218 and 313, 95 pixels apart. Layout is suspended for the setup and resumed with
        /// false, so no immediate layout pass is forced.
        /// </summary>
        void InitializeComponent()
        {
            // Create softkeys
            this.m_RefValue_Btn = new ActiveFunctionButton();
            this.m_ScalePerDiv_Btn = new ActiveFunctionButton();
            this.m_RefPosition_Btn = new BinaryRotaryButton();
            this.m_AutoScaling_Btn = new BinaryRotaryButton();

            // Stop layout operations while changing this softkey
            this.SuspendLayout();

            // Configure softkey m_RefValue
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
            this.m_RefValue_Btn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_RefValue_Btn.UserEnabled = false;

            // Configure softkey m_ScalePerDiv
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
            this.m_ScalePerDiv_Btn.Position = SoftKeyPosition.Button2;
            this.m_ScalePerDiv_Btn.SelectedBooleanParameter = null;
            this.m_ScalePerDiv_Btn.SelectedDataParameter = null;
            this.m_ScalePerDiv_Btn.SelectedEnumParameter = null;
            this.m_ScalePerDiv_Btn.SelectedKeyState = false;
            this.m_ScalePerDiv_Btn.SupplementalText = "(Supplemental)";
            this.m_ScalePerDiv_Btn.TabIndex = 8;
            this.m_ScalePerDiv_Btn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_ScalePerDiv_Btn.UserEnabled = false;

            // Configure softkey m_RefPosition
            this.m_RefPosition_Btn.BoolEnabled = false;
            this.m_RefPosition_Btn.BoolValue = false;
            this.m_RefPosition_Btn.ButtonStyle = BinaryRotaryFunctionStyle.YellowBigButton;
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
            this.m_RefPosition_Btn.Position = SoftKeyPosition.Button3;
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
            this.m_RefPosition_Btn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_RefPosition_Btn.UserEnabled = false;

            // Configure softkey m_AutoScaling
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
            this.m_AutoScaling_Btn.Position = SoftKeyPosition.Button4;
            this.m_AutoScaling_Btn.RotaryNElements = null;
            this.m_AutoScaling_Btn.SelectedBooleanParameter = null;
            this.m_AutoScaling_Btn.SelectedDataParameter = null;
            this.m_AutoScaling_Btn.SelectedEnumParameter = null;
            this.m_AutoScaling_Btn.SelectedKeyState = false;
            this.m_AutoScaling_Btn.SupplementalText = "(Supplemental)";
            this.m_AutoScaling_Btn.TabIndex = 0;
            this.m_AutoScaling_Btn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_AutoScaling_Btn.UserEnabled = false;

            // Add softkeys to panel
            this.Controls.Add(m_AutoScaling_Btn);
            this.Controls.Add(m_RefPosition_Btn);
            this.Controls.Add(m_ScalePerDiv_Btn);
            this.Controls.Add(m_RefValue_Btn);

            // Final panel initialization
            this.Name = "XScalePanel_RfEnv";
            this.Title = SoftpanelResources.XScale;

            //resume layout
            this.ResumeLayout(false);
        }
        #endregion

        #region fields

        ActiveFunctionButton m_RefValue_Btn;
        ActiveFunctionButton m_ScalePerDiv_Btn;
        BinaryRotaryButton m_RefPosition_Btn;
        BinaryRotaryButton m_AutoScaling_Btn;
        System.ComponentModel.IContainer components = null;

        //IParameters
        ITimeParameter m_XRefLevel_RfEnv;
        /// <summary>
        /// These fields are only valid after BindData runs.
        /// </summary>
        ITimeParameter m_XScalePerDiv_RfEnv;
        IEnumParameter m_XRefPosition_RfEnv;
        IBooleanParameter m_XAutoScale_RfEnv;

        #endregion

        #region public properties

        /// <summary>
        /// Read only properties of the X-axis Reference Value softkey object.
        /// </summary>
        public ActiveFunctionButton RefValue_Btn { get { return this.m_RefValue_Btn; } }

        #endregion
    }
}
