/*
 * Hosts a single result control inside a results view and forwards the view's lifecycle calls to
 * it. The parameterless constructor builds the control through InitializeComponent and registers
 * it as both a window and the current window. The two-argument constructor chains to it, then
 * attaches the measurement and display and makes the control's own metrics panel its default.
 * Activate and InActivate run the base behaviour first, then notify the control; DrawResults
 * simply delegates.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Utils;
using Agilent.SA.Utils.Plotting.Options;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.InstInterfaces.Vsa;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    [DesignerCategory("")]  // so that derived classes do not 'inherite' Designer support

    public class PeakAverageView : ResultsView
	{ 		
        private PeakAverageResultControl m_PeakAverageResultControl;
        private System.ComponentModel.IContainer components = null;

        public PeakAverageView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
                      
            // The control must already exist from InitializeComponent; registering it also makes
            // it the window that receives focus.
            base.AddWindow(m_PeakAverageResultControl);
            base.CurrentWindow = m_PeakAverageResultControl;
        }

        /// <summary>
        /// Chaining to this() guarantees the control exists before its properties are assigned
        /// here.
        /// </summary>
        public PeakAverageView(IMeasurement meas, IMeasurementViewContainer display) : this()
        {
            m_PeakAverageResultControl.ParentMeas = meas;
            m_PeakAverageResultControl.ParentDisplay = display;
            // Replaces the null DefaultMetrics set in InitializeComponent with the control's own
            // metrics panel.
            m_PeakAverageResultControl.DefaultMetrics = m_PeakAverageResultControl.PeakAverageMetrics;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }



        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PeakAverageView));
            this.m_PeakAverageResultControl = new Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement.PeakAverageResultControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.m_PeakAverageResultControl, "PeakAverageResultControl");
            // 
            // m_PeakAverageResultControl
            // 
            this.m_PeakAverageResultControl.Caption = "";
            this.m_PeakAverageResultControl.DefaultGraph = null;
            this.m_PeakAverageResultControl.DefaultMetrics = null;
            this.m_PeakAverageResultControl.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.m_PeakAverageResultControl, true);
            this.m_PeakAverageResultControl.Location = new System.Drawing.Point(1, 21);
            this.m_PeakAverageResultControl.Name = "m_PeakAverageResultControl";
            this.m_PeakAverageResultControl.ResultName = "PeakAverageResultControl";
            this.m_PeakAverageResultControl.Size = new System.Drawing.Size(742, 450);
            this.m_PeakAverageResultControl.TabIndex = 0;
            // 
            // PeakAverageView
            // 
            this.Name = "PeakAverageView";
            this.Size = new System.Drawing.Size(744, 472);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion



        public void DrawResults()
        {
            m_PeakAverageResultControl.DrawResults();
        }

        protected override void Activate() 
        {
			base.Activate();
            m_PeakAverageResultControl.ControlActivate();
        }

        protected override void InActivate() 
        {
            base.InActivate();
            // Called after base.InActivate, mirroring the order used in Activate.
            m_PeakAverageResultControl.ControlInActivate();
		}
	}
}
