/*
 * Bridges the marker parameters in the measurement's data dictionary and the marker drawings on
 * three graphs: the RF spectrum graph and the left and right shoulder attenuation graphs. The
 * constructor binds each graph marker slot to that graph's first trace, hooks the graphs'
 * marker-select and marker-drag events, and fetches the marker parameter arrays by name. The
 * hard-key handlers choose a trace for the selected marker when no marker is on, then hand marker
 * state and peak work to the marker data handler. On each trace refresh, UpdateMarker redraws
 * every enabled marker on the graph its trace enum picks. Dispose removes the hooks the
 * constructor added.
 */
using System;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using MarkerType = Agilent.SA.Measurements.MarkerDepInfos.MarkerType;

namespace Agilent.SA.Measurements.ChannelPower
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
	/// <summary>
	/// Holds graphs and parameters supplied by the view container, and must be disposed so those
	/// graphs and the selected-marker parameter stop calling back into it.
	/// </summary>
	public class CMMBChpMarkerUIHandler : IDisposable
	{
		private MeasMode m_measMode;
		private IDataDictionary m_data;
		private CMMBChpViewContainer m_viewContainer;
		private CMMBChpMarkerDataHandler m_markerDataHandler;

		/// <summary>
		/// Marker slot i in each graph's Markers collection mirrors index i of the parameter arrays
		/// below.
		/// </summary>
		private ChpGraph m_rfSpectrumGraph;
		private ChpShoulderGraph m_leftShoulderAttenGraph;
		private ChpShoulderGraph m_rightShoulderAttenGraph;


		/// <summary>
		/// These arrays are indexed zero-based by marker, while the selected-marker parameter holds
		/// a one-based marker number.
		/// </summary>
		private IDoubleParameterArray m_markerXDataArray;
		private IDoubleParameterArray m_markerXIndexArray;
		private IAmplitudeParameterArray m_markerYArray;
		private IIntParameter m_selectedMarker;
		private IEnumParameterArray m_markerTypeArray;
		private IEnumParameterArray m_markerTraceArray;
		private IIntParameterArray m_relativeToArray;
		private IBooleanParameterArray m_markerStateArray;
		private IBooleanParameter m_markerCoupling;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CMMBChpMarkerUIHandler(MeasMode measMode, IDataDictionary data, CMMBChpViewContainer viewContainer, CMMBChpMarkerDataHandler markerDataHandler)
		{
			// Save references
			m_measMode = measMode;
			m_data = data;
			m_viewContainer = viewContainer;
			m_markerDataHandler = markerDataHandler;

			m_rfSpectrumGraph = m_viewContainer.GraphControl.ChpSpectrumGraph;
			m_leftShoulderAttenGraph = m_viewContainer.LeftGraphControl.ChpShoulderGraph;
			m_rightShoulderAttenGraph = m_viewContainer.RightGraphControl.ChpShoulderGraph;


			// set the reference number and graph
			for (int i = 0; i < CMMBChpMarkerDataHandler.MARKER_NUM; i++ )
			{
				// Every slot starts on trace 0 of its own graph; UpdateMarkerDisplay binds the
				// same trace again when it draws.
				this.m_rfSpectrumGraph.Markers[i].TraceData = this.m_rfSpectrumGraph.Traces[0];
				this.m_leftShoulderAttenGraph.Markers[i].TraceData = this.m_leftShoulderAttenGraph.Traces[0];
				this.m_rightShoulderAttenGraph.Markers[i].TraceData = this.m_rightShoulderAttenGraph.Traces[0];
				// Each marker's default reference is the next marker, as a one-based number: slot
				// 0 gets 2, slot 1 gets 3, and the last slot wraps to 1, so no marker refers to
				// itself by default.
				if (i != CMMBChpMarkerDataHandler.MARKER_NUM - 1)
				{
					this.m_rfSpectrumGraph.Markers[i].RefNumber = i + 2;
					this.m_leftShoulderAttenGraph.Markers[i].RefNumber = i + 2;
					this.m_rightShoulderAttenGraph.Markers[i].RefNumber = i + 2;
				}
				else
				{
					this.m_rfSpectrumGraph.Markers[i].RefNumber = 1;
					this.m_leftShoulderAttenGraph.Markers[i].RefNumber = 1;
					this.m_rightShoulderAttenGraph.Markers[i].RefNumber = 1;
				}
			}


			// With external format on, the readout lines show the FormatedString text that
			// UpdateMarkerDisplay writes rather than the graph's own formatting.
			m_rfSpectrumGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_rfSpectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			// The same two handlers serve all three graphs; each casts its sender to find which
			// graph fired.
			m_rfSpectrumGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
			m_rfSpectrumGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);


			// Support for marker in graph
			m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			m_leftShoulderAttenGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
			m_leftShoulderAttenGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);

			m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
			m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
			m_rightShoulderAttenGraph.SelectMarkerXChanged += new System.EventHandler(SelectMarkerXChanged);
			m_rightShoulderAttenGraph.SelectMarkerNumChanged += new System.EventHandler(SelectMarkerNumChanged);


			// for remoting access
			m_markerXDataArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
			m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
			m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");
			m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
			m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
			m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
			m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");

			// Registered through the container's connection manager so Cleanup can remove it with
			// the same parameter and handler pair.
			m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);
		}

		/// <summary>
		/// Undoes every subscription the constructor made; C# delegate equality lets a new delegate
		/// for the same method and target remove the earlier one.
		/// </summary>
		private void Cleanup()
		{
			m_rfSpectrumGraph.SelectMarkerXChanged -= new System.EventHandler(SelectMarkerXChanged);
			m_rfSpectrumGraph.SelectMarkerNumChanged -= new System.EventHandler(SelectMarkerNumChanged);

			m_leftShoulderAttenGraph.SelectMarkerXChanged -= new System.EventHandler(SelectMarkerXChanged);
			m_leftShoulderAttenGraph.SelectMarkerNumChanged -= new System.EventHandler(SelectMarkerNumChanged);

			m_rightShoulderAttenGraph.SelectMarkerXChanged -= new System.EventHandler(SelectMarkerXChanged);
			m_rightShoulderAttenGraph.SelectMarkerNumChanged -= new System.EventHandler(SelectMarkerNumChanged);

			m_viewContainer.EventConnectionManager.Remove(m_selectedMarker, SelectedMarker_ValueChanged);
		}

		/// <summary>
		/// Opens the marker soft panel, makes sure the selected marker is on and has a trace, and
		/// puts its X value in the active entry box.
		/// </summary>
		public void MarkerHKeyPressed()
		{
			// Marker HKey Panel Set
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
						typeof(MarkerPanelInfo), 
						new object[] 
						{
							new int[] {6080, 6034, 6034, 6034, -1, 6039},
							new int[] {6059}, // OnCur
							new int[] {6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062,6062,6062,6062,6062,6062 }, //Show Pair
							new int[] {6038,6038,6038,6038,6038,6038,6038,6038,6038,6038,6038,6038,6038 }, //Couple Mkrs
							typeof(ChpMarkerTrace3PanelInfo),
							false
						}));

			// The selected marker is one-based, so marker 1 maps to array index 0.
			int selMarkerZero = m_selectedMarker.Value - 1;

			
			// Only while every marker is off does the selected marker's trace follow the current
			// view. The RF view picks the spectrum trace, and the shoulder view picks whichever
			// shoulder window has focus. Once any marker is on, existing trace choices are kept.
			if ((!m_markerDataHandler.IsAnyMarkerOn))
			{
				switch ((enumViewSelectCMMB)m_data.SafeGet<IEnumParameter>("View Selection").Value)
				{
					case enumViewSelectCMMB.RFInFOcusGraph:
						m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.SpectrumTrace;
						break;
					case enumViewSelectCMMB.ShoulderAttenGraph:
						switch (m_viewContainer.WindowFocus)
						{
							case CMMBChpViewContainer.WindowTypeEnum.LeftGraphWindow:
								m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.LeftShouAtten;
								break;
							case CMMBChpViewContainer.WindowTypeEnum.RightGraphWindow:
								m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.RightShouAtten;
								break;
							// With neither shoulder window focused, the left shoulder trace is
							// used.
							default:
								m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.LeftShouAtten;
								break;
						}
						break;
					// Other views leave the marker's trace as it was.
					default:
						break;
				}
			}

			int selectedMarkerZero = m_selectedMarker.Value - 1;

			// The marker is switched on, and its X seeded from its trace, only on the off-to-on
			// change, so pressing the key again on a live marker keeps its position.
			if (m_markerStateArray[selectedMarkerZero].Value == false)
			{
				m_markerStateArray[m_selectedMarker.Value - 1].Value = true;  
				m_markerDataHandler.InitializeXArrayFromMarkerTrace(selectedMarkerZero);
			} 

			// Set MarkerX Active Input(Border round entry box)
			m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[selectedMarkerZero];

		}

		/// <summary>
		/// Shows the peak-search panel, applies the same trace choice as MarkerHKeyPressed when no
		/// marker is on, then asks the data handler for a maximum search.
		/// </summary>
		public void PeakSearchHKeyPressed()
		{
			m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo),
					new object[] { SoftpanelResources.PeakSearch, 6042 }));

			int selMarkerZero = m_selectedMarker.Value - 1;

			
			if ((!m_markerDataHandler.IsAnyMarkerOn))
			{
				switch ((enumViewSelectCMMB)m_data.SafeGet<IEnumParameter>("View Selection").Value)
				{
					case enumViewSelectCMMB.RFInFOcusGraph:
						m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.SpectrumTrace;
						break;
					case enumViewSelectCMMB.ShoulderAttenGraph:
						switch (m_viewContainer.WindowFocus)
						{
							case CMMBChpViewContainer.WindowTypeEnum.LeftGraphWindow:
								m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.LeftShouAtten;
								break;
							case CMMBChpViewContainer.WindowTypeEnum.RightGraphWindow:
								m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.RightShouAtten;
								break;
							default:
								m_markerTraceArray[selMarkerZero].Value = ChpMarkerTrace3.LeftShouAtten;
								break;
						}
						break;
					default:
						break;
				}
			}
			
			int selectedMarkerZero = m_selectedMarker.Value;

			m_markerDataHandler.PeakSearchMax(selectedMarkerZero);
		}

		/// <summary>
		/// Event handler for "tracerefreshed " event
		/// </summary>
		public void GraphView_TraceRefreshed(object sender, EventArgs e)
		{
			// With any marker on, UpdateMarker redraws them; otherwise every slot is switched off
			// on all three graphs so no old marker stays drawn.
			if (m_markerDataHandler.IsAnyMarkerOn)
				UpdateMarker();
			else
			{
                for (int i = 0; i < CMMBChpMarkerDataHandler.MARKER_NUM; i++)
                    ClearMarker(i);
			}


			// EndInput runs only when InputInProgress reports false, so a refresh does not cut
			// into a value being typed.
			if (!(m_viewContainer.ActiveFunction.InputInProgress()))
			{
				m_viewContainer.ActiveFunction.EndInput();

			}

			// After the marker changes, both the graph area and the readout are redrawn on all
			// three graphs.
			RefreshType refreshType = RefreshType.Graph_Control |
									  RefreshType.Readout_Control;

			RefreshMarker(refreshType);
		}

		/// <summary>
		/// Update marker in the graph
		/// </summary>
		public void UpdateMarker()
		{
			// Holds the shared data lock so the marker arrays and handler values read below stay
			// consistent through the redraw.
			lock (DataObject.SyncRoot)
			{
				int selMarkerZero = m_selectedMarker.Value - 1;

				for (int i = 0; i < CMMBChpMarkerDataHandler.MARKER_NUM; i++)
				{
					if (m_markerStateArray[i].Value == true)
					{
						// The selected marker is skipped here and drawn last below.
						if (i != selMarkerZero)
							UpdateMarkerDisplay(i);
					}
					else
					{
						ClearMarker(i);
					}
				}

				// update the selected marker so it redraws on top of the others
				if (m_markerStateArray[selMarkerZero].Value == true)
				{
					// ClearMarker turns this slot off on all three graphs, so only the graph
					// matching the marker's trace gets it back from UpdateMarkerDisplay.
					ClearMarker(selMarkerZero);
					UpdateMarkerDisplay(selMarkerZero);
				}

				if (!(m_viewContainer.ActiveFunction.InputInProgress()))
				{
					m_viewContainer.ActiveFunction.EndInput();

				}

				
			}
		}

		/// <summary>
		/// Clear marker from the graph.
		/// </summary>
		private void ClearMarker(int index)
		{
			// A marker index is turned off on every graph, whichever graph its trace points at.
			m_rfSpectrumGraph.Markers[index].Mode = MarkerMode.Off;
			m_leftShoulderAttenGraph.Markers[index].Mode = MarkerMode.Off;
			m_rightShoulderAttenGraph.Markers[index].Mode = MarkerMode.Off;
		}

		/// <summary>
		/// Refresh marker.
		/// </summary>
		private void RefreshMarker(RefreshType refreshType)
		{
			// The cast maps this RefreshType value onto the draw engine's own enum of the same
			// name.
			m_rfSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_leftShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
			m_rightShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
		}

		/// <summary>
		/// Update marker display for marker index = markerNum
		/// </summary>
		private void UpdateMarkerDisplay(int markerNum)
		{
			// Draws one enabled marker on the graph its trace enum selects and writes that graph's
			// two-line readout. Example: a normal marker at index 2 with X data 575000000 gives a
			// first line of "Mkr3 575.000MHz".
			MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
			ChpMarkerTrace3 markerTrace = (ChpMarkerTrace3)m_markerDataHandler.GetMarkerTrace(markerNum);
			// The readout label is one-based.
			int markerNumber = markerNum + 1;
			string tmpString = "";

			// Any type other than normal, NoType included, gets the delta label.
			if (markerType == MarkerType.NormalType)
				tmpString = "Mkr" + markerNumber.ToString() + " ";
			else
				tmpString = "ΔMkr" + markerNumber.ToString() + " ";

			double tmpdou1 = double.NaN;
			double tmpdou2 = double.NaN;
			double markerPosX = double.NaN;
			double markerPosY = double.NaN;
			string outputStr1;
			string outputStr2;

			// Only the graph named by the trace is updated; the other two keep the slot as
			// ClearMarker left it, and a trace value outside the three cases draws nothing.
			switch (markerTrace)
			{
				case ChpMarkerTrace3.SpectrumTrace:
					// The reference number comes from the data handler and replaces the
					// constructor's default.
					m_rfSpectrumGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
					m_rfSpectrumGraph.Markers[markerNum].TraceData = m_rfSpectrumGraph.Traces[0];
					SetMarkerPointer(m_rfSpectrumGraph, markerNum, markerType, false);
					// The marker symbol is placed from the absolute position and value, while the
					// readout text uses GetMarkerXData and the Y parameter.
					markerPosX = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
					markerPosY = m_markerDataHandler.GetMarkerAbsYValue(markerNum);
					m_rfSpectrumGraph.Markers[markerNum].X = markerPosX;
					m_rfSpectrumGraph.Markers[markerNum].Y = markerPosY;

					tmpdou1 = m_markerDataHandler.GetMarkerXData(markerNum);
					tmpdou2 = m_markerDataHandler.GetMarkerYList(markerNum);

					// X data is scaled by 1e-6 and shown with three decimals, matching the "MHz"
					// suffix added below.
					outputStr1 = tmpString + (tmpdou1 * 1e-6).ToString("F3");

					outputStr2 = tmpdou2.ToString("F3");

					m_rfSpectrumGraph.MarkerReadOut.FirstLineText.FormatedString = outputStr1 + "MHz";
					// The second line is built from the marker's Y parameter, with the delta flag
					// choosing the relative form.
					m_rfSpectrumGraph.MarkerReadOut.SecondLineText.FormatedString =
						MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum],
						m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.DeltaType));

					break;
				// Same steps as the spectrum case, on the left shoulder graph.
				case ChpMarkerTrace3.LeftShouAtten:
					m_leftShoulderAttenGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
					m_leftShoulderAttenGraph.Markers[markerNum].TraceData = m_leftShoulderAttenGraph.Traces[0];
					SetMarkerPointer(m_leftShoulderAttenGraph, markerNum, markerType, false);
					markerPosX = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
					markerPosY = m_markerDataHandler.GetMarkerAbsYValue(markerNum);
					m_leftShoulderAttenGraph.Markers[markerNum].X = markerPosX;
					m_leftShoulderAttenGraph.Markers[markerNum].Y = markerPosY;

					tmpdou1 = m_markerDataHandler.GetMarkerXData(markerNum);
					tmpdou2 = m_markerDataHandler.GetMarkerYList(markerNum);

					outputStr1 = tmpString + (tmpdou1 * 1e-6).ToString("F3");

					outputStr2 = tmpdou2.ToString("F3"); 

					m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = outputStr1 + "MHz";
					m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString =
						MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum],
						m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.DeltaType));

					break;
				// Same steps as the spectrum case, on the right shoulder graph.
				case ChpMarkerTrace3.RightShouAtten:
					m_rightShoulderAttenGraph.Markers[markerNum].RefNumber = m_markerDataHandler.GetMarkerReference(markerNum);
					m_rightShoulderAttenGraph.Markers[markerNum].TraceData = m_rightShoulderAttenGraph.Traces[0];
					SetMarkerPointer(m_rightShoulderAttenGraph, markerNum, markerType, false);
					markerPosX = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
					markerPosY = m_markerDataHandler.GetMarkerAbsYValue(markerNum);
					m_rightShoulderAttenGraph.Markers[markerNum].X = markerPosX;
					m_rightShoulderAttenGraph.Markers[markerNum].Y = markerPosY;

					tmpdou1 = m_markerDataHandler.GetMarkerXData(markerNum);
					tmpdou2 = m_markerDataHandler.GetMarkerYList(markerNum);

					outputStr1 = tmpString + (tmpdou1 * 1e-6).ToString("F3");

					outputStr2 = tmpdou2.ToString("F3");

					m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = outputStr1 + "MHz";

					m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString =
						MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum],
						m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.DeltaType));

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Set marker pointer((Δ)M1) on the graph.
		/// </summary>
		private void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerType markerType, bool polar)
		{
			// Maps the marker type to a draw mode, with polar choosing the polar variant; every
			// caller here passes false. NoType or any other value turns the marker off.
			switch (markerType)
			{
				case MarkerType.NormalType:
					if (polar == false)
						graph.Markers[markerNum].Mode = MarkerMode.Normal;
					else
						graph.Markers[markerNum].Mode = MarkerMode.NormalPolar;
					break;
				case MarkerType.DeltaType:
					if (polar == false)
						graph.Markers[markerNum].Mode = MarkerMode.Delta;
					else
						graph.Markers[markerNum].Mode = MarkerMode.DeltaPolar;
					break;
				default:
					graph.Markers[markerNum].Mode = MarkerMode.Off;
					break;
			}
			// The remoting grid is not updated properly with the new
			// logic of "Don't reference any data object that isn't 
			// visible or doesn't have focus" in the DrawEngineBase 
			// Control.  Need to workaround this.
			graph.SelectedMarker = markerNum + 1;  // force an update in the DrawEngineBase to update panel display.

		}

        /// <summary>
        /// The callback function for the selecting marker
        /// indexNum changed...
        /// </summary>
        private void SelectMarkerNumChanged(object sender, System.EventArgs e)
        {
            // Runs when the user selects another marker on a graph; it copies the graph's
            // one-based number into the parameter that the constructor connected to
            // SelectedMarker_ValueChanged, then points the entry box at that marker's X.
            DisplayBase dB = (DisplayBase)sender;
            m_selectedMarker.Value = dB.SelectedMarker;
            int selMarkerZero = dB.SelectedMarker - 1;

            // Update active function
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[selMarkerZero];
        }

        /// <summary>
        /// Runs when a marker is dragged on a graph and writes the new X back into the marker's X
        /// parameter.
        /// </summary>
        private void SelectMarkerXChanged(object sender, System.EventArgs e)
        {
            DisplayBase dB = (DisplayBase)sender;
            int selMarkerZero = dB.SelectedMarker - 1;

            // Markers of NoType ignore the drag.
            if ((MarkerType)m_markerTypeArray[selMarkerZero].Value != MarkerType.NoType)
            {
                double dTmp = dB.SelectedMarkerData.X;
                if ((MarkerType)m_markerTypeArray[selMarkerZero].Value == MarkerType.NormalType)
                {
                    m_markerXDataArray[selMarkerZero].Value = dTmp;
                }
                else
                {
                    // A delta marker's X is stored relative to its reference: with the dragged
                    // position at 101 MHz and the reference X at 100 MHz, the stored value is 1
                    // MHz. The reference number is one-based, so one is subtracted to index the
                    // array.
                    int refMarker = m_markerDataHandler.GetMarkerReference(selMarkerZero) - 1;
                    m_markerXDataArray[selMarkerZero].Value = dTmp - m_markerXDataArray[refMarker].Value;
                }
            }
        }

        /// <summary>
        /// Runs whenever the selected-marker parameter changes, whatever set it.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, System.EventArgs e)
        {
            int selMarkerZero = m_selectedMarker.Value - 1;

            // Update active function
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[selMarkerZero];

            // An enabled marker's X entry gets a label for its type, so marker 4 of delta type
            // shows "Marker 4 Δ"; other types keep their previous label.
            if (m_markerStateArray[m_selectedMarker.Value - 1].Value == true)
            {
                if ((MarkerType)m_markerTypeArray[selMarkerZero].Value == MarkerType.NormalType)
                {
                    m_markerXDataArray[selMarkerZero].DisplayName =
                        "Marker " +
                        (selMarkerZero + 1);
                }
                else if ((MarkerType)m_markerTypeArray[selMarkerZero].Value == MarkerType.DeltaType)
                {
                    m_markerXDataArray[selMarkerZero].DisplayName =
                        "Marker " +
                        (selMarkerZero + 1) + " Δ";
                }
            }
            else
            {
                // Notify that marker X is no longer visible
                m_viewContainer.ActiveFunction.SelectedObject = (IParameter)null;
            }
        }

        #region Dispose Pattern
        /// <summary>
        /// Cleanup runs only on explicit disposal, and the flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Cleanup
                if (disposing)
                {
                    Cleanup();
                }
                // Subclasses should check to see if disposing == true and then
                // Dispose() all managed resources.

                // Mark as disposed.
                _disposed = true;
            }
        }

        /// <summary>
        /// Dispose Pattern
        /// </summary>
        public void Dispose()
        {
            // Do not make this method virtual.
            // A derived class should not be
            // able to override this method.
            Dispose(true);

            // Dispose() calls Dispose(bool)
            GC.SuppressFinalize(this);
        }
        private bool _disposed = false;
        #endregion



    }	
}
