/*
 * Adds an ISDB-Tmm Config soft key to the digital video export menu and sends its selection into a
 * TV front-end setup export. Clicking the key sets the shared m_dataFileType to TvFrontEndSetup.
 * UpdateDataFileTypeSelectKey runs the base version first, then latches the key and copies its
 * first label into m_selectedButtonText. Each time the panel becomes active, the key is shown, but
 * it is enabled only for the EVM measurement with Radio Std set to ISDBT. On Save As, a
 * TvFrontEndSetup selection exports the ISDBTSAM container with the SAM setup extension, and then
 * the base save logic runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for ISDB-T Export Panel.
    /// </summary>
    [DesignerCategory("")]
    public class ISDBExportPanel : DigitalVideoCommonExportPanel
    {
        /// <summary>
        ///  ISDB-T SAM configuration Button.
        /// </summary>
        private OneOfNSelectionButton m_TmmConfigBtn;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The data dictionary to use with this panel.</param>
        /// <param name="application">The application to use.</param>
        public ISDBExportPanel(IDataDictionary data, IApplication application)
            : base(data, application)
        {
            InitializeComponent();
            // The guard keeps the constructor from adding the key to the one-of-N group a second
            // time if the base constructor already put it there.
            if (!m_oneOfNList.Contains(m_TmmConfigBtn))
            {
                m_oneOfNList.Add(m_TmmConfigBtn);
            }
            m_TmmConfigBtn.Click += new EventHandler(TmmConfigBtn_Click);

            this.ActiveContext += new EventHandler(OnActiveContext);
            this.InActiveContext += new EventHandler(OnInactiveContext);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Flag to indicate that Dispose() is explicitly being called</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TmmConfigBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_TmmConfigBtn
            // 
            this.m_TmmConfigBtn.BoolEnabled = false;
            this.m_TmmConfigBtn.BoolValue = false;
            this.m_TmmConfigBtn.BranchContextInfo = null;
            this.m_TmmConfigBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Latch;
            this.m_TmmConfigBtn.DataEnabled = false;
            this.m_TmmConfigBtn.DataText = "DataText";
            this.m_TmmConfigBtn.EnumEnabled = false;
            this.m_TmmConfigBtn.EnumValue = null;
            this.m_TmmConfigBtn.HelpContext = -1;
            this.m_TmmConfigBtn.Hint = "";
            this.m_TmmConfigBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Active;
            this.m_TmmConfigBtn.LabelText1 = "ISDB-Tmm";
            this.m_TmmConfigBtn.LabelText2 = "Config";
            this.m_TmmConfigBtn.Location = new System.Drawing.Point(1, 420);
            this.m_TmmConfigBtn.Name = "m_TmmConfigBtn";
            this.m_TmmConfigBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.Five;
            this.m_TmmConfigBtn.SelectedBooleanParameter = null;
            this.m_TmmConfigBtn.SelectedDataParameter = null;
            this.m_TmmConfigBtn.SelectedEnumParameter = null;
            this.m_TmmConfigBtn.SelectedKeyState = false;
            this.m_TmmConfigBtn.SelectedStringParameter = null;
            this.m_TmmConfigBtn.Size = new System.Drawing.Size(153, 81);
            this.m_TmmConfigBtn.SupplementalText = "(Supplemental)";
            this.m_TmmConfigBtn.SupplementalText2 = "(Supplemental2)";
            this.m_TmmConfigBtn.TabIndex = 1;
            this.m_TmmConfigBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_TmmConfigBtn.UserEnabled = true;
            this.m_TmmConfigBtn.HelpContext = 40266;
            // 
            // ISDBExportPanel
            // 
            this.Controls.Add(m_TmmConfigBtn);
            this.Name = "ISDBExportPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Controls.SetChildIndex(m_TmmConfigBtn, 0);
            this.ResumeLayout(false);
        }

        // event handler for m_TmmConfigBtn's click.
        private void TmmConfigBtn_Click(object sender, EventArgs e)
        {
            m_dataFileType = DataFileType.TvFrontEndSetup;
            UpdateDataFileTypeSelectKey();
        }

        /// <summary>
        /// Update the appropriate select key to display selected file type.
        /// </summary>
        protected override void UpdateDataFileTypeSelectKey()
        {
            // The base update runs first, so the latched state and label set below are applied
            // after it.
            base.UpdateDataFileTypeSelectKey();
            // Only a TvFrontEndSetup selection touches this key; for any other file type the base
            // update alone decides the select key.
            if (m_dataFileType == DataFileType.TvFrontEndSetup)
            {
                m_TmmConfigBtn.KeyState = SoftKeyStates.LatchedActive;
                m_selectedButtonText = m_TmmConfigBtn.LabelText1;
            }

        }

        /// <summary>
        /// Implementation for "Save" key's click.
        /// </summary>
        /// <param name="sender">The argument is not used.</param>
        /// <param name="e">The argument is not used.</param>
        protected override void OnClickSaveAs(System.Object sender, System.EventArgs e)
        {
            // export data file with correct file extension based on selected file type.
            if (m_saveRecallService != null && m_dataFileType == DataFileType.TvFrontEndSetup)
            {
                // The extension is passed as the integer value of the enum member.
                m_saveRecallService.ExportAsDataToFile(DataContainerType.ISDBTSAM, (int)DataFileTypeExtension.ISDBTSAMSetupExtension);
            }

            // The base save is called whichever branch above was taken.
            base.OnClickSaveAs(sender, e);
        }
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            m_TmmConfigBtn.Visible = true;
            m_oneOfNList.Add(m_TmmConfigBtn);

            // The measurement name and the Radio Std value are read again on each activation, so a
            // change of measurement or standard between activations shows in whether the key is
            // enabled.
            if (m_application.CurrentMeasurement.Name == "EVM"
                && m_application.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                m_TmmConfigBtn.Enabled = true;
                m_TmmConfigBtn.Click += new System.EventHandler(this.TmmConfigBtn_Click);
            }
            else
            {
                m_TmmConfigBtn.Enabled = false;
            }

            // Refreshing the select key last lets a TvFrontEndSetup selection kept from before
            // show as latched again.
            UpdateDataFileTypeSelectKey();
        }

        /// <summary>
        /// Exposes the key so code outside the panel can reach it.
        /// </summary>
        public OneOfNSelectionButton TmmConfigBtn
        {
            get { return m_TmmConfigBtn; }
        }
    }
}
