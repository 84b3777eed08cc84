/*
 * Offers a save-sequence panel with two mutually exclusive keys: one saves the analyzer sequence,
 * the other saves the source and analyzer sequences together. Each click handler clears the other
 * keys in the shared m_oneOfNList, records the chosen button and sets the file type to a sequence
 * file. Pressing Open turns the selected keys into two flags for ExportSequenceToFile, then steps
 * back through the parent SoftPanelContainer, going further back when the export succeeds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Instrument.Common;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Summary description for FlexCapSaveSequencePanel.
    /// </summary>
    [DesignerCategory("")]
    public class FlexCapSaveSequencePanel : SaveSequencePanel
    {
        #region Member Data

        OneOfNSelectionButton m_saveAnalyzerSeq;
        OneOfNSelectionButton m_saveAnalyzerAndSourceSeq;
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor

        public FlexCapSaveSequencePanel() : base()
        {
            // InitializeComponent creates both buttons, so it must run before they are added to
            // m_oneOfNList.
            InitializeComponent();
            // Now populate the exclusion list.
            m_oneOfNList.Add(m_saveAnalyzerSeq);
            m_oneOfNList.Add(m_saveAnalyzerAndSourceSeq);
            // These help contexts replace the -1 that InitializeComponent gives each button.
            HelpContext = 3636;
            this.m_saveAnalyzerSeq.HelpContext = 3638;
            this.m_saveAnalyzerAndSourceSeq.HelpContext = 3639;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_saveAnalyzerSeq = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_saveAnalyzerAndSourceSeq = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_saveAnalyzerSeq.BoolEnabled = false;
            this.m_saveAnalyzerSeq.BoolValue = false;
            this.m_saveAnalyzerSeq.BranchContextInfo = null;
            this.m_saveAnalyzerSeq.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.GroupTop;
            this.m_saveAnalyzerSeq.DataEnabled = false;
            this.m_saveAnalyzerSeq.DataText = "DataText";
            this.m_saveAnalyzerSeq.EnumEnabled = false;
            this.m_saveAnalyzerSeq.EnumValue = null;
            this.m_saveAnalyzerSeq.HelpContext = -1;
            this.m_saveAnalyzerSeq.Hint = "";
            this.m_saveAnalyzerSeq.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_saveAnalyzerSeq.LabelText1 = "Analyzer";
            this.m_saveAnalyzerSeq.LabelText2 = "Sequence";
            this.m_saveAnalyzerSeq.Name = "m_saveAnalyzerSeq";
            this.m_saveAnalyzerSeq.SelectedBooleanParameter = null;
            this.m_saveAnalyzerSeq.SelectedDataParameter = null;
            this.m_saveAnalyzerSeq.SelectedEnumParameter = null;
            this.m_saveAnalyzerSeq.SelectedKeyState = false;
            this.m_saveAnalyzerSeq.SelectedStringParameter = null;
            this.m_saveAnalyzerSeq.Text = "ImmActBtnSaveAnalyzerSequence";
            this.m_saveAnalyzerSeq.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_saveAnalyzerSeq.UserEnabled = false;
            this.m_saveAnalyzerSeq.Visible = true;
            this.m_saveAnalyzerSeq.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom0;
            this.m_saveAnalyzerSeq.Click += new System.EventHandler(this.OnClickAnalyzerSequence);
            this.m_saveAnalyzerAndSourceSeq.BoolEnabled = false;
            this.m_saveAnalyzerAndSourceSeq.BoolValue = false;
            this.m_saveAnalyzerAndSourceSeq.BranchContextInfo = null;
            this.m_saveAnalyzerAndSourceSeq.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.GroupBottom;
            this.m_saveAnalyzerAndSourceSeq.DataEnabled = false;
            this.m_saveAnalyzerAndSourceSeq.DataText = "DataText";
            this.m_saveAnalyzerAndSourceSeq.EnumEnabled = false;
            this.m_saveAnalyzerAndSourceSeq.EnumValue = null;
            this.m_saveAnalyzerAndSourceSeq.HelpContext = -1;
            this.m_saveAnalyzerAndSourceSeq.Hint = "";
            this.m_saveAnalyzerAndSourceSeq.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.m_saveAnalyzerAndSourceSeq.LabelText1 = "Source and";
            this.m_saveAnalyzerAndSourceSeq.LabelText2 = "Analyzer";
            this.m_saveAnalyzerAndSourceSeq.LabelText3 = "Sequence";
            this.m_saveAnalyzerAndSourceSeq.Name = "m_saveAnalyzerAndSourceSeq";
            this.m_saveAnalyzerAndSourceSeq.SelectedBooleanParameter = null;
            this.m_saveAnalyzerAndSourceSeq.SelectedDataParameter = null;
            this.m_saveAnalyzerAndSourceSeq.SelectedEnumParameter = null;
            this.m_saveAnalyzerAndSourceSeq.SelectedKeyState = false;
            this.m_saveAnalyzerAndSourceSeq.SelectedStringParameter = null;
            this.m_saveAnalyzerAndSourceSeq.Text = "ImmActBtnSaveAnalyzerAndSourceSequence";
            this.m_saveAnalyzerAndSourceSeq.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_saveAnalyzerAndSourceSeq.UserEnabled = false;
            this.m_saveAnalyzerAndSourceSeq.Visible = true;
            this.m_saveAnalyzerAndSourceSeq.Position = Agilent.SA.AppCommon.SoftKeyPosition.Bottom1;
            this.m_saveAnalyzerAndSourceSeq.Click += new System.EventHandler(this.OnClickAnalyzerAndSourceSequence);
            this.Controls.Add(this.m_saveAnalyzerSeq);
            this.Controls.Add(this.m_saveAnalyzerAndSourceSeq);
            this.Name = "SaveSequencePanel";

            this.ResumeLayout(false);

        }
        #endregion

        #region OnClickOpen
        /// <summary>
        /// Nothing happens while AppHelpProvider.State is set. Otherwise the first three entries of
        /// m_oneOfNList are read as the analyzer, source and combined keys. The analyzer flag is
        /// set when analyzer or combined is selected, and the source flag when source or combined
        /// is selected. For example, selecting only the combined key gives
        /// ExportSequenceToFile(true, true); selecting only the analyzer key gives (true, false).
        /// </summary>
        protected override void OnClickOpen(object sender, System.EventArgs e)
        {
            bool ok = false;

            // based on the selected sequence save type, be sure to prompt for only the 
            // analyzer or the anaylzer and source sequence saves.  No need to prompt
            // for the source sequence alone.
            if (!AppHelpProvider.State)
            {
                bool analyzerSequenceSaved = false;
                bool sourceSequenceSaved = false;

                SoftKey analyzerSequence = m_oneOfNList[0] as SoftKey;
                SoftKey sourceSequence = m_oneOfNList[1] as SoftKey;
                SoftKey bothSequences = m_oneOfNList[2] as SoftKey;

                // was analyzer and source or analyzer sequence clicked
                if (analyzerSequence.SelectedKeyState || bothSequences.SelectedKeyState)
                {
                    analyzerSequenceSaved = true;
                }

                // was analyzer and source sequence clicked
                if (sourceSequence.SelectedKeyState || bothSequences.SelectedKeyState)
                {
                    sourceSequenceSaved = true;
                }

                // Without a save/recall service, ok stays false, so the navigation below stops at
                // the save panel.
                if (m_saveRecallService != null)
                    ok = m_saveRecallService.ExportSequenceToFile(analyzerSequenceSaved, sourceSequenceSaved);

                // When ParentControl is not a SoftPanelContainer, no navigation happens. Otherwise
                // the panel backs out past the filename entry panel if that is current, then to
                // the save panel. On success it goes two more steps toward the File menu, for up
                // to four steps back in all.
                SoftPanelContainer panel = ParentControl as SoftPanelContainer;
                if (panel != null)
                {
                    // exit from the filename entry panel
                    if (panel.CurrentContext is FileDirectoryNameEntryPanel)
                        panel.Previous();

                    // return to the save panel
                    panel.Previous();

                    if (ok)
                    {
                        // if OK, return to the File menu          
                        panel.Previous();
                        panel.Previous();
                    }
                }
            }
        }
        #endregion

        #region Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // UpdateButtonState runs on every repaint, after the base class has painted.
            UpdateButtonState();
        }
        #endregion

        #region OnClickAnalyzerSequence
        /// <summary>
        /// Deselects and re-enables every other SoftKey in m_oneOfNList, skipping entries that are
        /// not SoftKey and leaving this key's own state as it is. It then stores this key as
        /// m_selectedButton. OnClickAnalyzerAndSourceSequence does the same for the other key.
        /// </summary>
        private void OnClickAnalyzerSequence(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_oneOfNList.Count; i++)
            {
                SoftKey key = m_oneOfNList[i] as SoftKey;
                if (key != null && !key.Equals(m_saveAnalyzerSeq))
                {
                    key.SelectedKeyState = false;
                    key.KeyState = SoftKeyStates.Enabled;
                }
            }

            m_selectedButton = m_saveAnalyzerSeq;

            // All MeasurementData files are SEQ type
            m_dataFileType = DataFileType.SequenceFile;
        }

        #endregion

        #region OnClickAnalyzerAndSourceSequence
        private void OnClickAnalyzerAndSourceSequence(object sender, System.EventArgs e)
        {
            for (int i = 0; i < m_oneOfNList.Count; i++)
            {
                SoftKey key = m_oneOfNList[i] as SoftKey;
                if (key != null && !key.Equals(m_saveAnalyzerAndSourceSeq))
                {
                    key.SelectedKeyState = false;
                    key.KeyState = SoftKeyStates.Enabled;
                }
            }

            m_selectedButton = m_saveAnalyzerAndSourceSeq;

            // All MeasurementData files are SEQ type
            m_dataFileType = DataFileType.SequenceFile;
        }
        #endregion
    }
}
