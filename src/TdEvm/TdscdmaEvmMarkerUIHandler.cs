/*
 * Drives the marker display for a TD-SCDMA EVM measurement. It reads the per-marker parameter
 * arrays from the measurement's data dictionary, hooks peak-search, marker-trace and graph mouse
 * events, and turns marker state into positions, modes and three-line readouts on each graph.
 * Graphs are held in a table keyed by marker trace, so each marker reaches its displays through
 * its current trace value. Marker numbers from the selected-marker and reference parameters are
 * one-based, while parameter arrays and graph marker slots are zero-based. The constructor hooks
 * the measurement events, Initialize must then supply the graph table before any refresh, and
 * DisconnectEvents undoes both sets of subscriptions.
 */
namespace Agilent.SA.Measurements.TdEvm
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Agilent.SA.Graph;
	using Keysight.SA.Data;
	using Keysight.Ccl.Api.UI;
	using Agilent.SA.Utils;
	using Agilent.SA.Application;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.Measurements.MarkerDepInfos;

	public class TdscdmaEvmMarkerUIHandler : Component
	{
		/// <summary>
		/// Number of markers handled; every marker loop, the reference ring built in Initialize and
		/// the per-marker trace hooks use this count, so it must not exceed the length of the
		/// marker parameter arrays or of each graph's Markers collection.
		/// </summary>
		private const int MARKER_NUM   = 12;

		private TdEvmMeasurement  m_parentMeas    = null;
		// The reference of u window
		private TdEvmViewContainer    m_parentDisplay = null;

		#region DataObejct path string
		// Parameter Name
		IDoubleParameterArray m_markerChip               = null;
		/// <summary>
		/// X readout targets picked by SelectMarkerNumChanged: the double array serves code power
		/// and any other trace without its own target, the time array serves power versus time.
		/// </summary>
		IDoubleParameterArray m_markerXDisplayDataArray  = null;
        ITimeParameterArray m_markerXTimeDisplayDataArray = null;
		IDoubleParameterArray m_markerAbsX               = null;
		IDoubleParameterArray m_markerX                  = null;
		IDoubleParameterArray m_markerXPosition          = null;

		/// <summary>
		/// One-based number of the selected marker; subtract one before indexing any marker array.
		/// </summary>
		IIntParameter		   m_selectedMarker          = null;

		IDoubleParameterArray m_markerYValue             = null;
		IEnumParameterArray   m_markerType               = null;
		IEnumParameterArray   m_markerTrace              = null;
		/// <summary>
		/// One-based reference marker numbers, one per marker, read by the peak-to-peak search.
		/// </summary>
		IIntParameterArray    m_referenceTo              = null;
		IBooleanParameterArray m_markerState             = null;
		/// <summary>
		/// Current view, read by DeltaButtonClicked to pick a trace for a marker that is off.
		/// </summary>
		IEnumParameter		   m_viewSwitch              = null;
		/// <summary>
		/// Result traces indexed by the integer value of a MarkerTrace, read by
		/// SelectMarkerXChanged to check that the marker's trace holds usable data.
		/// </summary>
		SAListParameterArray<Double> m_resultTraces      = null;
		private IBooleanParameter m_normalize            = null;
		#endregion

		/// <summary>
		/// Parallel lists: the bar trace at position i belongs to the code-domain graph at position
		/// i, and UpdateGraphForCodeDomain relies on that pairing.
		/// </summary>
		private ArrayList m_cdpGraph                    = new ArrayList();
		private ArrayList m_barTrace                    = new ArrayList(); 
		/// <summary>
		/// Displays grouped by MarkerTrace key, each value an ArrayList of graphs; filled by
		/// Initialize and read by every refresh and lookup.
		/// </summary>
		protected Hashtable m_graphs                    = null;

		public TdscdmaEvmMarkerUIHandler(TdEvmMeasurement parent, TdEvmViewContainer display)
		{
			m_parentMeas = parent;
			m_parentDisplay = display;
			// Data objects are fetched first because InitializeEventHandlers indexes
			// m_markerTrace.
			InitializeDataObjects();
			InitializeEventHandlers();
		}
		/// <summary>

		/// Initialize data objects and marker infos which are subtype or supertype of
		/// marker data infos
		/// </summary>
		private void InitializeDataObjects()
		{
			// Each entry is cast to its expected interface, so an entry of another type throws
			// InvalidCastException here, during construction.
			m_markerChip = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerChip"];
			m_markerXDisplayDataArray = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerXDisplayValue"];
			m_markerXTimeDisplayDataArray = (ITimeParameterArray)m_parentMeas.DataDictionary["MarkerXTimeDisplayValue"];
			m_markerAbsX = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerAbsX"];
			m_markerX = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerXValue"];
			m_markerXPosition = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerXPosition"];
			m_markerYValue = (IDoubleParameterArray)m_parentMeas.DataDictionary["MarkerYValue"];
			m_referenceTo = (IIntParameterArray)m_parentMeas.DataDictionary["ReferenceTo"];
			m_markerState = (IBooleanParameterArray)m_parentMeas.DataDictionary["MarkerState"];
			m_markerTrace = (IEnumParameterArray)m_parentMeas.DataDictionary["MarkerTraceEnum"];
			m_markerType = (IEnumParameterArray)m_parentMeas.DataDictionary["MarkerTypeEnum"];
			// if the marker selected is changed
			m_selectedMarker = (IIntParameter)m_parentMeas.DataDictionary["SelectedMarker"];
			m_viewSwitch = (IEnumParameter)m_parentMeas.DataDictionary["ViewSwitch"];

			string query = "MEAS/READ/FETC Results";

			m_resultTraces = m_parentMeas.DataDictionary.SafeGet<SAListParameterArray<Double>>(query);
			m_normalize    = (IBooleanParameter)m_parentMeas.DataDictionary["Normalize"];
		}

		public void Initialize(ResultsView rv, Hashtable graphs)
		{
			// The table is created only once, so repeated calls merge further graph groups into
			// it; Hashtable.Add throws on a key already present, so each trace key may be passed
			// only once.
			if (m_graphs == null)
			{
				m_graphs = new Hashtable();
			}

			foreach (DictionaryEntry et in graphs)
			{
				m_graphs.Add(et.Key, et.Value);
			}

			// Second pass over the same input: entries whose value isn't an ArrayList, and items
			// that aren't DisplayBase, are skipped.
			foreach (DictionaryEntry de in graphs)
			{
				ArrayList o = de.Value as ArrayList;
				if (o != null)
				{
					foreach (object display in o)
					{
						DisplayBase db = display as DisplayBase;
						if (db != null)
						{
							// Switches all three readout lines to external formatting, matching
							// the FormatedString text that UpdateMarkerAnnotForGraphs writes to
							// them.
							db.MarkerReadOut.FirstLineText.UseExternalFormat = true;
							db.MarkerReadOut.SecondLineText.UseExternalFormat = true;
							db.MarkerReadOut.ThirdLineText.UseExternalFormat = true;


							// Constellation graphs get no X-move handler, as their markers are
							// placed from complex values rather than an X index; DisconnectEvents
							// skips them the same way.
							if (!(db is ConstellationGraph))
							{
								db.SelectMarkerXChanged += new EventHandler(this.SelectMarkerXChanged);
							}
							// if marker number is changed by clicking graph by mouse
							db.SelectMarkerNumChanged += new EventHandler(this.SelectMarkerNumChanged);
						
							// if the cdp be clicked, the parameter observe
							if (db.Name.Equals(MarkerTrace.eMarkerTraceNormCodePower.ToString()))
							{
								// Only a display whose Name matches the code-power trace and which
								// is a CodeDomainOvsfBarGraph gets a bar trace; the graph and its
								// bar trace are appended at the same position of the two parallel
								// lists.
								CodeDomainOvsfBarGraph cdpGraph = db as CodeDomainOvsfBarGraph;
								if (cdpGraph != null)
								{
									BarGraphTrace bgt = new BarGraphTrace(cdpGraph);
							
									UpdateSpecificGraphForCodeDomain(cdpGraph, bgt);

									m_cdpGraph.Add(cdpGraph);
									m_barTrace.Add(bgt);
								}
							}

						    // Every marker is bound to the display's first trace, and references
						    // form a ring: with 12 markers, marker 1 refers to marker 2, marker 11
						    // to marker 12, and marker 12 back to marker 1.
						    for (int i = 0; i < MARKER_NUM; i++)
						    {
                                db.Markers[i].TraceData = db.Traces[0];
                                if (i != MARKER_NUM - 1)
                                {
                                    db.Markers[i].RefNumber = i + 2;
                                }
                                else
                                {
                                    db.Markers[i].RefNumber = 1;
                                }
                            }
						}
					}
				}
			}
			// get the event of trace refreshed
			if (rv is CDPView)
			{
				// Only a CDP view hooks the code-domain refresh event, so bar values are reloaded
				// whenever that result control reports a refreshed trace.
				m_parentDisplay.CdpView.CdpResultControl.TraceRefreshed += new EventHandler(this.CodeDomainGraph_TraceRefreshed);
			}
		}

		private void InitializeEventHandlers()
		{
			// All seven marker commands from the measurement's marker parameter are routed here;
			// each handler updates marker data and then refreshes every graph.
			m_parentMeas.MarkerParam.MarkerMaxCalled += new PeakSearchDel(OnMarkerMaxCalled);
			m_parentMeas.MarkerParam.MarkerMinCalled += new PeakSearchDel(OnMarkerMinCalled);
			m_parentMeas.MarkerParam.NextLowerCalled += new PeakSearchDel(OnNextLowerCalled);
			m_parentMeas.MarkerParam.NextHigherCalled += new PeakSearchDel(OnNextHigherCalled);
			m_parentMeas.MarkerParam.NextLeftCalled  += new PeakSearchDel(OnNextLeftSearch);
			m_parentMeas.MarkerParam.NextRightCalled += new PeakSearchDel(OnNextRightSearch);
			m_parentMeas.MarkerParam.MarkerAllOffCalled += new MarkerAllOffDel(OnMarkerAllOff);

			for (int i = 0; i < MARKER_NUM; i++)
			{
				// One change hook per marker trace parameter, so MarkerTraceValueChanged can
				// recover the marker index from the sender.
				m_parentDisplay.EventConnectionManager.Add(m_markerTrace[i], new EventHandler(MarkerTraceValueChanged));
			}
		}

		internal void DisconnectEvents()
		{
			// Removing with fresh delegate instances works because delegates compare equal when
			// their target and method match.
			m_parentMeas.MarkerParam.MarkerMaxCalled -= new PeakSearchDel(OnMarkerMaxCalled);
			m_parentMeas.MarkerParam.MarkerMinCalled -= new PeakSearchDel(OnMarkerMinCalled);
			m_parentMeas.MarkerParam.NextLowerCalled -= new PeakSearchDel(OnNextLowerCalled);
			m_parentMeas.MarkerParam.NextHigherCalled-= new PeakSearchDel(OnNextHigherCalled);
			m_parentMeas.MarkerParam.NextLeftCalled  -= new PeakSearchDel(OnNextLeftSearch);
			m_parentMeas.MarkerParam.NextRightCalled -= new PeakSearchDel(OnNextRightSearch);
			m_parentMeas.MarkerParam.MarkerAllOffCalled -= new MarkerAllOffDel(OnMarkerAllOff);
			// Skipped when there is no CDP view to unhook from.
			if (m_parentDisplay.CdpView != null)
			{
				m_parentDisplay.CdpView.CdpResultControl.TraceRefreshed -= new EventHandler(this.CodeDomainGraph_TraceRefreshed);
			}

			// unhook tool event
			foreach (DictionaryEntry de in m_graphs)
			{
				ArrayList o = de.Value as ArrayList;
				if (o != null)
				{
					foreach (object display in o)
					{
						DisplayBase db = display as DisplayBase;
						if (db != null)
						{
							if (!(db is ConstellationGraph))
							{
								db.SelectMarkerXChanged -= new EventHandler(this.SelectMarkerXChanged);
							}
							// if marker number is changed by clicking graph by mouse
							db.SelectMarkerNumChanged -= new EventHandler(this.SelectMarkerNumChanged);
							
						}
					}
				}
			}
		}
		#region Peak Search
		/// <summary>
		/// Returns the index chosen by the peak type relative to currentIndex; comparisons are
		/// strict, so among equal values the first one found wins. For example, with input {3, 7,
		/// 5, 9} and currentIndex 1, Max gives 3, Min 0, NextLower 2 (5 is the largest value below
		/// 7), NextHigher 3, NextLeft 0 and NextRight 3. Max and Min on empty input return 0; the
		/// other types return currentIndex when nothing qualifies.
		/// </summary>
		protected int FindPeakIndex(ListValue input, TypeOfPeak type, int currentIndex)
		{
            int length = input.Length;
            double currentValue = 0;
            double targetValue = 0;
            int targetIndex = 0;

            // in the case of result trace is FCError or PCError
            bool bAbsSearch = false;
            // Absolute mode is chosen from the selected marker's trace, not from input: frequency
            // and phase error traces are compared by magnitude, so -4 beats 3 in a Max search.
            MarkerTrace mKTraceType = (MarkerTrace)m_markerTrace[(m_selectedMarker.Value - 1)].Value;
            if (mKTraceType == MarkerTrace.eMarkerTraceFreqErr ||
                mKTraceType == MarkerTrace.eMarkerTracePhaseErr)
            {
                bAbsSearch = true;
            }

            switch (type)
            {
                case TypeOfPeak.Max:
                    // Starting at double.MinValue lets any sample, and any magnitude, replace the
                    // first candidate.
                    targetValue = double.MinValue;
                    for (int i = 0; i < length; i++)
                    {
                        if (bAbsSearch)
                        {
                            if (Math.Abs((double)input[i]) > targetValue)
                            {
                                targetValue = Math.Abs((double)input[i]);
                                targetIndex = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] > targetValue)
                            {
                                targetValue = (double)input[i];
                                targetIndex = i;
                            }
                        }
                    }
                    break;
                case TypeOfPeak.Min:
                    targetValue = double.MaxValue;
                    for (int i = 0; i < length; i++)
                    {
                        if (bAbsSearch)
                        {
                            if (Math.Abs((double)input[i]) < targetValue)
                            {
                                targetValue = Math.Abs((double)input[i]);
                                targetIndex = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] < targetValue)
                            {
                                targetValue = (double)input[i];
                                targetIndex = i;
                            }
                        }
                    }
                    break;
                case TypeOfPeak.NextLower:
                    currentValue = (double)input[currentIndex];
                    // NextLower takes the largest value strictly below the current one; in
                    // absolute mode both sides are magnitudes, and targetIndex stays at
                    // currentIndex when no value is lower.
                    targetValue = double.NegativeInfinity;
                    targetIndex = currentIndex;
                    for (int i = 0; i < length; i++)
                    {
                        if (bAbsSearch)
                        {
                            if ((Math.Abs((double)input[i]) < Math.Abs(currentValue)) && Math.Abs((double)input[i]) > targetValue)
                            {
                                targetValue = Math.Abs((double)input[i]);
                                targetIndex = i;
                            }
                        }
                        else
                        {
                            if (((double)input[i] < currentValue) && ((double)input[i] > targetValue))
                            {
                                targetValue = (double)input[i];
                                targetIndex = i;
                            }
                        }
                    }
                    break;
                case TypeOfPeak.NextHigher:
                    currentValue = (double)input[currentIndex];
                    // Mirror of NextLower: the smallest value strictly above the current one, else
                    // currentIndex.
                    targetValue = double.PositiveInfinity;
                    targetIndex = currentIndex;
                    for (int i = 0; i < length; i++)
                    {
                        if (bAbsSearch)
                        {
                            if (Math.Abs((double)input[i]) > Math.Abs(currentValue) && Math.Abs((double)input[i]) < targetValue)
                            {
                                targetValue = Math.Abs((double)input[i]);
                                targetIndex = i;
                            }
                        }
                        else
                        {
                            if (((double)input[i] > currentValue) && ((double)input[i] < targetValue))
                            {
                                targetValue = (double)input[i];
                                targetIndex = i;
                            }
                        }
                    }
                    break;
                case TypeOfPeak.NextLeft:
                    // NextLeft takes the highest point among indices before currentIndex; at index
                    // 0 the loop is empty and the marker stays put.
                    targetIndex = currentIndex;
                    targetValue = double.NegativeInfinity;

                    // find corresponding peak on the left
                    for (int i = 0; i < currentIndex; i++)
                    {
                        if (bAbsSearch)
                        {
                            if (Math.Abs((double)input[i]) > targetValue)
                            {
                                targetValue = Math.Abs((double)input[i]);
                                targetIndex = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] > targetValue)
                            {
                                targetValue = (double)input[i];
                                targetIndex = i;
                            }
                        }
                    }
                    break;
                case TypeOfPeak.NextRight:
                    // NextRight takes the highest point after currentIndex, excluding the current
                    // point itself.
                    targetIndex = currentIndex;
                    targetValue = double.NegativeInfinity;

                    // find corresponding peak on the right
                    for (int i = currentIndex + 1; i < length; i++)
                    {
                        if (bAbsSearch)
                        {
                            if (Math.Abs((double)input[i]) > targetValue)
                            {
                                targetValue = Math.Abs((double)input[i]);
                                targetIndex = i;
                            }
                        }
                        else
                        {
                            if ((double)input[i] > targetValue)
                            {
                                targetValue = (double)input[i];
                                targetIndex = i;
                            }
                        }
                    }
                    break;
                default:
                    throw new Exception("type argument must be MAX or MIN");
            }
            return targetIndex;
		}
        #endregion

		#region peak search events handler 
		/// <summary>
		/// All markers are turned off
		/// </summary>
		private void OnMarkerAllOff()
        {
            // Marker data is cleared before the refresh so the redraw reflects the off state.
            m_parentMeas.MarkerDataHandler.MarkerAllOff();
            RefreshMarkerForGraphs();
        }

		/// <summary>
		/// Find the maximum from the points in region of active display trace which 
		/// are bounded by two markers along the X axis
		/// </summary>
		private void OnMarkerMaxCalled(int index)
		{
            // Each search handler forwards the marker number it receives to MarkerImmediate with
            // its peak type, which updates the data dictionary through the marker data handler;
            // every graph is then refreshed in full.
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.Max, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}

		/// <summary>
		/// Find the minimum from the points in region of active display trace which 
		/// are bounded by two markers along the X axis
		/// </summary>
		private void OnMarkerMinCalled(int index)
		{
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.Min, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}

		/// <summary>
		/// Set the marker to the peak to the lower X axis value and higher Y axis value
		/// the current marker' peak point from the active points.
		/// </summary>
		private void OnNextHigherCalled(int index)
		{
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextHigher, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}
        
		/// <summary>
		/// Set the marker to the peak to the lower X axis value and lower Y axis value
		/// the current marker' peak point from the active points.
		/// </summary>
		private void OnNextLowerCalled(int index)
		{
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextLower, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}
        
		/// <summary>
		/// Set the marker to the peak next left to the same data points 
		/// the current marker' peak point from the active points.
		/// </summary>
		private void OnNextLeftSearch(int index)
		{
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextLeft, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}
			
		/// <summary>
		/// Set the marker to the peak next right to the same data points 
		/// the current marker' peak point from the active points.
		/// </summary>
		private void OnNextRightSearch(int index)
		{
            MarkerImmediate.MoveMarkerTo(index, TypeOfPeak.NextRight, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}
		#endregion 
		#region Panel Button Clicked Events
		/// <summary>
		/// Turn selected marker to make it be delta marker, same shape with reference marker
		/// </summary>
		private void DeltaButtonClicked(object sender, EventArgs e)
		{
			// A marker that is off gets a trace picked from the current view before it becomes
			// delta, with EVM versus time as the fallback; an active marker keeps its trace.
			if (!m_markerState[m_selectedMarker.Value - 1].Value)
			{
				switch ((ViewSelect)m_viewSwitch.Value)
				{
					case ViewSelect.WCDMAEVM :
						m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.eMarkerTraceAllPUsEVM;
						break;
					case ViewSelect.QPSK:
						m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.eMarkerTraceNormCodePower;
						break;
					case ViewSelect.PowerVsTime:
						m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.eMarkerTracePvsTime;
						break;
					default :
						m_markerTrace[m_selectedMarker.Value - 1].Value = MarkerTrace.eMarkerTraceEvmTime;
						break;
				}
			}
			m_markerType[m_selectedMarker.Value - 1].Value = MarkerType.eMarkerDelta;
		}
        
		private void NextLowerButtonClicked(object sender, EventArgs e)
		{
            // Panel buttons pass -1 as the marker argument, while the measurement events pass on
            // the number they receive.
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.NextLower, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}
        
		private void NextLeftButtonClicked(object sender, EventArgs e)
		{
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.NextLeft, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}
            
		private void NextRightButtonClicked(object sender, EventArgs e)
		{
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.NextRight, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}

		private void PkToPkSearchButtonClicked(object sender, EventArgs e)
		{
			// The selected marker is made delta, moved to the maximum, and its reference marker, a
			// one-based number read from ReferenceTo, is moved to the minimum, giving a delta
			// between the two extremes.
			int selected = m_selectedMarker.Value;

			m_markerType[selected - 1].Value = MarkerType.eMarkerDelta;
            MarkerImmediate.MoveMarkerTo(selected, TypeOfPeak.Max, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
            MarkerImmediate.MoveMarkerTo(m_referenceTo[selected - 1].Value, TypeOfPeak.Min, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
            RefreshMarkerForGraphs();
		}

		private void MinSearchButtonClicked(object sender, EventArgs e)
		{
            MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.Min, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();
		}
		#endregion

		/// <summary>
		/// This is called from Key_oClicked or from a softpanel button
		/// </summary>
		public void ProcessPeakSearchKey()
		{
			// Moves the selected marker to the maximum first, then opens the peak-search soft
			// panel with its button IDs and click handlers passed together as one argument array.
			MarkerImmediate.MoveMarkerTo(-1, TypeOfPeak.Max, m_parentMeas.DataDictionary, m_parentMeas.MarkerDataHandler);
			RefreshMarkerForGraphs();

			int[] buttonIDs = new int[]
				{
					26915, 26916, 26917, 26918, 26919, 26920, 26921
				};
			EventHandler[] buttonHandlers = new EventHandler[]
				{
					new EventHandler(NextLowerButtonClicked),
					new EventHandler(NextRightButtonClicked),
					new EventHandler(NextLeftButtonClicked),
					new EventHandler(DeltaButtonClicked),
					new EventHandler(PkToPkSearchButtonClicked),
					new EventHandler(MinSearchButtonClicked)
				};
			m_parentDisplay.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaDemodPeakSearchPanelInfo), new object[] { buttonIDs, buttonHandlers }));
		}

		private void RefreshGraphsForSlectedMarker()
		{
			// Looks up the selected marker's displays through its trace; with none registered
			// there is nothing to invalidate.
			ArrayList arrList = GetTargetDisplay(m_selectedMarker.Value - 1);
			if (arrList == null)
			{
				return;
			}
			foreach (object obj in arrList)
			{
				DisplayBase db = obj as DisplayBase;
				if (db != null)
				{
					db.Invalidate(false);
				}
			}
		}
		// Generic method for updating the display of the markers in all graphs in which the marker is valid
		public void UpdateMarkers()
		{
			// Annotations for all markers are written before the selected marker's displays are
			// invalidated and every graph is refreshed, so the redraw uses the new readouts.
			for (int i = 0; i < MARKER_NUM; i++)
			{
				UpdateMarkerAnnotForGraphs(i);
			}
			RefreshGraphsForSlectedMarker();
			RefreshMarkerForGraphs();
		}

		private void RefreshMarkerForGraphs()
		{
			// Full refresh of every registered display, whichever marker changed.
			foreach (DictionaryEntry de in m_graphs)
			{
				ArrayList o = de.Value as ArrayList;
				if (o != null)
				{
					foreach (object display in o)
					{
						DisplayBase db = display as DisplayBase;
						if (db != null)
						{
							db.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.All);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes one marker's position, mode and, when it is the selected marker, its readout text
		/// to each display registered for its trace. Constellation graphs take the marker's complex
		/// value as X and Y; other graphs take its absolute X position. An absolute marker that
		/// serves as the selected marker's reference is drawn too, without readout text.
		/// </summary>
		private void UpdateMarkerAnnotForGraphs(int index)
		{
			ArrayList arrList = GetTargetDisplay(index);
			if (arrList == null)
			{
				return;
			}
			foreach (object obj in arrList)
			{
				DisplayBase display = obj as DisplayBase;
				if (display != null)
				{ 
					TdscdmaEvmMarkerDataHandler mkHdl = m_parentMeas.MarkerDataHandler;
					// Converted to zero-based so it can be compared with index.
					int selected = mkHdl.GetSelectedMarker() - 1;
				
					int markerNo = index + 1;
					if (m_markerType[index].Value.Equals(
						MarkerType.eTdscdmaEvmMarkerOff)) 
					{
						display.Markers[index].Mode = MarkerMode.Off;
						display.Invalidate(false);
						// An off marker skips only the rest of this display, so later displays
						// in the list are still updated.
						continue; 
					}
					if (display is ConstellationGraph)
					{
						if (index == selected)
						{
							double chipNumber;
							string readoutHead;
							// An absolute marker shows its own chip; a delta marker shows its chip
							// minus its reference's chip, e.g. chip 120 against reference chip 100
							// with index 1 reads "ΔMkr2 20 chips".
							if (mkHdl.GetMarkerType(index) == MarkerType.eTdscdmaEvmMarkerAbsolute)
							{
								display.Markers[index].Mode = MarkerMode.Constellation;
								chipNumber = mkHdl.GetMarkerChipIndex(index);
								readoutHead = "Mkr"+markerNo.ToString()+" ";
							}
							else
							{
								display.Markers[index].Mode = MarkerMode.ConstellationDelta;
								int reference = mkHdl.GetMarkerReference(index) - 1;
								chipNumber = mkHdl.GetMarkerChipIndex(index) - mkHdl.GetMarkerChipIndex(reference);
								readoutHead = "Δ"+"Mkr"+markerNo.ToString()+" ";
							}
							string X, Y;
							// Non-finite values (NaN or either infinity) are shown as "---" rather
							// than formatted.
							if (!double.IsNaN(m_markerX[index].Value) && 
								!double.IsNegativeInfinity(m_markerX[index].Value) && 
								!double.IsPositiveInfinity(m_markerX[index].Value))
							{
								X = m_markerX[index].Value.ToString("F5");
							}
							else
							{
								X = "---";
							}
							if (!double.IsNaN(m_markerYValue[index].Value) &&
								!double.IsNegativeInfinity(m_markerYValue[index].Value) &&
								!double.IsPositiveInfinity(m_markerYValue[index].Value))
							{
								Y = m_markerYValue[index].Value.ToString("F5");
							}
							else
							{
								Y = "---";
							}
 
							string chipnum;
							// F0 prints the chip count without decimals, e.g. 20.0 as "20"; NaN
							// prints "---".
							if (!double.IsNaN(chipNumber))
							{
								chipnum = chipNumber.ToString("F0");
							}
							else
							{
								chipnum = "---";
							}

							display.Markers[index].X = mkHdl.GetMarkerComplexReal(index);
							display.Markers[index].Y = mkHdl.GetMarkerComplexImag(index);

							display.MarkerReadOut.FirstLineText.FormatedString = 
								readoutHead + chipnum + " " + "chips";
							display.MarkerReadOut.SecondLineText.FormatedString = "X: " + X;
							display.MarkerReadOut.ThirdLineText.FormatedString = "Y: " + Y;
						}
						else if ((index == (mkHdl.GetMarkerReference(selected) - 1)) && (mkHdl.GetMarkerType(index) == MarkerType.eTdscdmaEvmMarkerAbsolute))
						{
							display.Markers[index].Mode = MarkerMode.Constellation;
						}
					}
					else
					{
						if (m_markerTrace[index].Value.Equals(MarkerTrace.eMarkerTraceNormCodePower))
						{
                            // Code-power markers sit at the truncated bar position plus half a
                            // unit, e.g. absolute X 7.9 gives 7.5, and at the truncated Y; other
                            // traces are placed by sample index only.
                            display.Markers[index].X = 0.5 + (int)mkHdl.GetMarkerAbsXPosition(index);
                            display.Markers[index].Y = (int)mkHdl.GetMarkerAbsYPosition(index);
							
                        }
						else
						{
                            display.Markers[index].XIndex = (int)mkHdl.GetMarkerAbsXPosition(index);						
						}
						// Reference numbers from the data handler replace the ring set in
						// Initialize.
						display.Markers[index].RefNumber = mkHdl.GetMarkerReference(index);

						if (index == selected)
						{
							string readoutHead;
							if (mkHdl.GetMarkerType(index) == MarkerType.eTdscdmaEvmMarkerAbsolute)
							{
								display.Markers[index].Mode = MarkerMode.Normal;
								readoutHead = "Mkr"+markerNo.ToString()+" ";
							}
							else
							{
								display.Markers[index].Mode = MarkerMode.Delta;
								int reference = mkHdl.GetMarkerReference(index) - 1;
								readoutHead = "Δ"+"Mkr"+markerNo.ToString()+" " ;
							}
							// get the unit of marker result. "dBm","dB","°"
							string unitString = "";
							// Phase error reads in degrees; code power reads dB when normalized or
							// for a delta marker, else dBm; power versus time reads dB only for
							// delta, else dBm; any other trace reads percent.
							if (m_markerTrace[index].Value.Equals(MarkerTrace.eMarkerTracePhaseErr))
							{
								unitString = "°";
							}
							else if (m_markerTrace[index].Value.Equals(MarkerTrace.eMarkerTraceNormCodePower))
							{
                                if (m_normalize.Value || mkHdl.GetMarkerType(index) == MarkerType.eMarkerDelta)
								{
									unitString = "dB";
								}
								else
								{
									unitString = "dBm";
								}
							}
							else if (m_markerTrace[index].Value.Equals(MarkerTrace.eMarkerTracePvsTime))
							{
								if (mkHdl.GetMarkerType(index) == MarkerType.eMarkerDelta)
								{
									unitString = "dB";
								}
								else
								{
									unitString = "dBm";
								}
							}
							else
							{
								unitString = "%";
							}

							string Y;
							if (!double.IsNaN(m_markerYValue[index].Value) &&
								!double.IsNegativeInfinity(m_markerYValue[index].Value) &&
								!double.IsPositiveInfinity(m_markerYValue[index].Value))
							{
								Y = m_markerYValue[index].Value.ToString("F5");
							}
							else
							{
								Y = "---";
							}

							// The first line carries X with the trace's unit from
							// CreateMakerFirstReadout; the second is Y plus unit, e.g. 2.5 on an
							// EVM trace gives "2.50000%".
							display.MarkerReadOut.FirstLineText.FormatedString =
								CreateMakerFirstReadout(readoutHead, index, m_markerX[index].Value);
							display.MarkerReadOut.SecondLineText.FormatedString = Y + unitString;
						}
						else if ((index == (mkHdl.GetMarkerReference(selected) - 1)) && (mkHdl.GetMarkerType(index) == MarkerType.eTdscdmaEvmMarkerAbsolute))
						{
							display.Markers[index].Mode = MarkerMode.Normal;
						}
					}

					// Reached only for markers that aren't off, so each such display ends up
					// showing the handler's one-based selected marker.
					display.SelectedMarker = mkHdl.GetSelectedMarker();
				}
			}
		}
		/// <summary>
		/// Load the code domain bar values and bind the active markers to the bar trace
		/// </summary>
		private void UpdateSpecificGraphForCodeDomain(CodeDomainOvsfBarGraph cdpGraph, BarGraphTrace bgt)
		{
			// Bar values are replaced only when the graph's first data set holds values; a null or
			// empty set keeps the bars the trace already has.
			bgt.NormalColor = Color.GreenYellow;
			double[] data = cdpGraph.CData[0].DataAsSet;
			if (data != null && data.Length != 0)
			{
				bgt.BarValues = data;
			}
			cdpGraph.IsCustomerMarker = true;

			// Bind the markers with proper values
			for (int m = 0; m < MARKER_NUM; m++)
			{
				// Markers that aren't off are bound to the bar trace, but only while the selected
				// marker is on the code-power trace; otherwise bindings are left unchanged.
				if (!((MarkerType)m_markerType[m].Value).Equals(MarkerType.eTdscdmaEvmMarkerOff))
				{
					if (((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value).Equals(MarkerTrace.eMarkerTraceNormCodePower))
					{
						// use the CodeDomainOvsfBarGraph's trace and marker object
						cdpGraph.Markers[m].TraceData = bgt;
					}
				}
			}

		}
		// Refresh the Cdp marker
		private void UpdateGraphForCodeDomain(object sender)
		{
			// Matches the sender by reference against the code-domain graphs and reloads that
			// graph's bars with its paired bar trace; a sender not in the list changes nothing.
			for (int i = 0; i < m_cdpGraph.Count; i++)
			{
				if (m_cdpGraph[i] == sender)
				{
					UpdateSpecificGraphForCodeDomain(m_cdpGraph[i] as CodeDomainOvsfBarGraph, m_barTrace[i] as BarGraphTrace);
				}
			}
		}

		private void TurnOffMarkerOnFormerTrace(object key, int markerIndex)
		{
			// The key is a MarkerTrace value; the marker slot is switched off on every display
			// registered under it, and a key with no displays is ignored.
			ArrayList obj = m_graphs[key] as ArrayList;
			if (obj != null)
			{
				foreach (object display in obj)
				{
					DisplayBase tempDisplay = display as DisplayBase;
					if (tempDisplay != null)
					{
						tempDisplay.Markers[markerIndex].Mode = MarkerMode.Off;
					}
				}
			}
		}
		// Store the selected marker's new x position when it is moved on a graph
		private void SelectMarkerXChanged(object sender, EventArgs e)
		{
			// Runs on the display's thread. An off marker is ignored; when its result trace is
			// empty or its first sample is not finite, the position is set to NaN instead of being
			// read from the graph.
			ControlsHelper.SafeBeginInvoke(m_parentDisplay, new MethodInvoker(
				delegate()
				{	
					int selected = m_selectedMarker.Value;

					if (!((MarkerType)m_markerType[selected - 1].Value).Equals(MarkerType.eTdscdmaEvmMarkerOff))
					{
						TdscdmaEvmMarkerDataHandler mkHdl = m_parentMeas.MarkerDataHandler;
						// The results list is indexed by the integer value of the marker's trace
						// enum.
						ListValue resultsData = m_resultTraces[(int)m_markerTrace[selected - 1].Value].Value;

                        if (resultsData.Length <= 0 || Double.IsNaN((double)resultsData[0]) || Double.IsNegativeInfinity((double)resultsData[0]) || Double.IsPositiveInfinity((double)resultsData[0]))//sometimes dynamic sync or tdscdma sync cannot sync up
						{
                            mkHdl.SetMarkerAbsXPosition(selected - 1, Double.NaN);
							return;
						}
						
						ArrayList arrList = this.GetTargetDisplay(selected - 1);
						if (arrList == null)
						{
							return;
						}

						// Only the display that raised the event supplies the new XIndex, though
						// the marker may appear on several displays.
						for (int i = 0; i < arrList.Count; i++)
						{
							DisplayBase display = arrList[i] as DisplayBase;
							if (display != null && display == sender)
							{
                                mkHdl.SetMarkerAbsXPosition(selected - 1, display.Markers[selected - 1].XIndex);
							}
						}
					}
				} ));
		}

		// Refresh the readouts if the selected marker number is changed by mouse
		private void SelectMarkerNumChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_parentDisplay, new MethodInvoker(
				delegate()
				{
					// The graph's selected marker becomes the global selection; the active
					// function then edits the X parameter that fits the trace: chip number for
					// EVM, frequency error and phase error, time for power versus time, and the X
					// display value otherwise. An inactive marker leaves no active function.
					m_selectedMarker.Value = (sender as DisplayBase).SelectedMarker;

					if (m_markerState[m_selectedMarker.Value - 1].Value)
					{
						if (((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value).Equals(MarkerTrace.eMarkerTraceAllPUsEVM) ||
							((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value).Equals(MarkerTrace.eMarkerTraceEvmTime) ||
							((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value).Equals(MarkerTrace.eMarkerTraceFreqErr) ||
							((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value).Equals(MarkerTrace.eMarkerTracePhaseErr))
						{
							m_parentDisplay.ActiveFunction.SelectedObject = m_markerChip[m_selectedMarker.Value - 1];
						}
						else if (((MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value).Equals(MarkerTrace.eMarkerTracePvsTime))
						{
							m_parentDisplay.ActiveFunction.SelectedObject = m_markerXTimeDisplayDataArray[m_selectedMarker.Value - 1];
						}
						else
						{
							m_parentDisplay.ActiveFunction.SelectedObject = m_markerXDisplayDataArray[m_selectedMarker.Value - 1];
						}
					}
					else
					{
						m_parentDisplay.ActiveFunction.SelectedObject = null;
					}
				} ));
		}
		
		// Trun off the trace of original trace and refresh the main axis when the trace is changed by softkey
		private void MarkerTraceValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(m_parentDisplay, new MethodInvoker(
				delegate()
				{
					// FindIndex maps the changed parameter back to its zero-based marker index;
					// PreviousValue gives the old trace, which is the graph-table key of the
					// displays the marker must leave.
					int markerNum = m_markerTrace.FindIndex(sender);
					IEnumParameter para = (IEnumParameter)sender;

					if (((MarkerType)m_markerType[markerNum].Value).Equals(MarkerType.eTdscdmaEvmMarkerOff))
					{
						return;
					}
					TurnOffMarkerOnFormerTrace(para.PreviousValue, markerNum);

					RefreshGraphsForSlectedMarker();
				} ));
		}

		private void CodeDomainGraph_TraceRefreshed(object sender, EventArgs e)
		{
			// Work is deferred to the display's thread; the sender identifies which code-domain
			// graph to reload.
			ControlsHelper.SafeBeginInvoke(m_parentDisplay, new MethodInvoker(
				delegate()
				{
					UpdateGraphForCodeDomain(sender);
				} ));
		}

        
		/// <summary>
		/// Return the target display's trace according to the marker index
		/// </summary>
		private ArrayList GetTargetDisplay(int markerIndex)
		{
			// Returns null when no displays were registered for the marker's current trace;
			// callers check for that.
			MarkerTrace traceType = (MarkerTrace)m_markerTrace[markerIndex].Value;
			return (ArrayList)m_graphs[traceType];
		}
		
		/// <summary>
		/// Builds "header value unit": code power prints X as a whole number with no unit, power
		/// versus time converts seconds to ms with five decimals, and other traces print whole
		/// chips. For example X 0.000675 on power versus time gives "Mkr1  0.67500 ms", the
		/// header's trailing space adding a second one; a non-finite X prints "---".
		/// </summary>
		private string CreateMakerFirstReadout(string header, int markerIndex, double xvalue)
		{
			string chip;
			if (m_markerTrace[markerIndex].Value.Equals(MarkerTrace.eMarkerTraceNormCodePower))
			{
				chip = "";
			}
			else if (m_markerTrace[markerIndex].Value.Equals(MarkerTrace.eMarkerTracePvsTime))
			{
				chip = "ms";
			}
			else
			{
				chip = "chips";
			}
			string markerRead;
			if (!double.IsNaN(xvalue) && !double.IsNegativeInfinity(xvalue) && !double.IsPositiveInfinity(xvalue))
			{
				if (m_markerTrace[markerIndex].Value.Equals(MarkerTrace.eMarkerTraceNormCodePower))
				{
					markerRead = xvalue.ToString("F0");
				}
				else if (m_markerTrace[markerIndex].Value.Equals(MarkerTrace.eMarkerTracePvsTime))
				{ 
					double tempMargin = xvalue * 1000;
					markerRead = tempMargin.ToString("F5");
				}
				else
				{
					markerRead = xvalue.ToString("F0");
				}
			}
			else
			{
				markerRead = "---";
			}
			return header + " " + markerRead + " " + chip;
		}
	}
}
