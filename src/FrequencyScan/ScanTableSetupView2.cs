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
    [DesignerCategory("")] // prevents designer from trying to use this class

    /// <summary>
    /// Measurement view for a scan table results group
    /// </summary>
    public class ScanTableSetupView2 : ResultsView
    {
        private IDataDictionary m_dd;
        private ScanTableSetupControl2 m_ScanTableSetupControl;
        private MeasurementViewContainer parentView;

        /// <summary>
        /// Instantiate the ScanTableSetupView.
        /// This constructor sets the parent for this view.  When this view control
        /// is positioned for display, it will be considered relative to its parent view.
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="view"></param>
        public ScanTableSetupView2(IDataDictionary dd, MeasurementViewContainer view)
        {
            // The parent view and data dictionary are stored before InitializeComponent runs,
            // because InitializeComponent passes both to ScanTableSetupControl2.
            parentView = view;
            m_dd = dd;
            InitializeComponent();

        }

        /// <summary>
        /// The layout matches ScanTableSetupView, but the hosted control is ScanTableSetupControl2.
        /// The Name string is also the same as in that view, so Name does not tell the two views
        /// apart.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ScanTableSetupControl = new ScanTableSetupControl2(m_dd, parentView);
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
        /// Focuses the whole setup control, not one of its fields.
        /// </summary>
        public void getFocus()
        {
            this.m_ScanTableSetupControl.Focus();
        }


        public void FocusFirstControl()
        {
            this.m_ScanTableSetupControl.FocusFirstControl();
        }

        /// <summary>
        /// The property keeps the name ScanTableSetupControl but returns the ScanTableSetupControl2
        /// that this view hosts.
        /// </summary>
        public ScanTableSetupControl2 ScanTableSetupControl
        {
            get { return m_ScanTableSetupControl; }
        }
    }
}
