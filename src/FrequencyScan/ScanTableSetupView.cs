using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.MeasApplication1.UserSetup.UserControls;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data.Results;
using Agilent.SA.Framework;
using Agilent.SA.GenericFormControls;
using Agilent.SA.Graph;
using Agilent.SA.GRCL;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// This attribute stays first on the class, ahead of the doc comment.
    /// </summary>
    [DesignerCategory("")] // prevents designer from trying to use this class

    /// <summary>
    /// Measurement view for a scan table results group
    /// </summary>
    public class ScanTableSetupView : ResultsView
    {
        private IDataDictionary m_dd;
        private ScanTableSetupControl m_ScanTableSetupControl;
        private MeasurementViewContainer parentView;

        /// <summary>
        /// Instantiate the ScanTableSetupView.
        /// This constructor sets the parent for this view.  When this view control
        /// is positioned for display, it will be considered relative to its parent view.
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="view"></param>
        public ScanTableSetupView(IDataDictionary dd, MeasurementViewContainer view)
        {
            // The parent view and data dictionary are stored before InitializeComponent runs,
            // because InitializeComponent passes both to the child control's constructor.
            parentView = view;
            m_dd = dd;
            InitializeComponent();

        }

        /// <summary>
        /// The child control is created before the docking manager's BeginInit and before
        /// SuspendLayout. It is added to Controls only at the end, and ResumeLayout(false) then
        /// ends the batch without forcing a layout pass. AutoScroll lets the 878 by 568 control
        /// scroll inside this view.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ScanTableSetupControl = new ScanTableSetupControl(m_dd, parentView);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.AutoHideTabHeight = 0;
            this._dockingManager.DockLayoutStream = null;
            this._dockingManager.EnableContextMenu = false;

            // 
            // m_ScanTableSetupControl
            // 
            this.m_ScanTableSetupControl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom)));
            this.m_ScanTableSetupControl.Caption = "";
            this.m_ScanTableSetupControl.DefaultGraph = null;
            this.m_ScanTableSetupControl.DefaultMetrics = null;
            this.m_ScanTableSetupControl.DesiredSize = new Size(120, 232);
            this.m_ScanTableSetupControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.m_ScanTableSetupControl.Location = new System.Drawing.Point(1, 8);
            this.m_ScanTableSetupControl.Name = "m_ScanTableSetupControl";
            this.m_ScanTableSetupControl.ResultName = "DUTSetupForm";
            this.m_ScanTableSetupControl.Size = new System.Drawing.Size(878, 568);
            this.m_ScanTableSetupControl.TabIndex = 0;
            this.m_ScanTableSetupControl.TabStop = false;
            // 
            // ScanTableSetupView
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.m_ScanTableSetupControl);
            this.Name = "ScanTableSetupView";
            this.Size = new System.Drawing.Size(880, 584);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This method is called when this view becomes the displayed view.
        /// This is an opportunity to bind parameters as appropriate.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
        }
        protected override void InActivate()
        {
            base.InActivate();
        }

        /// <summary>
        /// Focus on m_ScanTableSetupControl for the keypad to be activated
        /// </summary>
        public void getFocus()
        {
            // This focuses the whole setup control, not any single field inside it.
            this.m_ScanTableSetupControl.Focus();
        }

        /// <summary>
        /// Focus to first contorl
        /// </summary>
        public void FocusFirstControl()
        {
            this.m_ScanTableSetupControl.FocusFirstControl();
        }

        /// <summary>
        /// The ScanTable SetupControl for this results view
        /// </summary>
        public ScanTableSetupControl ScanTableSetupControl
        {
            get { return m_ScanTableSetupControl; }
        }
    }
}
