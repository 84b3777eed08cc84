/*
 * Builds a soft-key panel that exports either trace data or measurement results to a file, on top
 * of the base export panel. The constructor adds a trace button and a results button to the base's
 * one-of-N group and hides the base's ampcor button. It binds two data dictionary parameters so
 * the trace button's supplemental lines follow them, and it selects trace as the default. Each
 * time the panel becomes active, OnActiveContext checks whether the current measurement is a
 * VsaMeasurementBase and picks the enabled button from that. OnClickSaveAs then exports through
 * the save/recall service and steps the soft panel container back.
 */
namespace Agilent.SA.UI.VSA.SoftPanels {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.VSA;
    using Agilent.SA.Serialize;
    using Agilent.SA.Types;
    using Keysight.SA.Data;
    
    /// <summary>
    /// A user control framework that provides functionality for data trace export to file
    /// </summary>
    [DesignerCategory("")] 
    public class ExportDataPanel : ExportDataBasePanel {
        
        private OneOfNSelectionBranchButton btnTrcData;
        private OneOfNSelectionButton m_measResultBtn;
        private ApplicationView _appDisp;
        
        public ExportDataPanel(IDataDictionary data, ApplicationView appDisp)
            : base(data){
            InitializeComponent(); 
            _appDisp = appDisp;
            m_oneOfNList.Add(this.btnTrcData);
            m_oneOfNList.Add(this.m_measResultBtn);
            // Taking the ampcor button out of the group and hiding it means it can never become
            // the selected choice.
            m_oneOfNList.Remove(this.m_ampcorSelectBranchBtn);
            this.m_ampcorSelectBranchBtn.Visible = false;
            // Swaps the slots of the two buttons. The trace button, which InitializeComponent put
            // at Position1, moves into the hidden button's slot, and the hidden button moves to
            // Position1.
            SoftKeyPosition ampCorBtnPos = btnTrcData.Position;
            this.btnTrcData.Position = this.m_ampcorSelectBranchBtn.Position;
            this.m_ampcorSelectBranchBtn.Position = ampCorBtnPos;
            this.btnTrcData.BranchContext = new ExportTracePanel(_appDisp);
            this.btnTrcData.Click += new System.EventHandler(this.btnTrcData_Click);
            this.m_measResultBtn.Click += new System.EventHandler(this.MeasResultBtn_Click);
            m_measResultBtn.HelpContext = m_measResHelpContext;
            BindData();
            m_selectedButton = btnTrcData; // Default button is trace
            m_selectedButtonText = btnTrcData.LabelText1;
            btnTrcData.KeyState = SoftKeyStates.Normal;
            btnTrcData.SelectedKeyState = true;
            m_dataFileType = DataFileType.TraceData;
            this.ActiveContext += new EventHandler(OnActiveContext); 
        }

        private void BindData() {
            IIntParameter expTrc = _appDisp.DataDictionary[NameStringApp.ExportTraceNum] as IIntParameter;
            expTrc.AfterValueChanged += new EventHandler(expTrc_ValueChanged);
            // Calling the handler once here fills the supplemental text with the current value
            // before any change event has fired.
            this.expTrc_ValueChanged(expTrc, null);
            IBooleanParameter incHdr = _appDisp.DataDictionary[NameStringApp.IncludeTraceHdr] as IBooleanParameter;
            incHdr.AfterValueChanged += new EventHandler(incHdr_ValueChanged);
            this.incHdr_ValueChanged(incHdr, null);
        }

        #region Component Designer generated code
        
