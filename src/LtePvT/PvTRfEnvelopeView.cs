/*
 * Builds a results view with two docked panes: an RF envelope trace graph on top and a numeric
 * result table below. The main constructor creates both child controls and places them in the
 * panes. It then registers the panes as windows, hands the parent LTE PvT measurement to each
 * child and reads the measurement's data dictionary. Later update, marker and release calls are
 * passed on to the children, and cycling windows raises WindowFocusChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Measure = Agilent.SA.Types.Measure;

using Agilent.Vsa.DataLib;

using ApplicationFramework = Agilent.SA.Application.ApplicationFramework;

namespace Agilent.SA.Measurements.LtePvT
{
	/// <summary>
	/// Summary description for PvTRfEnvelopeView.
	/// </summary>
	[System.ComponentModel.DesignerCategory( "" )]
	public class PvTRfEnvelopeView : ResultsView
	{
		private System.ComponentModel.Container components;
		protected ResultControl _topView;
		protected ResultControl _bottomView;
		protected System.Windows.Forms.Control _topResult;
		protected System.Windows.Forms.Control _bottomResult;

		private PvTRfEnvelopeGraphControl m_RfEnvelopeTraceResult;
		private PvTNumericResultControl  m_RfEnvelopeTextResult;

		private LtePvTMeasurement m_parentMeas;

		//data objects
		private IDataDictionary m_data;

		/// <summary>
		/// Raised after the base class moves focus to the next window, so listeners can follow the
		/// active pane.
		/// </summary>
		public event EventHandler WindowFocusChanged;

		/// <summary>
		/// Creates only the two empty panes; the child result controls and data dictionary stay
		/// unset.
		/// </summary>
		public PvTRfEnvelopeView()
		{
			InitializeComponent();
		}

		public PvTRfEnvelopeView( IMeasurement theMeas, EventConnectionManager eventConnectionMgr )
		{			
			this.ViewName = "PVT_RfEnvelopeView";
			// The cast yields null unless the measurement is an LtePvTMeasurement, and the later
			// calls rely on a real instance.
			this.m_parentMeas = theMeas as LtePvTMeasurement;
			
			// set up the controls
			this.InitializeComponent();
			
			// Must follow InitializeComponent, which creates the panes, and precede the Initialize
			// calls, which need the children it creates.
			this.AddControls( eventConnectionMgr );
			this.AddWindow( _topView );
			this.AddWindow( _bottomView );
			this.CurrentWindow = _topView;

			this.m_RfEnvelopeTraceResult.Initialize( this.m_parentMeas );
			this.m_RfEnvelopeTextResult.Initialize( this.m_parentMeas );

			this.InitializeDataObjects();

		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PvTRfEnvelopeView));
			this._topView = new Agilent.SA.Application.Controls.ResultControl();
			this._bottomView = new Agilent.SA.Application.Controls.ResultControl();
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
			//suspendLayout not needed
			// 
			// _dockingManager
			// 
			this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
			this._dockingManager.SetDockLabel(this._topView, "_topView");
			this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");
			// 
			// _topView
			// 
			this._topView.Caption = "";
			this._topView.DefaultGraph = null;
			this._topView.DefaultMetrics = null;
			this._topView.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this._topView, true);
			this._topView.Location = new System.Drawing.Point(1, 21);
			this._topView.Name = "_topView";
			this._topView.NextWindowOrder = 1;
			this._topView.ResultName = "_topView";
			this._topView.Size = new System.Drawing.Size(894, 373);
			this._topView.TabIndex = 0;

			// 
			// _bottomView
			// 
			this._bottomView.Caption = "";
			this._bottomView.DefaultGraph = null;
			this._bottomView.DefaultMetrics = null;
			this._bottomView.DesiredSize = new System.Drawing.Size(120, 232);
			this._dockingManager.SetEnableDocking(this._bottomView, true);
			this._bottomView.Location = new System.Drawing.Point(1, 21);
			this._bottomView.Name = "_bottomView";
			this._bottomView.NextWindowOrder = 2;
			this._bottomView.ResultName = "_bottomView";
			this._bottomView.Size = new System.Drawing.Size(894, 211);
			this._bottomView.TabIndex = 1;
			//
			// PvTRfEnvelopeView
			// 
			this.Name = "PvTRfEnvelopeView";
			this.Size = new System.Drawing.Size(896, 632);
			//resumeLayout not needed
			((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();

		}


		//----------------------
		private void InitializeDataObjects()
		{
			// The measurement serves as the data container, so the dictionary comes from the same
			// object the children were initialized with.
			IDataContainer dataCont = m_parentMeas;

			m_data = dataCont.DataDictionary;

		}
		//-----------------------------
		// AddControls()
		// gets the controls that are not on the MeasurementResults AddorRemoveResults dialog.
		//-----------------------------
		private void AddControls( EventConnectionManager  eventConnectionMgr )
		{   
			this.m_RfEnvelopeTraceResult = new PvTRfEnvelopeGraphControl(this.m_parentMeas, eventConnectionMgr);
			this.m_RfEnvelopeTextResult  = new PvTNumericResultControl( eventConnectionMgr );

			//add the RF envelope trace results
			SuspendLayout();
			this._topResult = this.m_RfEnvelopeTraceResult;
			this._topView.Clear();
			this._topResult.Dock = DockStyle.Fill; 
			this._topView.Controls.Add( this._topResult );
			ResumeLayout();

			// Copies the child's default graph only when the child derives from ResultControl;
			// otherwise the pane keeps the null set in InitializeComponent.
			ResultControl topAsResultControl = this._topResult as ResultControl;
			if ( topAsResultControl != null )
				this._topView.DefaultGraph = topAsResultControl.DefaultGraph;

			//add the numeric results
			SuspendLayout();
			this._bottomResult = this.m_RfEnvelopeTextResult;
			this._bottomView.Clear();
			this._bottomResult.Dock = DockStyle.Fill;
			this._bottomView.Controls.Add( this._bottomResult );
			ResumeLayout();

			ResultControl bottomAsResultControl = this._bottomResult as ResultControl;
			if ( bottomAsResultControl != null )
				this._bottomView.DefaultMetrics = bottomAsResultControl.DefaultMetrics;
		}

		public void UpdateResults()
		{
			this.m_RfEnvelopeTraceResult.UpdateResults();
			this.m_RfEnvelopeTextResult.UpdateResults();
		}

		/// <summary>
		/// Only the graph shows markers, so the numeric table is not involved.
		/// </summary>
		public void UpdateMarkers()
		{
            this.m_RfEnvelopeTraceResult.UpdateMarkers();
		}

		/// <summary>
		/// Only the graph control is told to release resources.
		/// </summary>
		public void ReleaseResources()
		{
            this.m_RfEnvelopeTraceResult.ReleaseResources();
		}

		protected override void DoNextWindow()
		{
			base.DoNextWindow();

			// Skipped when no handler is attached.
			if ( this.WindowFocusChanged != null )
				this.WindowFocusChanged( this, EventArgs.Empty );
		}

		#region Properties
		/// <summary>
		/// Exposes the graph inside the top child control so callers can reach it directly.
		/// </summary>
		public PvTRFEnvelopeGraphTDDLTE RfEnvelopeGraph
		{
			get
			{
				return this.m_RfEnvelopeTraceResult.RfEnvelopeTraceGraph;
			}
		}

		public PvTNumericResultDisplayTddLte PvTNumericResultWindow
		{
			get
			{
				return this.m_RfEnvelopeTextResult.PvTNumericResultWindow;
			}
		}

		#endregion
	}
}
