/*
 * Provides a soft-key panel for choosing whether measurement results or the zone map are exported
 * as data files, then exports through the inherited save/recall service. The two selection keys
 * form a one-of-N group. Each click handler unselects every key in the shared list, selects its
 * own key, and records that key and its label as the current choice. The Save As override reads
 * which key is selected to pick the data container type, then returns to the previous panel.
 * Whenever the panel becomes the active context, the results key's help context is refreshed for
 * the current measurement.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;


namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    #region ExportPanel
    /// <summary>
    /// User interface for Export of measurement results and the zone map.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ExportPanel : ExportDataBasePanel
    {
        private System.ComponentModel.Container components = null;

        // Primary export input controls
        private OneOfNSelectionButton m_measResultBtn;
        private OneOfNSelectionButton m_MapExportButton;
        /// <summary>
        /// Read only in OnActiveContext, to get the SCPI name of the measurement that is current
        /// when the panel activates.
        /// </summary>
        private IApplication m_application;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExportPanel(IDataDictionary data, IApplication app):base(data)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            m_application = app;
            //  Organize the OneOfN buttons for control over which data gets exported.
            m_oneOfNList.Add(m_measResultBtn);
            m_oneOfNList.Add(m_MapExportButton); 
            // Both keys are added first so the list handed to the base class holds the whole
            // group.
            base.OneOfNButtonList = (ArrayList)m_oneOfNList;

            // Make Amp corr selection button invisible, prevent amp corr export since invisible.
            m_ampcorSelectBranchBtn.Visible = false;

            // Zone map export is the default choice. The selected button, its key state and its
            // label text are set together, the same three values the click handlers keep in step.
            m_selectedButton = m_MapExportButton;
            m_MapExportButton.KeyState = SoftKeyStates.Selected;
            m_selectedButtonText = m_MapExportButton.LabelText1;

            m_measResultBtn.HelpContext = m_measResHelpContext;

            ActiveContext += new EventHandler(OnActiveContext);

        }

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

        #region Component Designer generated code
        /// <summary>
        /// This method is explicitly contained here for Windows.Forms Designer support only and may not be modified.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExportPanel));
            this.m_measResultBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_MapExportButton = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_selectedButton
            // 
            this.m_selectedButton.Enabled = (bool)(resources.GetObject("m_selectedButton.Enabled"));
            this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Selected;
            this.m_selectedButton.Name = "m_selectedButton";
            this.m_selectedButton.Visible = (bool)(resources.GetObject("m_selectedButton.Visible"));
            // 
            // m_saveAs
            // 
            this.m_saveAs.Location = ((System.Drawing.Point)(resources.GetObject("m_saveAs.Location")));
            this.m_saveAs.Name = "m_saveAs";
            this.m_saveAs.Position = Agilent.SA.AppCommon.SoftKeyPosition.SixthFromTop;
            //
            // m_measResultBtn
            // 
            this.m_measResultBtn.AccessibleDescription = resources.GetString("m_measResultBtn.AccessibleDescription");
            this.m_measResultBtn.AccessibleName = resources.GetString("m_measResultBtn.AccessibleName");
            this.m_measResultBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_measResultBtn.Anchor")));
            this.m_measResultBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_measResultBtn.BackgroundImage")));
            this.m_measResultBtn.BoolEnabled = false;
            this.m_measResultBtn.BoolValue = false;
            this.m_measResultBtn.DataEnabled = false;
            this.m_measResultBtn.DataText = "DataText";
            this.m_measResultBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_measResultBtn.Dock")));
            this.m_measResultBtn.Enabled = (bool)(resources.GetObject("m_measResultBtn.Enabled"));
            this.m_measResultBtn.EnumEnabled = false;
            this.m_measResultBtn.EnumValue = null;
            this.m_measResultBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_measResultBtn.FlatStyle")));
            this.m_measResultBtn.Font = ((System.Drawing.Font)(resources.GetObject("m_measResultBtn.Font")));
            this.m_measResultBtn.HelpContext = -1;
            this.m_measResultBtn.Hint = "";
            this.m_measResultBtn.Image = ((System.Drawing.Image)(resources.GetObject("m_measResultBtn.Image")));
            this.m_measResultBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_measResultBtn.ImageAlign")));
            this.m_measResultBtn.ImageIndex = ((int)(resources.GetObject("m_measResultBtn.ImageIndex")));
            this.m_measResultBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_measResultBtn.ImeMode")));
            this.m_measResultBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unselected;
            this.m_measResultBtn.LabelText1 = resources.GetString("m_measResultBtn.LabelText1");
            this.m_measResultBtn.LabelText2 = resources.GetString("m_measResultBtn.LabelText2");
            this.m_measResultBtn.LabelText3 = resources.GetString("m_measResultBtn.LabelText3");
            this.m_measResultBtn.Location = ((System.Drawing.Point)(resources.GetObject("m_measResultBtn.Location")));
            this.m_measResultBtn.Name = "m_measResultBtn";
            this.m_measResultBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.ThirdFromTop;
            this.m_measResultBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_measResultBtn.RightToLeft")));
            this.m_measResultBtn.SelectedBooleanParameter = null;
            this.m_measResultBtn.SelectedDataParameter = null;
            this.m_measResultBtn.SelectedEnumParameter = null;
            this.m_measResultBtn.SelectedKeyState = false;
            this.m_measResultBtn.Size = ((System.Drawing.Size)(resources.GetObject("m_measResultBtn.Size")));
            this.m_measResultBtn.SupplementalText = resources.GetString("m_measResultBtn.SupplementalText");
            this.m_measResultBtn.SupplementalText2 = resources.GetString("m_measResultBtn.SupplementalText2");
            this.m_measResultBtn.TabIndex = ((int)(resources.GetObject("m_measResultBtn.TabIndex")));
            this.m_measResultBtn.Text = resources.GetString("m_measResultBtn.Text");
            this.m_measResultBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_measResultBtn.TextAlign")));
            this.m_measResultBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_measResultBtn.UserEnabled = false;
            this.m_measResultBtn.Visible = (bool)(resources.GetObject("m_measResultBtn.Visible"));
            this.m_measResultBtn.Click += new System.EventHandler(this.m_measResultBtn_Click);
            //
            // m_MapExportButton
            //
            this.m_MapExportButton.AccessibleDescription = resources.GetString("m_MapExportButton.AccessibleDescription");
            this.m_MapExportButton.AccessibleName = resources.GetString("m_MapExportButton.AccessibleName");
            this.m_MapExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_MapExportButton.Anchor")));
            this.m_MapExportButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_MapExportButton.BackgroundImage")));
            this.m_MapExportButton.BoolEnabled = false;
            this.m_MapExportButton.BoolValue = false;
            this.m_MapExportButton.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Callout;
            this.m_MapExportButton.DataEnabled = false;
            this.m_MapExportButton.DataText = "DataText";
            this.m_MapExportButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_MapExportButton.Dock")));
            this.m_MapExportButton.Enabled = (bool)(resources.GetObject("m_MapExportButton.Enabled"));
            this.m_MapExportButton.EnumEnabled = false;
            this.m_MapExportButton.EnumValue = null;
            this.m_MapExportButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_MapExportButton.FlatStyle")));
            this.m_MapExportButton.Font = ((System.Drawing.Font)(resources.GetObject("m_MapExportButton.Font")));
            this.m_MapExportButton.HelpContext = 20031;
            this.m_MapExportButton.Hint = "";
            this.m_MapExportButton.Image = ((System.Drawing.Image)(resources.GetObject("m_MapExportButton.Image")));
            this.m_MapExportButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MapExportButton.ImageAlign")));
            this.m_MapExportButton.ImageIndex = ((int)(resources.GetObject("m_MapExportButton.ImageIndex")));
            this.m_MapExportButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_MapExportButton.ImeMode")));
            this.m_MapExportButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unselected;
            this.m_MapExportButton.LabelText1 = resources.GetString("m_MapExportButton.LabelText1");
            this.m_MapExportButton.LabelText2 = resources.GetString("m_MapExportButton.LabelText2");
            this.m_MapExportButton.LabelText3 = resources.GetString("m_MapExportButton.LabelText3");
            this.m_MapExportButton.Location = ((System.Drawing.Point)(resources.GetObject("m_MapExportButton.Location")));
            this.m_MapExportButton.Name = "m_MapExportButton";
            this.m_MapExportButton.Position = Agilent.SA.AppCommon.SoftKeyPosition.FifthFromTop;
            this.m_MapExportButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_MapExportButton.RightToLeft")));
            this.m_MapExportButton.SelectedBooleanParameter = null;
            this.m_MapExportButton.SelectedDataParameter = null;
            this.m_MapExportButton.SelectedEnumParameter = null;
            this.m_MapExportButton.SelectedKeyState = false;
            this.m_MapExportButton.Size = ((System.Drawing.Size)(resources.GetObject("m_MapExportButton.Size")));
            this.m_MapExportButton.SupplementalText = resources.GetString("m_MapExportButton.SupplementalText");
            this.m_MapExportButton.SupplementalText2 = resources.GetString("m_MapExportButton.SupplementalText2");
            this.m_MapExportButton.TabIndex = ((int)(resources.GetObject("m_MapExportButton.TabIndex")));
            this.m_MapExportButton.Text = resources.GetString("m_MapExportButton.Text");
            this.m_MapExportButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MapExportButton.TextAlign")));
            this.m_MapExportButton.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_MapExportButton.UserEnabled = false;
            this.m_MapExportButton.Visible = (bool)(resources.GetObject("m_MapExportButton.Visible"));
            this.m_MapExportButton.Click += new System.EventHandler(this.m_MapExport_Click);
            //
            // ExportPanel
            //
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = (bool)(resources.GetObject("$this.AutoScroll"));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_MapExportButton);
            this.Controls.Add(this.m_measResultBtn);
            this.Enabled = (bool)(resources.GetObject("$this.Enabled"));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ExportPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Title = resources.GetString("$this.Title");

            this.Controls.SetChildIndex(this.m_measResultBtn, 0);
            this.Controls.SetChildIndex(this.m_MapExportButton, 0);
            this.Controls.SetChildIndex(this.m_selectedButton, 0);
            this.Controls.SetChildIndex(this.m_saveAs, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Exports results when their key is selected, otherwise the zone map when its key is. With
        /// neither key selected, or no save/recall service, nothing is written. If the panel sits
        /// in a SoftPanelContainer, it then steps back to the previous panel in every case.
        /// </summary>
        protected override void OnClickSaveAs(object sender, EventArgs e)
        {
            if(m_saveRecallService != null)
            {
                // Results Array
                if (m_measResultBtn.KeyState == SoftKeyStates.Selected)
                {
                    m_saveRecallService.ExportAsDataToFile(DataContainerType.MeasResult, 0);
                }
                else if (m_MapExportButton.KeyState == SoftKeyStates.Selected)
                {
                    m_saveRecallService.ExportAsDataToFile(DataContainerType.MapCsvFile, 0);
                }
  
            }
            SoftPanelContainer sp = ParentControl as SoftPanelContainer;
            if (sp != null)
                sp.Previous();
        }
        #endregion

        #region Event Handling
        void m_measResultBtn_Click(object sender, System.EventArgs e)
        {
            m_selectedButton = m_measResultBtn;
            // Clearing every key in the group before selecting this one keeps exactly one key
            // selected. The map handler below follows the same pattern.
            foreach (object o in (ArrayList)m_oneOfNList)
            {
                OneOfNSelectionButton b = o as OneOfNSelectionButton;
                if (b != null)
                    b.KeyState = SoftKeyStates.Unselected;
            }

            m_measResultBtn.KeyState = SoftKeyStates.Selected;
            m_selectedButtonText = m_measResultBtn.LabelText1;
        }
        void m_MapExport_Click(object sender, System.EventArgs e)
        {
            m_selectedButton = m_MapExportButton;
            foreach (object o in (ArrayList)m_oneOfNList)
            {
                OneOfNSelectionButton b = o as OneOfNSelectionButton;
                if (b != null)
                    b.KeyState = SoftKeyStates.Unselected;
            }

            m_MapExportButton.KeyState = SoftKeyStates.Selected;
            m_selectedButtonText = m_MapExportButton.LabelText1;
        }

        /// <summary>
        /// Uses the help context mapped to the current measurement's SCPI name when the dictionary
        /// has one, otherwise the default m_measResHelpContext. For example, a name missing from
        /// the dictionary leaves the key on the default.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            int helpContext = -1;
            string measPluginName = m_application.CurrentMeasurement.ScpiName;
            if (_measResultKeyHelpContextDic.ContainsKey(measPluginName))
            {
                helpContext = _measResultKeyHelpContextDic[measPluginName];
            }
            else
            {
                helpContext = m_measResHelpContext;
            }
            m_measResultBtn.HelpContext = helpContext;

        }

        #endregion
    }
    #endregion
}
