namespace Agilent.SA.Measurements
{
    partial class EmcStandardPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.m_noneButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_cisprButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_milButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_noneButton
            // 
            this.m_noneButton.BoolEnabled = false;
            this.m_noneButton.BoolValue = false;
            this.m_noneButton.BranchContextInfo = null;
            this.m_noneButton.DataEnabled = false;
            this.m_noneButton.DataText = "DataText";
            this.m_noneButton.EnumEnabled = false;
            this.m_noneButton.EnumValue = null;
            this.m_noneButton.HelpContext = 4011;
            this.m_noneButton.Hint = "";
            this.m_noneButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_noneButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
            this.m_noneButton.LabelText1 = "None";
            this.m_noneButton.Location = new System.Drawing.Point(1, 40);
            this.m_noneButton.Name = "m_noneButton";
            this.m_noneButton.SelectedBooleanParameter = null;
            this.m_noneButton.SelectedDataParameter = null;
            this.m_noneButton.SelectedEnumParameter = null;
            this.m_noneButton.SelectedKeyState = false;
            this.m_noneButton.SelectedStringParameter = null;
            this.m_noneButton.Size = new System.Drawing.Size(153, 81);
            this.m_noneButton.SupplementalText = "(Supplemental)";
            this.m_noneButton.SupplementalText2 = "(Supplemental2)";
            this.m_noneButton.TabIndex = 8;
            this.m_noneButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_noneButton.UserEnabled = false;
            // 
            // m_cisprButton
            // 
            this.m_cisprButton.BoolEnabled = false;
            this.m_cisprButton.BoolValue = false;
            this.m_cisprButton.BranchContextInfo = null;
            this.m_cisprButton.DataEnabled = false;
            this.m_cisprButton.DataText = "DataText";
            this.m_cisprButton.EnumEnabled = false;
            this.m_cisprButton.EnumValue = null;
            this.m_cisprButton.HelpContext = 4011;
            this.m_cisprButton.Hint = "";
            this.m_cisprButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_cisprButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
            this.m_cisprButton.LabelText1 = "CISPR";
            this.m_cisprButton.Location = new System.Drawing.Point(1, 135);
            this.m_cisprButton.Name = "m_cisprButton";
            this.m_cisprButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Middle;
            this.m_cisprButton.SelectedBooleanParameter = null;
            this.m_cisprButton.SelectedDataParameter = null;
            this.m_cisprButton.SelectedEnumParameter = null;
            this.m_cisprButton.SelectedKeyState = false;
            this.m_cisprButton.SelectedStringParameter = null;
            this.m_cisprButton.Size = new System.Drawing.Size(153, 81);
            this.m_cisprButton.SupplementalText = "(Supplemental)";
            this.m_cisprButton.SupplementalText2 = "(Supplemental2)";
            this.m_cisprButton.TabIndex = 9;
            this.m_cisprButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cisprButton.UserEnabled = false;
            // 
            // m_milButton
            // 
            this.m_milButton.BoolEnabled = false;
            this.m_milButton.BoolValue = false;
            this.m_milButton.BranchContextInfo = null;
            this.m_milButton.DataEnabled = false;
            this.m_milButton.DataText = "DataText";
            this.m_milButton.EnumEnabled = false;
            this.m_milButton.EnumValue = null;
            this.m_milButton.HelpContext = 4011;
            this.m_milButton.Hint = "";
            this.m_milButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_milButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.None;
            this.m_milButton.LabelText1 = "MIL";
            this.m_milButton.Location = new System.Drawing.Point(1, 230);
            this.m_milButton.Name = "m_milButton";
            this.m_milButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom;
            this.m_milButton.SelectedBooleanParameter = null;
            this.m_milButton.SelectedDataParameter = null;
            this.m_milButton.SelectedEnumParameter = null;
            this.m_milButton.SelectedKeyState = false;
            this.m_milButton.SelectedStringParameter = null;
            this.m_milButton.Size = new System.Drawing.Size(153, 81);
            this.m_milButton.SupplementalText = "(Supplemental)";
            this.m_milButton.SupplementalText2 = "(Supplemental2)";
            this.m_milButton.TabIndex = 10;
            this.m_milButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_milButton.UserEnabled = false;
            // 
            // EmcStandardPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_milButton);
            this.Controls.Add(this.m_cisprButton);
            this.Controls.Add(this.m_noneButton);
            this.HelpContext = 4011;
            this.Name = "EmcStandardPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.ResumeLayout(false);

        }

        #endregion

        private AppCommon.OneOfNSelectionButton m_noneButton;
        private AppCommon.OneOfNSelectionButton m_cisprButton;
        private AppCommon.OneOfNSelectionButton m_milButton;
    }
}
