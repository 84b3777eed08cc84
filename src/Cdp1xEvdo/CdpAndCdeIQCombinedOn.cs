namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;

    using Agilent.SA.Application.Controls;
	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.MeasPresentation;
	using Agilent.SA.InstInterfaces;

	[System.ComponentModel.DesignerCategory("")]
	public class CdpAndCdeIQCombinedOn : DualHorzResultView
	{
        #region data members

        private CodeDomainBarGraph m_cdpGraph;
        private CodeDomainBarGraph m_cdeGraph;
       
        // Common data members
        private IDataDictionary _data;

        #endregion // data members
        /// <summary>
        /// Fire an event on Data to refresh the displays.
        /// </summary>
        public event EventHandler RefreshEvent;

		#region Construction
        /// <summary>
        /// The assignment to _data has to come first, because InitializeComponent hands _data to
        /// both graph constructors. The graph fields are null until InitializeComponent returns.
        /// </summary>
        public CdpAndCdeIQCombinedOn( IDataDictionary data )
        {            
            _data = data;
            InitializeComponent();
            CurrentWindow = m_cdpGraph;
            m_cdpGraph.InitializeParameters(NameStringDisplay.CodeDomainPower2);
            m_cdeGraph.InitializeParameters(NameStringDisplay.CodeDomainError);
            
			// Without this call the bottom graph keeps its default trace type even though it was
			// initialized with the error display name.
			m_cdeGraph.SetTraceType( CodeDomainBarGraph.BarGraphTraceType.CodeDomainError  );

            m_cdpGraph.CodeDomainOvsfGraph.Name = NameStringMarker.GraphCodeDomainPower;
            m_cdeGraph.CodeDomainOvsfGraph.Name = NameStringMarker.GraphCodeDomainError;
            
            // Subscribe the Data Refresh event
            RefreshEvent += new EventHandler(m_cdpGraph.OnRefresh);
            // Each raise of RefreshEvent calls the power graph's handler first, then the error
            // graph's.
            RefreshEvent += new EventHandler(m_cdeGraph.OnRefresh);
		}

		#endregion

		#region Cleanup

        /// <summary>
        /// A second Dispose finds both fields null and only reaches the base call. Each freshly
        /// built delegate matches the one added in the constructor, because delegate equality
        /// compares target and method.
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

                if(m_cdeGraph != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_cdeGraph.OnRefresh);

                    m_cdeGraph.Dispose();
                    m_cdeGraph = null;
                }
            }

            // Always call base Dispose
            base.Dispose( disposing );
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Each pane gets half of the 440-pixel height, 220 pixels.
		/// </summary>
		private void InitializeComponent()
		{
			m_cdpGraph = new CodeDomainBarGraph( _data );
			m_cdeGraph = new CodeDomainBarGraph( _data );

			this.Size = new System.Drawing.Size(882, 440);
			this.TopResult = m_cdpGraph;
			this.BottomResult = m_cdeGraph;

			this.TopHeight = this.Height / 2;
			this.BottomHeight = this.Height / 2;
		}
		#endregion

		#region Public Properties

		public CodeDomainBarGraph CdpGraph 
		{
			get { return m_cdpGraph;}
		}
		public CodeDomainBarGraph CdeGraph 
		{
			get { return m_cdeGraph;}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The redraw of both graphs comes before the two notifications, which go out in the order
		/// trace results then scalar results, and only when RefreshEvent has at least one
		/// subscriber.
		/// </summary>
		public void DrawResults() 
		{
			m_cdpGraph.DrawResults();
			m_cdeGraph.DrawResults();

            if ( RefreshEvent != null )
            {
                RefreshEvent( this, new RefreshEventArgs( "TraceResults" ) );
                RefreshEvent( this, new RefreshEventArgs( "ScalarResults" ) );
            }
		}

        public void PrepareResources ()
        {
			// Power graph first, then error graph.
			m_cdpGraph.PrepareResources();
			m_cdeGraph.PrepareResources();
        }

        public void ReleaseResources ()
        {
			m_cdpGraph.ReleaseResources();
			m_cdeGraph.ReleaseResources();
        }
        #endregion
	}
}
