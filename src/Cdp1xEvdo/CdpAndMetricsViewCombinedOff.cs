/*
 * Pairs an I/Q-phase code domain power graph with a metrics panel in a two-pane view, the graph on
 * top and given the larger share of the height. Both controls are built from the same data
 * dictionary, initialized with the same display name, and subscribed to RefreshEvent.
 * AssignResultControls repeats the pane assignment after InitializeComponent and also sets the
 * current window and the view name. DrawResults redraws both controls and then raises RefreshEvent
 * for trace results and then scalar results. PrepareResources and ReleaseResources reach only the
 * graph, while Dispose unsubscribes and disposes both controls.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;

    using Agilent.SA.Application.Controls;
	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.MeasPresentation;
	using Agilent.SA.InstInterfaces;

	[System.ComponentModel.DesignerCategory("")]
	public class CdpAndMetricsViewCombinedOff : DualHorzResultView
	{
        #region data members

		/// <summary>
		/// Top pane and current window.
		/// </summary>
		private CodeDomainBarGraphIqPhase m_cdpGraphIqPhase;
		/// <summary>
		/// Bottom pane.
		/// </summary>
		private CdpMetricsDownlink m_cdpMetricsUplink;
       
        // Common data members
        private IDataDictionary _data;

        #endregion // data members

        /// <summary>
        /// Fire an event on Data to refresh the displays.
        /// </summary>
        public event EventHandler RefreshEvent;

		#region Construction
		/// <summary>
		/// InitializeComponent creates both controls from _data, so _data has to be stored before
		/// it runs, and AssignResultControls and all later lines need the controls it creates.
		/// </summary>
		public CdpAndMetricsViewCombinedOff( IDataDictionary data )
		{            
            _data = data;
            InitializeComponent();
            AssignResultControls();
            CurrentWindow = m_cdpGraphIqPhase;
            m_cdpGraphIqPhase.InitializeParameters(NameStringDisplay.CodeDomainPower1);
            // The metrics panel is initialized with the same display name as the power graph.
            m_cdpMetricsUplink.InitializeParameters(NameStringDisplay.CodeDomainPower1);

            m_cdpGraphIqPhase.CdpOvsfGraphIPhase.Name = NameStringMarker.GraphCodeDomainPower;
            m_cdpGraphIqPhase.CdpOvsfGraphQPhase.Name = NameStringMarker.GraphCodeDomainPower;
            
            // Subscribe the Data Refresh event
            RefreshEvent += new EventHandler(m_cdpGraphIqPhase.OnRefresh);
            // The graph's handler was added first, so on each raise it runs before the metrics
            // panel's handler.
            RefreshEvent += new EventHandler(m_cdpMetricsUplink.OnRefresh);
			// Resize runs last, after the graph has been initialized, named and subscribed.
			m_cdpGraphIqPhase.Resize();
		}

		/// <summary>
		/// Sets the same top and bottom controls as InitializeComponent, plus the current window
		/// and the view's Name, which later code sees as "CdpAndMetricsView".
		/// </summary>
		private void AssignResultControls ()
		{
			this.TopResult = m_cdpGraphIqPhase;
			this.BottomResult = m_cdpMetricsUplink;
			this.CurrentWindow = m_cdpGraphIqPhase;
			this.Name = "CdpAndMetricsView";
		}
		#endregion

		#region Cleanup

        /// <summary>
        /// Calling this twice is harmless: the null checks skip controls already disposed and
        /// nulled. The delegate removals match the constructor's subscriptions because delegates
        /// are equal when target and method are the same.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(m_cdpGraphIqPhase != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_cdpGraphIqPhase.OnRefresh);

                    m_cdpGraphIqPhase.Dispose();
                    m_cdpGraphIqPhase = null;
                }

                if(m_cdpMetricsUplink != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_cdpMetricsUplink.OnRefresh);

                    m_cdpMetricsUplink.Dispose();
                    m_cdpMetricsUplink = null;
                }
            }

            // Always call base Dispose
            base.Dispose( disposing );
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// The metrics control is constructed before the graph here; the constructor does not use
		/// either until this returns.
		/// </summary>
		private void InitializeComponent()
		{
			m_cdpMetricsUplink = new CdpMetricsDownlink( _data );
			m_cdpGraphIqPhase = new CodeDomainBarGraphIqPhase( _data );

			this.Size = new System.Drawing.Size(882, 440);
			this.TopResult = m_cdpGraphIqPhase;
			this.BottomResult = m_cdpMetricsUplink;
			this.Proportion = WindowProportion.TopBigger;
		}
		#endregion

		#region Public Properties

		public CodeDomainBarGraphIqPhase CdpGraphIqPhase 
		{
			get { return m_cdpGraphIqPhase;}
		}

		public CdpMetricsDownlink CdpMetrics 
		{
			get { return m_cdpMetricsUplink;}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Both controls finish drawing before any RefreshEvent handler runs; with no subscribers
		/// the event is not raised.
		/// </summary>
		public void DrawResults() 
		{
			m_cdpGraphIqPhase.DrawResults();
			m_cdpMetricsUplink.DrawResults();
			
            if ( RefreshEvent != null )
            {
                RefreshEvent( this, new RefreshEventArgs( "TraceResults" ) );
                RefreshEvent( this, new RefreshEventArgs( "ScalarResults" ) );
            }
		}

        public void PrepareResources ()
        {
			// Only the graph is prepared.
			m_cdpGraphIqPhase.PrepareResources();
        }

        public void ReleaseResources ()
        {
			// Only the graph is released, matching PrepareResources.
			m_cdpGraphIqPhase.ReleaseResources();
        }
		#endregion
	}
}
