/*
 * Keeps the markers and readouts on two graphs, an envelope graph and a spectrum graph, in step
 * with marker parameters held in a shared data dictionary. The constructor looks up every
 * parameter once and hooks the graphs' selected-marker events. ConnectEvents adds handlers for
 * marker trace, marker state and trace-refresh changes, and DisconnectEvents removes them again.
 * The hardkey methods set the soft-panel context and choose the selected marker's trace from the
 * view mode; peak search also moves that marker to the maximum. Each trace refresh runs
 * DoMarkerRefresh, which redraws every marker under the DataObject.SyncRoot lock and then copies
 * the 1-based selected marker number back to both graphs.
 */
using System;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Rendering.DrawObjectLayers;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.IbspMeasurement
{
	using MarkerMode = Agilent.SA.Graph.MarkerMode;


  #region Marker UI Handler Object Class
	/// <summary>
	/// Turns marker parameters into graph marker settings, and turns graph marker selection back
	/// into parameters. Indexes into the parameter arrays are 0-based, while m_SelectedMarker holds
	/// a 1-based marker number, so each lookup uses Value-1.
	/// </summary>
	public class IbspMarkerUIHandler
	{
		private IbspMeasViewContainer m_measView;
		private IDataDictionary m_data;
		/// <summary>
		/// Set to the same helper object as m_dataHandler; the two fields are used interchangeably.
		/// </summary>
		private IbspMarkerDataHandler m_helper;
		/// <summary>
		/// Slot 0 holds the envelope graph and slot 1 the spectrum graph. Casting a MarkerTrace
		/// value to int indexes this array, so the enum's integer values must match these slots.
		/// </summary>
		private DisplayBase[] m_Graphs;
		
		#region Marker Soft Panel Data
		private IDoubleParameterArray m_markerXArray;
		private IDoubleParameterArray m_markerAbsXArray;
		private IDoubleParameterArray m_markerYArray;
		private IEnumParameterArray m_markerTypeArray;
		private IEnumParameterArray m_markerTraceArray;
		private IBooleanParameterArray m_markerStateArray;
		/// <summary>
		/// A 1-based marker number shared with both graphs' SelectedMarker property.
		/// </summary>
		private IIntParameter m_SelectedMarker;
		private IIntParameterArray m_relativeToArray;

		#endregion Marker Soft Panel Data

		private IBooleanParameter m_markerCoupling;
		private IFrequencyParameter m_centerFrequency;
		private IFrequencyParameter m_span;
		private IEnumParameterArray m_markerFctnTypeArray;
		private IListParameter m_traceArray;
		private IDoubleParameterArray m_bandSpanArray;
		private IDoubleParameterArray m_bandLeftArray;
		private IDoubleParameterArray m_bandRightArray;

		/// <summary>
		/// Read from the same spectrum control graph as m_Graphs[1], but typed as SpectralGraph,
		/// which gives access to the width, wing and band-function readout members used in
		/// DoMarkerRefresh.
		/// </summary>
		private Agilent.SA.Spectrum.SpectralGraph m_spectralGraph;

		private IbspMarkerDataHandler m_dataHandler;

		// ViewSelect Parameter
		protected IEnumParameter m_ViewSelect;

		/// <summary>
		/// Initialize must run before InitializeSoftPanels, because the second call reads m_Graphs
		/// and m_SelectedMarker, which only the first call sets.
		/// </summary>
		public IbspMarkerUIHandler(IDataDictionary dd, IbspMeasViewContainer measView, IbspMarkerDataHandler helper)
		{
			m_data = dd;
			m_measView = measView;
			m_helper = helper;
			m_dataHandler = helper;
			m_spectralGraph = m_measView.RfSpectrumControl.Graph;

			Initialize();
			InitializeSoftPanels();
		}

		#region Initialize
		/// <summary>
		/// Looks up every parameter by name through SafeGet, builds the two-slot graph array, and
		/// subscribes to the graphs' selected-marker events.
		/// </summary>
		private void Initialize()
		{
			m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			for (int i = 0; i < IbspMarkerDataHandler.MARKER_NUM; i++)
			{
				// Starts every marker at the current center frequency. This writes MARKER_NUM
				// entries, so the MarkerXValue array must hold at least that many.
				m_markerXArray[i].Value = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
			}
			m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
			m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
			m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
			m_SelectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
			m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
			m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_span = m_data.SafeGet<IFrequencyParameter>("DisplaySpan");
			m_markerFctnTypeArray = m_data.SafeGet<IEnumParameterArray>(IBSpuriousNames.MarkerFunctionType);

			m_traceArray = m_data.SafeGet<IListParameter>("SpectrumTrace");
			m_bandSpanArray = m_data.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandSpan);
			m_bandRightArray = m_data.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandRight);
			m_bandLeftArray = m_data.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandLeft);

			m_Graphs = new DisplayBase[2];
			m_Graphs[0] = m_measView.RfEnvelopeControl.Graph;
			m_Graphs[1] = m_measView.RfSpectrumControl.Graph;

			// This is the first subscription. ConnectEvents later removes and re-adds these same
			// handlers, so only one copy stays attached.
			m_Graphs[0].SelectMarkerNumChanged += new EventHandler(this.RfEnvelopeGraph_SelectMarkerNumChanged);
			m_Graphs[1].SelectMarkerNumChanged += new EventHandler(this.RfSpectrumGraph_SelectMarkerNumChanged);

			m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
		}

		/// <summary> 
		/// Sets up the soft panels with the selected marker.
		/// </summary>
		private void InitializeSoftPanels()
		{
			
			// Copies the selected marker number into both graphs while holding the shared data
			// lock, the same way SyncPanelsToDataObjects does.
			lock(DataObject.SyncRoot)
			{

				foreach(DisplayBase g in m_Graphs)
				{
					m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
					m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
				}
			}
		}
		#endregion Initialize

		#region Connect and Disconnect
		/// <summary>
		/// Subscribes one handler to every element of the trace and state arrays, and subscribes to
		/// the view's trace refresh, which drives DoMarkerRefresh.
		/// </summary>
		public void ConnectEvents()
		{
			for(int i = 0; i < m_markerTraceArray.Size; i++)
			{
				m_markerTraceArray[i].AfterValueChanged += new EventHandler(this.MarkerTraceChanged);
			}
			for(int i = 0; i < m_markerStateArray.Size; i++)
			{
				m_markerStateArray[i].AfterValueChanged += new EventHandler(this.MarkerStateChanged);
			}
			m_measView.TraceRefreshed += new System.EventHandler(this.TraceRefreshed);
			// Each graph handler is removed before it is added. The constructor has already
			// subscribed it, so calling ConnectEvents once or many times still leaves exactly one
			// subscription per graph.
			m_Graphs[0].SelectMarkerNumChanged -= new EventHandler(this.RfEnvelopeGraph_SelectMarkerNumChanged);
			m_Graphs[0].SelectMarkerNumChanged += new EventHandler(this.RfEnvelopeGraph_SelectMarkerNumChanged);
			m_Graphs[1].SelectMarkerNumChanged -= new EventHandler(this.RfSpectrumGraph_SelectMarkerNumChanged);
			m_Graphs[1].SelectMarkerNumChanged += new EventHandler(this.RfSpectrumGraph_SelectMarkerNumChanged);
		}

		/// <summary>
		/// Undoes ConnectEvents. The graph entries are null-checked before unsubscribing; the trace
		/// and state arrays are not.
		/// </summary>
		public void DisconnectEvents()
		{
			for(int i = 0; i < m_markerTraceArray.Size; i++)
			{
				m_markerTraceArray[i].AfterValueChanged -= new EventHandler(this.MarkerTraceChanged);
			}
			for(int i = 0; i < m_markerStateArray.Size; i++)
			{
				m_markerStateArray[i].AfterValueChanged -= new EventHandler(this.MarkerStateChanged);
			}

			m_measView.TraceRefreshed -= new System.EventHandler(this.TraceRefreshed);
			if (m_Graphs != null)
			{
				if (m_Graphs[0] != null)
				{
					m_Graphs[0].SelectMarkerNumChanged -= new EventHandler(this.RfEnvelopeGraph_SelectMarkerNumChanged);
				}
				if (m_Graphs[1] != null)
				{
					m_Graphs[1].SelectMarkerNumChanged -= new EventHandler(this.RfSpectrumGraph_SelectMarkerNumChanged);
				}
			}
		}
		#endregion Connect and Disconnect

		#region Deal with H key and SoftPanel changes

		#region OnMarkerHKeyPressed
		/// <summary>
		/// Opens the marker soft panel with its fixed control IDs. If no marker is on, it turns on
		/// the selected marker, makes that marker's X value the active function, and sets its trace
		/// from the current view.
		/// </summary>
		public void MarkerHKeyPressed()
		{
			SoftPanelActivationInfo info = new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
				new int[]{
				42312, 42314, 42315, 42316,
				42382, 42322},
				new int[]{42319},
				new int[]{
				42313, 42313, 42313, 42313,
				42313, 42313, 42313, 42313,
				42313, 42313, 42313, 42313,
				42313},
				new int[]{
				42320, 42320, 42320, 42320,
				42320, 42320, 42320, 42320,
				42320, 42320, 42320, 42320,
				42320},
				typeof(SelectTracePanel), true, 42321);

			m_measView.PanelBase.SetContext(info);

			// A new marker is only switched on when every marker is off, so pressing the key never
			// changes markers the user has already set.
			if(!m_helper.IsAnyMarkerOn)
				m_markerStateArray[m_SelectedMarker.Value-1].Value = true;
			m_measView.ActiveFunction.SelectedObject = (IParameter)m_markerXArray[m_SelectedMarker.Value-1];
			// Split view puts the selected marker on the envelope graph, and Spectrum Only puts it
			// on the spectrum graph. In any other view the trace stays as it was.
			if (m_ViewSelect.Value.Equals(ViewSelect.Split))
			{
				// if Split View then  set Marker Trace to Envelope
				m_markerTraceArray[m_SelectedMarker.Value-1].Value = MarkerTrace.Envelope;
			}	
			else if (m_ViewSelect.Value.Equals(ViewSelect.SpectrumOnly))
			{
				// if Spectrum Only then  set Marker Trace to Spectrum
				m_markerTraceArray[m_SelectedMarker.Value-1].Value = MarkerTrace.Spectrum;
			}	

			SyncPanelsToDataObjects();
     	}
		#endregion MarkerHKeyPressed

		#region OnMarkerFctnHKeyPressed
		/// <summary>
		/// Marker functions are only drawn on the spectrum graph (see the width and wing code in
		/// DoMarkerRefresh), so this always moves the selected marker to the spectrum trace,
		/// whatever the view.
		/// </summary>
		public void MarkerFunctionHKeyPressed()
		{
			SoftPanelActivationInfo info = 
				new SoftPanelActivationInfo(typeof(MarkerFunctionPanel));

			m_measView.PanelBase.SetContext(info);

			if(!m_dataHandler.IsAnyMarkerOn)
				m_markerStateArray[m_SelectedMarker.Value-1].Value = true;

			m_measView.ActiveFunction.SelectedObject = (IParameter)m_markerXArray[m_SelectedMarker.Value-1];
			m_markerTraceArray[m_SelectedMarker.Value-1].Value = MarkerTrace.Spectrum;
			
			SyncPanelsToDataObjects();
		}
		#endregion MarkerFctnHKeyPressed

		#region OnPeakSearchHKeyPressed
		/// <summary>
		/// Opens the peak search panel, places the selected marker on the trace that suits the
		/// view, and then runs a maximum search. The panel buttons call the handlers near the end
		/// of this class. The null handler and the zero threshold ID are passed through unchanged.
		/// </summary>
		public void PeakSearchHKeyPressed()
		{
			int markerNextPeakLowerID = 42324;
			int markerMaximumID = 42325;
			int markerNextPeakRightID = 42326;
			int markerNextPeakLeftID = 42327;
			int markerMinimumID = 42328;
			int markerThresholdID = 0;
			int markerPeakExcursionID = 42329;
			int markerPeakSortingID = 42330;

			SoftPanelActivationInfo info = 
				new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo),
				markerNextPeakLowerID,
				markerMaximumID,
				markerNextPeakRightID,
				markerNextPeakLeftID,
				markerMinimumID,
				markerThresholdID,
				markerPeakExcursionID,
				markerPeakSortingID,
				new EventHandler(this.OnNextLower_Button),
				new EventHandler(this.OnNextRight_Button),
				new EventHandler(this.OnNextLeft_Button),
				new EventHandler(this.OnMarkerDelta_Button),
				null,
				new EventHandler(this.OnPkToPkSearch_Button),
				new EventHandler(this.OnMinSearch_Button),
				true);

			m_measView.PanelBase.SetContext(info);

			if (m_ViewSelect.Value.Equals(ViewSelect.Split))
			{
				// if Split View then  set Marker Trace to Envelope
				m_markerTraceArray[m_SelectedMarker.Value-1].Value = MarkerTrace.Envelope;
			}
			else if (m_ViewSelect.Value.Equals(ViewSelect.SpectrumOnly))
			{
				// if Spectrum Only then  set Marker Trace to Spectrum
				m_markerTraceArray[m_SelectedMarker.Value-1].Value = MarkerTrace.Spectrum;
			}
	
			// The data handler takes the 1-based marker number, not an array index.
			m_dataHandler.MarkerMax( m_SelectedMarker.Value);
			SyncPanelsToDataObjects();
		}
		#endregion OnPeakSearchHKeyPressed

		#region Update Marker

		//
		// Update markers from data parameter values.
		// This method should call when the measurement data had been updated.
		//
		private void DoMarkerRefresh() 
		{
			lock(DataObject.SyncRoot)
			{
				IDoubleParameterArray markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
				// The readout always shows the selected marker, even while the loop handles a
				// different marker i.
				int selected_marker = m_SelectedMarker.Value - 1;

    			// Mark Marker Positions for Both Traces
				for (int i=0; i < m_markerStateArray.Size; i++)
				{
					// Markers can move between graphs, so each marker's graph is chosen again on
					// every refresh.
					DisplayBase graph = m_Graphs[(int)m_markerTraceArray[i].Value];
                    // 
					// Specify Marker Mode (single or delta) for each marker.
					//
					if(m_markerStateArray[i].Value)
					{
						#region Marker Mode, Readout
						// Normal markers are drawn singly. Delta markers also take the reference
						// marker number from the helper. Any other type leaves the mode as it was.
						if(this.m_helper.GetMarkerType(i) == MarkerDepInfos.MarkerType.Normal)
						{
							graph.Markers[i].Mode = MarkerMode.Single;
						}
						else if(this.m_helper.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
						{
							graph.Markers[i].Mode = MarkerMode.Delta;
							graph.Markers[i].RefNumber = this.m_helper.GetMarkerReference(i);
							graph.Markers[i].Mode = MarkerMode.Delta;
						}	// end of marker mode and readout
						#endregion Marker Mode, Readout

                        //
						// this boundary means mode has been established.
                        //
						if( (MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Spectrum )
						{
							#region Marker Width or Wing

							// The width or wing is only drawn for markers on the spectrum trace.
							// Band draws a wing of partial height; Noise and BandNoise draw it at
							// full height. All three use the band span as the width.
							if(m_dataHandler.GetMarkerFunctionType(i) == Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.OFF)
							{
								this.m_spectralGraph.Markers[i].WidthVisible = false;
							}
							else
							{
								switch (m_dataHandler.GetMarkerFunctionType(i))
								{
									case Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.Band:
										this.m_spectralGraph.Markers[i].WidthVisible = true;
										this.m_spectralGraph.Markers[i].WingFullHeight = false;
										this.m_spectralGraph.Markers[i].Width =
											m_dataHandler.GetBandSpan(i);
										break;
									case Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.Noise:
										this.m_spectralGraph.Markers[i].WidthVisible = true;
										this.m_spectralGraph.Markers[i].WingFullHeight = true;
										this.m_spectralGraph.Markers[i].Width =
											m_dataHandler.GetBandSpan(i);
										break;
									case Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.BandNoise:
										this.m_spectralGraph.Markers[i].WidthVisible = true;
										this.m_spectralGraph.Markers[i].WingFullHeight = true;
										this.m_spectralGraph.Markers[i].Width =
											m_dataHandler.GetBandSpan(i);
										break;
									default:
										// An unknown function type stops the refresh with an
										// exception, and the remaining markers are not updated.
										throw new System.Exception
											("Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
								}
							}
						}
						#endregion Marker Width or Wing

						#region Marker Readout
						// Marker Readout Format
						string unit = "";
						// The unit follows the selected marker's function: Band and BandNoise give
						// "dBm/Hz" and Noise gives "dBm". With the function Off, a Normal marker
						// gives "dBm" and a Delta marker gives "dB", so a selected delta marker
						// whose Y value is formatted as "3.2" reads "3.2dB".
						if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Spectrum)
						{
							switch (m_dataHandler.GetMarkerFunctionType(selected_marker))
							{
								case Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.Band:
									this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
									m_spectralGraph.MarkerResults.SelectMarkerText.BFMode
										= Agilent.SA.Spectrum.BandFunctionType.BandPower;
									unit = "dBm/Hz";
									break;
								case Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.Noise:
									this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
									m_spectralGraph.MarkerResults.SelectMarkerText.BFMode
										= Agilent.SA.Spectrum.BandFunctionType.NoisePower;
									unit = "dBm";
									break;
								case Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.BandNoise:
									this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
									m_spectralGraph.MarkerResults.SelectMarkerText.BFMode
										= Agilent.SA.Spectrum.BandFunctionType.BandNoise;
									unit = "dBm/Hz";
									break;
								case Agilent.SA.Measurements.BluetoothEnums.MarkerFunctionType.OFF:
									// display unit
									this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
									m_spectralGraph.MarkerResults.SelectMarkerText.BFMode
										= Agilent.SA.Spectrum.BandFunctionType.Off;
									// When the function is Off and the marker type is neither
									// Normal nor Delta, the unit stays an empty string.
									if(m_markerTypeArray[selected_marker].Value.Equals(MarkerDepInfos.MarkerType.Normal))
										unit = "dBm";
									else if(m_markerTypeArray[selected_marker].Value.Equals(MarkerDepInfos.MarkerType.Delta))
										unit = "dB";
									break;
								default:
									throw new System.Exception
										("Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
							}
							// The first readout line is the selected marker's X value. The second
							// line is its formatted Y value with the unit appended.
							this.m_spectralGraph.MarkerReadOut.FirstLineText.Value=m_markerXArray[selected_marker].Value;
							this.m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString =
								m_markerYArray[m_SelectedMarker.Value-1].FormattedValue + unit;
						}

						// Marker Readout for ENV Graph
						else if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Envelope)
						{
							if(m_markerTypeArray[selected_marker].Value.Equals(MarkerDepInfos.MarkerType.Normal))
								unit = "dBm";
							else if(m_markerTypeArray[selected_marker].Value.Equals(MarkerDepInfos.MarkerType.Delta))
								unit = "dB";
							// The envelope graph has no band functions, so only the marker type
							// chooses its unit.
							this.m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
							this.m_measView.RfEnvelopeControl.Graph.MarkerReadOut.FirstLineText.Value = m_markerXArray[selected_marker].Value;
							this.m_measView.RfEnvelopeControl.Graph.MarkerReadOut.SecondLineText.FormatedString
								= this.m_markerYArray[m_SelectedMarker.Value-1].FormattedValue + unit;
						}
						// The helper supplies absolute positions. Each marker is attached to the
						// first trace of its own graph.
						graph.Markers[i].X = this.m_helper.GetMarkerAbsXPosition(i);  
						graph.Markers[i].Y = this.m_helper.GetMarkerAbsYPosition(i);
						graph.Markers[i].TraceData = graph.Traces[0];
						#endregion Marker Readout
					}

					#region Connect data
					else
					{
						// A marker that is off is hidden by setting its mode to None on its
						// current graph.
						graph.Markers[i].Mode = MarkerMode.None;
					}
					#endregion Connect data

				}	// for end

				// When any marker is on, each graph shows the readout only if the selected marker
				// is drawn on that graph. In Split view, this hides the readout on the graph that
				// does not carry that marker.
				if(this.m_helper.IsAnyMarkerOn)
				{
					// Display Marker readout on both ENV and Spec graph for Split view
					for(int grapCount=0; grapCount<m_Graphs.Length; grapCount++)
					{	
						if(m_Graphs[grapCount].Markers[selected_marker].Mode != MarkerMode.None)
						{
							m_Graphs[grapCount].MarkerReadOut.Visible = true;
							m_Graphs[grapCount].MarkerReadOut.FirstLineText.Value=m_markerXArray[selected_marker].Value;
							m_Graphs[grapCount].MarkerReadOut.SecondLineText.Value= 
								m_markerYArray[m_SelectedMarker.Value-1].Value;
						}
						else
							m_Graphs[grapCount].MarkerReadOut.Visible = false;
					}
				}
			} // lock end

			// Repainting and syncing happen after the lock is released. Only the drawing state is
			// changed while the lock is held.
			for(int i=0; i<m_Graphs.Length; i++)
				m_Graphs[i].Invalidate(false);

			SyncPanelsToDataObjects();
		}
		#endregion Update Marker

		#region Sync Panel
		/// <summary> 
		/// Call this method if MeasData changed to re-establish correctness
		/// of the soft panel values.
		/// </summary>
		private void SyncPanelsToDataObjects()
		{
			// Graphs store the same 1-based marker number as the parameter, so no offset is
			// applied here.
			lock(DataObject.SyncRoot)
			{
				m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
				m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
			}
		}
		#endregion Sync Panel
		#endregion Deal with H key and SoftPanel changes

		#region Event handlers

		#region Common Event Handlers
		private void TraceRefreshed(object sender, EventArgs e)
		{
			this.DoMarkerRefresh();
		}
		
		/// <summary>
		/// Runs when any marker's trace parameter changes. The sender's position in the array
		/// identifies the marker. That marker is hidden on the graph it left, so it does not stay
		/// drawn there until the next refresh.
		/// </summary>
		private void MarkerTraceChanged(object sender, System.EventArgs e) 
		{
			IEnumParameter traceData = (IEnumParameter)sender;
			int index = m_markerTraceArray.FindIndex(traceData);
			// The midpoint of the new graph's first trace is XFirst plus half the trace width. For
			// example, an XDelta of 1000, a Length of 1000 and an XFirst of 0 give 500000.
			double center = m_Graphs[(int)traceData.Value].Traces[0].RawData.XDelta *
				m_Graphs[(int)traceData.Value].Traces[0].RawData.Length / 2 +  
				m_Graphs[(int)traceData.Value].Traces[0].RawData.XFirst;
			int selected_marker = m_SelectedMarker.Value-1;

			switch((MarkerTrace)traceData.Value)
			{
				case MarkerTrace.Envelope:
					m_Graphs[0].SelectedMarker = m_SelectedMarker.Value;
					m_Graphs[1].Markers[index].Mode = MarkerMode.None;	//turn off "ghost" marker on spec graph
					break;
				case MarkerTrace.Spectrum:
					m_Graphs[1].SelectedMarker = m_SelectedMarker.Value;
					m_Graphs[0].Markers[index].Mode = MarkerMode.None;	//turn off "ghost" marker on env graph
					break;
			}

			m_measView.ActiveFunction.SelectedObject =
				(IParameter)m_markerXArray[m_SelectedMarker.Value-1];
		}

		/// <summary>
		/// Runs when any marker's state changes, and then checks every marker. Markers that are off
		/// are hidden on both graphs. Markers that are on are only drawn again by the next
		/// DoMarkerRefresh.
		/// </summary>
		private void MarkerStateChanged(object sender, System.EventArgs e)
		{
			for (int i=0; i < m_markerStateArray.Size; i++)
				if (!m_markerStateArray[i].Value)
				{
					for(int grapCount=0; grapCount<m_Graphs.Length; grapCount++)
						m_Graphs[grapCount].Markers[i].Mode = MarkerMode.None;
				}
		}
		#endregion Common Event Handlers

		#region Graph Event Handlers
		/// <summary> Event handler for Envelope Graph’s new selected marker number. </summary>
		private void RfEnvelopeGraph_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			// Copies the marker picked on the envelope graph into the shared parameter, then makes
			// that marker's X value the active function.
			m_SelectedMarker.Value = m_Graphs[0].SelectedMarker;
			m_measView.ActiveFunction.SelectedObject = (IParameter)m_markerXArray[m_SelectedMarker.Value-1];
		}

		/// <summary> Event handler for Spectrum Graph’s new selected marker number. </summary>
		private void RfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
		{
			// Does the same for the spectrum graph.
			m_SelectedMarker.Value = m_Graphs[1].SelectedMarker;
			m_measView.ActiveFunction.SelectedObject = (IParameter)m_markerXArray[m_SelectedMarker.Value-1];
		}
		#endregion Graph Event Handlers

		#region Peak Search Event Handlers
		#region OnNextLower button pressed
		/// <summary> 
		/// Event handler for "Next Lower" button pressed.
		/// </summary>
		private void OnNextLower_Button(object sender, System.EventArgs e)
		{
			// Each peak-search button handler passes the 1-based selected marker number to the
			// data handler, which moves that marker.
			this.m_dataHandler.MarkerNextLower(m_SelectedMarker.Value);
		}
		#endregion OnNextLower button pressed

		#region Next Left / Right button methods
		/// <summary> 
		/// Event handler for "Next Left" button pressed.
		/// </summary>
		private void OnNextLeft_Button(object sender, System.EventArgs e)
		{
			this.m_dataHandler.MarkerNextLeft(m_SelectedMarker.Value);
		}

		/// <summary> 
		/// Event handler for "Next Peak Right" button pressed.
		/// </summary>
		private void OnNextRight_Button(object sender, System.EventArgs e)
		{
			this.m_dataHandler.MarkerNextRight(m_SelectedMarker.Value);
		}

		#endregion Next Left / Right button methods

		#region Marker Delta button methods
		/// <summary> 
		/// Event handler for "Marker Delta" button pressed.
		/// </summary>
		private void OnMarkerDelta_Button(object sender, System.EventArgs e)
		{
			// This only changes the marker type. The next DoMarkerRefresh switches the graph to
			// delta mode and reads the reference marker number.
			m_markerTypeArray[m_SelectedMarker.Value-1].Value = MarkerDepInfos.MarkerType.Delta;
		}	
		#endregion Marker Delta button methods
		
		#region Peak Search button methods
		/// <summary> 
		/// Event handler for "Pk-Pk Search" button pressed.
		/// </summary>
		private void OnPkToPkSearch_Button(object sender, System.EventArgs e)
		{
			// Runs the peak-to-peak search for the selected marker through the data handler.
			this.m_dataHandler.MarkerPkToPk(m_SelectedMarker.Value);
		}	

		/// <summary> 
		/// Event handler for "Minimum Search" button pressed.
		/// </summary>
		private void OnMinSearch_Button(object sender, System.EventArgs e)
		{
			// Runs the minimum search for the selected marker through the data handler.
			this.m_dataHandler.MarkerMin(m_SelectedMarker.Value);
		}	
		#endregion Peak Search button methods
		#endregion Peak Search Event Handlers
		#endregion Event handlers
	}
	#endregion SpecAn Marker Helper Object
}
