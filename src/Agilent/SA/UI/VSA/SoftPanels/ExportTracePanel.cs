/*
 * Presents a soft panel for picking which trace to export and whether to include a header. The
 * constructor reads the trace count from the data dictionary and enrolls only that many of the six
 * trace buttons in a one-of-N collection bound to the export trace number parameter. A separate
 * two-way button is bound to the header flag. While the panel is in context, the measurement draws
 * the active trace; leaving context sets the drawn trace back to -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.SoftPanels
{
    [System.ComponentModel.DesignerCategory( "" )]
    public class ExportTracePanel : SoftPanel
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private OneOfNSelectionButton btnTrace1;
        private OneOfNSelectionButton btnTrace2;
        private OneOfNSelectionButton btnTrace3;
        private OneOfNSelectionButton btnTrace4;
        private OneOfNSelectionButton btnTrace5;
        private OneOfNSelectionButton btnTrace6;
        private BinaryRotaryButton btnIncHeader;
        private ApplicationView _appDisp;
        private OneOfNButtonCollection _trcList;
        #endregion

        #region ctor
        public ExportTracePanel(ApplicationView appDisp)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Save the Display object.
            _appDisp = appDisp;

            // Make a trace list with the number of traces available.
            int numTrc = (int)_appDisp.DataDictionary[NameStringTrace.NumTraces];
            _trcList = new OneOfNButtonCollection();
            if (numTrc >= 1)
                _trcList.Add(btnTrace1);
            if (numTrc >= 2)
                _trcList.Add(btnTrace2);
            if (numTrc >= 3)
                _trcList.Add(btnTrace3);
            if (numTrc >= 4)
                _trcList.Add(btnTrace4);
            if (numTrc >= 5)
                _trcList.Add(btnTrace5);
            if (numTrc >= 6)
                _trcList.Add(btnTrace6);

            // Set the order and bind the parameter.
            ValueType[] list = new ValueType[numTrc];
            // The order values are 1-based trace numbers, so numTrc = 4 yields {1, 2, 3, 4}, one
            // per enrolled button in the same sequence.
            for (int i = 1; i <= numTrc; i++)
                list[i - 1] = i;
            _trcList.SetOrder(list);
            _trcList.SelectedIntParam = _appDisp.DataDictionary[NameStringApp.ExportTraceNum] as IIntParameter;

            // Bind the trace list.
            base.OneOfNButtonList = _trcList;
            // Only enrolled buttons get the click handler and are made visible here; buttons
            // beyond the trace count are left with their designer settings.
            foreach (OneOfNSelectionButton item in _trcList)
            {
                item.Click += new EventHandler(btnTrace_Click);
                item.Visible = true;
            }

            // Bind the header inclusion button.
            BindData();

            // Hook the context switch events.
            base.ActiveContext += OnActiveContext;
            // Both the direct and the previous-context transitions use the same handlers, so
            // returning to this panel from a child panel also reapplies the draw setting.
            base.ActivePreviousContext += OnActiveContext;
            base.InActiveContext += OnInActiveContext;
            base.InActivePreviousContext += OnInActiveContext;
        }
        #endregion

        #region Methods

        #region Event Handlers
        /// <summary>
        /// Force the active trace to be on by the time this panel is active.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            // When the current measurement is not a VSA measurement, the handler returns and
            // leaves DrawTraceNumber unchanged.
            VsaMeasurementBase meas = _appDisp.Application.CurrentMeasurement as VsaMeasurementBase;
            if (meas == null)
                return;

            meas.Traces.DrawTraceNumber = meas.Traces.ActiveTrace;
        }
        /// <summary>
        /// There is no way to know if a panel is made active by someone outside of this softkey itself.
        /// </summary>
        void OnInActiveContext(object sender, EventArgs e)
        {
            VsaMeasurementBase meas = _appDisp.Application.CurrentMeasurement as VsaMeasurementBase;
            if (meas == null)
                return;

            meas.Traces.DrawTraceNumber = -1;
        }

        /// <summary>
        /// Reads the header flag from the data dictionary and sets the toggle side to match its
        /// current value.
        /// </summary>
        private void BindData()
        {
            IBooleanParameter headerParam = _appDisp.DataDictionary[NameStringApp.IncludeTraceHdr] as IBooleanParameter;
            btnIncHeader.SelectedBooleanParameter = headerParam;
            // A true value shows the left side and false shows the right side.
            if (headerParam.Value == true)
                btnIncHeader.SetBinaryToggle(BinaryToggle.Left);
            else
                btnIncHeader.SetBinaryToggle(BinaryToggle.Right);
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // HelpContext setting for the panel
            //
            HelpContext = 30207;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportTracePanel));

            this.btnTrace6 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.btnTrace5 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.btnTrace4 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.btnTrace3 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.btnTrace2 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.btnTrace1 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.btnIncHeader = new Agilent.SA.AppCommon.BinaryRotaryButton();
            this.SuspendLayout();

            // 
            // btnTrace6
            // 
            this.btnTrace6.BoolEnabled = false;
            this.btnTrace6.BoolValue = false;
            this.btnTrace6.BranchContextInfo = null;
            this.btnTrace6.DataEnabled = false;
            this.btnTrace6.DataText = "DataText";
            this.btnTrace6.EnumEnabled = false;
            this.btnTrace6.EnumValue = null;
            this.btnTrace6.HelpContext = 30213;
            this.btnTrace6.Hint = "";
            resources.ApplyResources(this.btnTrace6, "btnTrace6");
            this.btnTrace6.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.btnTrace6.Name = "btnTrace6";
            this.btnTrace6.Position = Agilent.SA.AppCommon.SoftKeyPosition.LK6;
            this.btnTrace6.SelectedBooleanParameter = null;
            this.btnTrace6.SelectedDataParameter = null;
            this.btnTrace6.SelectedEnumParameter = null;
            this.btnTrace6.SelectedKeyState = false;
            this.btnTrace6.SelectedStringParameter = null;
            this.btnTrace6.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTrace6.UserEnabled = false;

            // 
            // btnTrace5
            // 
            this.btnTrace5.BoolEnabled = false;
            this.btnTrace5.BoolValue = false;
            this.btnTrace5.BranchContextInfo = null;
            this.btnTrace5.DataEnabled = false;
            this.btnTrace5.DataText = "DataText";
            this.btnTrace5.EnumEnabled = false;
            this.btnTrace5.EnumValue = null;
            this.btnTrace5.HelpContext = 30212;
            this.btnTrace5.Hint = "";
            resources.ApplyResources(this.btnTrace5, "btnTrace5");
            this.btnTrace5.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.btnTrace5.Name = "btnTrace5";
            this.btnTrace5.Position = Agilent.SA.AppCommon.SoftKeyPosition.LK5;
            this.btnTrace5.SelectedBooleanParameter = null;
            this.btnTrace5.SelectedDataParameter = null;
            this.btnTrace5.SelectedEnumParameter = null;
            this.btnTrace5.SelectedKeyState = false;
            this.btnTrace5.SelectedStringParameter = null;
            this.btnTrace5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTrace5.UserEnabled = false;

            // 
            // btnTrace4
            // 
            this.btnTrace4.BoolEnabled = false;
            this.btnTrace4.BoolValue = false;
            this.btnTrace4.BranchContextInfo = null;
            this.btnTrace4.DataEnabled = false;
            this.btnTrace4.DataText = "DataText";
            this.btnTrace4.EnumEnabled = false;
            this.btnTrace4.EnumValue = null;
            this.btnTrace4.HelpContext = 30211;
            this.btnTrace4.Hint = "";
            resources.ApplyResources(this.btnTrace4, "btnTrace4");
            this.btnTrace4.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.btnTrace4.Name = "btnTrace4";
            this.btnTrace4.Position = Agilent.SA.AppCommon.SoftKeyPosition.LK4;
            this.btnTrace4.SelectedBooleanParameter = null;
            this.btnTrace4.SelectedDataParameter = null;
            this.btnTrace4.SelectedEnumParameter = null;
            this.btnTrace4.SelectedKeyState = false;
            this.btnTrace4.SelectedStringParameter = null;
            this.btnTrace4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTrace4.UserEnabled = false;

            // 
            // btnTrace3
            // 
            this.btnTrace3.BoolEnabled = false;
            this.btnTrace3.BoolValue = false;
            this.btnTrace3.BranchContextInfo = null;
            this.btnTrace3.DataEnabled = false;
            this.btnTrace3.DataText = "DataText";
            this.btnTrace3.EnumEnabled = false;
            this.btnTrace3.EnumValue = null;
            this.btnTrace3.HelpContext = 30210;
            this.btnTrace3.Hint = "";
            resources.ApplyResources(this.btnTrace3, "btnTrace3");
            this.btnTrace3.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.btnTrace3.Name = "btnTrace3";
            this.btnTrace3.Position = Agilent.SA.AppCommon.SoftKeyPosition.LK3;
            this.btnTrace3.SelectedBooleanParameter = null;
            this.btnTrace3.SelectedDataParameter = null;
            this.btnTrace3.SelectedEnumParameter = null;
            this.btnTrace3.SelectedKeyState = false;
            this.btnTrace3.SelectedStringParameter = null;
            this.btnTrace3.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTrace3.UserEnabled = false;

            // 
            // btnTrace2
            // 
            this.btnTrace2.BoolEnabled = false;
            this.btnTrace2.BoolValue = false;
            this.btnTrace2.BranchContextInfo = null;
            this.btnTrace2.DataEnabled = false;
            this.btnTrace2.DataText = "DataText";
            this.btnTrace2.EnumEnabled = false;
            this.btnTrace2.EnumValue = null;
            this.btnTrace2.HelpContext = 30209;
            this.btnTrace2.Hint = "";
            resources.ApplyResources(this.btnTrace2, "btnTrace2");
            this.btnTrace2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.btnTrace2.Name = "btnTrace2";
            this.btnTrace2.Position = Agilent.SA.AppCommon.SoftKeyPosition.LK2;
            this.btnTrace2.SelectedBooleanParameter = null;
            this.btnTrace2.SelectedDataParameter = null;
            this.btnTrace2.SelectedEnumParameter = null;
            this.btnTrace2.SelectedKeyState = false;
            this.btnTrace2.SelectedStringParameter = null;
            this.btnTrace2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTrace2.UserEnabled = false;

            // 
            // btnTrace1
            // 
            this.btnTrace1.BoolEnabled = false;
            this.btnTrace1.BoolValue = false;
            this.btnTrace1.BranchContextInfo = null;
            this.btnTrace1.DataEnabled = false;
            this.btnTrace1.DataText = "DataText";
            this.btnTrace1.EnumEnabled = false;
            this.btnTrace1.EnumValue = null;
            this.btnTrace1.HelpContext = 30208;
            this.btnTrace1.Hint = "";
            resources.ApplyResources(this.btnTrace1, "btnTrace1");
            this.btnTrace1.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.btnTrace1.Name = "btnTrace1";
            this.btnTrace1.SelectedBooleanParameter = null;
            this.btnTrace1.SelectedDataParameter = null;
            this.btnTrace1.SelectedEnumParameter = null;
            this.btnTrace1.SelectedKeyState = false;
            this.btnTrace1.SelectedStringParameter = null;
            this.btnTrace1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTrace1.UserEnabled = false;

            resources.ApplyResources(this.btnIncHeader, "btnIncHeader");
            this.btnIncHeader.BoolEnabled = false;
            this.btnIncHeader.BoolValue = false;
            this.btnIncHeader.BranchContextInfo = null;
            this.btnIncHeader.DataEnabled = false;
            this.btnIncHeader.DataText = "DataText";
            this.btnIncHeader.EnumEnabled = false;
            this.btnIncHeader.EnumValue = null;
            this.btnIncHeader.HelpContext = 30214;
            this.btnIncHeader.Hint = "";
            this.btnIncHeader.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Enabled;
            this.btnIncHeader.Name = "btnIncHeader";
            this.btnIncHeader.Position = Agilent.SA.AppCommon.SoftKeyPosition.LK7;
            this.btnIncHeader.RotaryNElements = null;
            this.btnIncHeader.SelectedBooleanParameter = null;
            this.btnIncHeader.SelectedDataParameter = null;
            this.btnIncHeader.SelectedEnumParameter = null;
            this.btnIncHeader.SelectedKeyState = false;
            this.btnIncHeader.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.btnIncHeader.UserEnabled = false;
            // 
            // ExportTracePanel
            // 
            this.Controls.Add(this.btnIncHeader);
            this.Controls.Add(this.btnTrace6);
            this.Controls.Add(this.btnTrace5);
            this.Controls.Add(this.btnTrace4);
            this.Controls.Add(this.btnTrace3);
            this.Controls.Add(this.btnTrace2);
            this.Controls.Add(this.btnTrace1);
            this.Name = "ExportTracePanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The click only navigates back to the previous panel and does not write the trace number
        /// itself.
        /// </summary>
        private void btnTrace_Click(object sender, EventArgs e)
        {
            _appDisp.PanelBase.Previous();
        }
        #endregion
    }
}
