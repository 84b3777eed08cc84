/*
 * Shows two I/Q-phase bar graphs of the RL type in equal halves of a two-pane view: code domain
 * power on top and code domain error below. AssignResultControls creates both graphs from the
 * shared data dictionary and places them, and the constructor then initializes and names them,
 * sets the lower one's error trace type, and subscribes both to RefreshEvent. UpdateResults
 * redraws both graphs and then raises RefreshEvent for trace results and then scalar results.
 * PrepareResources and ReleaseResources forward to both graphs, and Dispose detaches and disposes
 * them, error graph first.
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
	public class RLCdpAndCdeIQCombinedOff : DualHorzResultView
	{
        #region data members

		/// <summary>
		/// Top pane, current window, power display.
		/// </summary>
		private RLCDPBarGraphIQPh m_cdpGraphIqPhase;
		/// <summary>
		/// Bottom pane, switched to the error trace type.
		/// </summary>
		private RLCDPBarGraphIQPh m_cdeGraphIqPhase;
       
        // Common data members
        private IDataDictionary _data;

        #endregion // data members

        /// <summary>
        /// Fire an event on Data to refresh the displays.
        /// </summary>
        public event EventHandler RefreshEvent;

		#region Construction
		/// <summary>
		/// AssignResultControls creates both graphs, so it has to run before any of the following
		/// lines, which all dereference them; _data has to be set before it because both
		/// constructors take _data.
		/// </summary>
		public RLCdpAndCdeIQCombinedOff( IDataDictionary data )
		{            
            _data = data;
            this.AssignResultControls();
            CurrentWindow = m_cdpGraphIqPhase;
            m_cdpGraphIqPhase.InitializeParameters(RLNameStringDisplay.CodeDomainPower2);
            m_cdeGraphIqPhase.InitializeParameters(RLNameStringDisplay.CodeDomainError);
            // Without this the bottom graph keeps its default trace type despite being initialized
            // with the error display name.
            m_cdeGraphIqPhase.SetTraceType( RLCDPBarGraphIQPh.BarGraphTraceType.CodeDomainError  );

            m_cdpGraphIqPhase.CdpOvsfGraphIPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;
			m_cdpGraphIqPhase.CdpOvsfGraphQPhase.Name = RLNameStringDisplay.GraphCodeDomainPower;
			m_cdeGraphIqPhase.CdpOvsfGraphIPhase.Name = RLNameStringDisplay.GraphCodeDomainError;
			m_cdeGraphIqPhase.CdpOvsfGraphQPhase.Name = RLNameStringDisplay.GraphCodeDomainError;
            
            // Subscribe the Data Refresh event
            RefreshEvent += new EventHandler(m_cdpGraphIqPhase.OnRefresh);
			// The power graph subscribed first, so on each raise its handler runs before the error
			// graph's.
			RefreshEvent += new EventHandler(m_cdeGraphIqPhase.OnRefresh);
		}

		/// <summary>
		/// Creates the graphs (error graph first) and places them; WindowsEqual gives the two panes
		/// equal shares instead of an explicit half-height split.
		/// </summary>
		private void AssignResultControls ()
		{
			m_cdeGraphIqPhase = new RLCDPBarGraphIQPh( _data );
			m_cdpGraphIqPhase = new RLCDPBarGraphIQPh( _data );
			this.TopResult = m_cdpGraphIqPhase;
			this.BottomResult = m_cdeGraphIqPhase;
			this.Proportion = WindowProportion.WindowsEqual;
			this.Name = "CdpAndMetricsView";
		}

		#endregion

		#region Cleanup

        /// <summary>
        /// The error graph is torn down before the power graph. Null checks make a repeated Dispose
        /// skip both graphs and only call the base; each newly built delegate removes the matching
        /// subscription, since delegates compare by target and method.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
				if(m_cdeGraphIqPhase != null)
				{
					// Unsubscribe the Data Refresh event
					RefreshEvent -= new EventHandler(m_cdeGraphIqPhase.OnRefresh);

					m_cdeGraphIqPhase.Dispose();
					m_cdeGraphIqPhase = null;
				}

				if(m_cdpGraphIqPhase != null)
				{
					// Unsubscribe the Data Refresh event
					RefreshEvent -= new EventHandler(m_cdpGraphIqPhase.OnRefresh);

					m_cdpGraphIqPhase.Dispose();
					m_cdpGraphIqPhase = null;
				}
            }

            // Always call base Dispose
            base.Dispose( disposing );
        }

		#endregion

		#region Public Properties

		public RLCDPBarGraphIQPh CdpGraphIqPhase 
		{
			get { return m_cdpGraphIqPhase;}
		}

		public RLCDPBarGraphIQPh CdeGraphIqPhase 
		{
			get { return m_cdeGraphIqPhase;}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Both redraws run before the notifications, which go out only if RefreshEvent has
		/// subscribers: trace results first, then scalar results.
		/// </summary>
		public void UpdateResults() 
		{
			m_cdpGraphIqPhase.DrawResults();
			m_cdeGraphIqPhase.DrawResults();

            if ( RefreshEvent != null )
            {
                RefreshEvent( this, new RefreshEventArgs( "TraceResults" ) );
                RefreshEvent( this, new RefreshEventArgs( "ScalarResults" ) );
            }
		}

        public void PrepareResources ()
        {
			m_cdpGraphIqPhase.PrepareResources();
			// Power graph first, then error graph.
			m_cdeGraphIqPhase.PrepareResources();
        }

        public void ReleaseResources ()
        {
			m_cdpGraphIqPhase.ReleaseResources();
			// Same order as preparation.
			m_cdeGraphIqPhase.ReleaseResources();
        }

		#endregion
	}
}
