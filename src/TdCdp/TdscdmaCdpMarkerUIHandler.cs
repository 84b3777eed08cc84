/*
 * Keeps the markers drawn on the TD-SCDMA code-domain and constellation graphs in step with the
 * measurement's marker parameters, and turns graph clicks and drags back into parameter changes.
 * The constructor reads the marker parameter arrays from the data dictionary and subscribes to the
 * marker search events. Initialize then files each view's graphs by marker-trace key in m_graphs
 * and hooks their marker events. Marker commands move markers through MarkerImmediate.MoveMarkerTo
 * and then redraw the marker layer. UpdateMarkers pushes the marker data handler's positions,
 * modes and readout text back onto every graph. Graph-driven handlers run their work through
 * ControlsHelper.SafeBeginInvoke on the parent display, and the methods that walk m_graphs expect
 * Initialize to have run first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.UiComponents;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.TdCdp
{
	/// <summary> 
    /// V2.1.0
    /// This class defines the marker UI management logic
    /// <para />This class is runs in UI thread. 
	/// </summary>
	public class TdscdmaCdpMarkerUIHandler
	{
		/// <summary>
		/// Number of TD-SCDMA markers
		/// </summary>
		private const int MARKER_NUM = 12; //V2.1.0
        /// <summary>
        /// The measurement supplies the data dictionary, the MarkerParam search events and the
        /// MarkerDataHandler. The view container supplies the views, the event connection manager,
        /// the soft panel and the active function.
        /// </summary>
        private TdCdpMeasurement m_parentMeas = null;
        private TdCdpViewContainer m_parentDisplay = null;
		/// <summary>
		/// Parallel lists: entry i of m_barTrace is the bar trace built for graph i of m_cdpGraph,
		/// and UpdateGraphForCodeDomain depends on the two indexes matching.
		/// </summary>
		private ArrayList m_cdpGraph = new ArrayList();
		private ArrayList m_barTrace = new ArrayList();

        /// <summary>
        /// Each parameter array holds one entry per marker, indexed 0 to MARKER_NUM-1. Marker
        /// numbers such as m_selectedMarker.Value are 1-based, which is why the code subtracts 1
        /// before indexing.
        /// </summary>
        private IDoubleParameterArray m_markerChip;
		private IDoubleParameterArray  m_markerXDisplayDataArray;
		private IDoubleParameterArray  m_markerX;
        /// <summary>
        /// 1-based number of the marker the user is working on; every "selected marker" lookup in
        /// this class goes through it.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IDoubleParameterArray m_markerYValue;
        private IEnumParameterArray m_markerType;
        private IEnumParameterArray m_markerTrace;
        private IIntParameterArray m_referenceTo;
        private IBooleanParameterArray m_markerState;
        /// <summary>
        /// The current view, read by DeltaButtonClicked to choose which trace a newly enabled
        /// marker is placed on.
        /// </summary>
        private IEnumParameter m_viewSwitch;
        /// <summary>
        /// Result trace Y-Axis Data of all traces.
        /// </summary>
        private SAListParameterArray<double> m_resultTraces; 
        /// <summary>
        /// When set, power readouts on the code-domain traces use "dB" instead of "dBm", even for
        /// independent markers.
        /// </summary>
        private IBooleanParameter m_normalize;
		/// <summary>
		/// Maps a marker-trace value to an ArrayList of the displays that show that trace. It is
		/// created on the first Initialize call and grows with each later call.
		/// </summary>
		private Hashtable m_graphs;

		/// <summary>
		/// The data objects must be read before the event handlers are wired, because
		/// InitializeEventHandlers indexes m_markerTrace.
		/// </summary>
		public TdscdmaCdpMarkerUIHandler(TdCdpMeasurement parent, TdCdpViewContainer display)
		{
			m_parentMeas = parent;
			m_parentDisplay = display;
			InitializeDataObjects();
			InitializeEventHandlers();
		}

		/// <summary>
        /// gets the data dictionary objects
		/// </summary>
		protected virtual void InitializeDataObjects()
		{
            // Each entry is cast to its interface type, so an entry of another type fails here
            // with InvalidCastException rather than later.
            m_markerChip = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerChip"];
            m_markerXDisplayDataArray = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerXDisplayValue"];
			m_markerX = (IDoubleParameterArray) m_parentMeas.DataDictionary["MarkerXValue"];
			m_markerYValue = (IDoubleParameterArray) m_parentMeas.DataDictionary["MarkerYValue"];
			m_referenceTo = (IIntParameterArray) m_parentMeas.DataDictionary["ReferenceTo"];
            m_markerState = (IBooleanParameterArray) m_parentMeas.DataDictionary["MarkerState"];
			m_markerTrace = (IEnumParameterArray) m_parentMeas.DataDictionary["MarkerTraceEnum"];
			m_markerType = (IEnumParameterArray) m_parentMeas.DataDictionary["MarkerTypeEnum"];
			m_selectedMarker = (IIntParameter) m_parentMeas.DataDictionary["SelectedMarker"];
            m_viewSwitch = (IEnumParameter)m_parentMeas.DataDictionary["ViewSwitch"];

            // Result traces are indexed by the integer value of a marker's trace enum;
            // SelectMarkerXChanged reads them to check that the trace holds valid data.
            m_resultTraces = m_parentMeas.DataDictionary.SafeGet< SAListParameterArray<double> >("MEAS/READ/FETC Results");
            m_normalize = (IBooleanParameter)m_parentMeas.DataDictionary["Normalize"];
        }


		/// <summary>
		/// May be called once per view. Graphs under a key that is already present are appended to
		/// the list stored for that key, so the list object from the earlier call is changed in
		/// place. For example, an existing [g1] under CodeDomainPowerTrace plus an incoming [g2]
		/// becomes [g1, g2].
		/// </summary>
		public void Initialize(ResultsView rv, Hashtable graphs)
		{
			if(null == m_graphs)
			{
				m_graphs = new Hashtable();
			}

			foreach (System.Collections.DictionaryEntry pair in graphs) 
			{
				if (m_graphs.ContainsKey(pair.Key))
				{
					ArrayList dataAdd = m_graphs[pair.Key] as ArrayList;
					ArrayList grfAdded = pair.Value as ArrayList;
					foreach (var value in grfAdded)
					{
						dataAdd.Add(value);
					}
				}
				else
				{
					// A new key stores the caller's ArrayList itself, not a copy, so later appends
					// for this key also change the caller's list.
					m_graphs.Add(pair.Key, pair.Value);
				}
			}

            // Only the result control of the view passed in is subscribed; the type test on rv
            // decides which of the four controls that is.
            if (rv as CDPView != null)
            {
                m_parentDisplay.CdpView.CdpResultControl.TraceRefreshed += new EventHandler(CodeDomainGraph_TraceRefreshed);
            }
            if (rv as CDEView != null)
            {
                m_parentDisplay.CdeView.CdeResultControl.TraceRefreshed += new EventHandler(CodeDomainGraph_TraceRefreshed);
            }
            if (rv as CdQuadView != null)
            {
                m_parentDisplay.CdQuadView.CdpResultControl.TraceRefreshed += new EventHandler(CodeDomainGraph_TraceRefreshed);
            }
            if (rv as DemodBitsView != null)
            {
                m_parentDisplay.DemodBitsView.CdpResultControl.TraceRefreshed += new EventHandler(CodeDomainGraph_TraceRefreshed);
            }

			// Initialize each graph and marker.
			foreach (System.Collections.DictionaryEntry pair in graphs) 
			{
				ArrayList grfAdded = pair.Value as ArrayList;
				if (grfAdded != null)
				{
					for (int i = 0; i < grfAdded.Count; i++)
					{
						DisplayBase display = grfAdded[i] as DisplayBase;
						if (display != null)
						{
							// Switches the three readout lines to external formatting;
							// UpdateMarkerAnnotForGraphs fills their FormatedString text.
							display.MarkerReadOut.FirstLineText.UseExternalFormat = true;
							display.MarkerReadOut.SecondLineText.UseExternalFormat = true;
							display.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
							// Constellation graphs get no X-changed hook, so dragging a marker
							// there never reaches SelectMarkerXChanged.
							if (display as ConstellationGraph == null)
							{
								display.SelectMarkerXChanged += new EventHandler(SelectMarkerXChanged);                                
							}
							display.SelectMarkerNumChanged += new EventHandler(SelectMarkerNumChanged);

                            // Only graphs named after the power or error trace that are also OVSF
                            // bar graphs get a BarGraphTrace. The graph and its trace are added at
                            // the same position in the parallel lists.
                            if (display.Name.Equals(MarkerTrace.CodeDomainPowerTrace.ToString()) || display.Name.Equals(MarkerTrace.CodeDomainErrorTrace.ToString()))
                            {
                                CodeDomainOvsfBarGraph cdpGraph = display as CodeDomainOvsfBarGraph;
                                if (cdpGraph != null)
                                {
                                    BarGraphTrace barTrace = new BarGraphTrace(cdpGraph);
                                    UpdateSpecificGraphForCodeDomain(cdpGraph, barTrace);
                                    m_cdpGraph.Add(cdpGraph);
                                    m_barTrace.Add(barTrace);
                                }
                            }

							// Assumes each display has at least MARKER_NUM markers and at least
							// one trace; every marker starts out bound to trace 0.
							for(int index = 0; index < MARKER_NUM; index++)
							{
								display.Markers[index].TraceData = display.Traces[0];
								//
								// The DisplayBase.Markers[].RefNumber was being set to 13 by default
								// when we were trying to use Display.Markers[12] (index 12) as a special case
								// (only used when it is a Delta marker and the bar graph is displayed.)
								//
								// Since the enumerated trace parameters themselves are 1-based, we changed it
								// to not use 13 in the special case, and treat it the same as other
								// markers. The only drawback is that if user gets to a situation with two
								// deltas with the same "references to", the "reference to" won't display.
								//
								// User would have to prevent this themselves, and would normally get this right
								// since the markers are started off at two separate locations.
								//
								if (index == MARKER_NUM-1)
								{
									display.Markers[index].RefNumber = 1;  // Reset later depends on what marker trace is currently selected.
								}
								else
								{
									// Default reference is the next marker number, so index 0
									// (Mkr1) refers to 2 and index 10 (Mkr11) refers to 12. Index
									// 11 (Mkr12) wraps to 1 in the branch above.
									display.Markers[index].RefNumber = index + 2;
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Hides one marker on every display filed under key. A key with no entry yields null from
        /// the Hashtable, so nothing happens.
        /// </summary>
        private void TurnOffMarkerOnFormerTrace(object key, int markerIndex)
        {
            ArrayList markerAdded = m_graphs[key] as ArrayList;
            if (markerAdded != null)
            {
                foreach (var d in markerAdded)
                {
                    DisplayBase display = d as DisplayBase;
                    if (display != null)
                    {
                        display.Markers[markerIndex].Mode = MarkerMode.NoMarker;
                    }
                }
            }
        }

		/// <summary>
        /// Handles the subscription of the event handlers
		/// </summary>
		protected virtual void InitializeEventHandlers()
		{
			// Moves marker to maximum
			m_parentMeas.MarkerParam.MarkerMaxCalled += new PeakSearchDel(OnMarkerMaxCalled);
			
			// Moves marker to minimum
			m_parentMeas.MarkerParam.MarkerMinCalled += new PeakSearchDel(OnMarkerMinCalled);
			
			// Moves log plot marker to next lower peak
			m_parentMeas.MarkerParam.NextLowerCalled += new PeakSearchDel(OnNextLowerCalled);
			
			// Moves log plot marker to next higher peak
			m_parentMeas.MarkerParam.NextHigherCalled += new PeakSearchDel(OnNextHigherCalled);

            // Moves the trace marker to next point to the left
            m_parentMeas.MarkerParam.NextLeftCalled += new PeakSearchDel(OnNextLeftSearch);

            // Moves trace marker to next point to the right
            m_parentMeas.MarkerParam.NextRightCalled += new PeakSearchDel(OnNextRightSearch);

            // Turns off all markers
            m_parentMeas.MarkerParam.MarkerAllOffCalled += new MarkerAllOffDel(OnMarkerAllOff);
			
			// Trace changes are wired through the container's EventConnectionManager rather than
			// with +=. DisconnectEvents does not remove these.
			for (int i = 0; i < MARKER_NUM; i++)
			{
				m_parentDisplay.EventConnectionManager.Add(m_markerTrace[i], new EventHandler(MarkerTraceValueChanged));
			}
		}

        /// <summary>
        /// Removes each handler with a new delegate instance; removal matches on target and method,
        /// so the handler added earlier is found. Unlike Initialize, it checks each view for null
        /// instead of testing the view type, and it walks m_graphs, so Initialize must have run
        /// first.
        /// </summary>
        internal void DisconnectEvents()
        {
            m_parentMeas.MarkerParam.MarkerMaxCalled -= new PeakSearchDel(OnMarkerMaxCalled);

            // Moves marker to minimum
            m_parentMeas.MarkerParam.MarkerMinCalled -= new PeakSearchDel(OnMarkerMinCalled);

            // Moves log plot marker to next lower peak
            m_parentMeas.MarkerParam.NextLowerCalled -= new PeakSearchDel(OnNextLowerCalled);

            // Moves log plot marker to next higher peak
            m_parentMeas.MarkerParam.NextHigherCalled -= new PeakSearchDel(OnNextHigherCalled);

            // Moves the trace marker to next point to the left
            m_parentMeas.MarkerParam.NextLeftCalled -= new PeakSearchDel(OnNextLeftSearch);

            // Moves trace marker to next point to the right
            m_parentMeas.MarkerParam.NextRightCalled -= new PeakSearchDel(OnNextRightSearch);

            // Turns off all markers
            m_parentMeas.MarkerParam.MarkerAllOffCalled -= new MarkerAllOffDel(OnMarkerAllOff);

            if (m_parentDisplay.CdpView != null)
            {
                m_parentDisplay.CdpView.CdpResultControl.TraceRefreshed -= new EventHandler(CodeDomainGraph_TraceRefreshed);
            }
            if (m_parentDisplay.CdeView != null)
            {
                m_parentDisplay.CdeView.CdeResultControl.TraceRefreshed -= new EventHandler(CodeDomainGraph_TraceRefreshed);
            }
            if (m_parentDisplay.CdQuadView != null)
            {
                m_parentDisplay.CdQuadView.CdpResultControl.TraceRefreshed -= new EventHandler(CodeDomainGraph_TraceRefreshed);
            }
            if (m_parentDisplay.DemodBitsView != null)
            {
                m_parentDisplay.DemodBitsView.CdpResultControl.TraceRefreshed -= new EventHandler(CodeDomainGraph_TraceRefreshed);
            }
            foreach (System.Collections.DictionaryEntry pair in m_graphs)
            {
                ArrayList grfAdded = pair.Value as ArrayList;
                if (grfAdded != null)
                {
                    for (int i = 0; i < grfAdded.Count; i++)
                    {
                        DisplayBase display = grfAdded[i] as DisplayBase;
                        if (display != null)
                        {
                            if (display as ConstellationGraph == null)
                            {
                                display.SelectMarkerXChanged -= new EventHandler(SelectMarkerXChanged);
                            }
                            display.SelectMarkerNumChanged -= new EventHandler(SelectMarkerNumChanged);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns all markers off in the data handler first, so the marker-layer redraw that follows
        /// already shows them hidden.
        /// </summary>
        private void OnMarkerAllOff()
        {
            m_parentMeas.MarkerDataHandler.MarkerAllOff();
            RefreshMarkerForGraphs();
        }

        /// <summary>
        /// Each MarkerParam search handler forwards its marker index to MarkerImmediate with the
        /// data dictionary and data handler. It then redraws the marker layer of every registered
        /// graph.
        /// </summary>
        private void OnMarkerMaxCalled(int index)
        {
            //  V2.1.0
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.MaximumPeak, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        private void OnMarkerMinCalled(int index)
        {
            //  V2.1.0
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.MinimumPeak, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        private void OnNextHigherCalled(int index)
        {
            //  V2.1.0
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextPeakRight, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        private void OnNextLowerCalled(int index)
        {
            //  V2.1.0
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextPeakLeft, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        private void OnNextLeftSearch(int index)
        {
            //  V2.1.0
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextMarkerPosLeft, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();    
        }

        private void OnNextRightSearch(int index)
        {
            //  V2.1.0
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextMarkerPosRight, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();    
        }

        //  V2.1.0
        private void DeltaButtonClicked(object sender, EventArgs e)
        {
            if (!m_markerState[m_selectedMarker.Value - 1].Value) // Turn On marker
            {
                if (m_viewSwitch.Value.Equals(ViewSelect.CodeDomain))
                {
                    m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.CodeDomainPowerTrace;
                }
                else if (m_viewSwitch.Value.Equals(ViewSelect.CDEQualityView))
                {
                    m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.CodeDomainErrorTrace;
                }
                else if (m_viewSwitch.Value.Equals(ViewSelect.ErrorQuadView))
                {
                    m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.CodeQuadView;
                }
                else
                {
                    m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.ConstellationMeasuredSymbols;
                }
            }
            m_markerType[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }

        /// <summary>
        /// The soft-panel handlers pass -1 to MarkerImmediate, whereas the MarkerParam handlers
        /// above forward an explicit marker index.
        /// </summary>
        private void NextLowerButtonClicked(object sender, EventArgs e)
        {
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.NextPeakLeft, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        private void NextLeftButtonClicked(object sender, EventArgs e)
        {
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.NextMarkerPosLeft, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        private void NextRightButtonClicked(object sender, EventArgs e)
        {
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.NextMarkerPosRight, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        /// <summary>
        /// Peak-to-peak: makes the selected marker a delta, moves it to the maximum, then moves its
        /// reference marker to the minimum. For example, marker 3 referring to 1 puts marker 3 on
        /// the peak and marker 1 on the minimum. The ReferenceTo value is passed as a marker number
        /// in the same 1-based form as markerIndex.
        /// </summary>
        private void PkToPkSearchButtonClicked(object sender, EventArgs e)
        {
            int markerIndex = m_selectedMarker.Value;
            m_markerType[markerIndex - 1].Value = MarkerDepInfos.MarkerType.Delta;
            MarkerImmediate.MoveMarkerTo(markerIndex, TypeOfPeak.MaximumPeak, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            MarkerImmediate.MoveMarkerTo((int)m_referenceTo[markerIndex - 1].Value, TypeOfPeak.MinimumPeak, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }


        private void MinSearchButtonClicked(object sender, EventArgs e)
        {
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.MinimumPeak, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
        }

        /// <summary>
        /// Runs a maximum search straight away, then opens the peak-search soft panel. The button
        /// ID array and handler array are handed to it for its buttons.
        /// </summary>
        public void ProcessPeakSearchKey()
        {
            // mkr max is the default peak search behavior
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.MaximumPeak, m_parentMeas.DataDictionary, this.m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
            int[] buttonOrder = new int[] { 26719, 26720, 26721, 26722, 26723, 26724, 26725 };

            EventHandler[] onButtonClicked = new EventHandler[]
                   {
                        new EventHandler(NextLowerButtonClicked),
                        new EventHandler(NextRightButtonClicked),
                        new EventHandler(NextLeftButtonClicked),
                        new EventHandler(DeltaButtonClicked),
                        new EventHandler(PkToPkSearchButtonClicked),
                        new EventHandler(MinSearchButtonClicked)
                   };

            m_parentDisplay.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaDemodPeakSearchPanelInfo), buttonOrder, onButtonClicked));
        }

        // refresh the specific the UI for selected marker if in constellation, flip warning..
        private void RefreshGraphsForSlectedMarker()
        {
            ArrayList displayForRefresh = GetTargetDisplay(m_selectedMarker.Value - 1);
            if (displayForRefresh != null)
            {
                foreach (var dForRefresh in displayForRefresh)
                {
                    DisplayBase displayForMarker = dForRefresh as DisplayBase;
                    if (displayForMarker != null)
                    {
                        displayForMarker.Invalidate(false);
                    }
                }
            }
        }

        // Update graph's markers based on parameter data handler
        public void UpdateMarkers()
        {
            for (int i = 0; i < MARKER_NUM; i++)
            {
                UpdateMarkerAnnotForGraphs(i);
            }
            RefreshGraphsForSlectedMarker();
            RefreshMarkerForGraphs();
        }

        /// <summary>
        /// The RefreshType cast goes through the enum's underlying value, converting the graph
        /// library's Markers value to the draw-engine enum expected by Refresh.
        /// </summary>
        private void RefreshMarkerForGraphs()
        {
            foreach (System.Collections.DictionaryEntry pair in m_graphs)
            {
                ArrayList grfAdded = pair.Value as ArrayList;
                if (grfAdded != null)
                {
                    foreach (var t in grfAdded)
                    {
                        DisplayBase display = t as DisplayBase;
                        if (display != null)
                        {
                            display.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Markers);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Update marker annotation based on paramater model.
		/// </summary>
		private void UpdateMarkerAnnotForGraphs(int index)
		{
            ArrayList displayForMarker = GetTargetDisplay(index);
		    // No displays are registered for this marker's trace, so there is nothing to update.
		    if (displayForMarker == null)
		    {
                return;
		    }

            foreach (var d in displayForMarker)
            {
                DisplayBase display = d as DisplayBase;
                if (display != null)
                {
                    // V2.1.0
                    var markerDataHandler = m_parentMeas.MarkerDataHandler;
                    // Converted to a 0-based index so it can be compared with index.
                    int selectedMarkerID = markerDataHandler.GetSelectedMarker() - 1;
                    // Label number for the readout, e.g. index 4 gives "Mkr5".
                    int markerRef = index + 1;
                    if (m_markerType[index].Value.Equals(MarkerDepInfos.MarkerType.Off))
                    {
                        display.Markers[index].Mode = MarkerMode.NoMarker;
                        display.Invalidate(false);
                        // This ends only the current loop pass, so every display in this trace's
                        // list hides the Off marker.
                        continue;
                    }

                    if (display as ConstellationGraph != null)
                    {
                        if (index == selectedMarkerID)
                        {
                            double syms;
                            string markerHeader;
                            if (markerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Independent)
                            {
                                display.Markers[index].Mode = MarkerMode.FlipIndependent;
                                // An independent marker reports its own chip index as the symbol
                                // count.
                                syms = (double)markerDataHandler.GetMarkerChipIndex(index);
                                //V2.1.0
                                markerHeader = "Mkr" + markerRef + " ";


                            }
                            else
                            {
                                display.Markers[index].Mode = MarkerMode.FlipDelta;
                                int referenceTo = markerDataHandler.GetMarkerReference(index) - 1;
                                // A delta marker reports the difference in chip index from its
                                // reference. For example, chip 40 against a reference at chip 25
                                // gives 15, shown as "ΔMkr2 15 symbols".
                                syms = (double)markerDataHandler.GetMarkerChipIndex(index) - (double)markerDataHandler.GetMarkerChipIndex(referenceTo);
                                //V2.1.0
                                markerHeader = "Δ"+"Mkr" + markerRef + " "; 
                            }
                            string xValue;
                            // NaN and both infinities show as "---"; finite values get five
                            // decimals.
                            if (!double.IsNaN(m_markerX[index].Value) && !double.IsNegativeInfinity(m_markerX[index].Value) && !double.IsPositiveInfinity(m_markerX[index].Value))
                            {
                                xValue = m_markerX[index].Value.ToString("F5");
                            }
                            else
                            {
                                xValue = "---";
                            }

                            string yValue;
                            if (!double.IsNaN(m_markerYValue[index].Value) && !double.IsNegativeInfinity(m_markerYValue[index].Value) && !double.IsPositiveInfinity(m_markerYValue[index].Value))
                            {
                                yValue = m_markerYValue[index].Value.ToString("F5");
                            }
                            else
                            {
                                yValue = "---";
                            }

                            string chips;
                            if (!double.IsNaN(syms))
                            {
                                chips = syms.ToString("F0");
                            }
                            else
                            {
                                chips = "---";
                            }
                            // Constellation markers are placed at the complex point's real and
                            // imaginary parts rather than by trace index.
                            display.Markers[index].X = markerDataHandler.GetMarkerComplexReal(index);
                            display.Markers[index].Y = markerDataHandler.GetMarkerComplexImag(index);
                            display.MarkerReadOut.FirstLineText.FormatedString = markerHeader + chips + " " + "symbols";
                            display.MarkerReadOut.SecondLineText.FormatedString = "X: " + xValue;
                            display.MarkerReadOut.ThirdLineText.FormatedString = "Y: " + yValue;
                        }
                        else if (index == markerDataHandler.GetMarkerReference(selectedMarkerID) - 1 && markerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Independent)
                        {
                            display.Markers[index].Mode = MarkerMode.FlipIndependent;
                        }
                    }
                    else
                    {
                        if (m_markerTrace[index].Value.Equals(MarkerTrace.CodeDomainPowerTrace) || m_markerTrace[index].Value.Equals(MarkerTrace.CodeDomainErrorTrace))
                        {
                            // Both coordinates are truncated toward zero and X gets 0.5 added, so
                            // position 7.8 gives X 7.5 and Y from 12.9 gives 12.
                            display.Markers[index].X = 0.5 + (int)markerDataHandler.GetMarkerAbsXPosition(index);
                            display.Markers[index].Y = (int)markerDataHandler.GetMarkerAbsYPosition(index);
                        }
                        else
                        {
                            // On other traces the marker is positioned by point index only, so its
                            // Y comes from the trace data.
                            display.Markers[index].XIndex = (int)markerDataHandler.GetMarkerAbsXPosition(index);
                        }

                        // Replaces the default reference numbers set in Initialize with the data
                        // handler's current reference.
                        display.Markers[index].RefNumber = markerDataHandler.GetMarkerReference(index);

                        if (index == selectedMarkerID)
                        {
                            string markerHeader;
                            if (markerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Independent)
                            {
                                display.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Independent;
                                markerHeader = "Mkr" + markerRef + " ";

                            }
                            else
                            {
                                display.Markers[index].Mode = Agilent.SA.Graph.MarkerMode.Delta;
                                int referenceTo = markerDataHandler.GetMarkerReference(index) - 1;
                                markerHeader = "Δ" + "Mkr" + markerRef + " "; 
                            }
                            display.MarkerReadOut.FirstLineText.FormatedString = CreateMakerFirstReadout(markerHeader,index,m_markerX[index].Value);
							
							// Unit choice: phase uses "°". The power and error traces use "dB"
							// when normalized or delta, otherwise "dBm". The quad view uses "dB"
							// for delta, otherwise "dBm". Every other trace uses "%".
							var unitForSecond = "";
                            if (m_markerTrace[index].Value.Equals(MarkerTrace.ConstellationMeasuredPhase))
                            {
								unitForSecond = "°";
                            }
                            else if (m_markerTrace[index].Value.Equals(MarkerTrace.CodeDomainPowerTrace) ||
                                m_markerTrace[index].Value.Equals(MarkerTrace.CodeDomainErrorTrace))
                            {
                                if (m_normalize.Value || markerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta)
                                {
									unitForSecond = "dB";
								}
								else
								{
									unitForSecond = "dBm";
								}
                            }
                            else if (m_markerTrace[index].Value.Equals(MarkerTrace.CodeQuadView))
                            {
                                if (markerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta)
                                {
									unitForSecond = "dB";
								}
								else
								{
									unitForSecond = "dBm";
								}
                            }
							else
							{
								unitForSecond = "%";
							}

                            // An independent marker on the power or error trace gets a combined
                            // "CDP: ..., CDE: ..." second line. Every other case falls through to
                            // the plain Y value below.
                            bool secondLineDone = false;

                            if (m_markerTrace[index].Value.Equals(MarkerTrace.CodeDomainPowerTrace) ||
                                m_markerTrace[index].Value.Equals(MarkerTrace.CodeDomainErrorTrace))
                            {
                                if (markerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Independent)
                                {
									string packedText = "CDP: ";
                                    double cdpValue, cdeValue, x;
                                    // The trace the marker sits on supplies one value from its Y
                                    // position; the other is looked up at the same X. For example,
                                    // a marker on the power trace at x 7 takes CDP from its Y and
                                    // CDE from GetCDEValue(7).
                                    if (m_markerTrace[index].Value.Equals(MarkerTrace.CodeDomainPowerTrace))
                                    {
                                        cdpValue = markerDataHandler.GetMarkerAbsYPosition(index);
                                        x = markerDataHandler.GetMarkerAbsXPosition(index);
                                        cdeValue = markerDataHandler.GetCDEValue(x);
                                    }
                                    else
                                    {
                                        cdeValue = markerDataHandler.GetMarkerAbsYPosition(index);
                                        x = markerDataHandler.GetMarkerAbsXPosition(index);
                                        cdpValue = markerDataHandler.GetCDPValue(x);
                                    }

                                    if (!double.IsNaN(cdpValue) && !double.IsNegativeInfinity(cdpValue) && !double.IsPositiveInfinity(cdpValue))
                                    {
						                packedText += cdpValue.ToString("F5");
					                }
					                else
					                {
						                packedText += "---";
					                }

					                // The same unit is appended after both values, and after "---"
					                // as well.
					                packedText += unitForSecond;

					                packedText += ", CDE: ";

					                if (!double.IsNaN(cdeValue) && !double.IsNegativeInfinity(cdeValue) && !double.IsPositiveInfinity(cdeValue))
					                {
						                packedText += cdeValue.ToString("F5");
					                }
					                else
					                {
						                packedText += "---";
					                }

					                packedText += unitForSecond;

									display.MarkerReadOut.SecondLineText.FormatedString = packedText;

									secondLineDone = true;
                                }
                            }

                            // Plain second line: Y value with five decimals or "---", followed by
                            // the unit.
                            if (!secondLineDone)
                            {
                                string yValue;
							    if (!double.IsNaN(m_markerYValue[index].Value) && !double.IsNegativeInfinity(m_markerYValue[index].Value) && !double.IsPositiveInfinity(m_markerYValue[index].Value))
							    {
								    yValue = m_markerYValue[index].Value.ToString("F5");
							    }
							    else
							    {
								    yValue = "---";
							    }

							    display.MarkerReadOut.SecondLineText.FormatedString = yValue + unitForSecond;
                            }
                        }
                        else if (index == markerDataHandler.GetMarkerReference(selectedMarkerID) - 1)
                        {
                            if (markerDataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.Independent)
                            {
                                display.Markers[index].Mode = MarkerMode.Independent;
                            }
                        }
                    }
                    // Done for every display that is not skipped as Off, giving the graph the data
                    // handler's 1-based selection.
                    display.SelectedMarker = markerDataHandler.GetSelectedMarker();
                }
            }
		}

		/// <summary>
		/// Colours the bar trace and copies in the graph's first data set. An empty or null set
		/// leaves the previous bar values in place. The trace test uses the selected marker's trace
		/// for every marker index, so the bar trace is attached to every marker that is not off
		/// only while the selected marker is on the power or error trace.
		/// </summary>
		private void UpdateSpecificGraphForCodeDomain(CodeDomainOvsfBarGraph cdpGraph, BarGraphTrace bgt)
		{
			bgt.NormalColor = Color.GreenYellow;
			double[] data = ((GTCDrawEngineAdapter)cdpGraph).CData[0].DataAsSet;
			if (data != null && data.Length != 0)
			{
				bgt.BarValues = data;
			}
			((DisplayBase)cdpGraph).IsCustomerMarker = true;
			for (int markerIndex = 0; markerIndex < MARKER_NUM; markerIndex++)
			{
                if ((MarkerDepInfos.MarkerType)m_markerType[markerIndex].Value != MarkerDepInfos.MarkerType.Off)
				{
                    if ((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.CodeDomainPowerTrace || (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.CodeDomainErrorTrace)
					{
						cdpGraph.Markers[markerIndex].TraceData = bgt;
					}
				}
			}
		}

		/// <summary>
		/// Matches sender by reference against the registered bar graphs and refreshes using the
		/// bar trace at the same index; a sender that is not in the list causes no update.
		/// </summary>
		private void UpdateGraphForCodeDomain(object sender)
		{
			for (int i = 0; i < m_cdpGraph.Count; i++)
			{
				if (m_cdpGraph[i] == sender)
				{
					UpdateSpecificGraphForCodeDomain(m_cdpGraph[i] as CodeDomainOvsfBarGraph, m_barTrace[i] as BarGraphTrace);
				}
			}
		}

		/// <summary>
		/// Runs through SafeBeginInvoke, using the selected marker rather than anything read from
		/// sender. Off markers are ignored. If the marker's result trace is empty or its first
		/// point is NaN or infinite, the position is set to NaN and the work stops. Otherwise the X
		/// index is copied only from a display that is both the sender and registered for the
		/// marker's trace.
		/// </summary>
		protected virtual void SelectMarkerXChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_parentDisplay, () =>
			{
                //V2.1.0
                int markerIndex = m_selectedMarker.Value;
                if ((MarkerDepInfos.MarkerType)m_markerType[markerIndex - 1].Value != MarkerDepInfos.MarkerType.Off)
                {
                    var markerDataHandler = m_parentMeas.MarkerDataHandler;
                    // The trace enum value cast to int picks this marker's result trace.
                    var li = m_resultTraces[(int)m_markerTrace[markerIndex - 1].Value].Value;

                    //V2.0.0
                    if (li.Length <= 0 || double.IsNaN((double)li[0]) ||
                        double.IsNegativeInfinity((double)li[0]) || double.IsPositiveInfinity((double)li[0]))
                    {
                        markerDataHandler.SetMarkerAbsXPosition(markerIndex - 1, Double.NaN);
                        return;
                    }

                    ArrayList markerAdded = GetTargetDisplay(markerIndex - 1);
                    if (markerAdded != null)
                    {
                        for (int markerIndex2 = 0; markerIndex2 < markerAdded.Count; markerIndex2++)
                        {
                            DisplayBase display = markerAdded[markerIndex2] as DisplayBase;
                            if (display != null && display == sender)
                            {
                                markerDataHandler.SetMarkerAbsXPosition((markerIndex - 1), display.Markers[(markerIndex - 1)].XIndex);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Copies the clicked graph's selection into the parameter before anything reads it. The
        /// constellation, IQ-imbalance and quad-view traces point the active function at the chip
        /// parameter; other traces point it at the X display value. An off marker clears it.
        /// </summary>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_parentDisplay, () => {
                //V2.1.0
                m_selectedMarker.Value = (int)(((DisplayBase)sender).SelectedMarker);
                if (m_markerState[m_selectedMarker.Value - 1].Value)
                {
                    if ((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.IqImbalanceVsShiftFrequency ||
                        (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.ConstellationMeasuredSymbols ||
                        (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.ConstellationMeasuredEVM ||
                        (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.ConstellationMeasuredPhase ||
                        (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value == MarkerTrace.CodeQuadView) 
                    {
                        m_parentDisplay.ActiveFunction.SelectedObject = ((IParameter)m_markerChip[m_selectedMarker.Value - 1]);
                    }
                    else
                    {
                        m_parentDisplay.ActiveFunction.SelectedObject = ((IParameter)m_markerXDisplayDataArray[m_selectedMarker.Value - 1]);
                    }
                }
                else
                {
                    m_parentDisplay.ActiveFunction.SelectedObject = null;
                }
            });
        }

        /// <summary>
        /// FindIndex returns which of the trace parameters raised the event. An Off marker is
        /// ignored. Otherwise the marker is hidden on the graphs of the previous trace value, and
        /// the graphs of the selected marker's trace are invalidated.
        /// </summary>
        private void MarkerTraceValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_parentDisplay, () => {
                //V2.1.0
                int id = m_markerTrace.FindIndex(sender);
                IEnumParameter p = (IEnumParameter)sender;
                if (m_markerType[id].Value.Equals(MarkerDepInfos.MarkerType.Off))
                {
                    return;
                }
                TurnOffMarkerOnFormerTrace(p.PreviousValue, id);
                RefreshGraphsForSlectedMarker();
            });
		}

		/// <summary>
		/// The bar trace update is queued through SafeBeginInvoke; sender is captured for the later
		/// comparison in UpdateGraphForCodeDomain.
		/// </summary>
		private void CodeDomainGraph_TraceRefreshed(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_parentDisplay, () => UpdateGraphForCodeDomain(sender));
		}

		/// <summary>
		/// Returns null when no displays are registered for the marker's trace, because a Hashtable
		/// indexer gives null for a missing key; every caller checks for that.
		/// </summary>
		private ArrayList GetTargetDisplay(int markerIndex)
		{
			MarkerTrace markerTrace = (MarkerTrace)m_markerTrace[markerIndex].Value;
		    return (ArrayList)m_graphs[markerTrace]; 
		}

		/// <summary>
		/// Builds the first readout line: header, X as a whole number (or "---"), then "symbols"
		/// except on the power and error traces. Headers already end in a space, so "Mkr1 " with X
		/// 12 on the power trace gives "Mkr1  12 ".
		/// </summary>
		private string CreateMakerFirstReadout(string header, int markerIndex, double xvalues)
		{
			string toReturn;
			if (!double.IsNaN(xvalues) && !double.IsNegativeInfinity(xvalues) && !double.IsPositiveInfinity(xvalues))
			{
				toReturn = xvalues.ToString("F0");
			}
			else
			{
				toReturn = "---";
			}

			string unitString;
			if (m_markerTrace[markerIndex].Value.Equals(MarkerTrace.CodeDomainPowerTrace) ||
                m_markerTrace[markerIndex].Value.Equals(MarkerTrace.CodeDomainErrorTrace))
			{
				unitString = "";
			}
			else
			{
				unitString = "symbols"; 
			}

			return header + " " + toReturn + " " + unitString;

		}

	}
}
