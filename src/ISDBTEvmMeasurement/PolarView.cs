/*
 * Hosts the numeric result on the left and the polar graph result on the right of a dual docked
 * results view, and forwards lifecycle calls to both. The constructor stores the measurement and
 * container, sets up docking, then creates both children. Activate, InActivate and DrawResults
 * call the base class first where it applies, then the graph and numeric children.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Utils;
using Syncfusion.Windows.Forms.Tools;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Summary description for PolarView.
    /// </summary>
    [DesignerCategory("")]
    public class PolarView : DualVerticalResultsView, IGraphContainer
    {
        private System.ComponentModel.IContainer components;

        private PolarNumericResult m_PolarNumericResult;
        private PolarGraphResult m_PolarGraphResult;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private ISDBTEvmViewContainer m_ParentDisplay;

        public PolarView(Agilent.SA.Application.IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Stored before AssignResultControls runs, because that method passes these fields
            // into both child constructors.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Docking for _leftView and _rightView is configured before the result controls are
            // attached to them.
            InitializeComponent();
            AssignResultControls();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose (disposing);
		}

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PolarView));
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			// --- Controls
			// 
			// _leftView	
			// 
			this._dockingManager.SetEnableDocking(this._leftView, true);
			this._leftView.Name = "_leftView";
			this._leftView.Size = new System.Drawing.Size(264, 666);
			// 
			// _rightView	
			// 
			this._dockingManager.SetEnableDocking(this._rightView, true);
			this._rightView.Name = "_rightView";
			this._rightView.Size = new System.Drawing.Size(568, 666);
			// 
			// DockingManager.
			// 
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			//
			// _dockingManager EnableDocking settings
			//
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
			// --- Form
			this.Name = "IqMeasuredPolarView";
			this.Size = new System.Drawing.Size(888, 688);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }
        #endregion

        private void AssignResultControls()
        {
			m_PolarNumericResult = new PolarNumericResult (m_ParentMeas, m_ParentDisplay);
			// Unlike the numeric result, the graph result also receives this view.
			m_PolarGraphResult = new PolarGraphResult (m_ParentMeas, m_ParentDisplay, this);

			this.LeftResult = m_PolarNumericResult;
			this.RightResult = m_PolarGraphResult;
			// Only an initial colour: PolarNumericResult.UpdateColors replaces it with
			// MetricsBackColor on the first DrawResults.
			m_PolarNumericResult.BackColor = System.Drawing.SystemColors.ControlText;
			m_PolarNumericResult.Dock = System.Windows.Forms.DockStyle.Fill;

			// The graph result is made the current window, not the numeric one.
			CurrentWindow = m_PolarGraphResult;
        }

        protected override void Activate()
        {
            base.Activate();

            m_PolarGraphResult.ControlActivate();
            // Starts the numeric result's DirtyMarker subscription; InActivate must follow before
            // another Activate to avoid a double subscription.
            m_PolarNumericResult.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_PolarGraphResult.ControlInactivate();
            // Undoes the numeric subscription made in Activate.
            m_PolarNumericResult.ControlInactivate();
        }

        public void DrawResults()
        {
            #region General Trace/Spectrum Display stuff
            m_PolarNumericResult.DrawResults();
            m_PolarGraphResult.DrawResults();
            #endregion
        }

        #region IGraphContainer implementation
        public System.Collections.ArrayList Graphs
        {
            get
            {
            	// A new empty list is built on each read, so the view reports no graphs and
            	// changes made to the returned list are not kept.
            	System.Collections.ArrayList values = new System.Collections.ArrayList ();
				return values;
            }
        }
        #endregion

		#region Public Properties
		public PolarGraphResult PolarGraphResultControl
		{
			get
			{
				return m_PolarGraphResult;
			}
		}

		public PolarNumericResult PolarNumericResultControl
		{
			get
			{
				return m_PolarNumericResult;
			}
		}
		#endregion
    }
}
