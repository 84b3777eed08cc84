/*
 * Builds the shared import panel for digital-video applications, offering amplitude-correction,
 * channel-table and capture-buffer soft keys as one-of-N choices. A key click stores a
 * DataFileType in m_dataFileType and the button in m_selectedButton. UpdateDataFileTypeSelectKey
 * then resets every listed key and marks the one that matches the type. OnClickOpen maps that type
 * to a DataContainerType, asks the save-recall service to import it, and returns the parent
 * container to its previous menu. Activation and every paint rerun the refresh, and subclasses
 * extend it by overriding it and calling the base first.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Keysight.Ccl.Api;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for DigitalVideoCommonImportPanel.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "" )]
    public class DigitalVideoCommonImportPanel : ImportDataBasePanel
    {
        /// <summary>
        /// Protected so that derived panels can read or restyle these keys.
        /// </summary>
        protected OneOfNSelectionButton m_captureBufferBtn;
        protected OneOfNSelectionButton m_ChanPlanBtn;
        
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Kept so that activation can look up the current measurement each time the panel becomes
        /// active.
        /// </summary>
        protected IApplication m_application;

        public DigitalVideoCommonImportPanel( IDataDictionary data, IApplication application ) : base( data )
        {
            m_application = application;
            // Both checks need only m_application, so they can run before the designer builds the
            // controls.
            bool isIqCaptureApplication = IsIqCaptureApplication();
            bool isMapContainingApp     = IsMapContainingApp();

            InitializeComponent();

            // May receive a warning from the non-breaking caller that AMPTD_COR was invalid, because this app doesn't support local level correction (AmpCorr calculation)
            // so just make it easier to hide AmptCorr in that case
            bool ampcorrLocallyAllowed = (bool)application.DataDictionary["AmpcorLLAllowed"];
            // The dictionary value is unboxed directly, so a missing or non-bool "AmpcorLLAllowed"
            // entry throws here. When the value is false, the key's visibility and list membership
            // stay as the base set them.
            if ( ampcorrLocallyAllowed )
            {
                m_ampcorSelectBranchBtn.Visible = true;
                if ( !m_oneOfNList.Contains( m_ampcorSelectBranchBtn ) )
                    m_oneOfNList.Add( m_ampcorSelectBranchBtn );
            }

            // On startup, select AmptCor
            m_ampcorSelectBranchBtn.ButtonData = 1;


            // List membership decides which keys UpdateDataFileTypeSelectKey resets to Default.
            if ( !m_oneOfNList.Contains( m_ChanPlanBtn ) )
                m_oneOfNList.Add( m_ChanPlanBtn );

            if ( !m_oneOfNList.Contains( m_captureBufferBtn ) )
                m_oneOfNList.Add( m_captureBufferBtn );

            // Assigned only after every key has been added to m_oneOfNList.
            OneOfNButtonList = m_oneOfNList;

            // On startup, no file is selected.
            m_dataFileType = DataFileType.INVALID;

            // The capture-buffer click is wired only in IQ capture applications; elsewhere,
            // clicking that key never changes the file type.
            if ( isIqCaptureApplication )
            {
                m_captureBufferBtn.KeyState = SoftKeyStates.SelectedDisabled;
                m_captureBufferBtn.Click += CaputreBufferBtn_Click; 
                // With m_dataFileType still INVALID, this refresh resets every listed key, the
                // capture buffer included, to Default and marks the amplitude-correction key as
                // the selection.
                UpdateDataFileTypeSelectKey();
            }

            m_ChanPlanBtn.Click += ChanPlanBtn_Click;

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
        
        /// <summary>
        /// Choosing the capture buffer makes Open import preselected IQ data.
        /// </summary>
        private void CaputreBufferBtn_Click(object sender, System.EventArgs e)
        {
            m_selectedButton = m_captureBufferBtn;
            m_dataFileType = DataFileType.IQS;
            UpdateDataFileTypeSelectKey();
        }

        /// <summary>
        /// Choosing the channel table makes Open import a channel mapping.
        /// </summary>
        private void ChanPlanBtn_Click(object sender, System.EventArgs e)
        {
            m_selectedButton = m_ChanPlanBtn;
            m_dataFileType = DataFileType.CHANTBL;
            UpdateDataFileTypeSelectKey();
        }

        // In the event a key is added just override this function
        // but be sure to call the base first.
        protected virtual void UpdateDataFileTypeSelectKey()
        {
            //Update allocated buttons and text.
            for ( int index = 0; index < m_oneOfNList.Count; index++ )
            {
                // The cast throws if any entry in the list is not a SoftKey.
                SoftKey button = (SoftKey)m_oneOfNList[index];
                button.KeyState = SoftKeyStates.Default;
            }

            // Update button states
            if ( m_dataFileType == DataFileType.IQS )
            {
                m_captureBufferBtn.KeyState = SoftKeyStates.SelectedDisabled;
                SelectedButtonText = m_captureBufferBtn.LabelText1 + " " + m_captureBufferBtn.LabelText2;
            }

            else if ( m_dataFileType == DataFileType.INVALID )
            {
                // INVALID stands for the amplitude-correction choice, which is the startup state,
                // so a fresh panel shows "Amptd Cor " followed by that key's supplemental text.
                m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.SelectedDisabled;
                SelectedButtonText = "Amptd Cor " + m_ampcorSelectBranchBtn.SupplementalText;
            }

            else if ( m_dataFileType == DataFileType.CHANTBL)
            {
               m_ChanPlanBtn.KeyState = SoftKeyStates.SelectedDisabled;
               SelectedButtonText = m_ChanPlanBtn.LabelText1;
            }
            // Enable open button
            OpenButton.UserEnabled = true;
            // Open is re-enabled on every refresh whatever the file type, including types that no
            // branch above handles.
            OpenButton.Enabled = true;
        }

        protected override void OnClickOpen( object sender, System.EventArgs e )
        {
            // In help mode the click does nothing at all, not even the return to the previous
            // menu.
            if ( AppHelpProvider.State == true )
                return;

            // Switch filetype based on type
            // Override this function for special cases if needed.
            if ( m_saveRecallService != null )
            {
                // Types not listed, such as the DVB_PLPMAP type handled by a subclass, import
                // nothing here but still reach the return to the previous menu.
                switch ( m_dataFileType )
                {
                case DataFileType.INVALID:
                {
                    // Only the amplitude-correction table is opened against the id from
                    // GetInputCorrectionId; the other two containers pass 0.
                    m_saveRecallService.ImportDataFromFile( DataContainerType.AmpcorTable,
                        GetInputCorrectionId() ); // passing the input correction id was an attempt to support opening of AMPCOR tables from the IQ import panel. Too hard to do.
                    break;
                }
                case DataFileType.IQS:
                {
                    m_saveRecallService.ImportDataFromFile( DataContainerType.PreselectedIQ,0 );
                    break;
                }
                case DataFileType.CHANTBL:
                {
                    m_saveRecallService.ImportDataFromFile( DataContainerType.ChannelMapping,0 );
                    break;
                }
                }
            }
            // Finish off by previous on the Container (restores the hardkeys and menu document)
            ( ParentControl as SoftPanelContainer )?.Previous();
        }

        protected virtual void OnActiveContext( object sender, EventArgs e )
        {
            // The amplitude-correction key is always user-enabled first. Whether it is Enabled
            // then depends on whether the current measurement object is the very CHP or SEM
            // measurement returned by GetMeasurement.
            m_ampcorSelectBranchBtn.UserEnabled = true;
            // Only one status block per measurment so only enable the AmptCor button if we are on the CHP or SEM
            if ( m_application.CurrentMeasurement == m_application.GetMeasurement( "CHP" ) ||
                m_application.CurrentMeasurement == m_application.GetMeasurement( "SEM" ) )
            {
                m_ampcorSelectBranchBtn.Enabled = true;
                m_ampcorSelectBranchBtn.DisabledClick -= OnCorrDisabledClick;
            }
            else
            {
                m_ampcorSelectBranchBtn.Enabled = false;
                m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.Disabled;
                // While the key is disabled, a click raises DisabledClick, which
                // OnCorrDisabledClick answers by posting an error message.
                m_ampcorSelectBranchBtn.DisabledClick += OnCorrDisabledClick;
            }


            IIQCaptureMeasurement iqCaptureMeas = m_application.CurrentMeasurement as IIQCaptureMeasurement;
            IOfdmaMapChanger      mapChanger    = m_application.CurrentMeasurement as IOfdmaMapChanger;
            // Enabled only when the current measurement implements IIQCaptureMeasurement,
            // independently of the application check that wired the click handler.
            m_captureBufferBtn.Enabled = (iqCaptureMeas != null);

            // This refresh runs before the amplitude-correction state below is applied, so the
            // state set afterwards decides that key.
            UpdateDataFileTypeSelectKey();
            
            //
            // Make sure only selected soft key is in Selected State.
            // other buttons in form should become non-selected.
            //

            if ( m_ampcorSelectBranchBtn.Enabled )
            {
                // Here the key state follows only Enabled, not m_dataFileType: on CHP or SEM the
                // key is shown selected even if the channel table was chosen.
                m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.SelectedDisabled;
                m_ampcorSelectBranchBtn.SelectedKeyState = true;
            }
            else
            {
                m_ampcorSelectBranchBtn.KeyState = SoftKeyStates.Disabled;
                m_ampcorSelectBranchBtn.SelectedKeyState = false;
            }
        }
        
        protected bool IsIqCaptureApplication()
        {
            // A null application also yields false, because the as cast produces null.
            if ( m_application as IIQCaptureApplication != null )
                return true;

            return false;
        }

        protected bool IsMapContainingApp()
        {
            // Uses the same as-cast test, this time against IOfdmaMapContainer.
            return m_application as IOfdmaMapContainer != null;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint (e);
            // Refreshing on every paint keeps the key states in step with m_dataFileType, even
            // when the type changed without a refresh call.
            UpdateDataFileTypeSelectKey();
        }

        protected void OnCorrDisabledClick( object sender, EventArgs e )
        {
            // Looks up the message service on each click and posts a measurement-configuration
            // error saying that amplitude correction requires a single status block.
            IMessageService msgService = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg( ScpiStatusNumber.MEASUREMENT_CONFIGURATION_PROBLEM, CommonResources.AmptdRequiresSingleStatusBlock );
        }

        #region Whacky designer stuff

        public OneOfNSelectionButton CaptureBufferBtn
        {
            get { return m_captureBufferBtn; }
        }

        public OneOfNSelectionBranchButton AmpCorSelectBtn
        {
            get { return m_ampcorSelectBranchBtn; }
        }

        public OneOfNSelectionButton ChanPlanBtn
        {
            get { return m_ChanPlanBtn; }
        }

        /// <summary>
        /// Exposes the shared one-of-N list itself, so code outside the panel can read or change
        /// which keys the refresh resets.
        /// </summary>
        public OneOfNButtonCollection ButtonCollection
        {
            get { return m_oneOfNList; }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DigitalVideoCommonImportPanel ) );
            this.m_captureBufferBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_ChanPlanBtn = new Agilent.SA.AppCommon.OneOfNSelectionButton( );
            this.SuspendLayout();
            // 
            // m_open
            //             
            resources.ApplyResources(this.m_open, "m_open");
            // 
            // m_selectedButton
            // 
            this.m_selectedButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.SelectedDisabled;
            this.m_selectedButton.Name = "m_selectedButton";
            // 
            // m_captureBufferBtn
            // 
            this.m_captureBufferBtn.BoolEnabled = false;
            this.m_captureBufferBtn.BoolValue = false;
            this.m_captureBufferBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Toggle;
            this.m_captureBufferBtn.DataEnabled = false;
            this.m_captureBufferBtn.DataText = "DataText";
            this.m_captureBufferBtn.EnumEnabled = false;
            this.m_captureBufferBtn.EnumValue = null;
            this.m_captureBufferBtn.HelpContext = -1;
            this.m_captureBufferBtn.Hint = "";
            this.m_captureBufferBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Default;
            this.m_captureBufferBtn.LabelText1 = "Capture";
            this.m_captureBufferBtn.LabelText2 = "Buffer";
            this.m_captureBufferBtn.Location = new System.Drawing.Point( 1, 420 );
            this.m_captureBufferBtn.Name = "m_captureBufferBtn";
            this.m_captureBufferBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.RightThird;
            this.m_captureBufferBtn.SelectedBooleanParameter = null;
            this.m_captureBufferBtn.SelectedDataParameter = null;
            this.m_captureBufferBtn.SelectedEnumParameter = null;
            this.m_captureBufferBtn.SelectedKeyState = false;
            this.m_captureBufferBtn.SupplementalText = "(Supplemental)";
            this.m_captureBufferBtn.SupplementalText2 = "(Supplemental2)";
            this.m_captureBufferBtn.TabIndex = 3;
            this.m_captureBufferBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_captureBufferBtn.UserEnabled = true;
            // 
            // m_ChanPlanBtn
            // 
            this.m_ChanPlanBtn.BoolEnabled = false;
            this.m_ChanPlanBtn.BoolValue = false;
            this.m_ChanPlanBtn.BranchContextInfo = null;
            this.m_ChanPlanBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Momentary;
            this.m_ChanPlanBtn.DataEnabled = false;
            this.m_ChanPlanBtn.DataText = "DataText";
            this.m_ChanPlanBtn.EnumEnabled = false;
            this.m_ChanPlanBtn.EnumValue = null;
            this.m_ChanPlanBtn.HelpContext = -1;
            this.m_ChanPlanBtn.Hint = "";
            this.m_ChanPlanBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Default;
            this.m_ChanPlanBtn.LabelText1 = "Channel Table";
            this.m_ChanPlanBtn.Location = new System.Drawing.Point( 1, 420 );
            this.m_ChanPlanBtn.Name = "m_ChanPlanBtn";
            this.m_ChanPlanBtn.Position = Agilent.SA.AppCommon.SoftKeyPosition.RightMiddle;
            this.m_ChanPlanBtn.SelectedBooleanParameter = null;
            this.m_ChanPlanBtn.SelectedDataParameter = null;
            this.m_ChanPlanBtn.SelectedEnumParameter = null;
            this.m_ChanPlanBtn.SelectedKeyState = false;
            this.m_ChanPlanBtn.SelectedStringParameter = null;
            this.m_ChanPlanBtn.Size = new System.Drawing.Size( 153, 81 );
            this.m_ChanPlanBtn.SupplementalText = "(Supplemental)";
            this.m_ChanPlanBtn.SupplementalText2 = "(Supplemental2)";
            this.m_ChanPlanBtn.TabIndex = 2;
            this.m_ChanPlanBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ChanPlanBtn.UserEnabled = true;
            this.m_ChanPlanBtn.Enabled = true;

            // 
            // DigitalVideoCommonImportPanel
            // 
            this.Controls.Add( this.m_captureBufferBtn );
            this.Controls.Add( this.m_ChanPlanBtn );
            this.Name = "DigitalVideoCommonImportPanel";

            resources.ApplyResources( this, "$this" );

            this.Controls.SetChildIndex( this.m_open, 0 );
            this.Controls.SetChildIndex( this.m_captureBufferBtn, 0 );
            this.Controls.SetChildIndex( this.m_ChanPlanBtn, 0 );
            this.ResumeLayout( false );
        }
        #endregion
    }
}
