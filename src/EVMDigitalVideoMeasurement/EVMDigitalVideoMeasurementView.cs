using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.DataDisplay;
using Agilent.SA.Application.Controls;
using Agilent.SA.Figures;
using Agilent.SA.UIUtil;
using Agilent.SA.Data;
using Agilent.SA.Scpi.Common;
using EvmGlobal = Agilent.SA.Measurements.EVMDigitalVideoMeasurement.EVMGlobal;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.DsaMeasurement;
using Agilent.SA.Vsa.Shell;
using Agilent.SA.Vsa.Graphing;
using Agilent.SA.Vsa.VectorModulationOption;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	/// <summary>
	/// Summary description for MERvsTimeView.
	/// </summary>
	[DesignerCategoryAttribute("")]
	public class MERvsTimeView : ResultsView
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
        public MERvsTimeView(IMeasurement parent, EVMDigitalVideoViewContainer display)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The parent measurement and display are stored first because AssignResultControls
            // hands them to the new MERvsTimeControl.
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            AssignResultControls();
        }
        /// <summary>
        /// Initialize Component
        /// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Destructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// components is created in InitializeComponent for this view, but in the numeric view
			// it is never assigned, so the null check skips it there.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion

        #region Activate, InActivate
        /// <summary>
        /// Activate - Called when the tab has been set to this view
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // The base view is activated before the inner control so the control activates inside
            // an already active view.
            m_MERvsTimeControl.ControlActivate();
        }

        /// <summary>
        /// InActivate - Called when the tab is going to a new view
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();
            // The base view is deactivated first and the inner control second, the same order as
            // activation.
            m_MERvsTimeControl.ControlInactivate();
        }
        #endregion

        #region Define the result view
        /// <summary>
        /// AssignResultControls
        /// </summary>
        private void AssignResultControls()
        {
            // - assign result control(s)
            m_MERvsTimeControl = new MERvsTimeControl(m_ParentMeas, m_ParentDisplay);

			// The layout stream is read from the TPSDecodingView resources, not from this class's
			// own, so the dock layout comes from that view's resource file.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TPSDecodingView));

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			// Layout is suspended while the docking manager and child control are set up, and
			// resumed without an immediate layout pass.
			this.SuspendLayout();

			// 
			// _dockingManager
			// 
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			// 
			// MERvsTimeControl
			// 
			this.m_MERvsTimeControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.m_MERvsTimeControl.Location = new System.Drawing.Point(-3, -3);
			this.m_MERvsTimeControl.Name = "MERvsTimeControl";
			this.m_MERvsTimeControl.TabIndex = 0;
			// Fill docking sizes the control to the view, so the fixed location and the view size
			// below only matter before layout runs.
			this.m_MERvsTimeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(this.m_MERvsTimeControl);
			// 
			// MERvsTimeView
			// 

			this.Name = "MERvsTimeView";
			this.Size = new System.Drawing.Size(857, 640);
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
			this.ResumeLayout(false);

            // Registering the control and making it current happens after layout resumes, once the
            // control has been added to Controls and docked.
            AddWindow(m_MERvsTimeControl);
            CurrentWindow = m_MERvsTimeControl;
        }
		#endregion

		#region DrawResults

        /// <summary>
        /// Exposes the inner control so the owning display can reach it directly.
        /// </summary>
        public MERvsTimeControl MERvsTimeControl
        {
            get
            {
                return m_MERvsTimeControl;
            }
        }

		/// <summary>
		/// DrawResults - update the displayed results
		/// </summary>
		public void DrawResults()
		{
			DrawResults(true);
		}

		/// <summary>
		/// DrawResults - update the displayed results
		/// </summary>
		/// <param name="refresh">Is a redraw needed? </param>
		public void DrawResults(bool refresh)
		{
            // With refresh false nothing is redrawn; the parameterless overload always redraws.
            if (refresh)
                m_MERvsTimeControl.DrawResults();
		}

		/// <summary>
		/// ReleaseResources - to be called when an instance of this result set is being
		/// discarded and will not be re-used.
		/// </summary>
		public void ReleaseResources()
		{
            // Only the inner control's resources are released here; the view itself is still left
            // to Dispose.
            m_MERvsTimeControl.ReleaseResources();
		}


        // Private data
        IContainer components;
        MERvsTimeControl m_MERvsTimeControl;
        IMeasurement m_ParentMeas;
        EVMDigitalVideoViewContainer m_ParentDisplay;
        #endregion
    }


    /// <summary>
    /// Summary description for DVBNumericResultView.
    /// </summary>
    [DesignerCategoryAttribute("")]
    public class DVBNumericResultView : ResultsView
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DVBNumericResultView(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            // Both fields must be set before InitializeComponent, because it builds
            // m_ResultMetricsSummary from them; reversing the order would pass nulls to its
            // constructor.
            m_ParentMeas = parent;
            m_ParentDisplay = display;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // AddWindow and CurrentWindow need the control that InitializeComponent has just
            // created, so these calls must stay after it.
            AddWindow(m_ResultMetricsSummary);
            CurrentWindow = m_ResultMetricsSummary;
        }

        /// <summary>
        /// Initialize Component
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DVBNumericResultView));
            m_ResultMetricsSummary = new DVBSummaryResultMetrics(m_ParentMeas, m_ParentDisplay);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            // 
            // m_ResultMetricsSummary
            // 
            this._dockingManager.SetDockLabel(this.m_ResultMetricsSummary, "EVMResultMetricsSummary");
            this.m_ResultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ResultMetricsSummary.Location = new System.Drawing.Point(-3, -3);
            this.m_ResultMetricsSummary.Name = "m_ResultMetricsSummary";
            this.m_ResultMetricsSummary.TabIndex = 0;
            this.m_ResultMetricsSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.m_ResultMetricsSummary);
            // 
            // EVMResultMetricsSummaryView
            // 
            this.Name = "EVMResultMetricsSummaryView";
            this.Size = new System.Drawing.Size(888, 688);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose ( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose ( disposing );
        }
        #endregion

        #region Activate, InActivate
        /// <summary>
        /// Activate - Called when the tab has been set to this view
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            m_ResultMetricsSummary.ControlActivate();
        }

        /// <summary>
        /// InActivate - Called when the tab is going to a new view
        /// </summary>
        protected override void InActivate()
        {
            base.InActivate();

            m_ResultMetricsSummary.ControlInactivate();
        }
        #endregion


        #region DrawResults

        /// <summary>
        /// DrawResults - update the displayed results
        /// </summary>
        public void DrawResults()
        {
            // Always redraws; this view has no overload taking a refresh flag.
            m_ResultMetricsSummary.DrawResults();
        }
        #endregion

        // Private Data

        IContainer components;
        DVBSummaryResultMetrics m_ResultMetricsSummary;
        IMeasurement m_ParentMeas;
        EVMDigitalVideoViewContainer m_ParentDisplay;
    }
}
