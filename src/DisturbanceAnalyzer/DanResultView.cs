/*
 * Shows disturbance measurement results in two panes. The common constructor takes the
 * measurement's data dictionary and builds three result controls around it. The graph control goes
 * in the top pane and the list table in the bottom pane. Public methods swap the top pane between
 * graph and analysis controls, and pass updates, resource release and annotation visibility to the
 * graph control.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Agilent.SA.InstInterfaces;
	using Agilent.TMF;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Application.Graph.Controls;

	/// <summary>
	/// Summary description for <c>DanResultView</c>
	/// </summary>
	[DesignerCategory("")]
	public class DanResultView : DualHorzResultView
	{
		private DanMeasurement m_danMeas = null;
		private DanResultControl m_danResultControl;
		private DistListTableControl m_distListResultContol;
		private DanAnalysisResultControl m_danAnalysisResultControl;

		private IDataDictionary m_data;

		/// <summary>
		/// The constructor with no arguments.
		/// </summary>
		public DanResultView()
		{
			InitializeComponent();
		}
	
		/// <summary>
		/// The common constructor.
		/// </summary>
		/// <param name="theMeas">Pointer to the owning measurement.</param>
		/// <param name="manager">Pointer to an event connection manager (should be null).</param>
		public DanResultView(IMeasurement theMeas, EventConnectionManager manager)
		{
			ViewName = "DanResultView";

			// Initialize variables
			m_danMeas = (DanMeasurement)theMeas;

			// The measurement must be a DanMeasurement that also implements IDataContainer, or
			// these casts throw InvalidCastException.
			IDataContainer container = (IDataContainer)m_danMeas;
			m_data = container.DataDictionary;

			m_danResultControl = new DanResultControl(m_data, m_danMeas);
			// The table gets the graph control, so the graph control has to be built first.
			m_distListResultContol = new DistListTableControl(m_danMeas, m_data, m_danResultControl);
			m_danAnalysisResultControl = new DanAnalysisResultControl(m_data, m_danMeas);

			// Initialize everything else
			InitializeComponent();

			// Select the graph control as the current window
			CurrentWindow = m_danResultControl;
		}

		/// <summary>
		/// From the parameterless constructor the controls are still null, so both panes are set to
		/// null.
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DanResultView));
			((System.ComponentModel.ISupportInitialize)(_dockingManager)).BeginInit();
			this.SuspendLayout();
			this.Name = "DanResultView";
			this.Size = new System.Drawing.Size(856, 640);

			this.TopResult = m_danResultControl;
			this.BottomResult = m_distListResultContol;

			((System.ComponentModel.ISupportInitialize)(_dockingManager)).EndInit();
			this.ResumeLayout(false);
		}

		public DanResultControl DanResultControl
		{
			get { return m_danResultControl; }
		}

		public Agilent.SA.Graph.DanGraph DanGraph
		{
			get { return m_danResultControl.m_danGraph; }
		}

		public DistListTableControl DistListTableControl
		{
			get { return m_distListResultContol; }
		}

		public DanAnalysisResultControl DanAnalysisResultControl
		{
			get { return m_danAnalysisResultControl; }
		}

		public void UpdateResults()
		{
			// Results refresh while holding the measurement's SyncRoot, so other code that locks
			// it cannot change them mid-update.
			lock(m_danMeas.SyncRoot)
			{
				DanResultControl.UpdateResults();
			}
		}

		public void ReleaseResources()
		{
			DanResultControl.ReleaseResources();
		}

		public void ShowGraph()
		{
			this.TopResult = m_danResultControl;	
		}

		public void ShowAnalysisResult()
		{
			this.TopResult = m_danAnalysisResultControl;	
		}

		/// <summary>
		/// Only the setter is overridden, and it affects the graph control alone.
		/// </summary>
		public override bool ScreenAnnotationVisible 
		{
			set
            {
				m_danResultControl.ScreenAnnotationVisible =  value;
            }
		}
	}
}
