/*
 * Stacks a combined-I/Q code domain power graph above a metrics panel, with the graph taking the
 * bigger share of the height. Both controls are created from the shared data dictionary,
 * initialized with the same display name, and subscribed to RefreshEvent. AssignResultControls
 * repeats the pane assignment, selects the graph as current window, and sets the view name.
 * DrawResults redraws both controls and then raises RefreshEvent with trace results and then
 * scalar results. Only the graph takes part in PrepareResources and ReleaseResources, and Dispose
 * unsubscribes and disposes both controls.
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
	public class CdpAndMetricsViewCombinedOn : DualHorzResultView
	{
        #region data members

		private CodeDomainBarGraph m_cdpGraph;
		private CdpMetricsDownlink m_cdpMetricsDownlink;
       
        // Common data members
        private IDataDictionary _data;

        #endregion // data members

        /// <summary>
        /// Fire an event on Data to refresh the displays.
        /// </summary>
        public event EventHandler RefreshEvent;

		#region Construction
		/// <summary>
		/// Order matters: _data feeds both constructors called inside InitializeComponent, and the
		/// lines after it dereference the controls it creates.
		/// </summary>
		public CdpAndMetricsViewCombinedOn( IDataDictionary data )
		{            
            _data = data;
            InitializeComponent();
            AssignResultControls();
            CurrentWindow = m_cdpGraph;
            m_cdpGraph.InitializeParameters(NameStringDisplay.CodeDomainPower1);
            m_cdpMetricsDownlink.InitializeParameters(NameStringDisplay.CodeDomainPower1);

            // Only the graph's OVSF graph is named; the metrics panel has none set here.
            m_cdpGraph.CodeDomainOvsfGraph.Name = NameStringMarker.GraphCodeDomainPower;
            
            // Subscribe the Data Refresh event
            RefreshEvent += new EventHandler(m_cdpGraph.OnRefresh);
            // Handlers run in subscription order: graph first, then metrics panel.
            RefreshEvent += new EventHandler(m_cdpMetricsDownlink.OnRefresh);
		}

		/// <summary>
		/// Re-sets TopResult and BottomResult to the controls InitializeComponent already placed,
		/// and sets the Name to "CdpAndMetricsView".
		/// </summary>
		private void AssignResultControls ()
		{
			this.TopResult = m_cdpGraph;
			this.BottomResult = m_cdpMetricsDownlink;
			this.CurrentWindow = m_cdpGraph;
			this.Name = "CdpAndMetricsView";
		}

		#endregion

		#region Cleanup

        /// <summary>
        /// After one call both fields are null, so a repeated Dispose only reaches the base. A
        /// newly created delegate removes the matching subscription because delegate equality
        /// checks target and method.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(m_cdpGraph != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_cdpGraph.OnRefresh);

                    m_cdpGraph.Dispose();
                    m_cdpGraph = null;
                }

                if(m_cdpMetricsDownlink != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_cdpMetricsDownlink.OnRefresh);

                    m_cdpMetricsDownlink.Dispose();
                    m_cdpMetricsDownlink = null;
                }
            }

            // Always call base Dispose
            base.Dispose( disposing );
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// The graph is created before the metrics panel, and TopBigger gives the graph the larger
		/// pane.
		/// </summary>
		private void InitializeComponent()
		{
			m_cdpGraph = new CodeDomainBarGraph( _data );
			m_cdpMetricsDownlink = new CdpMetricsDownlink( _data );

			this.Size = new System.Drawing.Size(882, 440);
			this.TopResult = m_cdpGraph;
			this.BottomResult = m_cdpMetricsDownlink;
			this.Proportion = WindowProportion.TopBigger;
		}
		#endregion

		#region Public Properties

		public CodeDomainBarGraph CdpGraph 
		{
			get { return m_cdpGraph;}
		}

		public CdpMetricsDownlink CdpMetrics 
		{
			get { return m_cdpMetricsDownlink;}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Both redraws finish before the trace-results and scalar-results notifications; the null
		/// check skips them when RefreshEvent has no subscribers.
		/// </summary>
		public void DrawResults() 
		{
			m_cdpGraph.DrawResults();
			m_cdpMetricsDownlink.DrawResults();
			
            if ( RefreshEvent != null )
            {
                RefreshEvent( this, new RefreshEventArgs( "TraceResults" ) );
                RefreshEvent( this, new RefreshEventArgs( "ScalarResults" ) );
            }
		}

        public void PrepareResources ()
        {
			// The metrics panel has no PrepareResources call here.
			m_cdpGraph.PrepareResources();
        }

        public void ReleaseResources ()
        {
			m_cdpGraph.ReleaseResources();
        }
		#endregion
	}
}
