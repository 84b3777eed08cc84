using System.ComponentModel;
using Agilent.SA.Application.Controls;

using Agilent.SA.Utils;
using Agilent.SA.Data;
using System.Collections;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    using IGraphContainer = Agilent.SA.Application.Controls.IGraphContainer;
    //
    // This is the 'outer' derived class, which only derives from
    // DualVerticalResultsView.
    //
    // The inner private control objects derive from ResultControl, and are 
    // the main body of the view which will be instanced on the right and 
    // left-hand sides of this view
    //

    [DesignerCategory("")]  // so that derived classes do not 'inherite' Designer support
    public class IqMeasuredPolarView : DualVerticalResultsView, IGraphContainer
    {
        private IContainer components = null;

        // These are now the 'inner derived' classes, the custom control classes
        private IqMeasuredPolarResultControl m_PolarResultControl;
        private IqMeasuredPolarResultMetricsDigest m_PolarResultMetrics;

        private IMeasurement m_ParentMeas;
        private WimaxOfdmaModAnalysisViewContainer m_ParentDisplay;


        public IqMeasuredPolarView(IMeasurement parent, WimaxOfdmaModAnalysisViewContainer display)
        {
            // The parent measurement and display are stored before AssignResultControls, which
            // passes them to the inner controls.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Designer requires InitializeComponent to be called first.
            InitializeComponent();

            // Runs after InitializeComponent because it places the inner controls into the panes
            // the designer code sets up.
            AssignResultControls();

            Name = "WCDMA Mod Accuracy I/Q Polar View";
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Function to get release measurement control objects.
        public void ReleaseResources()
        {
            // Only the polar plot control releases resources here; the metrics panel has no
            // matching call.
            m_PolarResultControl.ReleaseResources();
        }



        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IqMeasuredPolarView));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _leftView
            // 
            this._dockingManager.SetEnableDocking(this._leftView, true);
            this._leftView.Name = "_leftView";
            this._leftView.Size = new System.Drawing.Size(268, 666);
            // 
            // _rightView
            // 
            this._dockingManager.SetEnableDocking(this._rightView, true);
            this._rightView.Name = "_rightView";
            this._rightView.Size = new System.Drawing.Size(564, 666);
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._leftView, "_leftView");
            this._dockingManager.SetDockIcon(this._leftView, -1);
            this._dockingManager.SetFloatOnly(this._leftView, false);
            this._dockingManager.SetAutoHideOnLoad(this._leftView, false);
            this._dockingManager.SetHiddenOnLoad(this._leftView, false);
            this._dockingManager.SetDockLabel(this._rightView, "_rightView");
            this._dockingManager.SetDockIcon(this._rightView, -1);
            this._dockingManager.SetFloatOnly(this._rightView, false);
            this._dockingManager.SetAutoHideOnLoad(this._rightView, false);
            this._dockingManager.SetHiddenOnLoad(this._rightView, false);
            // 
            // IqMeasuredPolarView
            // 
            this.Name = "IqMeasuredPolarView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

        }
        #endregion


        private void AssignResultControls()
        {
			// Create the 'inner' control classes, passing in  the meas and display objects
            m_PolarResultControl = new IqMeasuredPolarResultControl(m_ParentMeas, m_ParentDisplay, this);
            // Builds the metrics panel, which reads the measurement's data dictionary in its
            // constructor, so the measurement must not be null here.
            m_PolarResultMetrics = new IqMeasuredPolarResultMetricsDigest(m_ParentMeas, m_ParentDisplay);
 
            // Set the 'outer' derived class properties by putting them into the panes
            // by using the base class 'LeftResult' and 'RightResult' properties
            LeftResult = m_PolarResultMetrics;
            RightResult = m_PolarResultControl;

            // The polar plot, not the metrics panel, becomes the current window.
            CurrentWindow = m_PolarResultControl;
        }


        // Now override the vital display functions to perform work

        protected override void Activate() 
        {
			base.Activate();

            m_PolarResultControl.ControlActivate();
            m_PolarResultMetrics.ControlActivate();
        }

        protected override void InActivate() 
        {
            base.InActivate();

            m_PolarResultControl.ControlInactivate();
            // Both inner controls are activated and inactivated with the view, so the metrics
            // panel's stale-data subscription follows the view's active state.
            m_PolarResultMetrics.ControlInactivate();
        }

		public void DrawResults()
        {
            // The metrics are drawn before the polar plot.
            m_PolarResultMetrics.DrawResults();
            m_PolarResultControl.DrawResults();
        }


        /// <summary>
        /// A new empty list is returned on every call, so this view exposes no graphs through
        /// IGraphContainer.
        /// </summary>
        public ArrayList Graphs
        {
            get
            {

                ArrayList al = new ArrayList();
                return al;
            }
        }
        //General Access property to IqMeasuredPolarControl
        public IqMeasuredPolarResultControl PolarResultControl
        {
            get
            {
                return m_PolarResultControl;
            }
        }
	}
}