        private System.ComponentModel.Container components;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDataPanel));
            this.btnTrcData = new OneOfNSelectionBranchButton();
            this.m_measResultBtn = new OneOfNSelectionButton();
            this.SuspendLayout();
            this.m_selectedButton.KeyState = SoftKeyStates.Normal;
            this.btnTrcData.BoolEnabled = false;
            this.btnTrcData.BoolValue = false;
            this.btnTrcData.BranchContextInfo = null;
            this.btnTrcData.ButtonStyle = BranchStyle.ParameterButton;
            this.btnTrcData.DataEnabled = false;
            this.btnTrcData.DataText = "DataText";
            this.btnTrcData.EnumEnabled = false;
            this.btnTrcData.EnumValue = null;
            this.btnTrcData.HelpContext = 2472;
            this.btnTrcData.Hint = "";
            resources.ApplyResources(this.btnTrcData, "btnTrcData");
            this.btnTrcData.KeyState = SoftKeyStates.UnavailableNotDisplayed;
            this.btnTrcData.Name = "btnTrcData";
            this.btnTrcData.Position = SoftKeyPosition.Position1;
            this.btnTrcData.SelectedBooleanParameter = null;
            this.btnTrcData.SelectedDataParameter = null;
            this.btnTrcData.SelectedEnumParameter = null;
            this.btnTrcData.SelectedKeyState = false;
            this.btnTrcData.TextAlignment = ContentAlignment.MiddleRight;
            this.btnTrcData.UserEnabled = false;
            // 
            // m_measResultBtn
            // 
            this.m_measResultBtn.BoolEnabled = false;
            this.m_measResultBtn.BoolValue = false;
            this.m_measResultBtn.BranchContextInfo = null;
            this.m_measResultBtn.DataEnabled = false;
            this.m_measResultBtn.DataText = "DataText";
            this.m_measResultBtn.EnumEnabled = false;
            this.m_measResultBtn.EnumValue = null;
            this.m_measResultBtn.HelpContext = -1;
            this.m_measResultBtn.Hint = "";
            this.m_measResultBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_measResultBtn.KeyState = SoftKeyStates.UnavailableNotDisplayed;
            this.m_measResultBtn.LabelText1 = "Meas Results";
            this.m_measResultBtn.Location = new System.Drawing.Point(1, 325);
            this.m_measResultBtn.Name = "m_measResultBtn";
            this.m_measResultBtn.Position = SoftKeyPosition.Position3;
            this.m_measResultBtn.SelectedBooleanParameter = null;
            this.m_measResultBtn.SelectedDataParameter = null;
            this.m_measResultBtn.SelectedEnumParameter = null;
            this.m_measResultBtn.SelectedKeyState = false;
            this.m_measResultBtn.SelectedStringParameter = null;
            this.m_measResultBtn.Size = new System.Drawing.Size(153, 81);
            this.m_measResultBtn.SupplementalText = "(Supplemental)";
            this.m_measResultBtn.SupplementalText2 = "(Supplemental2)";
            this.m_measResultBtn.TabIndex = 5;
            this.m_measResultBtn.TextAlignment = ContentAlignment.MiddleRight;
            this.m_measResultBtn.UserEnabled = false;
            // 
            // ExportDataPanel
            // 
            this.Controls.Add(this.btnTrcData);
            this.Controls.Add(this.m_measResultBtn);
            this.Name = "ExportDataPanel";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.btnTrcData, 0);
            this.Controls.SetChildIndex(this.m_measResultBtn, 0);
            this.Controls.SetChildIndex(this.m_selectedButton, 0);
            this.Controls.SetChildIndex(this.m_saveAs, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #region Event handlers
        /// <summary>
        /// Stores the label as well as the button, so the base panel can show which choice is
        /// selected.
        /// </summary>
        private void btnTrcData_Click(object sender, System.EventArgs e) {
            m_selectedButton = btnTrcData;
            m_selectedButtonText = this.btnTrcData.LabelText1;
        }
        /// <summary>
        /// If this button is pressed, Meas results will be exported to file
        /// </summary>
        private void MeasResultBtn_Click(object sender, System.EventArgs e) {
            m_selectedButton = m_measResultBtn;
        }
        protected override void OnClickSaveAs(object sender, EventArgs e) {
            // While the help provider's State is true, pressing Save As neither exports nor
            // navigates.
            if (AppHelpProvider.State) {
                return;
            }

            // measurements
            VsaMeasurementBase vsaMeas = _appDisp.Application.CurrentMeasurement as VsaMeasurementBase;
            bool hasTrace = vsaMeas != null;
            if (m_saveRecallService != null) {
                switch (m_dataFileType) {
                    case DataFileType.TraceData:
                        // The trace path runs only when the current measurement is a
                        // VsaMeasurementBase. Otherwise the TraceData case falls through to a
                        // results export with index 0.
                        if (hasTrace) {
                            IIntParameter activeTrace = _appDisp.DataDictionary[NameStringApp.ExportTraceNum] as IIntParameter;
                            int tm = activeTrace.Value;
                            // The export trace number is passed straight through, so a value of 2
                            // exports user trace 2.
                            m_saveRecallService.ExportAsDataToFile(DataContainerType.UserTrace, tm); // User Data Trace
                        } else {
                            m_saveRecallService.ExportAsDataToFile(DataContainerType.MeasResults, 0);
                        }
                        break;
                    default:
                        break;
                }
            }
            SoftPanelContainer spc = this.ParentControl as SoftPanelContainer;
            if (spc != null) {
                // When the file name entry panel is on top, it is popped first, and the second
                // Previous then leaves this panel.
                if (spc.CurrentContext is FileDirectoryNameEntryPanel) {
                    // came from file name entry
                    spc.Previous();
                }
                spc.Previous();
            }
        }
        private void expTrc_ValueChanged(object sender, EventArgs e) {
            IIntParameter param = sender as IIntParameter;
            int expTrcNum = param.Value;
            // For example, a value of 3 gives the second label line "Trace 3".
            btnTrcData.SupplementalText = string.Format("Trace {0}", expTrcNum);
        }
        private void OnActiveContext(object sender, EventArgs e) {
            VsaMeasurementBase vsaMeas = _appDisp.Application.CurrentMeasurement as VsaMeasurementBase;
            bool hasTrace = vsaMeas != null; 
            this.btnTrcData.Enabled = hasTrace;
            this.m_saveAs.Enabled = hasTrace;

            IIntParameter expTrcNum = _appDisp.DataDictionary[NameStringApp.ExportTraceNum] as IIntParameter;
            // The measurement's own data dictionary is read before hasTrace is checked, so a
            // current measurement must exist even when it is not a VSA one.
            IIntParameter actTrace = _appDisp.Application.CurrentMeasurement.DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
            if (hasTrace) {
                // An early return here skips the results button setup, which keeps its enabled
                // state and visibility from the previous activation.
                if (actTrace == null || expTrcNum == null) {
                    return;
                }
                // Copying the active trace into the export trace number makes the export default
                // to the trace the user is viewing. A change in the value updates the label
                // through the handler bound in BindData.
                expTrcNum.Value = actTrace.Value;
                m_selectedButton = btnTrcData;
            } else {
                m_selectedButton = m_measResultBtn;
            }

            m_measResultBtn.Enabled = !hasTrace;
            // Only these two application names show the results button. They also enable Save As
            // even when there is no trace, undoing the disable set above.
            if (_appDisp.Application.Name == "LTEVSA"  || _appDisp.Application.Name == "TDDLTEVSA") {
                m_measResultBtn.Visible = true;
                m_saveAs.Enabled = true;

                // Get help context ID for each scpi name
                int mrhelpcontx = -1;
                string scpiName = _appDisp.Application.CurrentMeasurement.ScpiName;
                // The help ID is looked up by the measurement's SCPI name, and
                // m_measResHelpContext is used when the name is absent.
                if (_measResultKeyHelpContextDic.ContainsKey(scpiName)) {
                    mrhelpcontx = (int)_measResultKeyHelpContextDic[scpiName];
                } else {
                    mrhelpcontx = m_measResHelpContext;
                }
                m_measResultBtn.HelpContext = mrhelpcontx;
            } else {
                m_measResultBtn.Visible = false;
            }

        }
        private void incHdr_ValueChanged(object sender, EventArgs e) {
            IBooleanParameter param = sender as IBooleanParameter;
            bool b = param.Value;
            // A true value shows "with headers", and a false value shows "without headers".
            btnTrcData.SupplementalText2 = b ? "with headers" : "without headers";
        }
        #endregion
    }
}
