/*
 * Shows a results view that hosts one setup control, built from the data dictionary, parent
 * container and measurement passed to the constructor. Focus and info-update calls made on the
 * view are forwarded to that control.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Summary description for MeasResultSetupView.
    /// </summary>
    [DesignerCategory("")]
    public class MeasResultSetupView : ResultsView
    {
        #region private data
        private IDataDictionary m_data;
        private MeasResultSetupControl m_measResultSetupControl;
        private DanViewContainer parentView;
        private DanMeasurement m_meas;
        #endregion

        #region public methods
        public MeasResultSetupView(IDataDictionary data, MeasurementViewContainer view, IMeasurement meas)
        {
            // Both casts use "as", so a measurement or view of another type leaves the field null
            // rather than throwing.
            m_meas = meas as DanMeasurement;
            parentView = view as DanViewContainer;
            m_data = data;
            // Must run after the fields are assigned, because InitializeComponent passes them to
            // the hosted control's constructor.
            InitializeComponent();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Settings are applied between BeginInit/EndInit and SuspendLayout/ResumeLayout, so layout
        /// runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            m_measResultSetupControl = new MeasResultSetupControl(m_data, parentView, m_meas as DanMeasurement);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // Tracking
            // 
            this._dockingManager.AutoHideTabHeight = 0;
            this._dockingManager.DockLayoutStream = null;
            this._dockingManager.EnableContextMenu = false;
            // 
            // MeasResultSetupControl
            // 
            this.m_measResultSetupControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom))));
            this.m_measResultSetupControl.Caption = "";
            this.m_measResultSetupControl.DefaultGraph = null;
            this.m_measResultSetupControl.DefaultMetrics = null;
            this.m_measResultSetupControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_measResultSetupControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_measResultSetupControl.Location = new System.Drawing.Point(30, 1);
            this.m_measResultSetupControl.Name = "m_measResultSetupControl";
            this.m_measResultSetupControl.ResultName = "DUTSetupForm";
            this.m_measResultSetupControl.Size = new System.Drawing.Size(878, 568);
            this.m_measResultSetupControl.TabIndex = 0;
            this.m_measResultSetupControl.TabStop = false;
            // 
            // ScanTableSetupView
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.m_measResultSetupControl);
            this.Name = "ScanTableSetupView";
            this.Size = new System.Drawing.Size(900, 560);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }
        protected override void Activate()
        {
            base.Activate();

        }
        protected override void InActivate()
        {
            base.InActivate();
        }
        #endregion

        #region IGetFocus Members

        public void getFocus()
        {
            m_measResultSetupControl.Focus();
        }

        #endregion

        public void FocusFirstControl()
        {
            m_measResultSetupControl.FocusFirstControl();
        }
        /// <summary>
        /// Delegates to the hosted control to refresh what it displays.
        /// </summary>
        public void UpdateInfo()
        {
            m_measResultSetupControl.UpdateInfo();
        }
    }
}
