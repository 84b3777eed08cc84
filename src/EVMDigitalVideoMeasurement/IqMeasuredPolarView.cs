using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Graph;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;           // For Context Menus

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	/// <summary>
	/// I/Q polar view with the numeric metrics on the left and the polar graph on the right.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class IqMeasuredPolarView
        : Agilent.SA.Application.Controls.DualVerticalResultsView
           , Agilent.SA.Measurements.IGraphContainer 
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Both child controls are created once in the constructor and live as long as the view.
		/// </summary>
		private IqMeasuredPolarResultMetrics m_PolarResultMetrics;
		private IqMeasuredPolarResultControl m_PolarResultControl;
		private Agilent.SA.Application.IMeasurement m_ParentMeas;

		/// <summary>
		/// The parent is stored before InitializeComponent and AssignResultControls, because the
		/// child controls are built from it.
		/// </summary>
		public IqMeasuredPolarView( Agilent.SA.Application.IMeasurement parent)
		{
			//Pointers
			m_ParentMeas			 = parent; 

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Init all the result controls
			AssignResultControls();

			// This overrides the Name set in InitializeComponent, so this value is the one that
			// remains.
			this.Name = "DigitalVideo EVM I/Q Polar View";		
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//Instantiate a ResourceManager to load the specific layout for this measurement
			System.Resources.ResourceManager rm = 
				new System.Resources.ResourceManager(typeof(IqMeasuredPolarView));  
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();

			this._dockingManager.SetEnableDocking(this._leftView, true);
			this._leftView.Name = "_leftView";
			this._leftView.Size = new System.Drawing.Size(268, 616);

			this._dockingManager.SetEnableDocking(this._rightView, true);
			this._rightView.Name = "_rightView";
			this._rightView.Size = new System.Drawing.Size(564, 616);			
			
			// 
			// _dockingManager
			// 
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(rm.GetObject("_dockingManager.DockLayoutStream")));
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
			this.Size = new System.Drawing.Size(848, 616);

			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
		}
		#endregion

		private void AssignResultControls()
		{
			// Pass all the DLL pointers to the results controls
			m_PolarResultMetrics = new IqMeasuredPolarResultMetrics(m_ParentMeas);
			// The right pane holds the polar graph control. CurrentWindow points at it, so it is
			// treated as the active result.
			m_PolarResultControl = new IqMeasuredPolarResultControl(m_ParentMeas);

			// As per design the results metrics window is fixed size, not user changable
			LeftResult  = m_PolarResultMetrics;
			RightResult = m_PolarResultControl;

			// Make it so all the text results take up the whole display
			m_PolarResultMetrics.BackColor = SystemColors.ControlText;					
			// Fill docking makes the metrics control cover the whole left pane, whose size stays
			// fixed.
			m_PolarResultMetrics.Dock = DockStyle.Fill;					

			//right results are the current result being shown on the display
			this.CurrentWindow = m_PolarResultControl;
		}

		#region These functions are added by the framework.
		/// <summary>
		/// The base class activates first, then both children hook their dirty-flag handlers.
		/// InActivate unhooks them in the same order.
		/// </summary>
		protected override void Activate()
		{
			base.Activate ();
			m_PolarResultControl.ControlActivate();
			m_PolarResultMetrics.ControlActivate();
		}

		protected override void InActivate()
		{
			base.InActivate ();
			m_PolarResultControl.ControlInactivate();
			m_PolarResultMetrics.ControlInactivate();
		}

		public void DrawResults()
		{
			m_PolarResultMetrics.DrawResults();
			m_PolarResultControl.DrawResults();

		}
		#endregion

		#region Interface IGraphContainer

		/// <summary>
		/// Returns a new empty list on every call, so no graphs from this view are exposed through
		/// IGraphContainer.
		/// </summary>
		public System.Collections.ArrayList Graphs
		{
			get
			{
				ArrayList graphs = new ArrayList();
				return graphs;
			}

		}
		#endregion

        public IqMeasuredPolarResultControl PolarResultControl
        {
            get { return m_PolarResultControl; }
        }

        /// <summary>
        /// Only the polar graph control is released. The metrics control keeps no resources beyond
        /// its child controls.
        /// </summary>
        public void ReleaseResources()
        {
            m_PolarResultControl.ReleaseResources();
        }

	}
}
