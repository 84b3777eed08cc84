/*
 * A soft-key panel for choosing what kind of data to import, which passes the choice to the
 * save/recall service when its open key is pressed. The full constructor builds the one-of-N list:
 * the trace key, the recorded-data key when playback is enabled, then the mask and EVM setup keys.
 * It then selects the trace key. The click handlers, the active-context handler and OnClickOpen
 * share the selection through m_selectedButton and m_selectedButtonText. Each time the panel
 * becomes active, the current measurement and application name decide which of the mask and EVM
 * setup keys are enabled and visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Serialize;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.ApplicationViewCore;

namespace Agilent.SA.UI.VSA.SoftPanels
{
	[DesignerCategory("")]
    public class ImportDataPanel : ImportDataBasePanel
	{

        /// <summary>
        /// Stays null here, so the null check in Dispose skips it unless something else assigns it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        protected OneOfNSelectionBranchButton btnTrcData;
        protected OneOfNSelectionButton btnRecData;
        private OneOfNSelectionButton m_MaskImportBtn;
        private OneOfNSelectionButton m_EVMSetupBtn;
        protected ApplicationView _appDisp;
        
        /// <summary>
        /// Builds only the designer controls: no keys join the one-of-N list, no parameter is
        /// bound, no ActiveContext handler is hooked, and _appDisp stays null.
        /// </summary>
        public ImportDataPanel(IDataDictionary data)
            : base(data)
        {
            InitializeComponent();
         }

        public ImportDataPanel(IDataDictionary data, ApplicationView appDisp)
            : base(data)
        {
            InitializeComponent();

            _appDisp = appDisp;

            m_oneOfNList.Add(btnTrcData);
            // The recorded-data key is shown and joins the selection list only when the playback
            // parameter is true. Otherwise SelectButton never sees it.
            IBooleanParameter playbackEnabled = _appDisp.DataDictionary[Agilent.SA.Measurements.VSA.NameStringApp.PlaybackEnabled] as IBooleanParameter;
            btnRecData.Visible = playbackEnabled.Value;
            if (playbackEnabled.Value)
            {
                m_oneOfNList.Add(btnRecData);
                
            }
            m_oneOfNList.Add(m_MaskImportBtn);
            m_oneOfNList.Add(m_EVMSetupBtn);

            // Hides the base panel's amplitude-correction branch key, which this import menu does
            // not offer.
            m_ampcorSelectBranchBtn.Visible = false;
            
            // These positions replace the ones set in InitializeComponent, which put the trace key
            // at MIDTOP and the recorded-data key at MIDBOTTOM.
            btnTrcData.Position = SoftKeyPosition.TOP;
            btnRecData.Position = SoftKeyPosition.MIDTOP;
            
            btnTrcData.Click += new EventHandler(btnData_Click);
            btnRecData.Click += new EventHandler(btnData_Click);
            // Binding runs before the first selection so the trace key's supplemental text already
            // shows the current register.
            BindData();

            // Selects the trace key as the starting choice. Null event args are fine because
            // btnData_Click ignores them.
            btnData_Click(btnTrcData, null);
            btnTrcData.BranchContext = new ImportRegPanel(_appDisp);
           
            this.ActiveContext += new System.EventHandler(this.OnActiveContext);
            // Imports from this panel are marked as IQ data files.
            m_dataFileType = DataFileType.IQ;
          
			HelpContext = 30195;
		}

        /// <summary>
        /// Subscribes to changes of the import register parameter, then calls the handler once so
        /// the label is right from the start.
        /// </summary>
        private void BindData()
        {
            IIntParameter impReg = _appDisp.DataDictionary[Agilent.SA.Measurements.VSA.NameStringApp.ImportRegNum] as IIntParameter;
            impReg.AfterValueChanged += new System.EventHandler(this.impReg_ValueChanged);
            impReg_ValueChanged(impReg, null);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer Generated Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnTrcData = new OneOfNSelectionBranchButton();
            this.btnRecData = new OneOfNSelectionButton();
            this.m_MaskImportBtn = new OneOfNSelectionButton();
            this.m_EVMSetupBtn = new OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_selectedButton
            // 
            this.m_selectedButton.KeyState = SoftKeyStates.OPEN;
            // 
            // btnTrcData
            // 
            this.btnTrcData.BoolEnabled = false;
            this.btnTrcData.BoolValue = false;
            this.btnTrcData.BranchContextInfo = null;
            this.btnTrcData.ButtonStyle = BranchStyle.DATA;
            this.btnTrcData.DataEnabled = false;
            this.btnTrcData.DataText = "DataText";
            this.btnTrcData.EnumEnabled = false;
            this.btnTrcData.EnumValue = null;
            this.btnTrcData.HelpContext = 30195;
            this.btnTrcData.Hint = "";
            this.btnTrcData.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTrcData.IndirectText = "[Indirect PB]";
            this.btnTrcData.KeyState = SoftKeyStates.SOFTKEYS;
            this.btnTrcData.LabelText1 = "Trace";
            this.btnTrcData.LabelText2 = "(to)";
            this.btnTrcData.Location = new System.Drawing.Point(1, 135);
            this.btnTrcData.Name = "btnTrcData";
            this.btnTrcData.Position = SoftKeyPosition.MIDTOP;
            this.btnTrcData.SelectedBooleanParameter = null;
            this.btnTrcData.SelectedDataParameter = null;
            this.btnTrcData.SelectedEnumParameter = null;
            this.btnTrcData.SelectedKeyState = false;
            this.btnTrcData.Size = new System.Drawing.Size(153, 81);
            this.btnTrcData.SupplementalText = "(Supplemental)";
            this.btnTrcData.SupplementalText2 = "(Supplemental2)";
            this.btnTrcData.TabIndex = 3;
            this.btnTrcData.Text = "oneOfNSelectionBranchButton1";
            this.btnTrcData.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTrcData.UserEnabled = false;
            // 
            // btnRecData
            // 
            this.btnRecData.BoolEnabled = false;
            this.btnRecData.BoolValue = false;
            this.btnRecData.BranchContextInfo = null;
            this.btnRecData.DataEnabled = false;
            this.btnRecData.DataText = "DataText";
            this.btnRecData.EnumEnabled = false;
            this.btnRecData.EnumValue = null;
            this.btnRecData.HelpContext = 27515;
            this.btnRecData.Hint = "";
            this.btnRecData.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRecData.KeyState = SoftKeyStates.SOFTKEYS;
            this.btnRecData.LabelText1 = "Recorded Data";
            this.btnRecData.Location = new System.Drawing.Point(1, 230);
            this.btnRecData.Name = "btnRecData";
            this.btnRecData.Position = SoftKeyPosition.MIDBOTTOM;
            this.btnRecData.SelectedBooleanParameter = null;
            this.btnRecData.SelectedDataParameter = null;
            this.btnRecData.SelectedEnumParameter = null;
            this.btnRecData.SelectedKeyState = false;
            this.btnRecData.SelectedStringParameter = null;
            this.btnRecData.Size = new System.Drawing.Size(153, 81);
            this.btnRecData.SupplementalText = "(Supplemental)";
            this.btnRecData.SupplementalText2 = "(Supplemental2)";
            this.btnRecData.TabIndex = 4;
            this.btnRecData.Text = "oneOfNSelectionButton1";
            this.btnRecData.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRecData.UserEnabled = false;
            // 
            // m_MaskImportBtn
            // 
            this.m_MaskImportBtn.BoolEnabled = false;
            this.m_MaskImportBtn.BoolValue = false;
            this.m_MaskImportBtn.DataEnabled = false;
            this.m_MaskImportBtn.DataText = "DataText";
            this.m_MaskImportBtn.EnumEnabled = false;
            this.m_MaskImportBtn.EnumValue = null;
            this.m_MaskImportBtn.HelpContext = 28889;
            this.m_MaskImportBtn.Hint = "";
            this.m_MaskImportBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_MaskImportBtn.KeyState = SoftKeyStates.SOFTKEYS;
            this.m_MaskImportBtn.LabelText1 = "Mask";
            this.m_MaskImportBtn.Location = new System.Drawing.Point(1, 420);
            this.m_MaskImportBtn.Name = "m_MaskImportBtn";
            this.m_MaskImportBtn.Position = SoftKeyPosition.MIDMIDTOP;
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
            // m_EVMSetupBtn
            // 
            this.m_EVMSetupBtn.BoolEnabled = false;
            this.m_EVMSetupBtn.BoolValue = false;
            this.m_EVMSetupBtn.DataEnabled = false;
            this.m_EVMSetupBtn.DataText = "DataText";
            this.m_EVMSetupBtn.EnumEnabled = false;
            this.m_EVMSetupBtn.EnumValue = null;
            this.m_EVMSetupBtn.HelpContext = 28890;
            this.m_EVMSetupBtn.Hint = "";
            this.m_EVMSetupBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_EVMSetupBtn.KeyState = SoftKeyStates.SOFTKEYS;
            this.m_EVMSetupBtn.ButtonStyle = ImmediateActionStyle.NORMAL;
            this.m_EVMSetupBtn.LabelText1 = "EVM Setup";
            this.m_EVMSetupBtn.LabelText2 = "";
            this.m_EVMSetupBtn.Location = new System.Drawing.Point(1, 515);
            this.m_EVMSetupBtn.Name = "m_EVMSetupBtn";
            this.m_EVMSetupBtn.Position = SoftKeyPosition.MIDBOTTOM2;
            this.m_EVMSetupBtn.SelectedBooleanParameter = null;
            this.m_EVMSetupBtn.SelectedDataParameter = null;
            this.m_EVMSetupBtn.SelectedEnumParameter = null;
            this.m_EVMSetupBtn.SelectedKeyState = false;
            this.m_EVMSetupBtn.SupplementalText = "(Supplemental)";
            this.m_EVMSetupBtn.SupplementalText2 = "(Supplemental2)";
            this.m_EVMSetupBtn.TabIndex = 9;
            this.m_EVMSetupBtn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_EVMSetupBtn.UserEnabled = false;
            this.m_EVMSetupBtn.Click += new System.EventHandler(this.EVMSetupBtnClick);
            // 
            // ImportDataPanel
            // 
            this.Controls.Add(this.btnRecData);
            this.Controls.Add(this.btnTrcData);
            this.Controls.Add(this.m_MaskImportBtn);
            this.Controls.Add(this.m_EVMSetupBtn);
            this.HelpContext = 2367;
            this.Name = "ImportDataPanel";
            this.Size = new System.Drawing.Size(156, 580);
            this.Controls.SetChildIndex(this.btnTrcData, 0);
            this.Controls.SetChildIndex(this.btnRecData, 0);
            this.Controls.SetChildIndex(this.m_MaskImportBtn, 0);
            this.Controls.SetChildIndex(this.m_selectedButton, 0);
            this.Controls.SetChildIndex(this.m_open, 0);
            this.ResumeLayout(false);
            
		}
		#endregion

        /// <summary>
        /// Clears the selected state on every other visible key in the list and leaves hidden keys
        /// untouched. It then records the chosen key and its first label line. A key that is
        /// neither button type gets an empty text.
        /// </summary>
        protected void SelectButton(SoftKey btnSelected)
        {
            foreach (SoftKey sk in m_oneOfNList)
            {
                if (sk != btnSelected && sk.Visible)
                {
                    sk.SelectedKeyState = false;
                    sk.KeyState = SoftKeyStates.SOFTKEYS;
                }
            }
            // OnClickOpen compares this reference to decide what to import, so it must point at
            // the actual key object.
            m_selectedButton = btnSelected;

            // resolve the text of the button
            string chosenText = "";

            if (btnSelected is OneOfNSelectionBranchButton)
            {
                chosenText = (btnSelected as OneOfNSelectionBranchButton).LabelText1;
            }
            else if (btnSelected is OneOfNSelectionButton)
            {
                chosenText = (btnSelected as OneOfNSelectionButton).LabelText1;
            }

            m_selectedButtonText = chosenText;

            // Sets the selected state only when it is not already set, which avoids assigning the
            // same value twice.
            if (!btnSelected.SelectedKeyState)
            {
                btnSelected.SelectedKeyState = true;
            }

        }

        protected void btnData_Click(object sender, System.EventArgs e)
        {
            SelectButton(sender as SoftKey);
        }

        private void impReg_ValueChanged(object sender, System.EventArgs e)
        {
            IIntParameter impReg = sender as IIntParameter;
            // For example, a register value of 3 gives the trace key the supplemental text "Data
            // 3".
            btnTrcData.SupplementalText = string.Format("Data {0}", impReg.Value);
        }

        /// <summary>
        /// Unlike SelectButton, this resets KeyState on every listed key regardless of visibility
        /// and does not touch SelectedKeyState. OnClickOpen then finds the mask choice through its
        /// OPEN key state.
        /// </summary>
        private void MaskBtnClick(object sender, System.EventArgs e)
        {
            m_selectedButton = m_MaskImportBtn;
            foreach (object sk in m_oneOfNList)
            {
                OneOfNSelectionButton one = sk as OneOfNSelectionButton;
                if (one != null)
                {
                    one.KeyState = SoftKeyStates.SOFTKEYS;
                }
                OneOfNSelectionBranchButton oneOfN = sk as OneOfNSelectionBranchButton;
                if (oneOfN != null)
                {
                    oneOfN.KeyState = SoftKeyStates.SOFTKEYS;
                }
            }
            m_MaskImportBtn.KeyState = SoftKeyStates.OPEN;
            m_selectedButtonText = m_MaskImportBtn.LabelText1;
        }

        /// <summary>
        /// Same pattern as MaskBtnClick. Marking the EVM setup key OPEN is what OnClickOpen checks
        /// to recall an EVM setup file.
        /// </summary>
        private void EVMSetupBtnClick(object sender, System.EventArgs e)
        {
             m_selectedButton = m_EVMSetupBtn;
             foreach (object sk in m_oneOfNList)
             {
                 OneOfNSelectionButton one = sk as OneOfNSelectionButton;
                 if (one != null)
                 {
                     one.KeyState = SoftKeyStates.SOFTKEYS;
                 }
                 OneOfNSelectionBranchButton oneOfN = sk as OneOfNSelectionBranchButton;
                 if (oneOfN != null)
                 {
                     oneOfN.KeyState = SoftKeyStates.SOFTKEYS;
                 }
             }
             m_EVMSetupBtn.KeyState = SoftKeyStates.OPEN;
             m_selectedButtonText = m_EVMSetupBtn.LabelText1;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
          // Measurements are compared by reference against the objects returned by GetMeasurement.
          // SEM and ACP allow mask import only.
          if (_appDisp.Application.CurrentMeasurement == _appDisp.Application.GetMeasurement("SEM")
              || _appDisp.Application.CurrentMeasurement == _appDisp.Application.GetMeasurement("ACP"))
          {
              m_MaskImportBtn.Enabled = true;
              m_EVMSetupBtn.Enabled = false;
              if (object.ReferenceEquals(m_selectedButton, m_EVMSetupBtn))
              {
                  btnTrcData.KeyState = SoftKeyStates.OPEN;
                  m_selectedButton = btnTrcData;
                  m_selectedButtonText = btnTrcData.LabelText1;
              }
          }
          else if ( _appDisp.Application.CurrentMeasurement == _appDisp.Application.GetMeasurement("Modulation Analysis"))
          {
              m_EVMSetupBtn.Enabled = true;
              m_MaskImportBtn.Enabled = false;
              // If the selected key has just been disabled, the selection falls back to the trace
              // key so the open key still has a valid target.
              if (object.ReferenceEquals(m_selectedButton, m_MaskImportBtn))
              {
                  btnTrcData.KeyState = SoftKeyStates.OPEN;
                  m_selectedButton = btnTrcData;
                  m_selectedButtonText = btnTrcData.LabelText1;
              }
          }
          else
          {
              // Any other measurement disables both keys and moves a selection on either of them
              // back to the trace key.
              m_MaskImportBtn.Enabled = false;
              m_EVMSetupBtn.Enabled = false;
              if (object.ReferenceEquals(m_selectedButton, m_MaskImportBtn) || object.ReferenceEquals(m_selectedButton, m_EVMSetupBtn))
              {
                  btnTrcData.KeyState = SoftKeyStates.OPEN;
                  m_selectedButton = btnTrcData;
                  m_selectedButtonText = btnTrcData.LabelText1;
              }
          }
          // Visibility depends only on the application name and is set separately from the enabled
          // state above.
          if (_appDisp.Application.Name == "LTEVSA" || _appDisp.Application.Name == "TDDLTEVSA")
          {
              m_MaskImportBtn.Visible = true;
              m_EVMSetupBtn.Visible = true;
          }
          else
          {
              m_MaskImportBtn.Visible = false;
              m_EVMSetupBtn.Visible = false;
          }
        }
       
        #region New SoftPanel API
        protected override void OnClickOpen(object sender, System.EventArgs e)
        {
            // In help mode, pressing open neither imports nor navigates back.
            if (AppHelpProvider.State)
                return;

            if (m_saveRecallService != null)
            {
                if (object.ReferenceEquals(m_selectedButton, btnTrcData))
                {
                    IIntParameter importData = _appDisp.DataDictionary[Agilent.SA.Measurements.VSA.NameStringApp.ImportRegNum] as IIntParameter;
                    // The register parameter is one-based while the service takes a zero-based
                    // index: register 1 becomes index 0.
                    m_saveRecallService.ImportDataFromFile( DataContainerType.TRACE, importData.Value - 1);
                }
                else if (object.ReferenceEquals(m_selectedButton, btnRecData))
                {
                    // Recorded data is always imported into playback slot 0.
                    m_saveRecallService.ImportDataFromFile(DataContainerType.PLAYBACK, 0);
                }
                else if (m_saveRecallService != null && m_MaskImportBtn.KeyState == SoftKeyStates.OPEN)
                {
                    // Mask and EVM setup are matched by their OPEN key state rather than by
                    // m_selectedButton. Trace and recorded data are tested first and take
                    // precedence.
                    m_saveRecallService.RecallPresetMaskFile("masks");
                }
                else if (m_saveRecallService != null && m_EVMSetupBtn.KeyState == SoftKeyStates.OPEN)
                {
                    m_saveRecallService.RecallEVMSetupFile("evmsetup");
                }
            }

            // After the import or recall request, a SoftPanelContainer parent steps back to the
            // previous panel. Any other parent stays where it is.
            SoftPanelContainer sp = ParentControl as SoftPanelContainer;
            if (sp != null)
            {
                sp.Previous();
            }
        }
        #endregion
	}
}
