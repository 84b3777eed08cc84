/*
 * Shows six stacked soft-key buttons, one per CISPR band preset, and turns each press into a write
 * of one fixed value to a shared enum parameter. InitializeComponent builds and lays out the
 * buttons first. The data constructor then calls BindData, which fetches the preset parameter from
 * the data dictionary and attaches one Click handler per button. The parameter field is the only
 * state the handlers share.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft panel for selecting a CISPR band preset.
    /// </summary>
    [DesignerCategory("")]
    public class CisprPresetPanel : SoftPanel
    {
        /// <summary>
        /// Data objects.
        /// </summary>
        private IEnumParameter m_CisprPreset;

        #region Constructors

        /// <summary>
        /// Default Constructor, for use by designer only
        /// </summary>
        public CisprPresetPanel()
        {
            // Builds only the buttons: no parameter is fetched and no Click handlers are attached,
            // so pressing a button here does nothing.
            InitializeComponent();                    
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public CisprPresetPanel(IDataDictionary data)                        
        {
            InitializeComponent();                  
            // Must come after InitializeComponent, because BindData subscribes to the button
            // fields, which stay null until that method creates them.
            BindData(data);
        }

        #endregion

        #region Data Setup Methods

        /// <summary>
        /// Initialize the panel data objects
        /// </summary>
        /// <param name="data"></param>
        private void BindData(IDataDictionary data)
        {
            // Every Click handler writes to this one parameter, so it is the only place where the
            // chosen preset leaves the panel.
            m_CisprPreset = data.SafeGet<IEnumParameter>(Names.CisprPreset);        
            m_CisprAButton.Click += CisprAButton_Click;
            m_CisprBButton.Click += CisprBButton_Click;
            m_CisprCButton.Click += CisprCButton_Click;
            m_CisprDButton.Click += CisprDButton_Click;
            m_CisprCDButton.Click += CisprCDButton_Click;
            m_CisprEButton.Click += CisprEButton_Click;
        }

        /// <summary>
        /// Each handler ignores sender and the event arguments and overwrites the parameter with
        /// its fixed preset, whatever value it held before.
        /// </summary>
        private void CisprAButton_Click(object sender, EventArgs e)
        {
            m_CisprPreset.Value = CisprPresets.CisprA;
        }
        private void CisprBButton_Click(object sender, EventArgs e)
        {
            m_CisprPreset.Value = CisprPresets.CisprB;
        }
        private void CisprCButton_Click(object sender, EventArgs e)
        {
            m_CisprPreset.Value = CisprPresets.CisprC;
        }
        private void CisprDButton_Click(object sender, EventArgs e)
        {
            m_CisprPreset.Value = CisprPresets.CisprD;
        }
        /// <summary>
        /// Example: pressing the "CISPR C/D" key, labelled 30 MHz - 1 GHz, assigns
        /// CisprPresets.CisprCD.
        /// </summary>
        private void CisprCDButton_Click(object sender, EventArgs e)
        {
            m_CisprPreset.Value = CisprPresets.CisprCD;
        }
        private void CisprEButton_Click(object sender, EventArgs e)
        {
            m_CisprPreset.Value = CisprPresets.CisprE;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Runs whether or not disposing is true, so the base panel always gets its own cleanup
            // call.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The buttons are placed 95 pixels apart, starting at y = 40 for A and ending at y = 515
        /// for E.
        /// </summary>
        private ImmediateActionButton m_CisprAButton;
        private ImmediateActionButton m_CisprBButton;
        private ImmediateActionButton m_CisprCButton;
        private ImmediateActionButton m_CisprDButton;
        private ImmediateActionButton m_CisprCDButton;
        private ImmediateActionButton m_CisprEButton;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-generated method required for setting up panel GUI controls
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CisprAButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_CisprBButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_CisprCButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_CisprDButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_CisprCDButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_CisprEButton = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.SuspendLayout();
            // 
            // CisprAButton
            // 
            this.m_CisprAButton.BoolEnabled = false;
            this.m_CisprAButton.BoolValue = false;
            this.m_CisprAButton.BranchContextInfo = null;
            this.m_CisprAButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
            this.m_CisprAButton.DataEnabled = false;
            this.m_CisprAButton.DataText = "DataText";
            this.m_CisprAButton.EnumEnabled = false;
            this.m_CisprAButton.EnumValue = null;
            this.m_CisprAButton.HelpContext = 4012;
            this.m_CisprAButton.Hint = "";
            this.m_CisprAButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_CisprAButton.LabelText1 = "CISPR A";
            this.m_CisprAButton.Location = new System.Drawing.Point(1, 40);
            this.m_CisprAButton.Name = "m_CisprAButton";
            this.m_CisprAButton.SelectedBooleanParameter = null;
            this.m_CisprAButton.SelectedDataParameter = null;
            this.m_CisprAButton.SelectedEnumParameter = null;
            this.m_CisprAButton.SelectedKeyState = false;
            this.m_CisprAButton.Size = new System.Drawing.Size(153, 81);
            this.m_CisprAButton.SupplementalText = "9 kHz - 150 kHz";
            this.m_CisprAButton.SupplementalText2 = "(Supplemental2)";
            this.m_CisprAButton.TabIndex = 5;
            this.m_CisprAButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CisprAButton.UserEnabled = false;
            // 
            // CisprBButton
            // 
            this.m_CisprBButton.BoolEnabled = false;
            this.m_CisprBButton.BoolValue = false;
            this.m_CisprBButton.BranchContextInfo = null;
            this.m_CisprBButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
            this.m_CisprBButton.DataEnabled = false;
            this.m_CisprBButton.DataText = "DataText";
            this.m_CisprBButton.EnumEnabled = false;
            this.m_CisprBButton.EnumValue = null;
            this.m_CisprBButton.HelpContext = 4012;
            this.m_CisprBButton.Hint = "";
            this.m_CisprBButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_CisprBButton.LabelText1 = "CISPR B";
            this.m_CisprBButton.Location = new System.Drawing.Point(1, 135);
            this.m_CisprBButton.Name = "m_CisprBButton";
            this.m_CisprBButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Option1;
            this.m_CisprBButton.SelectedBooleanParameter = null;
            this.m_CisprBButton.SelectedDataParameter = null;
            this.m_CisprBButton.SelectedEnumParameter = null;
            this.m_CisprBButton.SelectedKeyState = false;
            this.m_CisprBButton.Size = new System.Drawing.Size(153, 81);
            this.m_CisprBButton.SupplementalText = "150 kHz - 30 MHz";
            this.m_CisprBButton.SupplementalText2 = "(Supplemental2)";
            this.m_CisprBButton.TabIndex = 4;
            this.m_CisprBButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CisprBButton.UserEnabled = false;
            // 
            // CisprCButton
            // 
            this.m_CisprCButton.BoolEnabled = false;
            this.m_CisprCButton.BoolValue = false;
            this.m_CisprCButton.BranchContextInfo = null;
            this.m_CisprCButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
            this.m_CisprCButton.DataEnabled = false;
            this.m_CisprCButton.DataText = "DataText";
            this.m_CisprCButton.EnumEnabled = false;
            this.m_CisprCButton.EnumValue = null;
            this.m_CisprCButton.HelpContext = 4012;
            this.m_CisprCButton.Hint = "";
            this.m_CisprCButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_CisprCButton.LabelText1 = "CISPR C";
            this.m_CisprCButton.Location = new System.Drawing.Point(1, 230);
            this.m_CisprCButton.Name = "m_CisprCButton";
            this.m_CisprCButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Option2;
            this.m_CisprCButton.SelectedBooleanParameter = null;
            this.m_CisprCButton.SelectedDataParameter = null;
            this.m_CisprCButton.SelectedEnumParameter = null;
            this.m_CisprCButton.SelectedKeyState = false;
            this.m_CisprCButton.Size = new System.Drawing.Size(153, 81);
            this.m_CisprCButton.SupplementalText = "30 MHz - 300 MHz";
            this.m_CisprCButton.SupplementalText2 = "(Supplemental2)";
            this.m_CisprCButton.TabIndex = 3;
            this.m_CisprCButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CisprCButton.UserEnabled = false;
            // 
            // CisprDButton
            // 
            this.m_CisprDButton.BoolEnabled = false;
            this.m_CisprDButton.BoolValue = false;
            this.m_CisprDButton.BranchContextInfo = null;
            this.m_CisprDButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
            this.m_CisprDButton.DataEnabled = false;
            this.m_CisprDButton.DataText = "DataText";
            this.m_CisprDButton.EnumEnabled = false;
            this.m_CisprDButton.EnumValue = null;
            this.m_CisprDButton.HelpContext = 4012;
            this.m_CisprDButton.Hint = "";
            this.m_CisprDButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_CisprDButton.LabelText1 = "CISPR D";
            this.m_CisprDButton.Location = new System.Drawing.Point(1, 325);
            this.m_CisprDButton.Name = "m_CisprDButton";
            this.m_CisprDButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Option3;
            this.m_CisprDButton.SelectedBooleanParameter = null;
            this.m_CisprDButton.SelectedDataParameter = null;
            this.m_CisprDButton.SelectedEnumParameter = null;
            this.m_CisprDButton.SelectedKeyState = false;
            this.m_CisprDButton.Size = new System.Drawing.Size(153, 81);
            this.m_CisprDButton.SupplementalText = "300 MHz - 1 GHz";
            this.m_CisprDButton.SupplementalText2 = "(Supplemental2)";
            this.m_CisprDButton.TabIndex = 2;
            this.m_CisprDButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CisprDButton.UserEnabled = false;
            // 
            // CisprCDButton
            // 
            this.m_CisprCDButton.BoolEnabled = false;
            this.m_CisprCDButton.BoolValue = false;
            this.m_CisprCDButton.BranchContextInfo = null;
            this.m_CisprCDButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
            this.m_CisprCDButton.DataEnabled = false;
            this.m_CisprCDButton.DataText = "DataText";
            this.m_CisprCDButton.EnumEnabled = false;
            this.m_CisprCDButton.EnumValue = null;
            this.m_CisprCDButton.HelpContext = 4012;
            this.m_CisprCDButton.Hint = "";
            this.m_CisprCDButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_CisprCDButton.LabelText1 = "CISPR C/D";
            this.m_CisprCDButton.Location = new System.Drawing.Point(1, 420);
            this.m_CisprCDButton.Name = "m_CisprCDButton";
            this.m_CisprCDButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Option4;
            this.m_CisprCDButton.SelectedBooleanParameter = null;
            this.m_CisprCDButton.SelectedDataParameter = null;
            this.m_CisprCDButton.SelectedEnumParameter = null;
            this.m_CisprCDButton.SelectedKeyState = false;
            this.m_CisprCDButton.Size = new System.Drawing.Size(153, 81);
            this.m_CisprCDButton.SupplementalText = "30 MHz - 1 GHz";
            this.m_CisprCDButton.SupplementalText2 = "(Supplemental2)";
            this.m_CisprCDButton.TabIndex = 1;
            this.m_CisprCDButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CisprCDButton.UserEnabled = false;
            // 
            // CisprEButton
            // 
            this.m_CisprEButton.BoolEnabled = false;
            this.m_CisprEButton.BoolValue = false;
            this.m_CisprEButton.BranchContextInfo = null;
            this.m_CisprEButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
            this.m_CisprEButton.DataEnabled = false;
            this.m_CisprEButton.DataText = "DataText";
            this.m_CisprEButton.EnumEnabled = false;
            this.m_CisprEButton.EnumValue = null;
            this.m_CisprEButton.HelpContext = 4012;
            this.m_CisprEButton.Hint = "";
            this.m_CisprEButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            this.m_CisprEButton.LabelText1 = "CISPR E";
            this.m_CisprEButton.Location = new System.Drawing.Point(1, 515);
            this.m_CisprEButton.Name = "m_CisprEButton";
            this.m_CisprEButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.Option5;
            this.m_CisprEButton.SelectedBooleanParameter = null;
            this.m_CisprEButton.SelectedDataParameter = null;
            this.m_CisprEButton.SelectedEnumParameter = null;
            this.m_CisprEButton.SelectedKeyState = false;
            this.m_CisprEButton.Size = new System.Drawing.Size(153, 81);
            this.m_CisprEButton.SupplementalText = "1 GHz - 18 GHz";
            this.m_CisprEButton.SupplementalText2 = "(Supplemental2)";
            this.m_CisprEButton.TabIndex = 0;
            this.m_CisprEButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CisprEButton.UserEnabled = false;
            // 
            // CisprPresetPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_CisprEButton);
            this.Controls.Add(this.m_CisprCDButton);
            this.Controls.Add(this.m_CisprDButton);
            this.Controls.Add(this.m_CisprCButton);
            this.Controls.Add(this.m_CisprBButton);
            this.Controls.Add(this.m_CisprAButton);
            this.HelpContext = 4012;
            this.Name = "CisprPresetPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "CISPR Presets";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
