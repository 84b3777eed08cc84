using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Dsp;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.GraphResults;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using Marker = Agilent.SA.Graph.BasicMarker;

namespace Agilent.SA.Measurements.ChannelPower
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    /// <summary>
	/// This class handles the interactions between the UI and marker data handler for DTMB Chp measurements.
    /// </summary>
    public class DTMBChpMarkerUIHandler
    {
        private MeasMode m_measMode;
        /// <summary>
        /// Dictionary from which InitializeDataObjects fetches every marker parameter by name and
        /// from which the key handlers read the "View Selection" enum.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Supplies the graph controls, the soft panel, the active function and the window focus
        /// that this class reads or drives.
        /// </summary>
        private DTMBChpViewContainer m_viewContainer;
        /// <summary>
        /// Computes marker positions, values, types, references and peak searches; this class only
        /// moves those results onto the graphs and reads the trace choice back from it.
        /// </summary>
        private DTMBChpMarkerDataHandler m_markerDataHandler;


        /// <summary>
        /// Cached once in the constructor; every zero-based marker index from 0 to MARKER_NUM - 1
        /// is addressed on all four of these graphs.
        /// </summary>
        private ChpGraph m_rfSpectrumGraph;
        private ChpShoulderGraph m_leftShoulderAttenGraph;
        private ChpShoulderGraph m_rightShoulderAttenGraph;
        private ChpGraph m_spectrumMaskGraph;

        /// <summary>
        /// Per-marker parameter arrays indexed by zero-based marker number. The X value array is
        /// what the active function edits and what SelectMarkerXChanged writes: an absolute X for
        /// normal markers, an offset from the reference marker's X for delta markers.
        /// </summary>
        private IDoubleParameterArray m_markerXDataArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IAmplitudeParameterArray m_markerYArray;
        /// <summary>
        /// One-based number of the selected marker; every use subtracts 1 to index the arrays, so
        /// it must stay between 1 and MARKER_NUM.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;

        #region Initialization
        /// <summary>
        /// Constructor for DTMBChpMarkerUIHandler class.
        /// </summary>
		public DTMBChpMarkerUIHandler(
            MeasMode measMode,
            IDataDictionary data, 
            DTMBChpViewContainer viewContainer, 
            DTMBChpMarkerDataHandler markerDataHandler)
        {
            m_measMode = measMode;
            m_data = data;
            m_viewContainer = viewContainer;
            m_markerDataHandler = markerDataHandler;

            // The spectrum mask graph is a separate ChpSpectrumGraph taken from its own control,
            // and the two shoulder graphs come from the left and right result controls.
            m_rfSpectrumGraph = m_viewContainer.GraphControl.ChpSpectrumGraph;
            m_spectrumMaskGraph = m_viewContainer.SpecMaskGraphControl.ChpSpectrumGraph;
            m_leftShoulderAttenGraph = m_viewContainer.LeftGraphResult.ChpShoulderGraph;
            m_rightShoulderAttenGraph = m_viewContainer.RightGraphResult.ChpShoulderGraph;

            // Bind every marker of each graph to that graph's first trace
            for (int i = 0; i < DTMBChpMarkerDataHandler.MARKER_NUM; i++)
            {
                m_rfSpectrumGraph.Markers[i].TraceData 
                    = m_rfSpectrumGraph.Traces[0];

                m_leftShoulderAttenGraph.Markers[i].TraceData 
                    = m_leftShoulderAttenGraph.Traces[0];

                m_rightShoulderAttenGraph.Markers[i].TraceData 
                    = m_rightShoulderAttenGraph.Traces[0];

                m_spectrumMaskGraph.Markers[i].TraceData 
                    = m_spectrumMaskGraph.Traces[0];

                // Each marker refers to the next one; the last marker refers back to marker 1
                if(i != DTMBChpMarkerDataHandler.MARKER_NUM - 1)
                {
                    // RefNumber is one-based, so zero-based index i refers to marker i + 2; if
                    // MARKER_NUM were 4 the chain would be 1→2, 2→3, 3→4 and 4→1. These are only
                    // defaults: UpdateMarkerDisplay overwrites them with the data handler's
                    // reference each time a marker is drawn.
                    m_rfSpectrumGraph.Markers[i].RefNumber 
                        = i + 2;

                    m_leftShoulderAttenGraph.Markers[i].RefNumber
                        = i + 2;
                    m_rightShoulderAttenGraph.Markers[i].RefNumber
                        = i + 2;
                    m_spectrumMaskGraph.Markers[i].RefNumber
                        = i + 2;
                }
                else
                {
                    m_rfSpectrumGraph.Markers[i].RefNumber = 1;
                    m_leftShoulderAttenGraph.Markers[i].RefNumber = 1;
                    m_rightShoulderAttenGraph.Markers[i].RefNumber = 1;
                    m_spectrumMaskGraph.Markers[i].RefNumber 
                        = 1;
                }
                
            }

            // External formatting is switched on for both readout lines of every graph;
            // UpdateMarkerDisplay then supplies the text through FormatedString.
            m_rfSpectrumGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_rfSpectrumGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_spectrumMaskGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_spectrumMaskGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            // InitializeDataObjects has to run before the registration below, because
            // m_selectedMarker stays null until it is fetched there.
            InitializeDataObjects();
            InitializeEventHandlers();
            // we do this to make sure the event handler is hooked up to new data objects
            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);
        }

        private void InitializeDataObjects()
        {
            // Each SafeGet looks the parameter up by its string key, so these keys must match the
            // names under which the measurement registered its parameters.
            m_markerXDataArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IAmplitudeParameterArray>("MarkerYValue");

            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
        }

        private void InitializeEventHandlers()
        {
            // All four graphs share the same two handlers; the handlers cast the sender to
            // DisplayBase to learn which graph raised the event.
            m_rfSpectrumGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_rfSpectrumGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

            m_leftShoulderAttenGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_leftShoulderAttenGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

            m_rightShoulderAttenGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_rightShoulderAttenGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

            m_spectrumMaskGraph.SelectMarkerXChanged += SelectMarkerXChanged;
            m_spectrumMaskGraph.SelectMarkerNumChanged += SelectMarkerNumChanged;

        }


        #endregion

        /// <summary>
        /// Removes the selection handlers added by InitializeEventHandlers; each graph is
        /// null-checked before its handlers are removed.
        /// </summary>
        internal void DisconnectEvents()
        {
            if (m_rfSpectrumGraph != null)
            {
                m_rfSpectrumGraph.SelectMarkerXChanged -= SelectMarkerXChanged;
                m_rfSpectrumGraph.SelectMarkerNumChanged -= SelectMarkerNumChanged;
            }
            if (m_leftShoulderAttenGraph != null)
            {
                m_leftShoulderAttenGraph.SelectMarkerXChanged -= SelectMarkerXChanged;
                m_leftShoulderAttenGraph.SelectMarkerNumChanged -= SelectMarkerNumChanged;
            }
            if (m_rightShoulderAttenGraph != null)
            {
                m_rightShoulderAttenGraph.SelectMarkerXChanged -= SelectMarkerXChanged;
                m_rightShoulderAttenGraph.SelectMarkerNumChanged -= SelectMarkerNumChanged;
            }
            if (m_spectrumMaskGraph != null)
            {
                m_spectrumMaskGraph.SelectMarkerXChanged -= SelectMarkerXChanged;
                m_spectrumMaskGraph.SelectMarkerNumChanged -= SelectMarkerNumChanged;
            }                            
        }

        

        #region Marker Masks

        /// <summary>
        /// This method gets called when marker H key is pressed after a marker mode is selected.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Switches the soft panel to the marker panel. The activation arguments are four
            // integer arrays, the ChpMarkerTrace4 panel type and a false flag, passed to the panel
            // exactly as they stand.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), new object[]
                {
                    new[]{6080, 
                        6034, 
                        6034,
                        6034,
                        -1, // There's no soft key on marker panel for back, see MarkerPanelInfo
                        6039},
                    new[]{6059},
                    new [] {6062, 
                        6062, 
                        6062, 
                        6062, 
                        6062, 
                        6062,
                        6062,
                        6062,
                        6062,
                        6062,
                        6062,
                        6062,
                        6062},
                    new [] {6038, 
                        6038, 
                        6038, 
                        6038, 
                        6038, 
                        6038,
                        6038,
                        6038,
                        6038,
                        6038,
                        6038,
                        6038,
                        6038},
                    typeof(ChpMarkerTrace4PanelInfo),
                    false
                }));

            // The trace is chosen only while no marker is on, so the first marker lands on the
            // graph the user is viewing: upper view picks the RF spectrum trace, lower view picks
            // a shoulder graph by window focus, and both views together pick the spectrum mask.
            int index = m_selectedMarker.Value - 1;
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch ((enumViewSelectDTMB)m_data.SafeGet<IEnumParameter>("View Selection").Value)
                {
                    case enumViewSelectDTMB.UpperView:
                        m_markerTraceArray[index].Value 
                            = ChpMarkerTrace4.ChpTrace4;
                        break;
                    case enumViewSelectDTMB.LowerView:
                        // Default shares the left-window case, so any focus other than the right
                        // graph window puts the marker on the left shoulder attenuation trace.
                        switch (m_viewContainer.WindowFocus)
                        {
                            case DTMBChpViewContainer.WindowTypeEnum.LeftGraphWindow:
                            default:
                                m_markerTraceArray[index].Value
                                    = ChpMarkerTrace4.ChpLeftShoulderAtten;
                                break;
                            case DTMBChpViewContainer.WindowTypeEnum.RightGraphWindow:
                                m_markerTraceArray[index].Value
                                    = ChpMarkerTrace4.ChpRightShoulderAtten;
                                break;
                        }
                        break;
                    case enumViewSelectDTMB.UpperAndLowerView:
                        m_markerTraceArray[index].Value
                                    = ChpMarkerTrace4.SpectrumMask;
                        break;
                }
            }

            // A marker that is off is switched on and its X array seeded from the chosen trace by
            // the data handler; a marker that is already on keeps its current X.
            int index2 = m_selectedMarker.Value - 1;
            if (!m_markerStateArray[index2].Value)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
                m_markerDataHandler.InitializeXArrayFromMarkerTrace(index2);
            }
            // Pointing the active function at the marker's X value makes later numeric or knob
            // entry move this marker.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[index2];
        }

        /// <summary>
        /// This method gets called when marker avanced peak search H key is pressed.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Shows a blank panel titled with the peak search resource string, passing an integer
            // argument along with it.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(
                typeof(BlankPanelInfo),
                new object[] { SoftpanelResources.PeakSearch, 6042 }));

            // Same trace choice as MarkerHKeyPressed, again only when no marker is on yet, so the
            // peak search runs on the trace of the view being shown.
            int index = m_selectedMarker.Value - 1;
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                switch ((enumViewSelectDTMB)m_data.SafeGet<IEnumParameter>("View Selection").Value)
                {
                    case enumViewSelectDTMB.UpperView:
                        m_markerTraceArray[index].Value
                            = ChpMarkerTrace4.ChpTrace4;
                        break;
                    case enumViewSelectDTMB.LowerView:
                        switch (m_viewContainer.WindowFocus)
                        {
                            case DTMBChpViewContainer.WindowTypeEnum.LeftGraphWindow:
                            default:
                                m_markerTraceArray[index].Value
                                    = ChpMarkerTrace4.ChpLeftShoulderAtten;
                                break;
                            case DTMBChpViewContainer.WindowTypeEnum.RightGraphWindow:
                                m_markerTraceArray[index].Value
                                    = ChpMarkerTrace4.ChpRightShoulderAtten;
                                break;
                        }
                        break;
                    case enumViewSelectDTMB.UpperAndLowerView:
                        m_markerTraceArray[index].Value
                                    = ChpMarkerTrace4.SpectrumMask;
                        break;
                }
            }

            // PeakSearchMax is handed the one-based marker number, whereas the other data-handler
            // calls in this class take zero-based indexes.
            int markerNum = m_selectedMarker.Value;
            m_markerDataHandler.PeakSearchMax(markerNum);
        }
        #endregion

        /// <summary>
        /// For Refreshing Markers on Graphs
        /// This method will do clean up on any markers that have become inactivated.
        /// The parent graph will do its own clean up as well.
        /// </summary>
        public void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // When at least one marker is on, the markers are redrawn from the parameters; when
            // none is, every marker index is switched off on all four graphs.
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                for (int i = 0; i < DTMBChpMarkerDataHandler.MARKER_NUM; i++)
                {
                    ClearMarker(i);
                }
            }

            if (!m_viewContainer.ActiveFunction.InputInProgress())
            {
                m_viewContainer.ActiveFunction.EndInput();
            }

            // After the markers are configured, all four graphs are redrawn with a full refresh so
            // the marker changes become visible.
            RefreshType refreshType = RefreshType.Refresh;
            RefreshMarker(refreshType);
        }

        #region Single Marker

        /// <summary>
        /// This method gets called when marker values get updated.
        /// </summary>
        public void UpdateMarker()
        {
            // Holds DataObject.SyncRoot while reading the marker parameters, so code that takes
            // the same lock cannot change them partway through the redraw.
            lock (DataObject.SyncRoot)
            {
                int selectedMarkerIndex = m_selectedMarker.Value - 1;

                // update all displayed markers
                for (int i = 0; i < DTMBChpMarkerDataHandler.MARKER_NUM; i++)
                {
                    // Enabled markers other than the selected one are drawn first; disabled
                    // markers are turned off on every graph.
                    if (m_markerStateArray[i].Value)
                    {
                        if (i != selectedMarkerIndex)
                            UpdateMarkerDisplay(i);
                    }
                    else
                    {
                        ClearMarker(i);
                    }
                }

                // update selected marker display.
                if (m_markerStateArray[selectedMarkerIndex].Value)
                {
                    ClearMarker(selectedMarkerIndex);
                    UpdateMarkerDisplay(selectedMarkerIndex);
                }

                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
            }
        }

        /// <summary>
        /// This method will turn the passed marker off on every graph.
        /// </summary>
        /// <param name="index">The 0 based index of the marker to turn off.</param>
        private void ClearMarker(int index)
        {
            // Every graph is cleared because UpdateMarkerDisplay shows a marker on only one graph,
            // and the caller may not know which graph showed it before.
            m_rfSpectrumGraph.Markers[index].Mode = MarkerMode.Off;

            m_leftShoulderAttenGraph.Markers[index].Mode = MarkerMode.Off;

            m_rightShoulderAttenGraph.Markers[index].Mode = MarkerMode.Off;

            m_spectrumMaskGraph.Markers[index].Mode = MarkerMode.Off;
        }

        /// <summary>
        /// This method will call the displays to refresh them selves
        /// </summary>
        private void RefreshMarker(RefreshType refreshType)
        {
            // The local RefreshType is converted to the draw engine's RefreshType by a plain enum
            // cast, so only its numeric value carries over.
            m_rfSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_leftShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_rightShoulderAttenGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
            m_spectrumMaskGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
        }

        /// <summary>
        /// This method will configure the passed marker with whatever traces, marker tethers, modes that it needs.
        /// </summary>
        /// <param name="markerNum">The index of the marker to configure</param>
        private void UpdateMarkerDisplay(int markerNum)
        {
            // Picks the graph from the marker's trace enum and places and labels the marker there;
            // a trace value outside the four handled cases returns early without touching any
            // graph.
            MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);

            ChpMarkerTrace4 enumMarkerTo
                = (ChpMarkerTrace4)m_markerDataHandler.GetMarkerTrace(markerNum);

            // One-based number for the readout label; for zero-based index 2, a normal marker
            // reads "Mkr3 " and any other type reads "ΔMkr3 ".
            int markerNumber = markerNum + 1;

            string markerID = (markerType == MarkerType.Normal) ? "Mkr" + markerNumber + " " : "ΔMkr" + markerNumber + " ";

            double markerXData = Double.NaN;
            double markerYList = Double.NaN;
            double xIndex = Double.NaN;
            double yValue = Double.NaN;

            string a;
            string b;

            switch (enumMarkerTo)
            {
                default:
                    return;

                case ChpMarkerTrace4.ChpTrace4:
                    // The reference number from the data handler overrides the chained default set
                    // in the constructor.
                    m_rfSpectrumGraph.Markers[markerNum].RefNumber
                        = m_markerDataHandler.GetMarkerReference(markerNum);
                    m_rfSpectrumGraph.Markers[markerNum].TraceData
                        = m_rfSpectrumGraph.Traces[0];
                    // Polar is always false here, so the marker mode becomes Normal, Delta or Off
                    // according to the marker type.
                    SetMarkerPointer(m_rfSpectrumGraph,
                                     markerNum,
                                     markerType,
                                     false);

                    // The marker is placed on the graph using the absolute X position and Y value
                    // from the data handler, while the readout text below uses the X data and the
                    // Y amplitude parameter.
                    xIndex = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    yValue = m_markerDataHandler.GetMarkerAbsYValue(markerNum);

                    m_rfSpectrumGraph.Markers[markerNum].X = xIndex;
                    m_rfSpectrumGraph.Markers[markerNum].Y = yValue;

                    markerXData = m_markerDataHandler.GetMarkerXData(markerNum);
                    markerYList = m_markerDataHandler.GetMarkerYList(markerNum);

                    // X data is scaled by 1e-6 and shown to three decimals: for a normal marker 1
                    // at 500000000, the first line reads "Mkr1 500.000MHz".
                    a = markerID + (markerXData * 1e-6).ToString("F3"); //frequency in MHz
                    b = markerYList.ToString("F3"); //magnitude in dB

                    m_rfSpectrumGraph.MarkerReadOut.FirstLineText.FormatedString = a + "MHz";
                    // MarkerUtilities builds the second readout line from the marker's Y amplitude
                    // parameter, with a flag set when the marker type is Delta.
                    m_rfSpectrumGraph.MarkerReadOut.SecondLineText.FormatedString =
						MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.Delta));
                    break;

                // Same sequence as the RF spectrum case, but on the left shoulder attenuation
                // graph.
                case ChpMarkerTrace4.ChpLeftShoulderAtten:
                    m_leftShoulderAttenGraph.Markers[markerNum].RefNumber
                        = m_markerDataHandler.GetMarkerReference(markerNum);
                    m_leftShoulderAttenGraph.Markers[markerNum].TraceData
                        = m_leftShoulderAttenGraph.Traces[0];
                    SetMarkerPointer(m_leftShoulderAttenGraph,
                                     markerNum,
                                     markerType,
                                     false);

                    xIndex = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    yValue = m_markerDataHandler.GetMarkerAbsYValue(markerNum);

                    m_leftShoulderAttenGraph.Markers[markerNum].X = xIndex;
                    m_leftShoulderAttenGraph.Markers[markerNum].Y = yValue;

                    markerXData = m_markerDataHandler.GetMarkerXData(markerNum);
                    markerYList = m_markerDataHandler.GetMarkerYList(markerNum);

                    a = markerID + (markerXData * 1e-6).ToString("F3"); //frequency in MHz
                    b = markerYList.ToString("F3"); //magnitude in dB

                    m_leftShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = a + "MHz";
                    m_leftShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString =
						MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.Delta));
                    break;

                // Same sequence as the RF spectrum case, but on the right shoulder attenuation
                // graph.
                case ChpMarkerTrace4.ChpRightShoulderAtten:
                    m_rightShoulderAttenGraph.Markers[markerNum].RefNumber
                        = m_markerDataHandler.GetMarkerReference(markerNum);
                    m_rightShoulderAttenGraph.Markers[markerNum].TraceData
                        = m_rightShoulderAttenGraph.Traces[0];
                    SetMarkerPointer(m_rightShoulderAttenGraph,
                                     markerNum,
                                     markerType,
                                     false);

                    xIndex = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    yValue = m_markerDataHandler.GetMarkerAbsYValue(markerNum);

                    m_rightShoulderAttenGraph.Markers[markerNum].X = xIndex;
                    m_rightShoulderAttenGraph.Markers[markerNum].Y = yValue;

                    markerXData = m_markerDataHandler.GetMarkerXData(markerNum);
                    markerYList = m_markerDataHandler.GetMarkerYList(markerNum);

                    a = markerID + (markerXData * 1e-6).ToString("F3"); //frequency in MHz
                    b = markerYList.ToString("F3"); //magnitude in dB

                    m_rightShoulderAttenGraph.MarkerReadOut.FirstLineText.FormatedString = a + "MHz";
                    m_rightShoulderAttenGraph.MarkerReadOut.SecondLineText.FormatedString =
						MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.Delta));
                    break;

                // Same sequence as the RF spectrum case, but on the spectrum mask graph.
                case ChpMarkerTrace4.SpectrumMask:
                    m_spectrumMaskGraph.Markers[markerNum].RefNumber
                        = m_markerDataHandler.GetMarkerReference(markerNum);
                    m_spectrumMaskGraph.Markers[markerNum].TraceData
                        = m_spectrumMaskGraph.Traces[0];
                    SetMarkerPointer(m_spectrumMaskGraph,
                                     markerNum,
                                     markerType,
                                     false);

                    xIndex = m_markerDataHandler.GetMarkerAbsXPosition(markerNum);
                    yValue = m_markerDataHandler.GetMarkerAbsYValue(markerNum);

                    m_spectrumMaskGraph.Markers[markerNum].X = xIndex;
                    m_spectrumMaskGraph.Markers[markerNum].Y = yValue;

                    markerXData = m_markerDataHandler.GetMarkerXData(markerNum);
                    markerYList = m_markerDataHandler.GetMarkerYList(markerNum);

                    a = markerID + (markerXData * 1e-6).ToString("F3"); //frequency in MHz
                    b = markerYList.ToString("F3"); //magnitude in dB

                    m_spectrumMaskGraph.MarkerReadOut.FirstLineText.FormatedString = a + "MHz";
                    m_spectrumMaskGraph.MarkerReadOut.SecondLineText.FormatedString =
						MarkerUtilities.ConstructMarkerYReadoutString(m_markerYArray[markerNum], m_markerDataHandler.GetMarkerType(markerNum).Equals(MarkerType.Delta));
                    break;
            }
        }

        #endregion

        #region Helper methods for marker ui's changes and marker dialog

        /// <summary>
        /// Maps the marker type to a graph marker mode, choosing the polar variant when asked to;
        /// Off and any other type turn the marker off. It then makes this marker the graph's
        /// selected marker, which the graph counts from one.
        /// </summary>
        private void SetMarkerPointer(DisplayBase graph,
                                      int markerNum,
                                      MarkerType markerType,
                                      bool polar)
        {
            switch (markerType)
            {
                case MarkerType.Normal:
                    if (polar)
                        graph.Markers[markerNum].Mode = MarkerMode.NormalPolar;
                    else
                        graph.Markers[markerNum].Mode = MarkerMode.Normal;
                    break;

                case MarkerType.Delta:
                    if (polar)
                        graph.Markers[markerNum].Mode = MarkerMode.DeltaPolar;
                    else
                        graph.Markers[markerNum].Mode = MarkerMode.Delta;
                    break;
                default:
                    graph.Markers[markerNum].Mode = MarkerMode.Off;
                    break;
            }
            graph.SelectedMarker = markerNum + 1;
        }

        /// <summary>
        /// This is geting called when a different marker gets selected in the graph.
        /// </summary>
        private void SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Copies the graph's one-based selection into the SelectedMarker parameter;
            // SelectedMarker_ValueChanged is registered on that parameter in the constructor and
            // updates the active function from it as well.
            DisplayBase graph = (DisplayBase)sender;
            m_selectedMarker.Value = graph.SelectedMarker;
            int i = graph.SelectedMarker - 1;
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[i];
        }

        /// <summary>
        /// Runs when the selected marker's X changes on a graph. Markers whose type is Off are
        /// ignored. A normal marker stores the graph X as it is, while a delta marker stores its
        /// offset from the reference marker's X: a graph X of 101e6 with a reference X of 100e6
        /// stores 1e6.
        /// </summary>
        private void SelectMarkerXChanged(object sender, EventArgs e)
        {
            DisplayBase graph = (DisplayBase)sender;
            int i = graph.SelectedMarker - 1;

            if ((MarkerType)m_markerTypeArray[i].Value != MarkerType.Off)
            {
                double value = graph.SelectedMarkerData.X;
                if ((MarkerType)m_markerTypeArray[i].Value == MarkerType.Normal)
                {
                    m_markerXDataArray[i].Value = value;
                }
                else
                {
                    // The reference number from the data handler is one-based, so 1 is subtracted
                    // to index the X array.
                    int refIndex = m_markerDataHandler.GetMarkerReference(i) - 1;
                    m_markerXDataArray[i].Value = value - m_markerXDataArray[refIndex].Value;
                }
            }
        }

        /// <summary>
        /// Keeps the active function and its label in step with the selected marker: an enabled
        /// marker's X becomes the active function, labelled "Marker 3" for a normal marker or
        /// "Marker 3 Δ" for a delta one, while a disabled marker leaves no active function
        /// selected.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            int index = m_selectedMarker.Value - 1;
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXDataArray[index];

            if (m_markerStateArray[m_selectedMarker.Value - 1].Value)
            {
                if ((MarkerType)m_markerTypeArray[index].Value == MarkerType.Normal)
                    m_markerXDataArray[index].DisplayName = "Marker " + (index + 1);
                else if ((MarkerType)m_markerTypeArray[index].Value == MarkerType.Delta)
                    m_markerXDataArray[index].DisplayName = "Marker " + (index + 1) + " Δ";
            }
            else
            {
                m_viewContainer.ActiveFunction.SelectedObject = null;
            }
        }

        #endregion Helper methods for marker ui's changes and marker dialog
    }
}
