namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;

    using Agilent.SA.Application.Controls;
	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.MeasPresentation;
	using Agilent.SA.InstInterfaces;
	
	[System.ComponentModel.DesignerCategory("")]
	public class CdpAndCdeIQCombinedOff : DualHorzResultView
	{
        #region data members

        /// <summary>
        /// Top pane, and the window made current by the constructor.
        /// </summary>
        private CodeDomainBarGraphIqPhase m_CdpGraph;
        /// <summary>
        /// Bottom pane, switched to the code domain error trace type in the constructor.
        /// </summary>
        private CodeDomainBarGraphIqPhase m_CdeGraph;

        // Common data members
        private IDataDictionary _data;

        #endregion // data members
        /// <summary>
        /// Fire an event on Data to refresh the displays.
        /// </summary>
        public event EventHandler RefreshEvent;

		#region Construction
        /// <summary>
        /// _data must be set before InitializeComponent, which passes it to each graph's
        /// constructor. InitializeComponent must run before any later line, since every later line
        /// dereferences the graphs it creates.
        /// </summary>
        public CdpAndCdeIQCombinedOff( IDataDictionary data )
        {            
            _data = data;
            InitializeComponent();
            CurrentWindow = m_CdpGraph;
            m_CdpGraph.InitializeParameters(NameStringDisplay.CodeDomainPower2);
            m_CdeGraph.InitializeParameters(NameStringDisplay.CodeDomainError);
            m_CdeGraph.SetTraceType( CodeDomainBarGraphIqPhase.BarGraphTraceType.CodeDomainError  );

            m_CdpGraph.CdpOvsfGraphIPhase.Name = NameStringMarker.GraphCodeDomainPower;
            m_CdpGraph.CdpOvsfGraphQPhase.Name = NameStringMarker.GraphCodeDomainPower;
            m_CdeGraph.CdpOvsfGraphIPhase.Name = NameStringMarker.GraphCodeDomainError;
            m_CdeGraph.CdpOvsfGraphQPhase.Name = NameStringMarker.GraphCodeDomainError;
            
            // Subscribe the Data Refresh event
            RefreshEvent += new EventHandler(m_CdpGraph.OnRefresh);
            // Subscription order fixes call order: the power graph's OnRefresh runs before the
            // error graph's on every raise.
            RefreshEvent += new EventHandler(m_CdeGraph.OnRefresh);
		}
		#endregion

		#region Cleanup

        /// <summary>
        /// The null checks let Dispose run more than once: after the first pass both fields are
        /// null and only the base is disposed again. Removing a newly built delegate still
        /// unsubscribes, because delegates compare equal when their target and method match.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(m_CdpGraph != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_CdpGraph.OnRefresh);

                    m_CdpGraph.Dispose();
                    m_CdpGraph = null;
                }

                if(m_CdeGraph != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_CdeGraph.OnRefresh);

                    m_CdeGraph.Dispose();
                    m_CdeGraph = null;
                }
            }

            // Always call base Dispose
            base.Dispose( disposing );
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// TopHeight and BottomHeight each take half of Height, which is 220 for the 440-pixel size
		/// set just above.
		/// </summary>
		private void InitializeComponent()
		{
			m_CdpGraph = new CodeDomainBarGraphIqPhase( _data );
			m_CdeGraph = new CodeDomainBarGraphIqPhase( _data );

			this.Size = new System.Drawing.Size(882, 440);
			this.TopResult = m_CdpGraph;
			this.BottomResult = m_CdeGraph;

			this.TopHeight = this.Height / 2;
			this.BottomHeight = this.Height / 2;
		}
		#endregion

		#region Public Properties

		public CodeDomainBarGraphIqPhase CdpGraphIqPhase 
		{
			get { return m_CdpGraph;}
		}

		public CodeDomainBarGraphIqPhase CdeGraphIqPhase 
		{
			get { return m_CdeGraph;}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Both graphs are redrawn before either notification is raised. The null check skips
		/// raising when RefreshEvent has no subscribers.
		/// </summary>
		public void DrawResults() 
		{
			m_CdpGraph.DrawResults();
			m_CdeGraph.DrawResults();

            if ( RefreshEvent != null )
            {
                RefreshEvent( this, new RefreshEventArgs( "TraceResults" ) );
                RefreshEvent( this, new RefreshEventArgs( "ScalarResults" ) );
            }
		}

        public void PrepareResources ()
        {
			// Forwarded to both panes, power graph first.
			m_CdpGraph.PrepareResources();
			m_CdeGraph.PrepareResources();
        }

        public void ReleaseResources ()
        {
			// Released in the same order as PrepareResources prepared them.
			m_CdpGraph.ReleaseResources();
			m_CdeGraph.ReleaseResources();
        }
		#endregion
	}
}
