using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;

using Agilent.SA.Dsp;
using Agilent.SA.Dsp.Result;

using Agilent.SA.Measurements.DemodMeasUtil;

using Agilent.SA.Verification;
using Agilent.SA.Presentation;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.Drivers;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph.DrawEngine;
using Agilent.Sa.Lib;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.GmskPfer
{
	// Original Source File: GMSKIQERROR_GRAPH_HANDLER.h

	//===================================================================
	//
	// CLASS:	IqErrorGraphHandler
	//
	// ABSTRACT:
	//	Data handler for GMSKPFER showing trace of I/Q Error vs. Symbol
	//  for display in Graph driver control.
	//
	//===================================================================
	//
	//
	// CLASS:	IqErrorGraphHandler
	//
	// PURPOSE:
	//	Constructor of the object.
	//
	//---------------------------------->

	public class IqErrorGraphHandler
	{

		/// 	Constructor
		public IqErrorGraphHandler(ResultControl iqErrorResultControl, IqErrorVsSymbolGraph iqErrorVsSymbolGraph,
									string graphTitle, YUnitType yUnit)
		{
			// Two traces are drawn: trace 0 is the full I/Q error line and trace 1 holds the
			// optional bit dots. Both are configured in InitializeGraph, so the graph must be
			// non-null before this runs.
			m_iqErrorResultControl = iqErrorResultControl;
			m_iqErrorVsSymbolGraph = iqErrorVsSymbolGraph;

			// This is the X step between adjacent trace points, in symbols. At 0.1, ten points
			// span one symbol, which is why the bit dots take every tenth sample.
			m_xDelta = 0.1;

			// Only drawing properties are set here. Scale parameters are not read yet, so the
			// ranges are first applied in InitializeParameters.
			InitializeGraph(graphTitle, yUnit);
		}


		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	Called to extract any parameters the object uses and initialize 
		//  their values.
		//
		//---------------------------------->

		// "Initializes any data parameters and their event handlers.", "5ESA"

		public void InitializeParameters(IDataDictionary data, EventConnectionManager eventConnectionMgr,
										 int traceIndex, String dataObjKeySuffix)
		{
			// InitializeParameters must run before UpdateResults or either scale handler, because
			// those read the fields assigned here.
			m_data = data;
			m_traceIndex = traceIndex;

			// Retrieve parameters needed for calculations.
			m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRef_" + dataObjKeySuffix);
			// Each scale key ends with the caller's suffix, so several handlers can share one data
			// dictionary with separate scales. BitDots and BurstAlign have no suffix and are
			// shared by all handlers.
			m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDiv_" + dataObjKeySuffix);
			m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPos_" + dataObjKeySuffix);
			m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRef_" + dataObjKeySuffix);
			m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDiv_" + dataObjKeySuffix);
			m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPos_" + dataObjKeySuffix);
			m_showBitDots = m_data.SafeGet<IBooleanParameter>("BitDots");
			m_burstAlign = m_data.SafeGet<IEnumParameter>("BurstAlign");
			
			// The parameters must be fetched before the handlers are connected and the scales
			// applied, because both steps dereference these fields.
			InitializeResultObjects();
			ConnectEventsToMgr(eventConnectionMgr);
			
			// The ranges are applied once here, because the handlers fire only on later changes.
			SetManualYScale();
			SetManualXScale();
		}

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//  Initialize the graph.
		//
		//---------------------------------->

		protected virtual void InitializeGraph(string graphTitle, YUnitType yUnit)
		{
			m_iqErrorVsSymbolGraph.Title = graphTitle;

			m_iqErrorVsSymbolGraph.YRef.UnitType = yUnit;

			// One point per symbol here is independent of m_xDelta, which sets how far apart the
			// trace points are placed.
			m_iqErrorVsSymbolGraph.CData.XPointsPerSymbol = m_iqErrorVsSymbolGraph.CData.PointsPerSymbol = 1;

			// The index order of the symbol types, colours and graph types matches the trace
			// order: trace 0 is a yellow line and trace 1 is blue points.
			m_iqErrorVsSymbolGraph.CDraw.SetSymTypes(new SymbolDrawType[] { SymbolDrawType.SYMBOLS, SymbolDrawType.RAW });
			m_iqErrorVsSymbolGraph.CDraw.SetSymColors(new Color[] { Color.Yellow, Color.Blue });
			m_iqErrorVsSymbolGraph.CDraw.SetGraphType(new GraphDrawType[] { GraphDrawType.LINE, GraphDrawType.POINT });
			m_iqErrorVsSymbolGraph.CDraw.Order = new int[] { 0, 1 };
			m_iqErrorVsSymbolGraph.CDraw.ShapeSize = 50;

			m_iqErrorVsSymbolGraph.Traces[1].NormalColor = Color.Black;
		}

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	Initializes the result objects.
		//
		//---------------------------------->
		private void InitializeResultObjects()
		{
			m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
		}

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	Connects the events to the provided event connection manager.
		//
		//---------------------------------->
		private void ConnectEventsToMgr(EventConnectionManager eventConnectionMgr)
		{
			eventConnectionMgr.Add(m_yScaleDiv, YScaleRange_ValueChanged);
			eventConnectionMgr.Add(m_yScaleRef, YScaleRange_ValueChanged);
			eventConnectionMgr.Add(m_yScaleRefPos, YScaleRange_ValueChanged);

			eventConnectionMgr.Add(m_xScaleDiv, XScaleRange_ValueChanged);
			eventConnectionMgr.Add(m_xScaleRef, XScaleRange_ValueChanged);
			eventConnectionMgr.Add(m_xScaleRefPos, XScaleRange_ValueChanged);
		}

		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//  Used to set up the manual y scale.
		//
		//---------------------------------->
		private void SetManualYScale()
		{
			// The Y reference position is counted from the top, so it is turned into divisions
			// below the reference. For example, with Ref 0, Div 1 and RefPos 0, refPos is 10,
			// giving a range of -10 to 0.
			int refPos = 10 - (int)m_yScaleRefPos.Value;

			double min = m_yScaleRef.Value - (refPos * m_yScaleDiv.Value);
			// The range always spans ten divisions, whatever the reference position.
			double max = m_yScaleRef.Value + ((10 - refPos) * m_yScaleDiv.Value);

			m_iqErrorVsSymbolGraph.SetUpYRange(min, max);
			m_iqErrorVsSymbolGraph.YRef.Value = m_yScaleRef.Value;
		}

		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//  Used to set up the manual x scale.
		//
		//---------------------------------->
		private void SetManualXScale()
		{
			// Unlike Y, the X reference position is counted from the left. For example, with Ref
			// 0, Div 10 and RefPos 0, the range is 0 to 100.
			int refPos = (int)m_xScaleRefPos.Value;

			double min = m_xScaleRef.Value - (refPos * m_xScaleDiv.Value);
			double max = m_xScaleRef.Value + ((10 - refPos) * m_xScaleDiv.Value);

			m_iqErrorVsSymbolGraph.SetUpXRange(min, max);

			// The edge labels are set to the same min and max as the range, so they stay matched
			// to it.
			m_iqErrorVsSymbolGraph.XLeftText.Value = min;
			m_iqErrorVsSymbolGraph.XRightText.Value = max;

		}


		private void RefreshGraphs()
		{
			// Both the trace layer and the overlay layer are redrawn, because a scale change moves
			// both.
			m_iqErrorVsSymbolGraph.Refresh(RefreshType.Trace);
			m_iqErrorVsSymbolGraph.Refresh(RefreshType.Overlay);
		}


		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//
		//	This function gets called after a PFER measurement and during
		//  post processing to update the I/Q error graph.
		//
		//---------------------------------->
		public void UpdateResults()
		{
			// The handler's trace is picked from the shared result array by the index given in
			// InitializeParameters.
			ListValue traceList = m_traceArray[m_traceIndex].Value;

			// We must not have a trace yet.
			if (traceList == null || traceList.Length <= 0)
			{
				// When there is no trace, the graph is left unchanged. This includes the bit-dot
				// trace state.
				return;
			}

			// Convert the trace to an array.
			WcdmaCommonUtil.CopyToArray(traceList, ref m_trace);
			
			// Update the I/Q Error vs. Symbol graph, but don't autoscale
			m_iqErrorVsSymbolGraph.Traces[0].Update(0.5, m_xDelta, m_trace, m_trace.Length, m_trace.Length);

			if (m_showBitDots.Value)
			{
				int nxBitStart;
				double xBitDotStart;

				if (((GsmBurstAlign)m_burstAlign.Value) == GsmBurstAlign.TAIL)
				{
					nxBitStart = 5;
					xBitDotStart = 1.0;
				}
				else // EXTRASTART
				{
					nxBitStart = 0;
					xBitDotStart = 0.5;
				}

				// -- Only show every tenth point.
				int nArrayLen = m_trace.Length / 10;

				// The length is len/10 rounded down. A trace shorter than 10 points gives zero
				// dots.
				WcdmaCommonUtil.AllocateArray(ref m_symbolArray, nArrayLen);
				for (int i = 0; i < nArrayLen; i++)
				{
					// The dots start at sample 5 for TAIL alignment or sample 0 otherwise, then
					// take every tenth sample. With a start of 5, the final index is 5 + (len/10 -
					// 1) * 10, which can exceed len - 1 when len is not a multiple of 10 with a
					// remainder of at least 5.
					m_symbolArray[i] = m_trace[nxBitStart + i * 10];
				}

				m_iqErrorVsSymbolGraph.Traces[1].NumValidPoints = nArrayLen;
				// Dots are spaced one symbol apart, starting at 1.0 or 0.5 to line up with the
				// chosen alignment.
				m_iqErrorVsSymbolGraph.Traces[1].Update(xBitDotStart, 1.0, m_symbolArray, nArrayLen, nArrayLen);
				m_iqErrorVsSymbolGraph.Traces[1].On = true;
			}
			else
			{
				// When BitDots is off, the trace is hidden rather than cleared, so old dot data
				// stays in trace 1.
				m_iqErrorVsSymbolGraph.Traces[1].On = false;
			}
		}

		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	Called when one of the Y Scale parameters changes.  
		//
		// NOTE:
		//	This is a callback method called in response to parameter changes. Don't throw exceptions here. Log an event and handle it.
		//
		//---------------------------------->
		public void YScaleRange_ValueChanged(object sender, EventArgs e)
		{
			// The parameter events can arrive off the UI thread, so the work is marshalled through
			// the result control before the graph is touched.
			m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(() =>
			{
				SetManualYScale();
				RefreshGraphs();
			}));
		}

		//===================================================================
		//
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	Called when one of the X Scale parameters changes.  
		//
		// NOTE:
		//	This is a callback method called in response to parameter changes. Don't throw exceptions here. Log an event and handle it.
		//
		//---------------------------------->
		public void XScaleRange_ValueChanged(object sender, EventArgs e)
		{
			// This follows the same marshalling as the Y handler. Only the X range and its labels
			// change here.
			m_iqErrorResultControl.SafeBeginInvoke(new MethodInvoker(() =>
			{
				SetManualXScale();
				RefreshGraphs();
			}));
		}

		//---------------------------------->
		//------------<



		//===================================================================
		//
		// PREPARE_RESOURCES:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	This is the first method invoked by the IqErrorGraphHandler after the
		//	post-processing loop is entered. 
		//
		//	This method is used to allocate yourself the size of the buffers and 
		//	local arrays you have determined are needed to process the desired form
		//	of the data and results.
		//
		//	<i>NOTE: This method is required as a legacy from Windows, but is not valid for MA</i>
		//
		//---------------------------------->
		public void PrepareResources()
		{
		}

		/// <summary>
		/// 	IqErrorGraphHandler.ReleaseResources - Release the Iq ErrorGraph Handler Resources
		/// </summary>
		public void ReleaseResources()
		{
			// Dropping the buffers makes the next UpdateResults allocate them again.
			m_trace = null;
			m_symbolArray = null;
		}


		#region Private Methods

		//---------------------------------->

		#endregion

		#region Data members

		// Declare delegates for invoking events in the UI thread.
		delegate void ValueChangedDel(Object sender, EventArgs e);
		delegate void TraceUpdateDel(Object sender, EventArgs e);


		//===================================================================
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	Indicates the primary trace.  May need to make this a user parameter.
		//
       //---------------------------------->

		/// 		static
		public const int PRIMARY_TRACE = 0;

		//===================================================================
		// CLASS:	IqErrorGraphHandler
		//
		// PURPOSE:
		//	X Title Position constants.
		//
       //---------------------------------->

		/// 		static
		public const int DEFAULT_XTITLE_LOC_X = 200;

		/// 		static
		public const int DEFAULT_XTITLE_LOC_Y = 262;

		private ResultControl m_iqErrorResultControl;

		private IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
		private IDataDictionary m_data;

		private double[] m_trace;

		/// 	m_traceIndex: Index into the Result trace array
		private int m_traceIndex;

		/// 	m_xDelta: Delta X value.  Time between traces.
		private readonly double m_xDelta;

		/// 	m_symbolArray: Used to insert bit dots for secondary trace.
		private double[] m_symbolArray;

		/// <summary>
		/// 	MARK: Parameters - 
		/// </summary>
		private IEnumParameter m_burstAlign;
		private IDoubleParameter m_yScaleDiv;
		private IDoubleParameter m_yScaleRef;
		private IEnumParameter m_yScaleRefPos;
		private IDoubleParameter m_xScaleDiv;
		private IDoubleParameter m_xScaleRef;
		private IEnumParameter m_xScaleRefPos;
		private IBooleanParameter m_showBitDots;
		/// <summary>
		/// 	MARK: Results - 
		/// </summary>
		private SAListParameterArray<double> m_traceArray;

		#endregion
	}
}
