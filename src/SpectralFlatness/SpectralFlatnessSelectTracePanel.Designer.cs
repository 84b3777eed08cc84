namespace Agilent.SA.Measurements.SpectralFlatness
{
    partial class SpectralFlatnessSelectTracePanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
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
            this.flatnessButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.upperLimitButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.lowerLimitButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // flatnessButton
            // 
            this.flatnessButton.BoolEnabled = false;
            this.flatnessButton.BoolValue = false;
            this.flatnessButton.BranchContextInfo = null;
            this.flatnessButton.DataEnabled = false;
            this.flatnessButton.DataText = "DataText";
            this.flatnessButton.EnumEnabled = false;
            this.flatnessButton.EnumValue = null;
            this.flatnessButton.HelpContext = 45716;
            this.flatnessButton.Hint = "";
            this.flatnessButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.flatnessButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.flatnessButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Standard;
            this.flatnessButton.LabelText1 = "Flatness";
            this.flatnessButton.LabelText2 = "Trace";
            this.flatnessButton.Location = new System.Drawing.Point(1, 40);
            this.flatnessButton.Name = "flatnessButton";
            this.flatnessButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.TopLSK1;
            this.flatnessButton.SelectedBooleanParameter = null;
            this.flatnessButton.SelectedDataParameter = null;
            this.flatnessButton.SelectedEnumParameter = null;
            this.flatnessButton.SelectedKeyState = false;
            this.flatnessButton.SelectedStringParameter = null;
            this.flatnessButton.Size = new System.Drawing.Size(153, 81);
            this.flatnessButton.SupplementalText = "(Supplemental)";
            this.flatnessButton.SupplementalText2 = "(Supplemental2)";
            this.flatnessButton.TabIndex = 0;
            this.flatnessButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.flatnessButton.UserEnabled = false;
            // 
            // upperLimitButton
            // 
            this.upperLimitButton.BoolEnabled = false;
            this.upperLimitButton.BoolValue = false;
            this.upperLimitButton.BranchContextInfo = null;
            this.upperLimitButton.DataEnabled = false;
            this.upperLimitButton.DataText = "DataText";
            this.upperLimitButton.EnumEnabled = false;
            this.upperLimitButton.EnumValue = null;
            this.upperLimitButton.HelpContext = 45716;
            this.upperLimitButton.Hint = "";
            this.upperLimitButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.upperLimitButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.upperLimitButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Standard;
            this.upperLimitButton.LabelText1 = "Upper";
            this.upperLimitButton.LabelText2 = "Limit";
            this.upperLimitButton.Location = new System.Drawing.Point(1, 135);
            this.upperLimitButton.Name = "upperLimitButton";
            this.upperLimitButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.RightLSK2;
            this.upperLimitButton.SelectedBooleanParameter = null;
            this.upperLimitButton.SelectedDataParameter = null;
            this.upperLimitButton.SelectedEnumParameter = null;
            this.upperLimitButton.SelectedKeyState = false;
            this.upperLimitButton.SelectedStringParameter = null;
            this.upperLimitButton.Size = new System.Drawing.Size(153, 81);
            this.upperLimitButton.SupplementalText = "(Supplemental)";
            this.upperLimitButton.SupplementalText2 = "(Supplemental2)";
            this.upperLimitButton.TabIndex = 1;
            this.upperLimitButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.upperLimitButton.UserEnabled = false;
            // 
            // lowerLimitButton
            // 
            this.lowerLimitButton.BoolEnabled = false;
            this.lowerLimitButton.BoolValue = false;
            this.lowerLimitButton.BranchContextInfo = null;
            this.lowerLimitButton.DataEnabled = false;
            this.lowerLimitButton.DataText = "DataText";
            this.lowerLimitButton.EnumEnabled = false;
            this.lowerLimitButton.EnumValue = null;
            this.lowerLimitButton.HelpContext = 45716;
            this.lowerLimitButton.Hint = "";
            this.lowerLimitButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lowerLimitButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.lowerLimitButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Standard;
            this.lowerLimitButton.LabelText1 = "Lower";
            this.lowerLimitButton.LabelText2 = "Limit";
            this.lowerLimitButton.Location = new System.Drawing.Point(1, 230);
            this.lowerLimitButton.Name = "lowerLimitButton";
            this.lowerLimitButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.RightLSK4;
            this.lowerLimitButton.SelectedBooleanParameter = null;
            this.lowerLimitButton.SelectedDataParameter = null;
            this.lowerLimitButton.SelectedEnumParameter = null;
            this.lowerLimitButton.SelectedKeyState = false;
            this.lowerLimitButton.SelectedStringParameter = null;
            this.lowerLimitButton.Size = new System.Drawing.Size(153, 81);
            this.lowerLimitButton.SupplementalText = "(Supplemental)";
            this.lowerLimitButton.SupplementalText2 = "(Supplemental2)";
            this.lowerLimitButton.TabIndex = 2;
            this.lowerLimitButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.lowerLimitButton.UserEnabled = false;
            // 
            // SpectralFlatnessSelectTracePanel
            // 
            this.Controls.Add(this.flatnessButton);
            this.Controls.Add(this.upperLimitButton);
            this.Controls.Add(this.lowerLimitButton);
            this.Name = "SelectTracePanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "Marker Trace";
            this.ResumeLayout(false);
            this.HelpContext = 45716;

        }
        #endregion

        private Agilent.SA.AppCommon.OneOfNSelectionButton flatnessButton;
        private Agilent.SA.AppCommon.OneOfNSelectionButton upperLimitButton;
        private Agilent.SA.AppCommon.OneOfNSelectionButton lowerLimitButton;

        #region CUSTOMIZATIONS

        public Agilent.SA.AppCommon.OneOfNSelectionButton FlatnessButton
        {
            get { return flatnessButton; }
        }

        public Agilent.SA.AppCommon.OneOfNSelectionButton UpperLimitButton
        {
            get { return upperLimitButton; }
        }

        public Agilent.SA.AppCommon.OneOfNSelectionButton LowerLimitButton
        {
            get { return lowerLimitButton; }
        }

        public Agilent.SA.AppCommon.OneOfNButtonCollection SelectionButton
        {
            get { return m_selections; }
        }

        #endregion
    }
}
