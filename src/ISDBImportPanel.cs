/*
 * Adds an ISDB-Tmm Config soft key to the digital video import menu and sends its selection into a
 * TV front-end setup import. The Radio Std parameter gates every step. The key selects
 * TvFrontEndSetup, the key latches, and Open imports the ISDBTSAM container only while that
 * parameter equals ISDBT. A value-changed handler on the parameter is attached when the panel or
 * its previous context becomes active. It is removed when either goes inactive or when the panel
 * is disposed. If the standard leaves ISDBT while TvFrontEndSetup is selected, the handler falls
 * back to the channel plan table key.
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
    /// Summary description for ISDB-T Import Panel.
    /// </summary>
    [DesignerCategory("")]
    public class ISDBImportPanel : DigitalVideoCommonImportPanel
    {
        /// <summary>
        ///  ISDB-T SAM configuration Button.
        /// </summary>
        private OneOfNSelectionButton m_TmmConfigBtn;

        /// <summary>
        /// Cached by the constructor so that the same parameter object is used when attaching and
        /// removing the value-changed handler.
        /// </summary>
        private IEnumParameter m_RadioStd;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The data dictionary to use with this panel.</param>
        /// <param name="application">The application to use.</param>
        public ISDBImportPanel(IDataDictionary data, IApplication application)
            : base(data, application)
        {
            InitializeComponent();
            if (!m_oneOfNList.Contains(m_TmmConfigBtn))
            {
                m_oneOfNList.Add(m_TmmConfigBtn);
            }

            m_RadioStd = m_application.DataDictionary.SafeGet<IEnumParameter>("Radio Std");
            m_TmmConfigBtn.Click += new System.EventHandler(this.TmmConfigBtn_Click);

            // Both activation events go to one handler and both inactive events go to the other,
            // so the Radio Std subscription is paired on each path.
            ActiveContext += new EventHandler(OnActiveContext);
            ActivePreviousContext += new EventHandler(OnActiveContext);
            InActiveContext += new EventHandler(OnInActiveContext);
            InActivePreviousContext += new EventHandler(OnInActiveContext);
        }

        void OnInActiveContext(object sender, EventArgs e)
        {
            // Removing a handler that is not attached does nothing, so going inactive twice is
            // harmless.
            m_RadioStd.AfterValueChanged -= new EventHandler(RadioStd_ValueChanged);
        }

        void RadioStd_ValueChanged(object sender, EventArgs e)
        {
            // Only a move away from ISDBT matters here, and a change to ISDBT leaves the selection
            // as it is. Example: with TvFrontEndSetup selected and the standard switched away from
            // ISDBT, the type becomes ChannelPlanTable. The channel plan key is then latched, and
            // its label becomes the selected text.
            if (!m_RadioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                if (m_dataFileType == DataFileType.TvFrontEndSetup)
                {
                    m_dataFileType = DataFileType.ChannelPlanTable;
                    m_ChanPlanBtn.KeyState = SoftKeyStates.LatchedActive;
                    m_selectedButton = m_ChanPlanBtn;
                    m_selectedButtonText = m_ChanPlanBtn.LabelText1;
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Flag to indicate that Dispose() is explicitly being called</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handler is removed here as well, in case the panel is disposed while it is
                // still subscribed.
                m_RadioStd.AfterValueChanged -= new EventHandler(RadioStd_ValueChanged);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DVBImportPanel));
            this.m_TmmConfigBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            // 
            // m_TmmConfigBtn
            // 
            this.m_TmmConfigBtn.BoolEnabled = false;
            this.m_TmmConfigBtn.BoolValue = false;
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
            this.m_TmmConfigBtn.SupplementalText = "(Supplemental)";
            this.m_TmmConfigBtn.SupplementalText2 = "(Supplemental2)";
            this.m_TmmConfigBtn.TabIndex = 1;
            this.m_TmmConfigBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_TmmConfigBtn.UserEnabled = true;
            this.m_TmmConfigBtn.HelpContext = 40267;
            // 
            // ISDBImportPanel
            // 
            this.Controls.Add(m_TmmConfigBtn);
            this.Name = "ISDBImportPanel";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(m_TmmConfigBtn, 0);
            this.ResumeLayout(false);
        }

        // event handler for m_TmmConfigBtn's click.
        private void TmmConfigBtn_Click(object sender, EventArgs e)
        {
            // With any other standard the click leaves the file type and the selected button
            // unchanged and only refreshes the select key.
            if (m_application.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                m_dataFileType = DataFileType.TvFrontEndSetup;
                m_selectedButton = m_TmmConfigBtn;
            }
            UpdateDataFileTypeSelectKey();
        }

        /// <summary>
        /// Update the appropriate select key to display selected file type.
        /// </summary>
        protected override void UpdateDataFileTypeSelectKey()
        {
            base.UpdateDataFileTypeSelectKey();
            // Both conditions are checked so that a TvFrontEndSetup type left over from before
            // cannot latch the key when the standard is not ISDBT.
            if ((m_dataFileType == DataFileType.TvFrontEndSetup) && m_application.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                m_TmmConfigBtn.KeyState = SoftKeyStates.LatchedActive;
                m_selectedButtonText = m_TmmConfigBtn.LabelText1;
            }
        }

        /// <summary>
        /// Implementation for "Open" key's click.
        /// </summary>
        /// <param name="sender">The argument is not used.</param>
        /// <param name="e">The argument is not used.</param>
        protected override void OnClickOpen(System.Object sender, System.EventArgs e)
        {
            // While help mode is on, the click opens nothing, not even through the base open.
            if (AppHelpProvider.State)
            {
                return;
            }
            // import data file with correct file extension based on selected file type.
            if (m_saveRecallService != null && m_dataFileType == DataFileType.TvFrontEndSetup && m_application.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                // The import runs only for a TvFrontEndSetup selection under ISDBT, and the base
                // open is still called on every path past the help check.
                m_saveRecallService.ImportDataFromFile(DataContainerType.ISDBTSAM, (int)DataFileTypeExtension.ISDBTSAMSetupExtension);
            }

            base.OnClickOpen(sender, e);
        }

        protected override void OnActiveContext(object sender, System.EventArgs e)
        {
            base.OnActiveContext(sender, e);
            // Attached after the base activation and matched by the removal in OnInActiveContext.
            m_RadioStd.AfterValueChanged += new EventHandler(RadioStd_ValueChanged);

            // The measurement name and the Radio Std value are read again on each activation, so a
            // change of either between activations decides whether the key is enabled.
            if (m_application.CurrentMeasurement.Name == "EVM"
                && m_application.DataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT))
            {
                m_TmmConfigBtn.Enabled = true;
            }
            else
            {
                m_TmmConfigBtn.Enabled = false;
            }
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
