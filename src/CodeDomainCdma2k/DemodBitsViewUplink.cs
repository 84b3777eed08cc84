using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.DataUtil;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.IO;
using Agilent.SA.Utils;
using Agilent.SA.Plot;
using Agilent.SA.Database;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Schema;
using Agilent.SA.Types;
using Agilent.SA.Vsa.Schema;
using Agilent.SA.Utils.Localization;
using Agilent.SA.Physics;
using Agilent.SA.Instrument;
using Agilent.SA.Vsa.CommonData.Schema;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	/// <summary>
	/// Summary description for Presentation view for Semi Analyzer.
	/// This is the entry point for Presentation from ResultsDisplayEngine.
	/// Any initialization and GUI code for displaying the results should go here.
	/// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DemodBitsViewUplink : ResultsView
	{
		/// <summary>
		/// Writes Results from Measurement layer to Presentation layer
		/// </summary>
		public event EventHandler TraceUpdateEvent;
		/// <summary>
		/// Raised once with a "TraceResults" RefreshEventArgs and then once with a "ScalarResults"
		/// one; only the two graphs subscribe, not the bits table.
		/// </summary>
		public event EventHandler RefreshEvent;

		// Windows controls from Design:
        private DemodBitsTableResultControl m_demodBitsTable;
        private CodeDomainBarIqPhaseResultControl m_cdpGraphIqPhase;
        private SymbolPowerInChipResultControl m_symbolPowerGraph;

		// Member variables
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set only by the two-argument constructor; the parameterless constructor leaves this
		/// field and the next two null.
		/// </summary>
		private CdpCdma2kMeasurement m_cdpCdma2kMeasurement = null;
		private IDataDictionary m_data = null;
		private EventConnectionManager m_eventConnectionMgr = null;
		//            
		// Sample Instrument View Constructor
		//
		public DemodBitsViewUplink()
		{
			InitializeComponent();			
		}

		//
		// View Constructor
		//
		public DemodBitsViewUplink(IMeasurement theMeas, EventConnectionManager eventConnectionMgr)
		{
			m_eventConnectionMgr = eventConnectionMgr;

			InitializeComponent();

			//register the controls with Real Time control
			AddWindow(m_cdpGraphIqPhase);
			AddWindow(m_symbolPowerGraph);
			AddWindow(m_demodBitsTable);
			// The I/Q code domain graph starts as the active window, which matches its
			// NextWindowOrder of 1 in the designer code.
			CurrentWindow = m_cdpGraphIqPhase;

			// Direct cast: any IMeasurement that is not a CdpCdma2kMeasurement throws
			// InvalidCastException here, after the windows have already been added.
			m_cdpCdma2kMeasurement = (CdpCdma2kMeasurement)theMeas;
			m_data = m_cdpCdma2kMeasurement.DataDictionary;

			m_cdpGraphIqPhase.InitializeParameters(DisplayNameStrings.CodeDomainPower4, m_data, m_eventConnectionMgr);
			// Passes RadioDevice.MS; the downlink view passes RadioDevice.BTS in this call.
			m_symbolPowerGraph.InitializeParameters(DisplayNameStrings.SymbolPower2, true, RadioDevice.MS, m_data, m_eventConnectionMgr, 9, 10);
			m_demodBitsTable.InitializeParameters(m_data, m_eventConnectionMgr);

			m_cdpGraphIqPhase.CdpOvsfGraphIPhase.Name = NameStrings.GraphCodeDomainPower;			
			m_cdpGraphIqPhase.CdpOvsfGraphQPhase.Name = NameStrings.GraphCodeDomainPower;
			m_symbolPowerGraph.SymbPowerGraph.Name = NameStrings.GraphSymbolPower;

			// Subscription order sets call order, so on each update the table runs first, then the
			// I/Q graph, then the symbol power graph.
			this.TraceUpdateEvent += new EventHandler(m_demodBitsTable.OnTraceDataUpdate);
			this.TraceUpdateEvent += new EventHandler(m_cdpGraphIqPhase.OnTraceDataUpdate);
			this.TraceUpdateEvent += new EventHandler(m_symbolPowerGraph.OnTraceDataUpdate);
			this.RefreshEvent += new EventHandler(m_cdpGraphIqPhase.OnRefresh);
			this.RefreshEvent += new EventHandler(m_symbolPowerGraph.OnRefresh);           

            // Set Bits table to add a Vertical scrollbar
		    this.m_demodBitsTable.DemodBitsTableWcdma.RichTextBoxData.ScrollBars = RichTextBoxScrollBars.Vertical;

		    // Runs last, after every control has been initialized and subscribed.
		    m_cdpGraphIqPhase.Resize();
		}

		//
		// Clean up at end of life
		//
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();

				// Removal with new delegate instances works because delegates compare equal by
				// target and method, so these lines must match the constructor's subscriptions one
				// for one. When disposing is false they are skipped.
				this.TraceUpdateEvent -= new EventHandler(m_demodBitsTable.OnTraceDataUpdate);				
				this.TraceUpdateEvent -= new EventHandler(m_cdpGraphIqPhase.OnTraceDataUpdate);
				this.TraceUpdateEvent -= new EventHandler(m_symbolPowerGraph.OnTraceDataUpdate);				
				this.RefreshEvent -= new EventHandler(m_cdpGraphIqPhase.OnRefresh);
				this.RefreshEvent -= new EventHandler(m_symbolPowerGraph.OnRefresh);				
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( DemodBitsViewUplink ) );
            this.m_demodBitsTable = new DemodBitsTableResultControl();
            this.m_cdpGraphIqPhase = new CodeDomainBarIqPhaseResultControl();
            this.m_symbolPowerGraph = new SymbolPowerInChipResultControl();
            ( (System.ComponentModel.ISupportInitialize) ( this._dockingManager ) ).BeginInit();
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ( (System.IO.MemoryStream) ( resources.GetObject( "_dockingManager.DockLayoutStream" ) ) );
            this._dockingManager.SetDockLabel( this.m_demodBitsTable, "DemodBitsTable" );
            this._dockingManager.SetDockLabel( this.m_cdpGraphIqPhase, "CodeDomainBarGraphIqPhase" );
            this._dockingManager.SetDockLabel( this.m_symbolPowerGraph, "SymbolPowerGraph" );
            // 
            // m_demodBitsTable
            // 
            this.m_demodBitsTable.Caption = "";
            this.m_demodBitsTable.DesiredSize = new System.Drawing.Size( 120, 232 );
            this._dockingManager.SetEnableDocking( this.m_demodBitsTable, true );
            this.m_demodBitsTable.Location = new System.Drawing.Point( 1, 21 );
            this.m_demodBitsTable.Name = "m_demodBitsTable";
            this.m_demodBitsTable.NextWindowOrder = 3;
            this.m_demodBitsTable.ResultName = "DemodBitsTable";
            this.m_demodBitsTable.Size = new System.Drawing.Size( 798, 314 );
            this.m_demodBitsTable.TabIndex = 0;
            // 
            // m_cdpGraphIqPhase
            // 
            this.m_cdpGraphIqPhase.Caption = "";
            this.m_cdpGraphIqPhase.DesiredSize = new System.Drawing.Size( 120, 232 );
            this._dockingManager.SetEnableDocking( this.m_cdpGraphIqPhase, true );
            this.m_cdpGraphIqPhase.Location = new System.Drawing.Point( 1, 21 );
            this.m_cdpGraphIqPhase.Name = "m_cdpGraphIqPhase";
            this.m_cdpGraphIqPhase.NextWindowOrder = 1;
            this.m_cdpGraphIqPhase.ResultName = "CodeDomainBarGraphIqPhase";
            this.m_cdpGraphIqPhase.Size = new System.Drawing.Size( 396, 318 );
            this.m_cdpGraphIqPhase.TabIndex = 1;
            // 
            // m_symbolPowerGraph
            // 
            this.m_symbolPowerGraph.Caption = "";
            this.m_symbolPowerGraph.DesiredSize = new System.Drawing.Size( 120, 232 );
            this._dockingManager.SetEnableDocking( this.m_symbolPowerGraph, true );
            this.m_symbolPowerGraph.Location = new System.Drawing.Point( 1, 21 );
            this.m_symbolPowerGraph.Name = "m_symbolPowerGraph";
            this.m_symbolPowerGraph.NextWindowOrder = 2;
            this.m_symbolPowerGraph.ResultName = "SymbolPowerGraph";
            this.m_symbolPowerGraph.Size = new System.Drawing.Size( 396, 318 );
            this.m_symbolPowerGraph.TabIndex = 3;
            // 
            // DemodBitsViewUplink
            // 
            this.Name = "DemodBitsViewUplink";
            this.Size = new System.Drawing.Size( 800, 680 );
            ( (System.ComponentModel.ISupportInitialize) ( this._dockingManager ) ).EndInit();
        }
		#endregion

        public CodeDomainBarIqPhaseResultControl CdpGraphIqPhase
		{
			get {return m_cdpGraphIqPhase;}
		}

        public SymbolPowerInChipResultControl SymbolPowerGraph
		{
			get {return m_symbolPowerGraph;}
		}

        public DemodBitsTableResultControl DemodBitsTable
		{
			get {return m_demodBitsTable;}
		}

		public EventConnectionManager EventConnectionMgr
		{
			get {return m_eventConnectionMgr;}
		}

		/// <summary>
		/// Handlers run synchronously on the caller's thread and get EventArgs.Empty. The null
		/// checks make this call do nothing on a view built with the parameterless constructor.
		/// </summary>
		public void UpdateResults()
		{
			if ( TraceUpdateEvent != null)
			{
				TraceUpdateEvent(this, EventArgs.Empty);
			}
			if(RefreshEvent != null)
			{
				RefreshEvent(this, new RefreshEventArgs("TraceResults"));	
				RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
			}
		}


		#region Update Display
		private delegate void TraceUpdateDel(object sender, EventArgs e);

		private void OnTraceDataUpdate(object sender, EventArgs e)
		{			
			RadioDevice device = ((IEnumParameter<RadioDevice>)m_data["Radio Device"]).Value;
			// A null e passes this cast and the check below filters it out; an e of any other type
			// throws InvalidCastException.
			CodeDomainMeasEventArgs localEventArgs = (CodeDomainMeasEventArgs)e;
			if (localEventArgs != null)
			{
				// The subscriber list is copied at this point, so the delegate queued through
				// ControlsHelper.SafeBeginInvoke calls the handlers present now and passes the
				// original e.
				EventHandler localUpdate = TraceUpdateEvent;
				ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
				{
					if (localUpdate != null)
					{
						localUpdate(this, e);
					}
				}));
			}
		}
			
		private void OnRefresh(object sender, EventArgs e)
		{
			// Throws if e is not a RefreshEventArgs; its contents are not read, and both refresh
			// kinds are raised every time.
			RefreshEventArgs r = (RefreshEventArgs) e;
			if (RefreshEvent != null)
			{
				RefreshEvent(this, new RefreshEventArgs("TraceResults"));
				RefreshEvent(this, new RefreshEventArgs("ScalarResults"));
			}
		}
		
		#endregion

		/// <summary>
		/// Calls the I/Q graph, then symbol power, then the table; ReleaseResources uses the same
		/// order.
		/// </summary>
		public void PrepareResources()
		{
			m_cdpGraphIqPhase.PrepareResources();
			m_symbolPowerGraph.PrepareResources();
			m_demodBitsTable.PrepareResources();
		}

		public void ReleaseResources()
		{
			m_cdpGraphIqPhase.ReleaseResources();
			m_symbolPowerGraph.ReleaseResources();
			m_demodBitsTable.ReleaseResources();
		}
	}
}
