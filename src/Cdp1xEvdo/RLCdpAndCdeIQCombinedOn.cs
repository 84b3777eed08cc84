/*
 * Presents the combined-I/Q RL code domain view: a power bar graph on top and an error bar graph
 * below, each with one OVSF graph, both built from the shared data dictionary. The constructor
 * initializes both, switches the lower one to the error trace type, names their OVSF graphs and
 * subscribes both to RefreshEvent. UpdateResults redraws the error graph and then the power graph,
 * and then raises RefreshEvent for trace results and then scalar results. PrepareResources and
 * ReleaseResources forward to both graphs, and Dispose unsubscribes and disposes them.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    using System;

    using Agilent.SA.Application.Controls;
	using Agilent.SA.Graph;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.MeasPresentation;
	using Agilent.SA.InstInterfaces;

	/// <summary>
	/// Inherited version of CDP/CDE View
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class RLCdpAndCdeIQCombinedOn : DualHorzResultView
	{
        #region data members

        private RLCDPBarGraphIQCombined m_cdpGraphIqPhaseCombined;
		private RLCDPBarGraphIQCombined m_cdeGraphIqPhaseCombined;
       
        // Common data members
        private IDataDictionary _data;

        #endregion // data members

        /// <summary>
        /// Fire an event on Data to refresh the displays.
        /// </summary>
        public event EventHandler RefreshEvent;

		#region Construction
		/// <summary>
		/// _data is stored first because InitializeComponent passes it to both graph constructors,
		/// and the graph fields stay null until InitializeComponent returns.
		/// </summary>
		public RLCdpAndCdeIQCombinedOn( IDataDictionary data )
		{            
            _data = data;
            InitializeComponent();
            CurrentWindow = m_cdpGraphIqPhaseCombined;
            m_cdpGraphIqPhaseCombined.InitializeParameters(RLNameStringDisplay.CodeDomainPower2);
            m_cdeGraphIqPhaseCombined.InitializeParameters(RLNameStringDisplay.CodeDomainError);
            // This call is what makes the bottom graph plot errors; InitializeParameters only gave
            // it the error display name.
            m_cdeGraphIqPhaseCombined.SetTraceType( RLCDPBarGraphIQCombined.BarGraphTraceType.CodeDomainError  );

            m_cdpGraphIqPhaseCombined.CodeDomainOvsfGraph.Name = RLNameStringDisplay.GraphCodeDomainPower;
			m_cdeGraphIqPhaseCombined.CodeDomainOvsfGraph.Name = RLNameStringDisplay.GraphCodeDomainError;
            
            // Subscribe the Data Refresh event
            RefreshEvent += new EventHandler(m_cdpGraphIqPhaseCombined.OnRefresh);
			// On each raise the power graph's OnRefresh runs before the error graph's, following
			// subscription order.
			RefreshEvent += new EventHandler(m_cdeGraphIqPhaseCombined.OnRefresh);
		}
		#endregion

		#region Cleanup

        /// <summary>
        /// Once both fields are nulled, a further Dispose reaches only the base call. A freshly
        /// created delegate still removes the constructor's subscription, since delegates with the
        /// same target and method are equal.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(m_cdpGraphIqPhaseCombined != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_cdpGraphIqPhaseCombined.OnRefresh);

                    m_cdpGraphIqPhaseCombined.Dispose();
                    m_cdpGraphIqPhaseCombined = null;
                }

                if(m_cdeGraphIqPhaseCombined != null)
                {
                    // Unsubscribe the Data Refresh event
                    RefreshEvent -= new EventHandler(m_cdeGraphIqPhaseCombined.OnRefresh);

                    m_cdeGraphIqPhaseCombined.Dispose();
                    m_cdeGraphIqPhaseCombined = null;
                }
            }

            // Always call base Dispose
            base.Dispose( disposing );
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// The error graph is created before the power graph. With the 440-pixel height set here,
		/// TopHeight and BottomHeight each come to 220.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_cdeGraphIqPhaseCombined = new RLCDPBarGraphIQCombined( _data );
			this.m_cdpGraphIqPhaseCombined = new RLCDPBarGraphIQCombined( _data );

			this.Size = new System.Drawing.Size(882, 440);
			this.TopResult = m_cdpGraphIqPhaseCombined;
			this.BottomResult = m_cdeGraphIqPhaseCombined;

			this.TopHeight = this.Height / 2;
			this.BottomHeight = this.Height / 2;
		}
		#endregion

		#region Public Properties

		public RLCDPBarGraphIQCombined CdpGraph 
		{
			get { return m_cdpGraphIqPhaseCombined;}
		}
		public RLCDPBarGraphIQCombined CdeGraph 
		{
			get { return m_cdeGraphIqPhaseCombined;}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The bottom graph is redrawn before the top one, and both finish before RefreshEvent is
		/// raised; the null check skips raising when there are no subscribers.
		/// </summary>
		public void UpdateResults() 
		{
			m_cdeGraphIqPhaseCombined.DrawResults();
			m_cdpGraphIqPhaseCombined.DrawResults();

            if ( RefreshEvent != null )
            {
                RefreshEvent( this, new RefreshEventArgs( "TraceResults" ) );
                RefreshEvent( this, new RefreshEventArgs( "ScalarResults" ) );
            }
		}

        public void PrepareResources ()
        {
			// Power graph first, then error graph.
			m_cdpGraphIqPhaseCombined.PrepareResources();
			m_cdeGraphIqPhaseCombined.PrepareResources();
        }

        public void ReleaseResources ()
        {
			// Released in the order they were prepared.
			m_cdpGraphIqPhaseCombined.ReleaseResources();
			m_cdeGraphIqPhaseCombined.ReleaseResources();
        }
		#endregion
	}
}
