/*
 * Extends the common digital-video import panel with a "DVB-T2 Config" soft key for opening a PLP
 * map. Clicking it records DVB_PLPMAP as the file type and the button as m_selectedButton, and the
 * overridden refresh marks the key selected. On Open, the PLP container is imported first and then
 * the base handler runs. The base switch has no DVB_PLPMAP case, so for this type it only returns
 * to the previous menu. Activation enables the key only when the current measurement is named
 * "EVMT2".
 */
using System.ComponentModel;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for DVBImportPanel.
    /// </summary>
    [DesignerCategory("")]
    public class DVBImportPanel : DigitalVideoCommonImportPanel
    {
        private OneOfNSelectionButton m_PLPConfigBtn;
        
        private System.ComponentModel.Container components;

        public DVBImportPanel(IDataDictionary data, IApplication application) : base (data, application)
        {
            InitializeComponent();

            // Adding the key to the shared list means the base refresh resets it to Default along
            // with the other keys.
            if ( !m_oneOfNList.Contains(m_PLPConfigBtn) )
            	m_oneOfNList.Add(m_PLPConfigBtn);
                  
            m_PLPConfigBtn.Click += PLPConfigBtn_Click;        			

            ActiveContext += OnActiveContext;
        }
        

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Whacky designer stuff

        private void PLPConfigBtn_Click( object sender, System.EventArgs e )
        {
            m_dataFileType = DataFileType.DVB_PLPMAP;
            m_selectedButton = m_PLPConfigBtn;
            UpdateDataFileTypeSelectKey();
        }

        /// <summary>
        /// Runs after the base loop has set every listed key to Default, so the PLP key ends up
        /// selected only when DVB_PLPMAP is the chosen type.
        /// </summary>
        protected override void UpdateDataFileTypeSelectKey()
        {
            base.UpdateDataFileTypeSelectKey();
            if ( m_dataFileType == DataFileType.DVB_PLPMAP )
            {
                m_PLPConfigBtn.KeyState = SoftKeyStates.SelectedDisabled;
                m_selectedButtonText = m_PLPConfigBtn.LabelText1;
            }
        }

        /// <summary>
        /// This is the Enter key
        /// </summary>
        protected override void OnClickOpen( object sender, System.EventArgs e )
        {
            // In help mode the click is ignored: nothing is imported and the menu stays open,
            // because the base handler is skipped as well.
            if ( AppHelpProvider.State )
                return;

            // Switch filetype based on type
            // Override this function for special cases if needed.
            if ( m_saveRecallService != null )
            {
                if ( m_dataFileType == DataFileType.DVB_PLPMAP )
                    m_saveRecallService.ImportDataFromFile(DataContainerType.Dvb_PlpContainer, 0); // this call raise the LOAD command
            }

            base.OnClickOpen(sender, e);
        }

        protected override void OnActiveContext(object sender, System.EventArgs e)
        {
            // The base call runs the refresh, including this class's override, before the PLP
            // key's enable state below is decided.
            base.OnActiveContext (sender, e);
            // We can only Open for DVB-T2 Data If were in DVBT2 Application
            if ( m_application.CurrentMeasurement.Name == "EVMT2" )
                m_PLPConfigBtn.Enabled = true;
            else
                m_PLPConfigBtn.Enabled = false;

        }

        public OneOfNSelectionButton PLPConfigBtn
        {
            get { return m_PLPConfigBtn; }
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DVBImportPanel));
            this.m_PLPConfigBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            // 
            // m_PLPConfigBtn
            // 
            this.m_PLPConfigBtn.BoolEnabled = false;
            this.m_PLPConfigBtn.BoolValue = false;
            this.m_PLPConfigBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Momentary;
            this.m_PLPConfigBtn.DataEnabled = false;
            this.m_PLPConfigBtn.DataText = "DataText";
            this.m_PLPConfigBtn.EnumEnabled = false;
            this.m_PLPConfigBtn.EnumValue = null;
            this.m_PLPConfigBtn.HelpContext = -1;
            this.m_PLPConfigBtn.Hint = "";
            this.m_PLPConfigBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Default;
            this.m_PLPConfigBtn.LabelText1 = "DVB-T2 Config";
            this.m_PLPConfigBtn.Location = new System.Drawing.Point( 1, 420 );
            this.m_PLPConfigBtn.Name = "m_PLPConfigBtn";
            this.m_PLPConfigBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.RightBottom;
            this.m_PLPConfigBtn.SelectedBooleanParameter = null;
            this.m_PLPConfigBtn.SelectedDataParameter = null;
            this.m_PLPConfigBtn.SelectedEnumParameter = null;
            this.m_PLPConfigBtn.SelectedKeyState = false;
            this.m_PLPConfigBtn.SupplementalText = "(Supplemental)";
            this.m_PLPConfigBtn.SupplementalText2 = "(Supplemental2)";
            this.m_PLPConfigBtn.TabIndex = 1;
            this.m_PLPConfigBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_PLPConfigBtn.UserEnabled = true;
            // 
            // DVBImportPanel
            // 
            this.Controls.Add(this.m_PLPConfigBtn);
            this.Name = "DVBImportPanel";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex( this.m_PLPConfigBtn, 0 );
            this.ResumeLayout(false);

        }
        #endregion


    }
}
