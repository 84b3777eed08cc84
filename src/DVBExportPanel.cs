/*
 * Adds a "DVB-T2 Config" soft key to the common digital-video export panel so that the PLP map can
 * be chosen as the export type. The button joins the shared one-of-N list. Its click sets
 * m_dataFileType to DVB_PLPMAP and refreshes the selection keys. Save As then exports the PLP
 * container before passing control to the base handler. When the panel becomes active, the key is
 * shown and enabled only if the current measurement is named "EVMT2".
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for DVBExportPanel.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class DVBExportPanel : DigitalVideoCommonExportPanel
    {
        private OneOfNSelectionButton m_PLPConfigBtn;

        private System.ComponentModel.Container components;

        public DVBExportPanel( IDataDictionary data )
            : this( data, null )
        {
        }
        
        public DVBExportPanel( IDataDictionary data, IApplication application ) : base( data, application )
        {
            InitializeComponent();

            // The check keeps the button from appearing twice in the shared list, because
            // OnActiveContext adds it again on every activation.
            if ( !m_oneOfNList.Contains( m_PLPConfigBtn ) )
                m_oneOfNList.Add( m_PLPConfigBtn );
            
            m_PLPConfigBtn.Click += PLPConfigBtn_Click;

            ActiveContext += OnActiveContext;
            InActiveContext += OnInactiveContext;
        }
        

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base release
        /// its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Whacky designer stuff

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_PLPConfigBtn = new OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_PLPConfigBtn
            // 
            m_PLPConfigBtn.BoolEnabled = false;
            m_PLPConfigBtn.BoolValue = false;
            m_PLPConfigBtn.BranchContextInfo = null;
            m_PLPConfigBtn.ButtonStyle = ImmediateActionStyle.Momentary;
            m_PLPConfigBtn.DataEnabled = false;
            m_PLPConfigBtn.DataText = "DataText";
            m_PLPConfigBtn.EnumEnabled = false;
            m_PLPConfigBtn.EnumValue = null;
            m_PLPConfigBtn.HelpContext = -1;
            m_PLPConfigBtn.Hint = "";
            m_PLPConfigBtn.KeyState = SoftKeyStates.Default;
            m_PLPConfigBtn.LabelText1 = "DVB-T2 Config";
            m_PLPConfigBtn.Location = new System.Drawing.Point( 1, 420 );
            m_PLPConfigBtn.Name = "m_PLPConfigBtn";
            m_PLPConfigBtn.Position = SoftKeyPosition.RightBottom;
            m_PLPConfigBtn.SelectedBooleanParameter = null;
            m_PLPConfigBtn.SelectedDataParameter = null;
            m_PLPConfigBtn.SelectedEnumParameter = null;
            m_PLPConfigBtn.SelectedKeyState = false;
            m_PLPConfigBtn.SelectedStringParameter = null;
            m_PLPConfigBtn.Size = new System.Drawing.Size( 153, 81 );
            m_PLPConfigBtn.SupplementalText = "(Supplemental)";
            m_PLPConfigBtn.SupplementalText2 = "(Supplemental2)";
            m_PLPConfigBtn.TabIndex = 1;
            m_PLPConfigBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            m_PLPConfigBtn.UserEnabled = true;
            // 
            // DVBExportPanel
            // 
            this.Controls.Add( m_PLPConfigBtn );
            this.Name = "DVBExportPanel";
            this.Size = new System.Drawing.Size( 156, 695 );
            this.Controls.SetChildIndex( m_PLPConfigBtn, 0 );
            this.ResumeLayout( false );

        }
        #endregion

        private void PLPConfigBtn_Click( object sender, System.EventArgs e )
        {
            m_dataFileType = DataFileType.DVB_PLPMAP;
            UpdateDataFileTypeSelectKey();
        }

        /// <summary>
        /// Extends the base refresh: after the base has set the key states, a DVB_PLPMAP selection
        /// marks this key selected and uses its first label as the selected-button text.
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


        protected override void OnClickSaveAs( object sender, System.EventArgs e )
        {
            if ( m_saveRecallService != null )
            {
                // Only the PLP map type triggers an export here, and every type still reaches the
                // base handler afterwards.
                if ( m_dataFileType == DataFileType.DVB_PLPMAP )
                {
                    m_saveRecallService.ExportAsDataToFile( DataContainerType.Dvb_PlpContainer, 0 ); // export for save As
                }
            }
            base.OnClickSaveAs( sender, e );
        }

        private void OnActiveContext( object sender, EventArgs e )
        {
                m_PLPConfigBtn.Visible = true;
                if ( !m_oneOfNList.Contains( m_PLPConfigBtn ) )
                    m_oneOfNList.Add( m_PLPConfigBtn );    

            // The constructor already attached one handler, so removing it and re-adding it leaves
            // exactly one subscription however often the panel is activated.
            if ( m_application.CurrentMeasurement.Name == "EVMT2" )
            {
                m_PLPConfigBtn.Enabled = true;
                m_PLPConfigBtn.Click -= PLPConfigBtn_Click;
                m_PLPConfigBtn.Click += PLPConfigBtn_Click;
            }
            else
            {
                m_PLPConfigBtn.Enabled = false;
            }
            // Refreshing here brings the key states back in line with the current m_dataFileType
            // after the enable state has changed.
            UpdateDataFileTypeSelectKey();

        }
        public OneOfNSelectionButton PLPConfigBtn
        {
            get { return m_PLPConfigBtn; }
        }
    }
}
