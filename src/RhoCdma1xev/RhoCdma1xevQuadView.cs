/*
 * Arranges four panes sharing one data dictionary: magnitude error top-left, phase error
 * top-right, EVM bottom-left and the metrics display bottom-right. DrawResults pushes new results
 * into all four panes and then refreshes the three graph panes. Graphs supplies the three graphs,
 * renamed after MarkerTrace values, for marker use. ReleaseResources frees those same three graph
 * controls.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using MeasCore;
using System.Collections;
using System.ComponentModel;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	[DesignerCategory("")]
	public class RhoCdma1xevQuadView : QuadResultsView, IGraphContainer
	{
		private MagErrorResultControl m_MagErrorResultControl;
		private PhaseErrorResultControl m_PhaseErrorResultControl;
		private EvmResultControl m_EvmResultControl;
		private RhoCdma1xevMetricsControl m_ResultMetricsControl;
		/// <summary>
		/// Stored before AssignResultControls runs, because every child control is built from it.
		/// </summary>
		private IDataDictionary _data;

		public RhoCdma1xevQuadView( IDataDictionary data )
		{
			_data = data;
			// Must come before the renaming below, which casts each control's DefaultGraph to
			// GTCDrawEngineAdapter.
			AssignResultControls();

			// The graph names set here stay in place only until Graphs is first read, which
			// replaces them with MarkerTrace names.
			this.Name = "QPSK EVM Error View";
			( (GTCDrawEngineAdapter)m_EvmResultControl.DefaultGraph ).Name = "GraphCompostieEvm";
			( (GTCDrawEngineAdapter)m_MagErrorResultControl.DefaultGraph ).Name = "GraphCompositeMagError";
			( (GTCDrawEngineAdapter)m_PhaseErrorResultControl.DefaultGraph ).Name = "GraphCompositePhaseError";
		}

		private void AssignResultControls()
		{
				m_MagErrorResultControl = new MagErrorResultControl( _data );
				m_PhaseErrorResultControl = new PhaseErrorResultControl( _data );
				m_EvmResultControl = new EvmResultControl( _data );
			m_ResultMetricsControl = new RhoCdma1xevMetricsControl( _data );

			LeftTopResult = m_MagErrorResultControl;
			RightTopResult = m_PhaseErrorResultControl;
			LeftBottomResult = m_EvmResultControl;
			RightBottomResult = m_ResultMetricsControl;

			// The magnitude error pane starts as the current window.
			CurrentWindow = m_MagErrorResultControl;
		}

		public void DrawResults()
		{
			m_MagErrorResultControl.OnResultsUpdated();
			m_PhaseErrorResultControl.OnResultsUpdated();
			m_EvmResultControl.OnResultsUpdated();
			m_ResultMetricsControl.OnResultsUpdated();

			// Only the three graph panes get OnRefresh; the metrics control already calls Refresh
			// at the end of its own OnResultsUpdated.
			m_MagErrorResultControl.OnRefresh();
			m_PhaseErrorResultControl.OnRefresh();
			m_EvmResultControl.OnRefresh();
		}

		/// <summary>
		/// Returns an ArrayList which contains the graph of each result control.
		/// </summary>
		public ArrayList Graphs
		{
			get
			{
				// A new list is built on every read, always in the order magnitude error, phase
				// error, EVM, and renaming the graphs is a side effect of each read.
				ArrayList graphs = new ArrayList();
				( (GTCDrawEngineAdapter)m_MagErrorResultControl.DefaultGraph ).Name = MarkerTrace.GraphMagError.ToString();
				( (GTCDrawEngineAdapter)m_PhaseErrorResultControl.DefaultGraph ).Name = MarkerTrace.GraphPhaseError.ToString();
				( (GTCDrawEngineAdapter)m_EvmResultControl.DefaultGraph ).Name = MarkerTrace.GraphEvm.ToString();
				graphs.Add( m_MagErrorResultControl.DefaultGraph );
				graphs.Add( m_PhaseErrorResultControl.DefaultGraph );
				graphs.Add( m_EvmResultControl.DefaultGraph );
				return graphs;
			}
		}

		/// <summary>
		/// Returns the mag error ResultControl
		/// </summary>
		public MagErrorResultControl MagErrorGraphControl
		{
			get
			{
				return m_MagErrorResultControl;
			}

		}
		/// <summary>
		/// Returns the phase error ResultControl
		/// </summary>
		public PhaseErrorResultControl PhaseErrorGraphControl
		{
			get
			{
				return m_PhaseErrorResultControl;
			}

		}
		/// <summary>
		/// Returns the EVM ResultControl
		/// </summary>
		public EvmResultControl EvmGraphControl
		{
			get
			{
				return m_EvmResultControl;
			}

		}

		/// <summary>
		/// Releases resources associated with the Graph Controls.
		/// </summary>
		public new void ReleaseResources()
		{
			// Because this method hides the base method with new, it runs only when called through
			// this type. It releases the three graph controls and leaves the metrics control
			// alone.
			m_MagErrorResultControl.ReleaseResources();
			m_PhaseErrorResultControl.ReleaseResources();
			m_EvmResultControl.ReleaseResources();
		}
	}
}
