/*
 * Provides a soft-key panel for choosing between importing a zone map and recalling masks, then
 * loads through the inherited save/recall service. The map and mask keys form a one-of-N group
 * held in the shared button list. Each click handler unselects every key in that list, selects its
 * own key, and records that key and its label as the current choice. On each activation, the mask
 * key is enabled only for the SEM and ACP measurements; otherwise a mask selection falls back to
 * the zone map. The Open override dispatches on the selected key and returns to the previous
 * panel.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstCommon;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    #region ImportPanel
    /// <summary>
    /// User interface for Import of the zone map and masks.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ImportPanel : ImportDataBasePanel
    {
        private System.ComponentModel.IContainer components;

        // Primary import input controls
		private Agilent.SA.AppCommon.OneOfNSelectionButton m_MapImportBtn;
		private Agilent.SA.AppCommon.OneOfNSelectionButton m_MaskImportBtn;

        private IApplication m_application;

        #region Constructor
        /// <summary>
        ///   Constructor.
        /// </summary>
        public ImportPanel(IDataDictionary data, IApplication app) : this(data)
        {
            // The chained private constructor runs first and builds and wires the controls. The
            // application stored here is read later by OnActiveContext.
            m_application = app;
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        private ImportPanel(IDataDictionary data) : base(data)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //  Organize the OneOfN buttons for control over data import
            ((ArrayList)m_oneOfNList).Clear();
            // The list is cleared and refilled with mask then map, and the base list is cleared
            // before being replaced, so the group holds only these two keys.
            m_oneOfNList.Add(m_MaskImportBtn);
			m_oneOfNList.Add(m_MapImportBtn); 
            base.OneOfNButtonList.Clear();
            base.OneOfNButtonList = (ArrayList)m_oneOfNList;

            // Make the zone map button selected by default
			m_MapImportBtn.KeyState = SoftKeyStates.Selected;
			// The zone map key starts selected, and the selected button and label text are set to
			// match it.
			m_selectedButton = m_MapImportBtn;
			m_selectedButtonText = m_MapImportBtn.LabelText1;

            ActiveContext += new EventHandler(OnActiveContext);
        }
        #endregion

        #region Disposer
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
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
            this.m_MapImportBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_MaskImportBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_selectedButton
            // 
            this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Selected;
            this.m_selectedButton.Name = "m_selectedButton";
            // 
            // m_MapImportBtn
            // 
            this.m_MapImportBtn.BoolEnabled = false;
            this.m_MapImportBtn.BoolValue = false;
            this.m_MapImportBtn.DataEnabled = false;
            this.m_MapImportBtn.DataText = "DataText";
            this.m_MapImportBtn.EnumEnabled = false;
            this.m_MapImportBtn.EnumValue = null;
            this.m_MapImportBtn.HelpContext = 20030;
            this.m_MapImportBtn.Hint = "";
            this.m_MapImportBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_MapImportBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unselected;
            this.m_MapImportBtn.LabelText1 = "Zone Map";
            this.m_MapImportBtn.Location = new System.Drawing.Point(1, 515);
            this.m_MapImportBtn.Name = "m_MapImportBtn";
            this.m_MapImportBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.FifthFromTop;
            this.m_MapImportBtn.SelectedBooleanParameter = null;
            this.m_MapImportBtn.SelectedDataParameter = null;
            this.m_MapImportBtn.SelectedEnumParameter = null;
            this.m_MapImportBtn.SelectedKeyState = false;
            this.m_MapImportBtn.SupplementalText = "(Import)";
            this.m_MapImportBtn.SupplementalText2 = "(Supplemental2)";
            this.m_MapImportBtn.TabIndex = 8;
            this.m_MapImportBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MapImportBtn.UserEnabled = false;
            this.m_MapImportBtn.Click += new System.EventHandler(this.ZoneMapBtnClick);
            //
            // m_MaskImportBtn
            //
            this.m_MaskImportBtn.BoolEnabled = false;
            this.m_MaskImportBtn.BoolValue = false;
            this.m_MaskImportBtn.DataEnabled = false;
            this.m_MaskImportBtn.DataText = "DataText";
            this.m_MaskImportBtn.EnumEnabled = false;
            this.m_MaskImportBtn.EnumValue = null;
            this.m_MaskImportBtn.HelpContext = 20009;
            this.m_MaskImportBtn.Hint = "";
            this.m_MaskImportBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_MaskImportBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unselected;
            this.m_MaskImportBtn.LabelText1 = "Mask";
            this.m_MaskImportBtn.Location = new System.Drawing.Point(1, 420);
            this.m_MaskImportBtn.Name = "m_MaskImportBtn";
            this.m_MaskImportBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.FourthFromTop;
            this.m_MaskImportBtn.SelectedBooleanParameter = null;
            this.m_MaskImportBtn.SelectedDataParameter = null;
            this.m_MaskImportBtn.SelectedEnumParameter = null;
            this.m_MaskImportBtn.SelectedKeyState = false;
            this.m_MaskImportBtn.SupplementalText = "(Import)";
            this.m_MaskImportBtn.SupplementalText2 = "(Supplemental2)";
            this.m_MaskImportBtn.TabIndex = 8;
            this.m_MaskImportBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MaskImportBtn.UserEnabled = false;
            this.m_MaskImportBtn.Click += new System.EventHandler(this.MaskBtnClick);
            //
            // ImportPanel
            //
            this.Controls.Add(this.m_MaskImportBtn);
            this.Controls.Add(this.m_MapImportBtn);
            this.Name = "ImportPanel";
            this.Size = new System.Drawing.Size(156, 704);
            this.Title = "Import Data";

            this.Controls.SetChildIndex(this.m_MaskImportBtn, 0);
            this.Controls.SetChildIndex(this.m_MapImportBtn, 0);
            this.Controls.SetChildIndex(this.m_open, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handling
        private void OnActiveContext(object sender, EventArgs e)
        {
            IMeasurement currMeas = m_application.CurrentMeasurement;
            // Measurements are compared by reference with the ones the application returns for SEM
            // and ACP.
            if (currMeas == m_application.GetMeasurement("SEM") || currMeas == m_application.GetMeasurement("ACP"))
                m_MaskImportBtn.Enabled = true;
            else
            {
                m_MaskImportBtn.Enabled = false;
                // A disabled mask key cannot remain the current choice, so the selection moves to
                // the zone map key.
                if (m_selectedButton == m_MaskImportBtn)
                {
                    m_MapImportBtn.KeyState = SoftKeyStates.Selected;
			        m_selectedButton = m_MapImportBtn;
			        m_selectedButtonText = m_MapImportBtn.LabelText1;
                }
            }
        }

        /// <summary>
        /// The map key is tested first, so it wins if both keys read Selected. A map is imported as
        /// the MapXML container type, while masks go through RecallPresetMaskFile with "masks".
        /// Without a save/recall service nothing loads, but the panel still steps back.
        /// </summary>
        protected override void OnClickOpen(object sender, EventArgs e)
        {
            //Inform file manager of selected file for load
            if (m_saveRecallService != null && m_MapImportBtn.KeyState == SoftKeyStates.Selected)
                m_saveRecallService.ImportDataFromFile(Agilent.SA.Serialize.DataContainerType.MapXML, 0);
            else if (m_saveRecallService != null && m_MaskImportBtn.KeyState == SoftKeyStates.Selected)
                m_saveRecallService.RecallPresetMaskFile("masks");
            
            SoftPanelContainer sp = ParentControl as SoftPanelContainer;
            if (sp != null)
                sp.Previous();
        }

        /// <summary>
        /// Changes selected button to Map Import Button.
        /// </summary>
        private void ZoneMapBtnClick(object sender, System.EventArgs e)
        {
            m_selectedButton = m_MapImportBtn;
            // Unselecting every key in the group first leaves only the zone map key selected;
            // MaskBtnClick does the same for the mask key.
            foreach (object o in (ArrayList)m_oneOfNList)
            {
                OneOfNSelectionButton b = o as OneOfNSelectionButton;
                if (b != null)
                    b.KeyState = SoftKeyStates.Unselected;
            }
            m_MapImportBtn.KeyState = SoftKeyStates.Selected;
            m_selectedButtonText = m_MapImportBtn.LabelText1;
        }

        /// <summary>
        /// Changes selected button to Mask Import Button.
        /// </summary>
        private void MaskBtnClick(object sender, System.EventArgs e)
        {
            m_selectedButton = m_MaskImportBtn;
            foreach (object o in (ArrayList)m_oneOfNList)
            {
                OneOfNSelectionButton b = o as OneOfNSelectionButton;
                if (b != null)
                    b.KeyState = SoftKeyStates.Unselected;
            }
            m_MaskImportBtn.KeyState = SoftKeyStates.Selected;
            m_selectedButtonText = m_MaskImportBtn.LabelText1;
        }
        #endregion
    }
    #endregion
}
