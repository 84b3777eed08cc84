/*
 * Hosts the magnitude error, phase error and EVM versus symbol graphs and the IQ error metrics as
 * four docked result windows of a code domain WCDMA measurement. The four properties route each
 * window either to a shared CdpWcdmaViewContainer or to this view's own fields, and
 * InitializeComponent creates and configures the windows through those properties. The runtime
 * constructor then registers the windows in order, makes the magnitude error graph current, and
 * keeps the measurement's data dictionary.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using System.ComponentModel;
using System.Drawing;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Summary description for IqErrorView.
	/// </summary>
	[DesignerCategory("")]
	public class IqErrorView : ResultsView
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set only by the runtime constructor; it stays null for a view built with the design-time
		/// constructor.
		/// </summary>
		private CdpWcdmaMeasurement m_cdpWcdmaMeasurement;
		private IDataDictionary m_data;

		/// <summary>
		/// Null at design time, in which case the graph properties fall back to the m_ fields
		/// below.
		/// </summary>
		private CdpWcdmaViewContainer _viewContainer;
		private MagErrorVsSymbolGraph m_magErrorVsSymbolGraph;
		private PhaseErrorVsSymbolGraph m_phaseErrorVsSymbolGraph;
		private EvmVsSymbolGraph m_evmVsSymbolGraph;
		private IqErrorMetrics m_iqErrorMetrics;

		/// <summary>
		/// Result view constructor to be used at Design-Time.
		/// </summary>
		public IqErrorView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Constructor for result view.
		/// </summary>
		/// <param name="theMeas">Measurement object for the result views.</param>
		/// <param name="viewContainer">Container holding the result windows.</param>
		public IqErrorView(IMeasurement theMeas, CdpWcdmaViewContainer viewContainer)
		{
			// The container must be stored before InitializeComponent runs, because the graph
			// properties it assigns read and write through the container.
			_viewContainer = viewContainer;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Windows are added in the same order as the NextWindowOrder values 1 to 4 set in
			// InitializeComponent.
			this.AddWindow(MagErrorVsSymbolGraph);
			this.AddWindow(PhaseErrorVsSymbolGraph);
			this.AddWindow(EvmVsSymbolGraph);
			this.AddWindow(IqErrorMetrics);

			this.CurrentWindow = MagErrorVsSymbolGraph;


			// Requires a CdpWcdmaMeasurement that also implements IDataContainer. The cast throws
			// otherwise, and the as-cast would give null, so reading DataDictionary would throw.
			m_cdpWcdmaMeasurement = (CdpWcdmaMeasurement)theMeas;
			IDataContainer tempContainer = m_cdpWcdmaMeasurement as IDataContainer;
			m_data = tempContainer.DataDictionary;

		}


		/// <summary>
		/// Dispose method that overrides base class and disposes container and components
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a disposing call frees the components container; base.Dispose runs in both
			// cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Properties

		/// <summary>
		/// Given a container, these properties hold no state of their own, so every view sharing the
		/// same container sees the same graph instances; made without one, the view keeps them.
		/// </summary>
		public MagErrorVsSymbolGraph MagErrorVsSymbolGraph
		{
			get { return _viewContainer != null ? _viewContainer.MagErrorVsSymbolGraph : m_magErrorVsSymbolGraph; }
			// With a container, every view constructed on it runs InitializeComponent, which
			// assigns fresh graphs here, so the container holds the graphs of the most recently
			// built view.
			set { if (_viewContainer != null) _viewContainer.MagErrorVsSymbolGraph = value; else m_magErrorVsSymbolGraph = value; }
		}

		public PhaseErrorVsSymbolGraph PhaseErrorVsSymbolGraph
		{
			get { return _viewContainer != null ? _viewContainer.PhaseErrorVsSymbolGraph : m_phaseErrorVsSymbolGraph; }
			set { if (_viewContainer != null) _viewContainer.PhaseErrorVsSymbolGraph = value; else m_phaseErrorVsSymbolGraph = value; }
		}

		public EvmVsSymbolGraph EvmVsSymbolGraph
		{
			get { return _viewContainer != null ? _viewContainer.EvmVsSymbolGraph : m_evmVsSymbolGraph; }
			set { if (_viewContainer != null) _viewContainer.EvmVsSymbolGraph = value; else m_evmVsSymbolGraph = value; }
		}

		public IqErrorMetrics IqErrorMetrics
		{
			get { return _viewContainer != null ? _viewContainer.IqErrorMetrics : m_iqErrorMetrics; }
			set { if (_viewContainer != null) _viewContainer.IqErrorMetrics = value; else m_iqErrorMetrics = value; }
		}


		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IqErrorView));
            this.MagErrorVsSymbolGraph = new Agilent.SA.Measurements.CodeDomainWcdma.MagErrorVsSymbolGraph();
            this.PhaseErrorVsSymbolGraph = new Agilent.SA.Measurements.CodeDomainWcdma.PhaseErrorVsSymbolGraph();
            this.EvmVsSymbolGraph = new Agilent.SA.Measurements.CodeDomainWcdma.EvmVsSymbolGraph();
            this.IqErrorMetrics = new Agilent.SA.Measurements.CodeDomainWcdma.IqErrorMetrics();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this.MagErrorVsSymbolGraph, "MagErrorVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.PhaseErrorVsSymbolGraph, "PhaseErrorVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.EvmVsSymbolGraph, "EvmVsSymbolGraph");
            this._dockingManager.SetDockLabel(this.IqErrorMetrics, "IqErrorMetrics");
            // 
            // m_magErrorVsSymbolGraph
            // 
            this.MagErrorVsSymbolGraph.Caption = "";
            this.MagErrorVsSymbolGraph.DefaultMetrics = null;
            this.MagErrorVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.MagErrorVsSymbolGraph, true);
            this.MagErrorVsSymbolGraph.Location = new System.Drawing.Point(1, 1);
            this.MagErrorVsSymbolGraph.Name = "m_magErrorVsSymbolGraph";
            this.MagErrorVsSymbolGraph.NextWindowOrder = 1;
            this.MagErrorVsSymbolGraph.ResultName = "MagErrorVsSymbolGraph";
            this.MagErrorVsSymbolGraph.Size = new System.Drawing.Size(412, 270);
            this.MagErrorVsSymbolGraph.TabIndex = 1;
            // 
            // m_phaseErrorVsSymbolGraph
            // 
            this.PhaseErrorVsSymbolGraph.Caption = "";
            this.PhaseErrorVsSymbolGraph.DefaultMetrics = null;
            this.PhaseErrorVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.PhaseErrorVsSymbolGraph, true);
            this.PhaseErrorVsSymbolGraph.Location = new System.Drawing.Point(1, 1);
            this.PhaseErrorVsSymbolGraph.Name = "m_phaseErrorVsSymbolGraph";
            this.PhaseErrorVsSymbolGraph.NextWindowOrder = 2;
            this.PhaseErrorVsSymbolGraph.ResultName = "PhaseErrorVsSymbolGraph";
            this.PhaseErrorVsSymbolGraph.Size = new System.Drawing.Size(412, 270);
            this.PhaseErrorVsSymbolGraph.TabIndex = 2;
            // 
            // m_evmVsSymbolGraph
            // 
            this.EvmVsSymbolGraph.Caption = "";
            this.EvmVsSymbolGraph.DefaultMetrics = null;
            this.EvmVsSymbolGraph.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.EvmVsSymbolGraph, true);
            this.EvmVsSymbolGraph.Location = new System.Drawing.Point(1, 1);
            this.EvmVsSymbolGraph.Name = "m_evmVsSymbolGraph";
            this.EvmVsSymbolGraph.NextWindowOrder = 3;
            this.EvmVsSymbolGraph.ResultName = "EvmVsSymbolGraph";
            this.EvmVsSymbolGraph.Size = new System.Drawing.Size(412, 266);
            this.EvmVsSymbolGraph.TabIndex = 3;
            // 
            // m_iqErrorMetrics
            // 
            this.IqErrorMetrics.Caption = "";
            this.IqErrorMetrics.DefaultGraph = null;
            this.IqErrorMetrics.DesiredSize = new System.Drawing.Size(120, 232);
            this._dockingManager.SetEnableDocking(this.IqErrorMetrics, true);
            this.IqErrorMetrics.Location = new System.Drawing.Point(1, 1);
            this.IqErrorMetrics.Name = "m_iqErrorMetrics";
            this.IqErrorMetrics.NextWindowOrder = 4;
            this.IqErrorMetrics.ResultName = "IqErrorMetrics";
            this.IqErrorMetrics.Size = new System.Drawing.Size(412, 266);
            this.IqErrorMetrics.TabIndex = 4;
            // 
            // IqErrorView
            // 
            this.Name = "IqErrorView";
            this.Size = new System.Drawing.Size(832, 544);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Request from measurement to tell instrument to prepare graphics resources for drawing
		/// </summary>
		public void PrepareResources()
		{
		}

	}
}
