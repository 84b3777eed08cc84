/*
 * Binds the measurement's per-marker parameters (x value, type, trace, reference and on/off state)
 * to eight marker graphs held by the view container, and keeps the two in step in both directions.
 * The constructor attaches every graph marker to its graph's first trace and numbers it. It then
 * takes the marker parameters from the data dictionary and subscribes to graph selection events,
 * trace refreshes, scale-type changes, MISO settings and subcarrier-related settings. Key presses
 * and soft-panel buttons choose a trace, type, reference or peak search for the selected marker,
 * and MarkerDataHandler does the numeric work. Drags on a graph write back into the x parameters.
 * After each trace refresh, UpdateMarker redraws every marker that is on, leaving the selected one
 * for last; then all graphs are repainted and the active function is moved to the selected marker.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.ModAccuracyMeasurement;
using Agilent.SA.Measurements.SystemInfo;
using Keysight.Ccl.Api.UI;
using Agilent.Vsa.Display.Interop;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	using MarkerMode = Agilent.SA.Graph.MarkerMode;

	public class MarkerUIHandler
	{
		/// <summary>
		/// Converts impulse-response x values between distance and delay. Dividing gives seconds
		/// and multiplying gives metres, so 300 m maps to 1e-6 s and back.
		/// </summary>
		private const double c_SpeedOfLight = 3e+08;

		private IDataDictionary m_data;
		private T2EVMViewContainer m_viewContainer;
		/// <summary>
		/// Kept as the concrete type because the constructor wires its
		/// SubCarrierArrayRelated_ValueChanged handler and the X-scale handlers call its update
		/// methods.
		/// </summary>
		private MarkerDataHandler m_markerDataHandler;

		//marker graph view
		private ConstellationGraph m_iqPolarGraph;
		private IqErrorVsSymbolGraph m_MERVsCarrGraph;
		private DigitalVideoIqErrorVsSymbolGraph m_AmptdVsCarrGraph;
		private DigitalVideoIqErrorVsSymbolGraph m_phaseVsCarrGraph;
		private DigitalVideoIqErrorVsSymbolGraph m_GDVsCarrGraph;
		/// <summary>
		/// This graph and m_PeakTableTraceGraph both show impulse-response markers.
		/// UpdateMarkerText draws a marker on those traces on both graphs with the same x, y and
		/// readout.
		/// </summary>
		private IqErrorVsSymbolGraph m_AmptdVsTimeGraph;
		private IqErrorVsSymbolGraph m_PeakTableTraceGraph;
		private IqErrorVsSymbolGraph m_MERvsTimeGraph;

	/// <summary>
	/// Per-marker x from "MarkerXValue". For a normal marker it holds the absolute position. For a
	/// delta marker it holds the offset from its reference, as SelectMarkerXChanged stores it.
	/// </summary>
	private IDoubleParameterArray m_markerXArray;
	private IDoubleParameterArray m_markerXIndexArray;
		private IListParameterArray m_markerYArray;
		/// <summary>
		/// One-based marker number. Every use subtracts 1 before indexing the per-marker arrays.
		/// </summary>
		private IIntParameter m_selectedMarker;
		private IEnumParameterArray m_markerTypeArray;
		private IEnumParameterArray m_markerTraceArray;
		/// <summary>
		/// One-based number of each marker's reference. The code always subtracts 1 to get the
		/// array index of the reference marker.
		/// </summary>
		private IIntParameterArray m_relativeToArray;
		/// <summary>
		/// On/off per marker. UpdateMarker clears the graph markers of every entry that is false.
		/// </summary>
		private IBooleanParameterArray m_markerStateArray;
		private IBooleanParameter m_markerCoupling;
		private IEnumParameter m_XScaleType;
		private IEnumParameter m_XScaleTypeForCirView;
		private IEnumParameter m_transMode;
		private IEnumParameter m_MISOMode;
		private IEnumParameter m_MISODispType;
		private IEnumParameter m_FFTSize;
		private IFrequencyParameter m_centerFreq;
		private IEnumParameter m_BW;
		/// <summary>
		/// Set by any marker trace change and consumed by MarkerTraceMemberButton_Click. The x
		/// value is then re-derived only after a trace really changed.
		/// </summary>
		private bool m_markerTraceChanged;

		/// <summary>
		/// Requires the view container's eight views and their graphs to exist, because all of them
		/// are read and subscribed here. The handler must be a MarkerDataHandler, since the cast
		/// throws InvalidCastException for any other subclass.
		/// </summary>
		public MarkerUIHandler(IDataDictionary data, T2EVMViewContainer viewContainer, MarkerDataHandlerBase markerDataHandler)
		{
			m_data = data;
			m_viewContainer = viewContainer;
			m_markerDataHandler = (MarkerDataHandler)markerDataHandler;

			//marker graph view
			m_iqPolarGraph = m_viewContainer.IqMeasuredPolarView.PolarResultControl.PolarGraph;
			m_MERVsCarrGraph = m_viewContainer.QuadView.MERvsCarrierControl.MERVsCarrierGraph;
			m_AmptdVsCarrGraph = m_viewContainer.ChannelFreqResponseView.AmpvsFreqControl.AmpVsCarrierGraph;
			m_phaseVsCarrGraph = m_viewContainer.ChannelFreqResponseView.PhasevsFreqControl.PhaseVsCarrierGraph;
			m_GDVsCarrGraph = m_viewContainer.ChannelFreqResponseView.GroupDelayvsFreqControl.GDVsCarrierGraph;
			m_AmptdVsTimeGraph = m_viewContainer.ChannelImpulseRespView.AmpvsTimeControl.AmpVsTimeGraph;
			m_PeakTableTraceGraph = m_viewContainer.PeakTableView.AmpvsTimeControl.AmpVsTimeGraph;
			m_MERvsTimeGraph = m_viewContainer.MERvsTimeView.MERvsTimeControl.MERvsTimeGraph;

			//Set the trace for each graph for each marker
			for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
			{
				// Each marker index on each graph starts on the graph's first trace.
				// UpdateMarkerText assigns the same trace again before drawing on most graphs.
				m_iqPolarGraph.Markers[i].TraceData = m_iqPolarGraph.Traces[0];
				m_MERVsCarrGraph.Markers[i].TraceData = m_MERVsCarrGraph.Traces[0];
				m_AmptdVsCarrGraph.Markers[i].TraceData = m_AmptdVsCarrGraph.Traces[0];
				m_phaseVsCarrGraph.Markers[i].TraceData = m_phaseVsCarrGraph.Traces[0];
				m_GDVsCarrGraph.Markers[i].TraceData = m_GDVsCarrGraph.Traces[0];
				m_AmptdVsTimeGraph.Markers[i].TraceData = m_AmptdVsTimeGraph.Traces[0];
				m_PeakTableTraceGraph.Markers[i].TraceData = m_PeakTableTraceGraph.Traces[0];
				m_MERvsTimeGraph.Markers[i].TraceData = m_MERvsTimeGraph.Traces[0];

				// set the marker number used on the instrument screen.
				if (i != MarkerDataHandler.MARKER_NUM - 1)
				{
					// Screen numbers shift up by one for all but the last index. Index 0 shows as
					// 2 and index 1 as 3, while the last index takes number 1 in the else branch
					// below.
					m_iqPolarGraph.Markers[i].RefNumber = i + 2;
					m_MERVsCarrGraph.Markers[i].RefNumber = i + 2;
					m_AmptdVsCarrGraph.Markers[i].RefNumber = i + 2;
					m_phaseVsCarrGraph.Markers[i].RefNumber = i + 2;
					m_GDVsCarrGraph.Markers[i].RefNumber = i + 2;
					m_AmptdVsTimeGraph.Markers[i].RefNumber = i + 2;
					m_PeakTableTraceGraph.Markers[i].RefNumber = i + 2;
					m_MERvsTimeGraph.Markers[i].RefNumber = i + 2;
				}
				else
				{
					m_iqPolarGraph.Markers[i].RefNumber = 1;
					m_MERVsCarrGraph.Markers[i].RefNumber = 1;
					m_AmptdVsCarrGraph.Markers[i].RefNumber = 1;
					m_phaseVsCarrGraph.Markers[i].RefNumber = 1;
					m_GDVsCarrGraph.Markers[i].RefNumber = 1;
					m_AmptdVsTimeGraph.Markers[i].RefNumber = 1;
					m_PeakTableTraceGraph.Markers[i].RefNumber = 1;
					m_MERvsTimeGraph.Markers[i].RefNumber = 1;
				}
			}

			//read the readout line independently
			m_iqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_iqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			m_iqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;

			// Every graph reports marker drags and marker selection through the same two handlers.
			// These handlers find the marker from the sending graph's SelectedMarker.
			m_iqPolarGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_iqPolarGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			m_MERVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_MERVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			m_MERVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_MERVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			m_AmptdVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_AmptdVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			m_phaseVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_phaseVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			m_GDVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_GDVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			m_GDVsCarrGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_GDVsCarrGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			m_AmptdVsTimeGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_AmptdVsTimeGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			m_PeakTableTraceGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_PeakTableTraceGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			m_MERvsTimeGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_MERvsTimeGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

			m_MERvsTimeGraph.SelectMarkerXChanged += SelectMarkerXChanged;
			m_MERvsTimeGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

			//marker arrays
			m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
			m_markerYArray = m_data.SafeGet<IListParameterArray>("MarkerYValue");
			m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
			m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
			m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");

			//EventConnectionManager for marker traceValueChanged
			EventConnectionManager mgr = new EventConnectionManager(false, true);
			// One delegate instance is added for each marker's trace parameter. Any marker's trace
			// change therefore sets the single m_markerTraceChanged flag.
			EventHandler markerTraceValueChangedHandler = MarkerTraceValueChanged;
			for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
			{
				mgr.Add(m_markerTraceArray[i], markerTraceValueChangedHandler);
			}
			// Trace refreshes drive the redraw path: GraphView_TraceRefreshed, then UpdateMarker
			// or ClearMarker, then RefreshMarker and the panel sync.
			m_viewContainer.TraceRefreshed += GraphView_TraceRefreshed;
			// Registered through the view container's connection manager. Changes to the selected
			// marker number, including those made by SelectMarkerNumChanged, re-target the active
			// function and rename the x parameter.
			m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);

			m_XScaleType = m_data.SafeGet<IEnumParameter>("XScaleType");
			// A change of the MER axis unit rescales markers on the MER vs carrier trace.
			m_XScaleType.AfterValueChanged += OnXScaleTypeValueChanged;

			m_XScaleTypeForCirView = m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView");
			// A change of the impulse-response axis unit rescales markers on the impulse-response
			// traces.
			m_XScaleTypeForCirView.AfterValueChanged += OnXScaleTypeForCirView_ValueChanged;

			m_transMode = m_data.SafeGet<IEnumParameter>("Transmission Mode");
			// Transmission mode, MISO mode and MISO display type all re-run the same remapping
			// between differential and non-differential traces.
			m_transMode.AfterValueChanged += OnMISOStateDispTypeValueChanged;
			m_MISOMode = m_data.SafeGet<IEnumParameter>("MISOMode");
			m_MISOMode.AfterValueChanged += OnMISOStateDispTypeValueChanged;
			m_MISODispType = m_data.SafeGet<IEnumParameter>("MISODispType");
			m_MISODispType.AfterValueChanged += OnMISOStateDispTypeValueChanged;

			// handler for subcarrier values
			m_FFTSize = m_data.SafeGet<IEnumParameter>("FFTSize");
			// FFT size, center frequency and radio bandwidth go straight to the data handler.
			// These handlers never call into this class.
			m_FFTSize.AfterValueChanged += m_markerDataHandler.SubCarrierArrayRelated_ValueChanged;
			m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_centerFreq.AfterValueChanged += m_markerDataHandler.SubCarrierArrayRelated_ValueChanged;
			m_BW = m_data.SafeGet<IEnumParameter>("Radio BW");
			m_BW.AfterValueChanged += m_markerDataHandler.SubCarrierArrayRelated_ValueChanged;

			SetHelpMapID();
		}

		/// <summary>
		/// Rescales the x value of every marker that is on and placed on an impulse-response trace
		/// after the distance/time unit changes. Delta markers are solved along their reference
		/// chain, so each reference is converted before the deltas that depend on it, and every
		/// marker is converted at most once.
		/// </summary>
		private void OnXScaleTypeForCirView_ValueChanged(object sender, EventArgs e)
		{
			int currIndex;
			// All x values are captured before any conversion. Converting one marker can overwrite
			// a reference's entry, yet each delta must be rescaled from its own value before the
			// change.
			double[] currValue = new double[12];
			int[] updateIndex = new int[12];
			int updateIndexCount = 0;
			bool backtrackFlag = true;

			for (int i = 0; i < 12; i++)
			{
				// updateIndex lists the markers already converted in this pass, and
				// updateIndexCount counts them. -1 marks an unused slot.
				updateIndex[i] = -1;    //Default array index to demonstrate it's bank
				currValue[i] = m_markerXArray[i].Value;
			}

			for (int index = 0; index < 12; index++)
			{
				currIndex = index;
				backtrackFlag = true;

				// A marker reached earlier through another marker's chain is skipped, so it is not
				// converted twice.
				for (int backtrack = 0; backtrack < updateIndexCount; backtrack++)
				{
					if (currIndex == updateIndex[backtrack])
					{
						backtrackFlag = false;
						break;
					}
				}

				// Markers that are off, or on any trace other than the two impulse-response
				// traces, keep their x value.
				if (backtrackFlag == true && m_markerStateArray[currIndex].Value == true && (m_markerTraceArray[currIndex].Value.Equals(MarkerTrace.ChannelImpulseResponse) || m_markerTraceArray[currIndex].Value.Equals(MarkerTrace.ChannelImpulseRespDif)))
				{
					bool needUpdateMarker = false;

					// A chain can hold at most eleven links, because among twelve markers at least
					// one must end it. Array.IndexOf on updateRefMarkerIndex later detects a
					// reference loop.
					int[] updateRefMarkerIndex = new int[11]; //worst case when marker 1,2,3,4,5,6,7,8,9,10,11 are ref to each other sequentially
					int[] updateDeltaMarkerIndex = new int[11];
					int refMarkerIndexCount = 0;

					for (int i = 0; i < 11; i++)
					{
						updateRefMarkerIndex[i] = -1; //array index to demonstrate it's bank
						updateDeltaMarkerIndex[i] = -1;
					}

					// A normal marker is converted directly in the else branch. A delta first
					// needs its reference chain walked.
					if (m_markerTypeArray[currIndex].Value.Equals(MarkerDepInfos.MarkerType.Delta))
					{
						// This loop is to traverse marker 1~12 until it is a delta marker is referencing a normal marker.
						int currMarker = currIndex;
						// Walks the reference chain toward a normal marker. The walk stops early
						// when the next reference is already converted, is off or is already in
						// this chain. In that case the marker where it stopped is treated as the
						// chain head.
						while (!m_markerTypeArray[currMarker].Value.Equals(MarkerDepInfos.MarkerType.Normal))
						{
							needUpdateMarker = true;

							// Converts the one-based reference number to an array index.
							int refMarkerIndex = m_relativeToArray[currMarker].Value - 1;   //[7.1]
							for (int backtrack = 0; backtrack < updateIndexCount; backtrack++)
							{
								if (refMarkerIndex == updateIndex[backtrack])
								{
									needUpdateMarker = false;
									break;
								}
							}

							// break the loop if marker not needs update, reference marker is NOT on or already in this chain.
							if (needUpdateMarker == false || m_markerStateArray[refMarkerIndex].Value == false ||
								refMarkerIndex == currIndex || Array.IndexOf(updateRefMarkerIndex, refMarkerIndex) >= 0)
							{
								// Stops the walk here, and currMarker becomes the chain head used
								// below.
								break;
							}

							// the respective delta index and reference indexes (0 - 11)
							updateRefMarkerIndex[refMarkerIndexCount] = refMarkerIndex;
							// Pairs are stored in walk order, delta first. For example, marker 3
							// referencing marker 2, which references normal marker 1, gives delta
							// indexes [2, 1] and references [1, 0].
							updateDeltaMarkerIndex[refMarkerIndexCount] = currMarker;
							currMarker = refMarkerIndex;
							refMarkerIndexCount++;
						}

						// The head is a normal marker only when the walk ran to its end. Otherwise
						// it is a delta whose reference was already converted, is off or loops,
						// and it is rescaled as an offset.
						if (m_markerTypeArray[currMarker].Value.Equals(MarkerDepInfos.MarkerType.Normal))
						{
							//If this is normal marker, update it from xScaleType.
							m_markerDataHandler.updateCirViewXArrayFromXcaleType(currMarker);
							updateIndex[updateIndexCount] = currMarker;
							updateIndexCount++;
						}
						else
						{
							//If this is delta marker, do the delta calculation based on oldXValue and new xscaletype.
							updateCirViewXRefArrayFromXcaleType(currValue[currMarker], currMarker);
							// Recorded so later outer iterations skip this head.
							updateIndex[updateIndexCount] = currMarker;
							updateIndexCount++;
						}

						// start from the normal marker move to the delta marker backwardly, and update the delta marker's value
						for (int refMarkerUpdate = refMarkerIndexCount - 1; refMarkerUpdate >= 0; refMarkerUpdate--)
						{
							// Walks the stored pairs from the head outward. In the example, after
							// index 0 is converted, index 1 and then index 2 are rescaled from
							// their snapshot values.
							updateCirViewXRefArrayFromXcaleType(currValue[updateDeltaMarkerIndex[refMarkerUpdate]], updateDeltaMarkerIndex[refMarkerUpdate]);
							updateIndex[updateIndexCount] = updateDeltaMarkerIndex[refMarkerUpdate];
							updateIndexCount++;
						}
					}
					else
					{
						//it is a normal marker, update this one
						m_markerDataHandler.updateCirViewXArrayFromXcaleType(currIndex);
						// Recorded so that a later delta whose chain reaches this marker stops at
						// it.
						updateIndex[updateIndexCount] = currIndex;
						updateIndexCount++;
					}
				}
			}
		}

		/// <summary>
		/// Rescales one stored delta x value to the current CIR axis unit. For example, 600 on the
		/// distance axis becomes 600 / 3e8 = 2e-6 on the symbol axis, read out in seconds. In the
		/// other direction, 2e-6 becomes 600.
		/// </summary>
		private void updateCirViewXRefArrayFromXcaleType(double deltaVal, int index)
		{
			// Reads the new unit from the dictionary at call time, so the value written is in the
			// unit just selected.
			if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Symbols))
			{
				m_markerXArray[index].Value = deltaVal / c_SpeedOfLight;
			}
			else
			{
				m_markerXArray[index].Value = deltaVal * c_SpeedOfLight;
			}
		}

		/// <summary>
		/// Opens the marker soft panel for the selected marker. If no marker is on, it first gives
		/// the selected marker a trace that matches the shown view and focused window, turns it on
		/// and places it. The integer tables are passed through to the panel unchanged, and the two
		/// handlers answer its reference and trace buttons.
		/// </summary>
		public void MarkerHKeyPressed()
		{
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
				typeof(VideoMarkerPanelInfo),
				new Object[]
				{
					new int[] { 41555, 41429, 41429, 41429, 41433, 41434 },  //marker mode box
					new int[] { 41430 },
					new int[] { 41428, 41428, 41428, 41428, 41428, 41428, 41428, 41428, 41428, 41428, 41428, 41428, 41428 },
					new int[] { 41431, 41431, 41431, 41431, 41431, 41431, 41431, 41431, 41431, 41431, 41431, 41431, 41431 },
					typeof (MarkerTracePanelInfo), 
					true, 
					41432,
					new EventHandler(SelectRelativeToNumButton_Click),
					new EventHandler(MarkerTraceMemberButton_Click),
					new int[] { 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432, 41432 }
				}));

			 // Zero-based index of the selected marker. This same index is recomputed below as
			 // markerIndex.
			 int selectedMarkerIndex = m_selectedMarker.Value - 1;

			// The trace is chosen only when every marker is off. Otherwise the selected marker
			// keeps its trace.
			if (m_markerDataHandler.IsAnyMarkerOn == false)
			{
				// Statistics views leave the trace as it is. Quad view uses the MER vs carrier
				// trace unless the summary window has focus, and then uses the constellation.
				// Channel frequency response picks amplitude, phase or group delay by focused
				// window.
				switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
				{
					case ViewType.Stat:
					case ViewType.BurstStat:
					case ViewType.ResultStat:
						break;
					case ViewType.IqMeasured:
						m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.IqMeasuredConstellation;
						break;
					case ViewType.QuadView:
						switch (m_viewContainer.QuadView.WindowFocus)
						{
							case QuadWindowTypeEnum.Raw:
							case QuadWindowTypeEnum.Result:
							case QuadWindowTypeEnum.Stat:
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.QuadMERvsCarrier;
								break;
							case QuadWindowTypeEnum.Summary:
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.IqMeasuredConstellation;
								break;
						}
						break;
					case ViewType.ChannelFreqResponse:
						switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
						{
							case ChannelFreqResponseWindowTypeEnum.AWindow:
								// The differential trace is used when MISO mode is Differential,
								// or when it is SingleInput with a Differential display type.
								// Every other mode, and any non-MISO transmission, uses the plain
								// trace. The same test recurs in each window case below.
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRspDifAmp;
										break;
									}
									else
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespAmp;
										break;
									}
								}
								else
								{
									m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespAmp;
									break;
								}
							case ChannelFreqResponseWindowTypeEnum.BWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRspDifPhase;
										break;
									}
									else
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespPhase;
										break;
									}
								}
								else
								{
									m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespPhase;
									break;
								}
							case ChannelFreqResponseWindowTypeEnum.CWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRspDifGD;
										break;
									}
									else
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespGD;
										break;
									}
								}
								else
								{
									m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespGD;
									break;
								}
						}
						break;
					case ViewType.ChannelImpulseResp:
						if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
						{
							if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
							{
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelImpulseRespDif;
								break;
							}
							else
							{
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelImpulseResponse;
								break;
							}
						}
						else
						{
							m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelImpulseResponse;
							break;
						}
					case ViewType.PeakTable:
						m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.IqMeasuredConstellation;
						break;
					case ViewType.MerVsTime:
						m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.MERvsTime;
						break;
				}
			}


			int markerIndex = m_selectedMarker.Value - 1;
			if (m_markerDataHandler.IsAnyMarkerOn == false)
			{
				// Turning the marker on before initializing its x lets the data handler place it
				// on the trace chosen above.
				m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
				m_markerDataHandler.initializeXArrayFromMarkerTrace(markerIndex);
			}
			// The active function then edits the selected marker's x value, even when a marker was
			// already on.
			m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[markerIndex];		   
		}

		// [28]---
		public void PeakSearchHKeyPressed()
		{
			int PeakSearchPanelTitleText = 41471;
			int NextLowerButtonText = 41472;
			int NextLeftButtonText = 41473;
			int NextRightButtonText = 41474;
			int MarkerDeltaText = 41475;
			int MarkerDeltaUnitText = 0;
			int SearchLimitsButtonText = 41483;
			int searchLimitsSummaryText = 41484;
			int TitleText_41480 = 41480;
			int PkToPkSearchButton = 41476;

			// The peak search panel receives its text IDs, button handlers and the view container.
			// The handler names passed tie its buttons to the data handler's search methods.
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBPeakSearchPanelInfo),
				PeakSearchPanelTitleText,
				NextLowerButtonText, NextLeftButtonText, NextRightButtonText, MarkerDeltaText, MarkerDeltaUnitText, SearchLimitsButtonText, searchLimitsSummaryText,
				 new EventHandler(NextLowerButton_Click), new EventHandler(NextRightButton_Click), new EventHandler(NextLeftButton_Click), new EventHandler(MarkerDeltaButton_Click), null,
				 new EventHandler(PkToPkSearchButton_Click), new EventHandler(MinSearchButton_Click), true, PkToPkSearchButton,
				 TitleText_41480, m_viewContainer));

			int markerIndex = m_selectedMarker.Value - 1;

			// Applies the same view-based choice of trace as MarkerHKeyPressed when no marker is
			// on. Unlike that method, this one does not turn the marker on or set its x.
			if (m_markerDataHandler.IsAnyMarkerOn == false)
			{
				switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
				{
					case ViewType.Stat:
					case ViewType.BurstStat:
					case ViewType.ResultStat:
						break;
					case ViewType.IqMeasured:
						m_markerTraceArray[markerIndex].Value = MarkerTrace.IqMeasuredConstellation;
						break;
					case ViewType.QuadView:
						switch (m_viewContainer.QuadView.WindowFocus)
						{
							case QuadWindowTypeEnum.Raw:
							case QuadWindowTypeEnum.Result:
							case QuadWindowTypeEnum.Stat:
								m_markerTraceArray[markerIndex].Value = MarkerTrace.QuadMERvsCarrier;
								break;
							case QuadWindowTypeEnum.Summary:
								m_markerTraceArray[markerIndex].Value = MarkerTrace.IqMeasuredConstellation;
								break;
						}
						break;
					case ViewType.ChannelFreqResponse:
						switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
						{
							case ChannelFreqResponseWindowTypeEnum.AWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRspDifAmp;
										break;
									}
									else
									{
										m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRespAmp;
										break;
									}
								}
								else
								{
									m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRespAmp;
									break;
								}
							case ChannelFreqResponseWindowTypeEnum.BWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRspDifPhase;
										break;
									}
									else
									{
										m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRespPhase;
										break;
									}
								}
								else
								{
									m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRespPhase;
									break;
								}
							case ChannelFreqResponseWindowTypeEnum.CWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRspDifGD;
										break;
									}
									else
									{
										m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRespGD;
										break;
									}
								}
								else
								{
									m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelFreqRespGD;
									break;
								}
						}
						break;
					case ViewType.ChannelImpulseResp:
						if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
						{
							if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
							{
								m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelImpulseRespDif;
								break;
							}
							else
							{
								m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelImpulseResponse;
								break;
							}
						}
						else
						{
							m_markerTraceArray[markerIndex].Value = MarkerTrace.ChannelImpulseResponse;
							break;
						}
					case ViewType.PeakTable:
						m_markerTraceArray[markerIndex].Value = MarkerTrace.IqMeasuredConstellation;
						break;
					case ViewType.MerVsTime:
						m_markerTraceArray[markerIndex].Value = MarkerTrace.MERvsTime;
						break;
				}
			}
			// PeakSearchMax takes the one-based marker number, not the array index used above.
			int markerNum = m_selectedMarker.Value;
			m_markerDataHandler.PeakSearchMax(markerNum);
		}

		/// <summary>
		/// Rescales markers on the MER vs carrier trace when the subcarrier/frequency axis unit
		/// changes. It uses the same snapshot, chain walk and reverse update as
		/// OnXScaleTypeForCirView_ValueChanged, but with the MER conversions.
		/// </summary>
		private void OnXScaleTypeValueChanged(object sender, EventArgs e)
		{
			int currIndex;
			double[] currValue = new double[12];
			int[] updateIndex = new int[12];
			int updateIndexCount = 0;
			bool backtrackFlag = true;

			for (int i = 0; i < 12; i++)
			{
				updateIndex[i] = -1;    //Default array index to demonstrate it's bank
				currValue[i] = m_markerXArray[i].Value;
			}

			for (int index = 0; index < 12; index++)
			{
				currIndex = index;
				backtrackFlag = true;

				for (int backtrack = 0; backtrack < updateIndexCount; backtrack++)
				{
					if (currIndex == updateIndex[backtrack])
					{
						backtrackFlag = false;
						break;
					}
				}

				if (backtrackFlag == true && m_markerStateArray[currIndex].Value == true && m_markerTraceArray[currIndex].Value.Equals(MarkerTrace.QuadMERvsCarrier))
				{
					bool needUpdateMarker = false;

					int[] updateRefMarkerIndex = new int[11]; //worst case when marker 1,2,3,4,5,6,7,8,9,10,11 are ref to each other sequentially
					int[] updateDeltaMarkerIndex = new int[11];
					int refMarkerIndexCount = 0;

					for (int i = 0; i < 11; i++)
					{
						updateRefMarkerIndex[i] = -1; //array index to demonstrate it's bank
						updateDeltaMarkerIndex[i] = -1;
					}

					if (m_markerTypeArray[currIndex].Value.Equals(MarkerDepInfos.MarkerType.Delta))
					{
						// This loop is to traverse marker 1~12 until it is a delta marker is referencing a normal marker.
						int currMarker = currIndex;
						// Walks the reference chain toward a normal marker. It stops early at a
						// reference that is already converted, is off, is the starting marker or
						// is already in this chain.
						while (!m_markerTypeArray[currMarker].Value.Equals(MarkerDepInfos.MarkerType.Normal))
						{
							needUpdateMarker = true;

							// Converts the one-based reference number to an array index.
							int refMarkerIndex = m_relativeToArray[currMarker].Value - 1;   //[7.1]
							for (int backtrack = 0; backtrack < updateIndexCount; backtrack++)
							{
								if (refMarkerIndex == updateIndex[backtrack])
								{
									needUpdateMarker = false;
									break;
								}
							}

							// break the loop if marker not needs update, reference marker is NOT on or already in this chain.
							if (needUpdateMarker == false || m_markerStateArray[refMarkerIndex].Value == false ||
								refMarkerIndex == currIndex || Array.IndexOf(updateRefMarkerIndex, refMarkerIndex) >= 0)
							{
								break;
							}

							// the respective delta index and reference indexes (0 - 11)
							updateRefMarkerIndex[refMarkerIndexCount] = refMarkerIndex;
							updateDeltaMarkerIndex[refMarkerIndexCount] = currMarker;
							currMarker = refMarkerIndex;
							refMarkerIndexCount++;
						}

						// A normal head goes to the data handler. A delta head is rescaled here
						// from its snapshot value.
						if (m_markerTypeArray[currMarker].Value.Equals(MarkerDepInfos.MarkerType.Normal))
						{
							//If this is normal marker, update it from xScaleType.
							m_markerDataHandler.updateMERXArrayFromXcaleType(currMarker);
							updateIndex[updateIndexCount] = currMarker;
							updateIndexCount++;
						}
						else
						{
							//If this is delta marker, do the delta calculation based on oldXValue and new xscaletype.
							updateMERXRefArrayFromXcaleType(currValue[currMarker], currMarker);
							updateIndex[updateIndexCount] = currMarker;
							updateIndexCount++;
						}

						// start from the normal marker move to the delta marker backwardly, and update the delta marker's value
						for (int refMarkerUpdate = refMarkerIndexCount - 1; refMarkerUpdate >= 0; refMarkerUpdate--)
						{
							// Deltas are rescaled outward from the head, each from its own value
							// before the change.
							updateMERXRefArrayFromXcaleType(currValue[updateDeltaMarkerIndex[refMarkerUpdate]], updateDeltaMarkerIndex[refMarkerUpdate]);
							updateIndex[updateIndexCount] = updateDeltaMarkerIndex[refMarkerUpdate];
							updateIndexCount++;
						}
					}
					else
					{
						//it is a normal marker, update this one
						m_markerDataHandler.updateMERXArrayFromXcaleType(currIndex);
						updateIndex[updateIndexCount] = currIndex;
						updateIndexCount++;
					}
				}
			}
		}

		/// <summary>
		/// Converts one stored delta offset between subcarrier count and hertz using the subcarrier
		/// spacing. The spacing is 1 / (FFT × sample period), built from the integer values of the
		/// FFT size and radio bandwidth settings.
		/// </summary>
		private void updateMERXRefArrayFromXcaleType(double deltaVal, int index)
		{
			double centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			int FFT = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
			int BW = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
			double samplefs;
			// One bandwidth value uses a fixed sample period instead of the formula below.
			if (BW == 1700000)
			{
				samplefs = 5.419847328244275e-07;
			}
			else
			{
				// Worked example with a bandwidth value of 8000000: 7 / (8 × 8000000) = 1.09375e-7
				// s.
				samplefs = 7.0 / (8.0 * BW);
			}
			// Continuing with an FFT value of 8192: 1 / (8192 × 1.09375e-7) = 1 / 8.96e-4 ≈
			// 1116.07 Hz per subcarrier.
			double subcarrierFs = 1.0 / ((double)FFT * samplefs);

			if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
			{
				// With that spacing an offset of 2232.14 Hz becomes 2 subcarriers. The result is
				// rounded to a whole count, so an offset of 1700 Hz becomes 2 and not 1.52. The
				// else branch turns 2 subcarriers into about 2232.14 Hz.
				m_markerXArray[index].Value = (int)Math.Round(deltaVal / subcarrierFs);
			}
			else
			{
				m_markerXArray[index].Value = deltaVal * subcarrierFs;
			}
		}

		/// <summary>
		/// Runs after the view container refreshes its traces. If no marker is on, all marker
		/// indexes are cleared on every graph before the repaint.
		/// </summary>
		private void GraphView_TraceRefreshed(object sender, EventArgs e)
		{
			if (m_markerDataHandler.IsAnyMarkerOn == true)
			{
				UpdateMarker();
			}
			else
			{
				for (int i = 0; i < MarkerDataHandler.MARKER_NUM; i++)
				{
					ClearMarker(i);
				}
			}

			// A repaint with UpdateGraph after every refresh puts the marker modes and positions
			// set above on screen.
			RefreshType refreshType = RefreshType.UpdateGraph;
			RefreshMarker(refreshType);

			// Tell the panel to update itself, if necessary
			SyncPanelsToDataObjects();
		}

		/// <summary>
		/// Holds DataObject.SyncRoot, the lock UpdateMarker also takes, while it re-targets the
		/// active function.
		/// </summary>
		private void SyncPanelsToDataObjects()
		{
			lock (DataObject.SyncRoot)
			{
				ActiveFunctionControl activeFunctionControl = m_viewContainer.ActiveFunction;
				if (activeFunctionControl != null)
				{
					// The active function moves to the selected marker's x only when it was
					// already editing some marker's x. A selection of any other parameter is left
					// alone.
					foreach (IParameter eachMarkerXArray in m_markerXArray)
					{
						if (activeFunctionControl.SelectedObject != null && activeFunctionControl.SelectedObject.Equals(eachMarkerXArray))
						{
							activeFunctionControl.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles a marker selected on a graph. The graph's one-based selection is written back to
		/// the SelectedMarker parameter.
		/// </summary>
		private void SelectMarkerNumChanged(object sender, EventArgs e)
		{
			DisplayBase graph = (DisplayBase)sender;
			m_selectedMarker.Value = graph.SelectedMarker;
			int index = graph.SelectedMarker - 1;
			// This check runs after the selection is written back. For an off marker the active
			// function therefore ends with no target, even if the value-change handler set one.
			if (m_markerStateArray[index].Value)
			{
				m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[index];
			}
			else
			{
				m_viewContainer.ActiveFunction.SelectedObject = null;
			}
		}

		/// <summary>
		/// Handles a marker dragged on a graph. The graph reports an absolute x, which is stored as
		/// given for a normal marker and as an offset for a delta marker. Markers whose type is Off
		/// are ignored.
		/// </summary>
		private void SelectMarkerXChanged(object sender, EventArgs e)
		{
			DisplayBase graph = (DisplayBase)sender;
			int index = graph.SelectedMarker - 1;
			IEnumParameter markerEnum = m_markerTraceArray[index];

			MarkerTrace markerEnumValue = (MarkerTrace)markerEnum.Value;

			if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value != MarkerDepInfos.MarkerType.Off)
			{
				int fftsize = (int)m_data.SafeGet<IEnumParameter>("FFTSize").Value;
				int BW = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
				double selected_marker_data_x = graph.SelectedMarkerData.X;

				if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Normal)
				{
					m_markerXArray[index].Value = selected_marker_data_x;
				}
				else
				{
					// Reference number converted to an array index.
					int referMarker = m_markerDataHandler.GetMarkerReference(index) - 1;
					// The reference's absolute position is subtracted. A delta dragged to 120
					// whose reference sits at 100 stores 20.
					m_markerXArray[index].Value = selected_marker_data_x - m_markerDataHandler.GetMarkerAbsXPosition(referMarker);
				}
			}
		}

		/// <summary>
		/// The active function is re-targeted even when the marker is off. The x parameter's
		/// display name is set only for a marker that is on, and carries a delta sign for delta
		/// markers.
		/// </summary>
		private void SelectedMarker_ValueChanged(object sender, EventArgs e)
		{
			int selectedMarkerIndex = m_selectedMarker.Value - 1;
			MarkerTrace markerEnumValue = (MarkerTrace)m_markerTraceArray[selectedMarkerIndex].Value;
			m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[selectedMarkerIndex];
			if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
			{
				if ((MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarkerIndex].Value == MarkerDepInfos.MarkerType.Normal)
				{
					m_markerXArray[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1);
				}
				else if ((MarkerDepInfos.MarkerType)m_markerTypeArray[selectedMarkerIndex].Value == MarkerDepInfos.MarkerType.Delta)
				{
					m_markerXArray[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1) + " \u0394";
				}
			}
		}

		private void MarkerTraceValueChanged(object sender, EventArgs e)
		{
			m_markerTraceChanged = true;
		}

		/// <summary>
		/// Applies a type chosen on the marker panel: ButtonData 1 is Normal, 2 is Delta and 4 is
		/// Off. Any other value throws. If no marker was on, the selected marker first gets the
		/// trace that matches the current view, as in MarkerHKeyPressed.
		/// </summary>
		private void MarkerTypeButton_Click(object sender, EventArgs e)
		{
			OneOfNSelectionButton buttonPressed = (OneOfNSelectionButton)sender;
			int selectedMarkerIndex = m_selectedMarker.Value - 1;

			if (m_markerDataHandler.IsAnyMarkerOn == false)
			{
				switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
				{
					case ViewType.Stat:
					case ViewType.BurstStat:
					case ViewType.ResultStat:
						break;
					case ViewType.IqMeasured:
						m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.IqMeasuredConstellation;
						break;
					case ViewType.QuadView:
						switch (m_viewContainer.QuadView.WindowFocus)
						{
							case QuadWindowTypeEnum.Raw:
							case QuadWindowTypeEnum.Result:
							case QuadWindowTypeEnum.Stat:
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.QuadMERvsCarrier;
								break;
							case QuadWindowTypeEnum.Summary:
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.IqMeasuredConstellation;
								break;
						}
						break;
					case ViewType.ChannelFreqResponse:
						switch (m_viewContainer.ChannelFreqResponseView.WindowFocus)
						{
							case ChannelFreqResponseWindowTypeEnum.AWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRspDifAmp;
										break;
									}
									else
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespAmp;
										break;
									}
								}
								else
								{
									m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespAmp;
									break;
								}
							case ChannelFreqResponseWindowTypeEnum.BWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRspDifPhase;
										break;
									}
									else
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespPhase;
										break;
									}
								}
								else
								{
									m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespPhase;
									break;
								}
							case ChannelFreqResponseWindowTypeEnum.CWindow:
								if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
								{
									if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRspDifGD;
										break;
									}
									else
									{
										m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespGD;
										break;
									}
								}
								else
								{
									m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelFreqRespGD;
									break;
								}
						}
						break;
					case ViewType.ChannelImpulseResp:
						if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
						{
							if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential) || (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput) && m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential)))
							{
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelImpulseRespDif;
								break;
							}
							else
							{
								m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelImpulseResponse;
								break;
							}
						}
						else
						{
							m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.ChannelImpulseResponse;
							break;
						}
					case ViewType.PeakTable:
						m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.IqMeasuredConstellation;
						break;
					case ViewType.MerVsTime:
						m_markerTraceArray[selectedMarkerIndex].Value = MarkerTrace.MERvsTime;
						break;
				}
			}

			if ((int)buttonPressed.ButtonData == 1)
			{
				m_markerTypeArray[selectedMarkerIndex].Value = MarkerDepInfos.MarkerType.Normal;
				m_markerXArray[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1);
			}
			else if ((int)buttonPressed.ButtonData == 2)
			{
				// A delta needs a placed marker, so an off marker is turned on and positioned from
				// its trace before its value is copied to the reference.
				if (m_markerStateArray[selectedMarkerIndex].Value == false)
				{
					m_markerStateArray[selectedMarkerIndex].Value = true;
					m_markerDataHandler.initializeXArrayFromMarkerTrace(selectedMarkerIndex);
				}
				// The marker's current position is copied into its reference marker, so the new
				// delta starts at zero offset.
				double MarkerValue = m_markerXArray[selectedMarkerIndex].Value;
				m_markerTypeArray[selectedMarkerIndex].Value = MarkerDepInfos.MarkerType.Delta;
				int refMarkerIndex = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex) - 1;
				m_markerXArray[refMarkerIndex].Value = MarkerValue;
				m_markerXArray[selectedMarkerIndex].Value = 0;
				m_markerXArray[selectedMarkerIndex].DisplayName = "Marker " + (selectedMarkerIndex + 1) + " \u0394";
			}
			else if ((int)buttonPressed.ButtonData == 4)
			{
				// Before the marker is turned off, every delta that references it gets the
				// marker's x added to its offset. A delta with offset 20 on a reference at 100
				// ends with x = 120.
				for (int index = 0; index < MarkerDataHandler.MARKER_NUM; index++)
				{
					if (m_markerDataHandler.GetMarkerReference(index) == m_selectedMarker.Value && m_markerTypeArray[index].Value.Equals(MarkerDepInfos.MarkerType.Delta))
						m_markerXArray[index].Value += m_markerXArray[m_selectedMarker.Value - 1].Value;
				}
				// Only the type becomes Off here. The on/off state array is left as it is.
				m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Off;
			}
			else
			{
				throw new Exception("EVM MarkerHandler.cs: MarkerTypeNum does not exist.");
			}
			
			// The active function follows the marker's on/off state after the change.
			if (m_markerStateArray[selectedMarkerIndex].Value)
			{
				m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[selectedMarkerIndex];
			}
			else
			{
				m_viewContainer.ActiveFunction.SelectedObject = null;
			}
		}

		/// <summary>
		/// Runs after a trace is chosen for the selected marker. It re-targets the active function,
		/// sets the display name and re-derives x only if a trace change was flagged since the last
		/// call.
		/// </summary>
		private void MarkerTraceMemberButton_Click(object sender, EventArgs e)
		{
			int index = m_selectedMarker.Value - 1;
			if (m_markerStateArray[index].Value)
			{
				m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[index];
			}
			else
			{
				m_viewContainer.ActiveFunction.SelectedObject = null;
			}

			// A throwaway parameter that only carries the flag passed to
			// updateXArrayFromMarkerTrace. The flag is true for normal markers and false for delta
			// markers.
			IBooleanParameter isUpdateTrace = new BooleanParameter();
			if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Normal)
			{
				m_markerXArray[index].DisplayName = "Marker " + (index + 1);
				isUpdateTrace.Value = true;
			}
			else if ((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value == MarkerDepInfos.MarkerType.Delta)
			{
				m_markerXArray[index].DisplayName = "Marker " + (index + 1) + " \u0394";
				isUpdateTrace.Value = false;
			}

			if (m_markerTraceChanged == true)
			{
				m_markerDataHandler.updateXArrayFromMarkerTrace(index, isUpdateTrace.Value);
				// Clearing the flag keeps a later click with an unchanged trace from moving the
				// marker again.
				m_markerTraceChanged = false;
			}
		}

		/// <summary>
		/// Sets the selected marker's reference to the one-based number on the pressed button. The
		/// new reference number is shown on the graph of the marker's current trace, and the
		/// reference marker is then placed on its trace.
		/// </summary>
		private void SelectRelativeToNumButton_Click(object sender, EventArgs e)
		{
			OneOfNSelectionButton buttonPressed = (OneOfNSelectionButton)sender;
			m_relativeToArray[m_selectedMarker.Value - 1].Value = (int)buttonPressed.ButtonData; // // [12.1]
			int selectedMarkerIndex = m_selectedMarker.Value - 1;
			IEnumParameter markerEnum = m_markerTraceArray[selectedMarkerIndex];
			MarkerTrace markerEnumValue = (MarkerTrace)markerEnum.Value;

			// Traces without a case leave every graph's reference number unchanged.
			switch (markerEnumValue)
			{
				case MarkerTrace.IqMeasuredConstellation:
					m_iqPolarGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					break;
				case MarkerTrace.QuadMERvsCarrier:
					m_MERVsCarrGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					break;
				case MarkerTrace.ChannelFreqRspDifAmp:
				case MarkerTrace.ChannelFreqRespAmp:
					m_AmptdVsCarrGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					break;
				case MarkerTrace.ChannelFreqRspDifPhase:
				case MarkerTrace.ChannelFreqRespPhase:
					m_phaseVsCarrGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					break;
				case MarkerTrace.ChannelFreqRspDifGD:
				case MarkerTrace.ChannelFreqRespGD:
					m_GDVsCarrGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					break;
				case MarkerTrace.ChannelImpulseRespDif:
				case MarkerTrace.ChannelImpulseResponse:
					// Impulse-response markers are shown on two graphs, so both get the new
					// number.
					m_AmptdVsTimeGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					m_PeakTableTraceGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					break;
				case MarkerTrace.MERvsTime:
					m_MERvsTimeGraph.Markers[selectedMarkerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex);
					break;
			}
			
			// Reference number converted to an array index before it is passed to the data
			// handler.
			int refMarkerIndex = m_markerDataHandler.GetMarkerReference(selectedMarkerIndex) - 1;
			m_markerDataHandler.initializeXArrayFromMarkerTrace(refMarkerIndex);
		}

		private void NextLowerButton_Click(object sender, EventArgs e)
		{
			// Each search button uses the marker number returned by the data handler and forwards
			// the call.
			int selectedMarker = m_markerDataHandler.GetSelectedMarker();
			m_markerDataHandler.PeakSearchNext(selectedMarker);
		}

		private void NextLeftButton_Click(object sender, EventArgs e)
		{
			int selectedMarker = m_markerDataHandler.GetSelectedMarker();
			m_markerDataHandler.PeakSearchNextLeft(selectedMarker);
		}

		private void NextRightButton_Click(object sender, EventArgs e)
		{
			int selectedMarker = m_markerDataHandler.GetSelectedMarker();
			m_markerDataHandler.PeakSearchNextRight(selectedMarker);
		}

		private void PkToPkSearchButton_Click(object sender, EventArgs e)
		{
			int selectedMarker = m_markerDataHandler.GetSelectedMarker();
			m_markerDataHandler.PeakSearchPkToPk(selectedMarker);
		}

		private void MinSearchButton_Click(object sender, EventArgs e)
		{
			int selectedMarker = m_markerDataHandler.GetSelectedMarker();
			m_markerDataHandler.PeakSearchMin(selectedMarker);
		}

		/// <summary>
		/// Only the type changes. Unlike the Delta choice in MarkerTypeButton_Click, the stored x
		/// and the reference's x are left untouched.
		/// </summary>
		private void MarkerDeltaButton_Click(object sender, EventArgs e)
		{
			m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
		}

		/// <summary>
		/// Moves the selected marker between the plain and differential forms of the frequency
		/// response and impulse response traces. The form follows the MISO settings, using the same
		/// differential test as the key handlers. Only the selected marker is changed, and traces
		/// without a differential form are left alone.
		/// </summary>
		private void OnMISOStateDispTypeValueChanged(object sender, EventArgs e)
		{
			int selectedMarkerIndex = m_selectedMarker.Value - 1;
			IEnumParameter markerEnum = m_markerTraceArray[selectedMarkerIndex];
			MarkerTrace markerEnumValue = (MarkerTrace)markerEnum.Value;

			if (m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO))
			{
				// MISO with mode None uses the plain traces.
				if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.None))
				{
					switch (markerEnumValue)
					{
						case MarkerTrace.ChannelFreqRspDifAmp:
							markerEnum.Value = MarkerTrace.ChannelFreqRespAmp;
							break;
						case MarkerTrace.ChannelFreqRspDifPhase:
							markerEnum.Value = MarkerTrace.ChannelFreqRespPhase;
							break;
						case MarkerTrace.ChannelFreqRspDifGD:
							markerEnum.Value = MarkerTrace.ChannelFreqRespGD;
							break;
						case MarkerTrace.ChannelImpulseRespDif:
							markerEnum.Value = MarkerTrace.ChannelImpulseResponse;
							break;
					}
				}
				else if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.SingleInput))
				{
					// Under SingleInput the display type decides: None gives plain traces and
					// Differential gives differential traces. Any other display type leaves the
					// trace unchanged.
					if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.None))
					{
						switch (markerEnumValue)
						{
							case MarkerTrace.ChannelFreqRspDifAmp:
								markerEnum.Value = MarkerTrace.ChannelFreqRespAmp;
								break;
							case MarkerTrace.ChannelFreqRspDifPhase:
								markerEnum.Value = MarkerTrace.ChannelFreqRespPhase;
								break;
							case MarkerTrace.ChannelFreqRspDifGD:
								markerEnum.Value = MarkerTrace.ChannelFreqRespGD;
								break;
							case MarkerTrace.ChannelImpulseRespDif:
								markerEnum.Value = MarkerTrace.ChannelImpulseResponse;
								break;
						}
					}
					else if (m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.Differential))
					{
						switch (markerEnumValue)
						{
							case MarkerTrace.ChannelFreqRespAmp:
								markerEnum.Value = MarkerTrace.ChannelFreqRspDifAmp;
								break;
							case MarkerTrace.ChannelFreqRespPhase:
								markerEnum.Value = MarkerTrace.ChannelFreqRspDifPhase;
								break;
							case MarkerTrace.ChannelFreqRespGD:
								markerEnum.Value = MarkerTrace.ChannelFreqRspDifGD;
								break;
							case MarkerTrace.ChannelImpulseResponse:
								markerEnum.Value = MarkerTrace.ChannelImpulseRespDif;
								break;
						}
					}
				}
				else if (m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Differential))
				{
					switch (markerEnumValue)
					{
						case MarkerTrace.ChannelFreqRespAmp:
							markerEnum.Value = MarkerTrace.ChannelFreqRspDifAmp;
							break;
						case MarkerTrace.ChannelFreqRespPhase:
							markerEnum.Value = MarkerTrace.ChannelFreqRspDifPhase;
							break;
						case MarkerTrace.ChannelFreqRespGD:
							markerEnum.Value = MarkerTrace.ChannelFreqRspDifGD;
							break;
						case MarkerTrace.ChannelImpulseResponse:
							markerEnum.Value = MarkerTrace.ChannelImpulseRespDif;
							break;
					}
				}
			}
			else
			{
				// Any transmission mode other than MISO always uses the plain traces.
				switch (markerEnumValue)
				{
					case MarkerTrace.ChannelFreqRspDifAmp:
						markerEnum.Value = MarkerTrace.ChannelFreqRespAmp;
						break;
					case MarkerTrace.ChannelFreqRspDifPhase:
						markerEnum.Value = MarkerTrace.ChannelFreqRespPhase;
						break;
					case MarkerTrace.ChannelFreqRspDifGD:
						markerEnum.Value = MarkerTrace.ChannelFreqRespGD;
						break;
					case MarkerTrace.ChannelImpulseRespDif:
						markerEnum.Value = MarkerTrace.ChannelImpulseResponse;
						break;
				}
			}
		}

		/// <summary>
		/// Redraws every marker under DataObject.SyncRoot. SetMarkerPointer sets each graph's
		/// SelectedMarker to the marker it draws, so the selected marker is drawn last to leave
		/// every graph pointing at it.
		/// </summary>
		public void UpdateMarker()
		{
			lock (DataObject.SyncRoot)
			{
				int selectedMarkerIndex = m_selectedMarker.Value - 1;

				for (int index = 0; index < MarkerDataHandler.MARKER_NUM; index++)
				{
					if (m_markerStateArray[index].Value == true)
					{
						if (index != selectedMarkerIndex)
						{
							UpdateMarkerText(index);
						}
					}
					else
					{
						// Markers that are off have their index turned off on all graphs.
						ClearMarker(index);
					}
				}

				if (m_markerStateArray[selectedMarkerIndex].Value == true)
				{
					// Clearing first removes the selected marker from the graphs of traces it no
					// longer uses. UpdateMarkerText then turns it on only on its current trace's
					// graph.
					ClearMarker(selectedMarkerIndex);
					UpdateMarkerText(selectedMarkerIndex);
				}

				// Ends active-function input only when no entry is in progress, so a value being
				// typed is not cut off by a refresh.
				if (!m_viewContainer.ActiveFunction.InputInProgress())
				{
					m_viewContainer.ActiveFunction.EndInput();
				}
			}
		}

		/// <summary>
		/// Repaints all eight graphs. The cast converts by underlying value, so both RefreshType
		/// enums must keep matching member values.
		/// </summary>
		private void RefreshMarker(RefreshType refreshType)
		{
			m_iqPolarGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_MERVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_AmptdVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_phaseVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_GDVsCarrGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_AmptdVsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_PeakTableTraceGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_MERvsTimeGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
		}

		/// <summary>
		/// The same index is turned off on all eight graphs, because a marker may have been drawn
		/// on any of them before its trace changed.
		/// </summary>
		private void ClearMarker(int index)
		{
			m_iqPolarGraph.Markers[index].Mode = MarkerMode.OFF;
			m_MERVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
			m_AmptdVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
			m_phaseVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
			m_GDVsCarrGraph.Markers[index].Mode = MarkerMode.OFF;
			m_AmptdVsTimeGraph.Markers[index].Mode = MarkerMode.OFF;
			m_PeakTableTraceGraph.Markers[index].Mode = MarkerMode.OFF;
			m_MERvsTimeGraph.Markers[index].Mode = MarkerMode.OFF;
		}

		/// <summary>
		/// Places one marker on the graph of its trace and writes that graph's readout lines. It
		/// also sets the unit suffix of the x parameters. The suffix is shared by all twelve
		/// entries, so the last marker drawn, which is the selected one in UpdateMarker, decides
		/// the unit shown.
		/// </summary>
		private void UpdateMarkerText(int markerNum)
		{
			MarkerDepInfos.MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
			MarkerTrace markerTrace = (MarkerTrace)m_markerDataHandler.GetMarkerTrace(markerNum);
			int xMarkerValue;
			int xMarkerIndex;

			int realMarkerNum = markerNum + 1;
			string readoutText;
			string secondReadoutText;
			string thirdReadoutText;
			string markerText = (markerType == MarkerDepInfos.MarkerType.Normal ? "Mkr" + realMarkerNum + " " : "\u0394Mkr" + realMarkerNum + " ");
			var markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");  // [#44]
			// Starts from the subcarrier suffix. The MER frequency scale, impulse-response and MER
			// vs time cases override it below.
			for (int i = 0; i < 12; ++i)
			{
				markerXArray[i].FormattedValueSuffix = "subcarr";
			}

			switch (markerTrace)
			{
				case MarkerTrace.IqMeasuredConstellation:
					{
						ListValue yValue = m_markerDataHandler.GetMarkerYList(markerNum);
						ListValue markerPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

						SetMarkerPointer(m_iqPolarGraph, markerNum, markerType, true);
						m_iqPolarGraph.Markers[markerNum].X = (float)markerPos[0];
						m_iqPolarGraph.Markers[markerNum].Y = (float)markerPos[1];

						readoutText = m_markerDataHandler.GetMarkerXData(markerNum).ToString("F5") + " subcarr";
						m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = markerText + readoutText;

						secondReadoutText = ((float)yValue[0]).ToString("F5");
						thirdReadoutText = ((float)yValue[1]).ToString("F5");

						m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + secondReadoutText;
						m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + thirdReadoutText;
					}
					break;
				case MarkerTrace.QuadMERvsCarrier:
					{
						ListValue yValue = m_markerDataHandler.GetMarkerYList(markerNum);
						ListValue markerPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

						m_MERVsCarrGraph.Markers[markerNum].TraceData = m_MERVsCarrGraph.Traces[0];
						SetMarkerPointer(m_MERVsCarrGraph, markerNum, markerType, true);
						// The graph uses the absolute x, while the readout shows the stored x. For
						// a delta marker the stored x is the offset. Both are truncated to
						// integers.
						xMarkerValue = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
						xMarkerIndex = (int)m_markerDataHandler.GetMarkerXData(markerNum);
						m_MERVsCarrGraph.Markers[markerNum].X = xMarkerValue;
						m_MERVsCarrGraph.Markers[markerNum].Y = (float)markerPos[0];

						readoutText = markerText + xMarkerIndex.ToString();
						secondReadoutText = ((float)yValue[0]).ToString("F5");

						// The readout's number is the same in both units. Only its suffix and the
						// shared parameter suffix change.
						if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Subcarrier))
						{
							m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " subcarr";   //[#44]
						}
						else
						{
							// [#44]
							for (int i = 0; i < 12; ++i)
							{
								markerXArray[i].FormattedValueSuffix = "Hz";
							}
							m_MERVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " Hz";
						}

						// The y suffix follows the Y scale: dB for Log and % otherwise.
						if (m_data.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.Log))
						{
							m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " dB";
						}
						else
						{
							m_MERVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " %";
						}
					}
					break;
				case MarkerTrace.ChannelFreqRspDifAmp:
				case MarkerTrace.ChannelFreqRespAmp:
					{
						var yValue = m_markerDataHandler.GetMarkerYList(markerNum);
						var markerPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

						m_AmptdVsCarrGraph.Markers[markerNum].TraceData = m_AmptdVsCarrGraph.Traces[0];
						SetMarkerPointer(m_AmptdVsCarrGraph, markerNum, markerType, true);
						xMarkerValue = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
						xMarkerIndex = (int)m_markerDataHandler.GetMarkerXData(markerNum);
						m_AmptdVsCarrGraph.Markers[markerNum].X = xMarkerValue;
						m_AmptdVsCarrGraph.Markers[markerNum].Y = (float)markerPos[0];

						readoutText = markerText + xMarkerIndex.ToString();
						secondReadoutText = ((float)yValue[0]).ToString("F5");

						// [#44]
						m_AmptdVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " subcarr";

						m_AmptdVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " dB";
					}
					break;
				case MarkerTrace.ChannelFreqRspDifPhase:
				case MarkerTrace.ChannelFreqRespPhase:
					{
						var yValue = m_markerDataHandler.GetMarkerYList(markerNum);
						var markerPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

						m_phaseVsCarrGraph.Markers[markerNum].TraceData = m_phaseVsCarrGraph.Traces[0];
						SetMarkerPointer(m_phaseVsCarrGraph, markerNum, markerType, true);
						xMarkerValue = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
						xMarkerIndex = (int)m_markerDataHandler.GetMarkerXData(markerNum);
						m_phaseVsCarrGraph.Markers[markerNum].X = xMarkerValue;
						m_phaseVsCarrGraph.Markers[markerNum].Y = (float)markerPos[0];

						readoutText = markerText + xMarkerIndex.ToString();
						secondReadoutText = ((float)yValue[0]).ToString("F5");

						// [#44]
						m_phaseVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " subcarr";

						m_phaseVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " deg";
					}
					break;
				case MarkerTrace.ChannelFreqRspDifGD:
				case MarkerTrace.ChannelFreqRespGD:
					{
						var yValue = m_markerDataHandler.GetMarkerYList(markerNum);
						var markerPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

						m_GDVsCarrGraph.Markers[markerNum].TraceData = m_GDVsCarrGraph.Traces[0];
						SetMarkerPointer(m_GDVsCarrGraph, markerNum, markerType, true);
						xMarkerValue = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
						xMarkerIndex = (int)m_markerDataHandler.GetMarkerXData(markerNum);
						m_GDVsCarrGraph.Markers[markerNum].X = xMarkerValue;
						m_GDVsCarrGraph.Markers[markerNum].Y = (float)markerPos[0];

						readoutText = markerText + xMarkerIndex.ToString();
						secondReadoutText = ((float)yValue[0]).ToString("F5");

						// [#44]
						m_GDVsCarrGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " subcarr";

						m_GDVsCarrGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " ns";
					}
					break;
				case MarkerTrace.ChannelImpulseRespDif:
				case MarkerTrace.ChannelImpulseResponse:
					{
						var yValue = m_markerDataHandler.GetMarkerYList(markerNum);
						var markerPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

						m_AmptdVsTimeGraph.Markers[markerNum].TraceData = m_AmptdVsTimeGraph.Traces[0];
						// Impulse-response markers use the non-polar modes, unlike every other
						// trace here.
						SetMarkerPointer(m_AmptdVsTimeGraph, markerNum, markerType, false);
						m_PeakTableTraceGraph.Markers[markerNum].TraceData = m_PeakTableTraceGraph.Traces[0];
						SetMarkerPointer(m_PeakTableTraceGraph, markerNum, markerType, false);

						double xMarker = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
						double markerPosIndex = m_markerDataHandler.GetMarkerXData(markerNum);

						// In metres the absolute x is a distance, and dividing by the speed of
						// light puts it on the graph's time axis. A marker at 300 m is drawn at
						// 1e-6.
						if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Symbols))
						{
							m_AmptdVsTimeGraph.Markers[markerNum].X = xMarker;
							m_PeakTableTraceGraph.Markers[markerNum].X = xMarker;
						}
						else
						{
							m_AmptdVsTimeGraph.Markers[markerNum].X = xMarker / c_SpeedOfLight;
							m_PeakTableTraceGraph.Markers[markerNum].X = xMarker / c_SpeedOfLight;
						}
						m_AmptdVsTimeGraph.Markers[markerNum].Y = (float)markerPos[0];
						m_PeakTableTraceGraph.Markers[markerNum].Y = (float)markerPos[0];

						// The readout shows the stored x in the selected unit: seven decimals for
						// seconds and three for metres.
						if (m_data.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Symbols))
						{
							// [5.1.2]---
							readoutText = markerText + markerPosIndex.ToString("F7");
							secondReadoutText = ((float)yValue[0]).ToString("F5");
							for (int i = 0; i < 12; ++i)
							{
								markerXArray[i].FormattedValueSuffix = "s";   //[#44]
							}
							m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " s";
							m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " s";
							// [5.1.2]+++
						}
						else
						{
							// [5.1.2]---
							readoutText = markerText + markerPosIndex.ToString("F3");
							secondReadoutText = ((float)yValue[0]).ToString("F5");
							for (int i = 0; i < 12; ++i)
							{
								markerXArray[i].FormattedValueSuffix = "m";   //[#44]
							}
							m_AmptdVsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " m";
							m_PeakTableTraceGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText + " m";
							// [5.1.2]+++
						}

						m_AmptdVsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " dB";
						m_PeakTableTraceGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " dB";
					}
					break;
				case MarkerTrace.MERvsTime:
					{
						// MER vs time readouts show a formatted time stamp instead of a number
						// with a unit, so the suffix is emptied.
						for (int i = 0; i < 12; ++i)
						{
							markerXArray[i].FormattedValueSuffix = "";
						}

						ListValue yValue = m_markerDataHandler.GetMarkerYList(markerNum);
						ListValue markerPos = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

						m_MERvsTimeGraph.Markers[markerNum].TraceData = m_MERvsTimeGraph.Traces[0];
						SetMarkerPointer(m_MERvsTimeGraph, markerNum, markerType, true);

						xMarkerValue = (int)m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
						xMarkerIndex = (int)m_markerDataHandler.GetMarkerXData(markerNum);
						m_MERvsTimeGraph.Markers[markerNum].X = xMarkerValue;
						m_MERvsTimeGraph.Markers[markerNum].Y = (float)markerPos[0];

						var xTimeData = m_data.SafeGet<SAListParameter<double>>("MERXTime");
						// The time stamp is read only for a finite MER value and an index inside
						// the MERXTime list. Otherwise the first line shows NaN.
						if (!Single.IsNaN((float)yValue[0]) && xMarkerIndex >= 0 && ((ListValue)xTimeData.Value).Length > xMarkerIndex)
						{
							// The packed integer is split into fields from the high end. There are
							// 12 bits at shift 26, 4 bits at 22, 5 at 17, 5 at 12, 6 at 6 and 6 at
							// 0, printed as NNNN-NN-NN NN:NN:NN. A value of 1 prints 0000-00-00
							// 00:00:01.
							ulong timeData = (ulong)(double)xTimeData.Value[xMarkerIndex];
							readoutText = markerText + ((int)(timeData >> 26) & 0xFFF).ToString("D4")
													 + "-" + ((int)((timeData >> 22) & 0xF)).ToString("D2")
													 + "-" + ((int)((timeData >> 17) & 0x1F)).ToString("D2") + " "
													 + ((int)((timeData >> 12) & 0x1F)).ToString("D2")
													 + ":" + ((int)((timeData >> 6) & 0x3F)).ToString("D2")
													 + ":" + ((int)(timeData & 0x3F)).ToString("D2");
						}
						else
						{
							readoutText = markerText + "NaN";
						}

						secondReadoutText = ((float)yValue[0]).ToString("F5");

						m_MERvsTimeGraph.MarkerReadOut.FirstLineText.FormatedString = readoutText;
						m_MERvsTimeGraph.MarkerReadOut.SecondLineText.FormatedString = secondReadoutText + " dB";
					}
					break;
			}
		}

		/// <summary>
		/// Sets one graph marker's draw mode from its type. The polar flag picks the _POLAR
		/// variants. Off or any other type turns the marker off.
		/// </summary>
		private void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerDepInfos.MarkerType markerType, bool polar)
		{
			switch (markerType)
			{
				case MarkerDepInfos.MarkerType.Normal:
					if (polar == true)
					{
						graph.Markers[markerNum].Mode = MarkerMode.NORMAL_POLAR;
					}
					else
					{
						graph.Markers[markerNum].Mode = MarkerMode.NORMAL;
					}
					break;
				case MarkerDepInfos.MarkerType.Delta:
					if (polar == true)
					{
						graph.Markers[markerNum].Mode = MarkerMode.DELTA_POLAR;
					}
					else
					{
						graph.Markers[markerNum].Mode = MarkerMode.DELTA;
					}
					break;
				default:
					{
						graph.Markers[markerNum].Mode = MarkerMode.OFF;
						break;
					}
			}

			// This also runs for Off markers, which moves the graph's selection to this marker.
			// UpdateMarker relies on this by drawing the selected marker last.
			graph.SelectedMarker = markerNum + 1;
		}

		private void SetHelpMapID()
		{
		}
	}
}
