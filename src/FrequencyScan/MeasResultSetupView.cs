/*
 * Shows one setup control inside a results view: the constructor stores the data dictionary and
 * parent container, then builds that control from them, and the two focus methods pass focus on to
 * it.
 */
namespace Agilent.SA.Measurements.FrequencyScan
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.PlatformDatabase;
    using Agilent.SA.Types;
    using Size = System.Drawing.Size;
    using Point = System.Drawing.Point;
    using Color = System.Drawing.Color;

    [DesignerCategory("")]
    public class MeasResultSetupView : ResultsView
    {
        private IDataDictionary m_dd;
        private MeasResultSetupControl m_measResultSetupControl;

        MeasurementViewContainer parentView;


        public MeasResultSetupView(IDataDictionary dd, MeasurementViewContainer view)
        {
            this.parentView = view;

            m_dd = dd;
            // This call must come after both fields are set, because it passes m_dd and parentView
            // to the new control's constructor.
            InitializeComponent();
        }


        private void InitializeComponent()
        {
            this.m_measResultSetupControl = new Agilent.SA.Measurements.FrequencyScan.MeasResultSetupControl(this.m_dd, this.parentView);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.AutoHideTabHeight = 0;
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(null));
            this._dockingManager.EnableContextMenu = false;
            // 
            // m_measResultSetupControl
            // 
            this.m_measResultSetupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_measResultSetupControl.Caption = "";
            this.m_measResultSetupControl.DefaultGraph = null;
            this.m_measResultSetupControl.DefaultMetrics = null;
            this.m_measResultSetupControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_measResultSetupControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_measResultSetupControl.Location = new System.Drawing.Point(1, 8);
            this.m_measResultSetupControl.Name = "m_measResultSetupControl";
            this.m_measResultSetupControl.ResultName = "DUTSetupForm";
            this.m_measResultSetupControl.Size = new System.Drawing.Size(878, 568);
            this.m_measResultSetupControl.TabIndex = 0;
            this.m_measResultSetupControl.TabStop = false;
            // 
            // MeasResultSetupView
            // 
            this.AutoScroll = true;
            this.Controls.Add(m_measResultSetupControl);
            this.Name = "MeasResultSetupView";
            this.Size = new System.Drawing.Size(880, 584);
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

        /// <summary>
        /// Focuses the hosted control itself, while FocusFirstControl leaves the choice of child to
        /// that control.
        /// </summary>
        public void getFocus()
        {
            this.m_measResultSetupControl.Focus();
        }

        public void FocusFirstControl()
        {
            m_measResultSetupControl.FocusFirstControl();
        }
    }
}
