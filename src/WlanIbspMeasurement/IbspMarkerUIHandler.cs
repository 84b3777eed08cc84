/*
 * Keeps the marker parameters in the data dictionary and the RF spectrum graph of a WLAN
 * measurement view in step. The constructor caches the dictionary entries and builds the step
 * providers. ConnectEvents must be called afterwards to subscribe, and DisconnectEvents removes
 * the same subscriptions. Each trace refresh from the view runs DoMarkerRefresh, which copies
 * every marker's state, type, band function and position onto the graph and then redraws it;
 * graph-side selection and drag events flow the other way, into the selected-marker and X/Y
 * parameters. Marker numbers are 1-based, while the parameter arrays and graph marker lists are
 * 0-based.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using System.Drawing;
using GTC = Agilent.SA.Graph;
using Agilent.SA.Graph;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Spectrum;
using Agilent.SA.ResourceCatalog;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.Shared;
using Keysight.Ccl.Api.Types;
using Color = System.Drawing.Color;
using Agilent.SA.Measurements.WlanIbspMeasurement;
using Agilent.SA.Vsa.Wlan.Ibsp;
using Xsa.Presentation.DrawEngineBase;
using Restore;
using Agilent.SA.GpsaTypes;
using DataObject = Keysight.SA.Data.DataObject;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Holds no marker values of its own: every value lives in a data dictionary parameter or on
    /// the graph, and this class moves values between the two.
    /// </summary>
    public class IbspMarkerUIHandler
    {
        private IbspMeasViewContainer m_measView;
        private IDataDictionary m_data;
        /// <summary>
        /// Same object as m_dataHandler, because the constructor assigns the helper argument to
        /// both, so calls through either name reach the same marker state.
        /// </summary>
        private IbspMarkerDataHandler m_helper;
        /// <summary>
        /// Indexed by a MarkerTrace value cast to int. Both slots are set to the one spectral
        /// graph, so a marker on either trace is drawn on the RF spectrum graph.
        /// </summary>
        private DisplayBase[] m_Graphs;

        /// <summary>
        /// Marker X values in Hz for the spectrum trace, one per marker slot. Each slot starts at
        /// the ACLRCenterFrequency value.
        /// </summary>
        private IDoubleParameterArray m_markerXArray;
        /// <summary>
        /// Absolute X per marker, in trace points. MarkerTraceChanged turns it into a frequency,
        /// and delta markers add their offset to it.
        /// </summary>
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerYArray;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameterArray m_markerStateArray;
        /// <summary>
        /// 1-based marker number. Every array access subtracts 1, so marker 1 is slot 0.
        /// </summary>
        private IIntParameter m_SelectedMarker;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameter m_markerCoupling;
        // for RF
        private SpectralGraph m_spectralGraph;
        private ITimeParameter m_sweepTime;
        /// <summary>
        /// Start and stop frequency set the Hz-per-point step used to convert between graph point
        /// indices and marker frequencies.
        /// </summary>
        private IFrequencyParameter m_startFrequency, m_stopFrequency, m_rbw;
        /// <summary>
        /// Spectrum trace samples. Its length is the point count, and a marker's Y value is read
        /// directly from it by point index.
        /// </summary>
        private SAListParameter<float> m_rfSpectrumTrace;

        //Marker Data Handler
        private IbspMarkerDataHandler m_dataHandler;

        //Step/Rpg Strategies
        private ParameterStateFactory.RelativeStepProvider m_RfEnvelopeStepProvider;
        private ParameterStateFactory.RelativeStepProvider m_RfEnvelopeRpgProvider;
        /// <summary>
        /// The step-key provider uses a factor of 0.01 and the knob (RPG) provider uses 0.001, both
        /// against the "Span" entry, so the knob moves a marker in finer increments than the step
        /// keys.
        /// </summary>
        private ParameterStateFactory.RelativeSpecMarkerStepProvider m_RfSpectrumStepProvider;
        private ParameterStateFactory.RelativeSpecMarkerStepProvider m_RfSpectrumRpgProvider;

        /// <summary>
        /// When this equals SPECTROGRAM, the marker and peak-search hard keys move the selected
        /// marker onto TRACE_2.
        /// </summary>
        protected IEnumParameter m_ViewSelect = null;

        #region Initialize
        //------------------------------------------------------------------------
        //	Constructor
        //------------------------------------------------------------------------
        public IbspMarkerUIHandler(IDataDictionary dd, IbspMeasViewContainer measView, IbspMarkerDataHandler helper)
        {
            // The fields must be assigned before Initialize, because Initialize reads m_data and
            // m_measView, and InitializeSoftPanels relies on m_Graphs and m_SelectedMarker, which
            // Initialize sets. No events are subscribed here.
            m_data = dd;
            m_measView = measView;
            m_helper = helper;
            m_dataHandler = helper;

            m_spectralGraph = m_measView.RfSpectrumControl.Graph;
            Initialize();
            InitializeSoftPanels();
        }
        //------------------------------------------------------------------------
        //	Initialize all members
        //------------------------------------------------------------------------
        private void Initialize()
        {
            // Initialize for RF
            m_RfSpectrumStepProvider = new ParameterStateFactory.RelativeSpecMarkerStepProvider(0.01, "Span", m_data);
            // The providers are created before the marker loop below, because that loop attaches
            // them to every X parameter.
            m_RfSpectrumRpgProvider = new ParameterStateFactory.RelativeSpecMarkerStepProvider(0.001, "Span", m_data);
            m_RfEnvelopeStepProvider = new ParameterStateFactory.RelativeStepProvider(.1, "XScalePerDivision", m_data);
            m_RfEnvelopeRpgProvider = new ParameterStateFactory.RelativeStepProvider(.05, "XScalePerDivision", m_data);

            // Initialize our internally stored datadictionary items.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            // Presets MARKER_NUM slots to the ACLR center frequency, so a marker that is first
            // turned on starts there. The MarkerXValue array must hold at least MARKER_NUM
            // entries.
            for (int i = 0; i < IbspMarkerDataHandler.MARKER_NUM; i++)
            {
                m_markerXArray[i].Value = m_data.SafeGet<IFrequencyParameter>("ACLRCenterFrequency").Value;
                m_markerXArray[i].StepProvider = m_RfSpectrumStepProvider;
                m_markerXArray[i].RpgProvider = m_RfSpectrumRpgProvider;
            }
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_SelectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            // Two slots, one for each MarkerTrace value used below. Later code indexes this array
            // with a marker's trace enum, so only those two values can be stored in
            // MarkerTraceEnum.
            m_Graphs = new DisplayBase[2];
            m_Graphs[(int)MarkerTrace.TRACE_1] = m_measView.RfSpectrumControl.Graph;
            m_Graphs[(int)MarkerTrace.TRACE_2] = m_measView.RfSpectrumControl.Graph;

            m_ViewSelect = m_data.SafeGet<IEnumParameter>(SAMParameterNameString.ViewSelect);
            // for rf spectrum and spectrogram marker
            m_sweepTime = m_data.SafeGet<ITimeParameter>("Sweep Time");
            m_startFrequency = m_data.SafeGet<IFrequencyParameter>("StartFrequency");
            m_stopFrequency = m_data.SafeGet<IFrequencyParameter>("StopFrequency");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_rfSpectrumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");

        }
        //------------------------------------------------------------------------
        //	Sets the selected marker on the displays.
        //------------------------------------------------------------------------
        private void InitializeSoftPanels()
        {
            // Takes the shared data-object lock, so the graph's selection is not written while
            // other code holding SyncRoot is in the middle of changing marker parameters.
            lock (DataObject.SyncRoot)
            {
                // Set the display's selected marker
                foreach (DisplayBase display in m_Graphs)
                {
                    m_Graphs[(int)MarkerTrace.TRACE_2].SelectedMarker = m_SelectedMarker.Value;
                }
            }
        }
        #endregion Initialize
        #region Event Handling
        //------------------------------------------------------------------------
        //	Connect Event Handlers
        //------------------------------------------------------------------------
        public void ConnectEvents()
        {
            // loop through all markers and connect events
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                // Subscribes on every element of the trace and state arrays, so a change to any
                // marker, not only the selected one, reaches the handlers.
                m_markerTraceArray[i].AfterValueChanged += new EventHandler(MarkerTraceChanged);
            }
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged += new EventHandler(MarkerStateChanged);
            }
            // Trace refreshes from the view are the main trigger for redrawing markers.
            m_measView.TraceRefreshed += new EventHandler(TraceRefreshed);
            if (m_Graphs != null && m_Graphs[(int)MarkerTrace.TRACE_2] != null)
            {
                // The graph's selection and drag events feed back into SelectedMarker and the
                // marker X/Y values. They are hooked only when the graph exists.
                m_Graphs[(int)MarkerTrace.TRACE_2].SelectMarkerNumChanged += new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
                m_Graphs[(int)MarkerTrace.TRACE_2].SelectMarkerXChanged += new EventHandler(RfSpectrumGraph_SelectMarkerXChanged);
            }
        }
        //------------------------------------------------------------------------
        //	Disconnect Event Handlers
        //------------------------------------------------------------------------
        public void DisconnectEvents()
        {
            // loop through all markers and disconnect events
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                // A newly constructed EventHandler removes the earlier subscription because
                // delegates with the same target and method compare equal. Each call removes one
                // subscription, so two ConnectEvents calls need two DisconnectEvents calls.
                m_markerTraceArray[i].AfterValueChanged -= new EventHandler(MarkerTraceChanged);
            }

            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged -= new EventHandler(MarkerStateChanged);
            }
            m_measView.TraceRefreshed -= new EventHandler(TraceRefreshed);
            if (m_Graphs != null && m_Graphs[(int)MarkerTrace.TRACE_2] != null)
            {
                m_Graphs[(int)MarkerTrace.TRACE_2].SelectMarkerNumChanged -= new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
                m_Graphs[(int)MarkerTrace.TRACE_2].SelectMarkerXChanged -= new EventHandler(RfSpectrumGraph_SelectMarkerXChanged);
            }
        }
        #endregion Event Handling
        #region HardKey Handling
        public void MarkerHKeyPressed()
        {
            // The Object array is passed positionally to MarkerPanelInfo: toggle IDs, the X-axis
            // ID, two per-marker ID tables, the trace panel type, a flag and a final ID. Changing
            // the order changes what the panel receives in each position.
            m_measView.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                new Object[]
                {
                    new int[]
                    {
                        6080, 59046, 59047, 59048, 59011, 59012,  // Toggles
                    },
                    new int[]
                    {
                        // rf spectrum and spectrogram
                        6059, // x axis
                    },
                    new int[] { 6061, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062, 6062 },
                    new int[] { 59009, 59009, 59009, 59009, 59009, 59009, 59009, 59009, 59009, 59009, 59009, 59009, 59009 },
                    typeof(SelectTracePanel),
                    true,
                    59010
                }));

            // Ensures at least one marker is visible after the key press. For example, with no
            // marker on and SelectedMarker 2, slot 1 is switched on.
            if (!m_helper.IsAnyMarkerOn)
            {
                // turn on the selected marker
                m_markerStateArray[m_SelectedMarker.Value - 1].Value = true;
            }

            // Points the active function at the selected marker's X parameter, so the knob and
            // step keys edit that marker's frequency.
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
            if (m_ViewSelect.Value.Equals(ViewSelect.SPECTROGRAM))
            {
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.TRACE_2;
            }

            // Pushes the selected marker number back to the graph, so the graph highlights the
            // same marker as the parameter.
            SyncPanelsToDataObjects();
        }
        //------------------------------------------------------------------------
        //	HKey
        //------------------------------------------------------------------------
        public void MarkerFunctionHKeyPressed()
        {
            m_measView.PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(MarkerFunctionPanel)));

            // Same rule as the marker key: if every marker is off, the selected marker is turned
            // on.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                // turn on the selected marker
                m_markerStateArray[m_SelectedMarker.Value - 1].Value = true;
            }

            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
            // Unlike the marker key, this always moves the selected marker to TRACE_2, whatever
            // the view selection is.
            m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.TRACE_2;

            SyncPanelsToDataObjects();
        }
        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        public void PeakSearchHKeyPressed()
        {
            int buttonID_NextRight = 59013;
            int buttonID_NextLeft = 59014;
            int buttonID_MinSearch = 59017;	// Min Search
            int buttonID_PkToPkSearch = 59019;	// Pk-Pk Search  


            int buttonID_MarkerDelta = 59015;				// Marker Delta
            int buttonID_MarkerDeltaPair = 59016; // Marker Delta Pair


            int buttonID_NextLower = 59018;	// Next Lower
            // An ID of 0 is passed for Noise Floor Search, and further down a null handler is
            // passed for Marker Delta Pair.
            int buttonID_NoiseFloorSearch = 0;	// Noise Floor Search

            // The Object array is positional: eight button IDs, then seven handlers in a different
            // order from the IDs, then the pk-pk availability flag. Reordering the entries would
            // pair handlers with the wrong keys.
            m_measView.PanelBase.SetContext(
                    new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo),
                    new Object[]{   buttonID_NextRight,	// softkey for Next Right 
                        buttonID_NextLeft,	// softkey for Next Left 
                        buttonID_MarkerDelta,	// softkey for Marker Delta
                        buttonID_MarkerDeltaPair, // softkey for Marker Delta Pair                        
                        buttonID_MinSearch,	// softkey for Min
                        buttonID_NoiseFloorSearch,	// softkey for Noise Floor
                        buttonID_NextLower,	// softkey for Next Lower 
                        buttonID_PkToPkSearch,	// softkey for PK-PK Search
                        new EventHandler(OnNextLower_Button), // event handler for NextLower method
                        new EventHandler(OnNextRight_Button), // event handler for Next Right method
                        new EventHandler(OnNextLeft_Button), // event handler for Next Left method
                        new EventHandler(OnMarkerDelta_Button), // event handler for Marker Delta method
                        null, // event handler for Marker Delta Pair method
                        new EventHandler(OnPkToPkSearch_Button), // event handler for Pk to Pk method
                        new EventHandler(OnMinSearch_Button), // event handler for Min Search method
                        true,	// isAvailPKPKSerch
                     }));

            if (m_ViewSelect.Value.Equals(ViewSelect.SPECTROGRAM))
            {
                m_markerTraceArray[m_SelectedMarker.Value - 1].Value = MarkerTrace.TRACE_2;
            }

            // The data handler receives the 1-based marker number, as it does in every button
            // handler below. The peak search runs right after the panel opens.
            m_dataHandler.MarkerMax(m_SelectedMarker.Value);
            SyncPanelsToDataObjects();
        }

        #endregion HardKey Handling

        #region MarkerHandling
        //------------------------------------------------------------------------
        //	Draws markers in designated windows.
        //------------------------------------------------------------------------
        private void DoMarkerRefresh()
        {
            // Every write of marker state to the graph happens under SyncRoot. If an exception is
            // thrown inside, the lock statement releases SyncRoot as the exception leaves.
            lock (DataObject.SyncRoot)
            {
                // Slot of the selected marker. The readout formatting below uses this slot, while
                // the outer loop uses i for each marker.
                int index = m_SelectedMarker.Value - 1;

                // first create the marker based on the traces we are writing to
                for (int i = 0; i < m_markerStateArray.Size; i++)
                {
                    // grap the display based on the trace
                    GTC.DisplayBase display = m_Graphs[(int)(MarkerTrace)m_markerTraceArray[i].Value];

                    // Only NORMAL and DELTA set a mode here. A marker that is on with any other
                    // type keeps whatever mode the graph already had.
                    if (m_markerStateArray[i].Value == true)
                    {
                        #region turn marker on and set mode

                        // based on marker type I need to setup the marker mode
                        if (m_helper.GetMarkerType(i) == MarkerDepInfos.MarkerType.NORMAL)
                        {
                            display.Markers[i].Mode = MarkerMode.MODE_NORMAL;
                        }
                        else if (m_helper.GetMarkerType(i) == MarkerDepInfos.MarkerType.DELTA)
                        {
                            display.Markers[i].Mode = MarkerMode.MODE_DELTA;
                            // The reference is a 1-based marker number taken from the helper and
                            // is passed to the graph unchanged.
                            display.Markers[i].RefNumber = m_helper.GetMarkerReference(i);
                            display.Markers[i].Mode = MarkerMode.MODE_DELTA;
                        }

                        #endregion turn marker on and set mode

                        #region set the marker function types

                        // Band-function wings are drawn only for markers on TRACE_2, and they are
                        // set on m_spectralGraph directly rather than on the display looked up for
                        // the marker.
                        if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.TRACE_2)
                        {
                            #region Rf Spectrum

                            if (m_dataHandler.GetMarkerFunctionType(i) == MarkerFunctionType.OFF)
                            {
                                this.m_spectralGraph.Markers[i].WidthVisible = false;
                            }
                            else
                            {
                                switch (m_dataHandler.GetMarkerFunctionType(i))
                                {
                                    // Density draws short wings (WingFullHeight false), while
                                    // power and power density draw full-height wings. All three
                                    // take their width from GetBandSpan.
                                    case MarkerFunctionType.BAND_FUNCTION_DENSITY:
                                        this.m_spectralGraph.Markers[i].WidthVisible = true;
                                        this.m_spectralGraph.Markers[i].WingFullHeight = false;
                                        this.m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;

                                    case MarkerFunctionType.BAND_FUNCTION_POWER:
                                        this.m_spectralGraph.Markers[i].WidthVisible = true;
                                        this.m_spectralGraph.Markers[i].WingFullHeight = true;
                                        this.m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;

                                    case MarkerFunctionType.BAND_FUNCTION_POWER_DENSITY:
                                        this.m_spectralGraph.Markers[i].WidthVisible = true;
                                        this.m_spectralGraph.Markers[i].WingFullHeight = true;
                                        this.m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                        break;

                                    // An unrecognised function type aborts the whole refresh, so
                                    // the remaining markers and the redraw are skipped for this
                                    // pass.
                                    default:
                                        throw new Exception("Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
                                }
                            }
                            #endregion
                        }

                        #endregion set the marker function types

                        #region format the read outs

                        // Text appended to the Y readout. It stays empty if the function is OFF
                        // and the marker type is neither NORMAL nor DELTA.
                        string Unit = "";

                        if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.TRACE_2)
                        {
                            #region Rf Spectrum

                            // The unit follows the selected marker's function and type, not marker
                            // i. For example, OFF with a DELTA marker gives "dB", and
                            // BAND_FUNCTION_POWER gives "dBm".
                            switch (m_dataHandler.GetMarkerFunctionType(index))
                            {
                                case MarkerFunctionType.BAND_FUNCTION_DENSITY:
                                    this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.MODE_DENSITY;
                                    Unit = "dBm/Hz";
                                    break;

                                case MarkerFunctionType.BAND_FUNCTION_POWER:
                                    this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.MODE_POWER;
                                    Unit = "dBm";
                                    break;

                                case MarkerFunctionType.BAND_FUNCTION_POWER_DENSITY:
                                    this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.MODE_POWER_DENSITY;
                                    Unit = "dBm/Hz";
                                    break;

                                case MarkerFunctionType.OFF:
                                    this.m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                                    m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.MODE_OFF;
                                    if (m_markerTypeArray[index].Value.Equals(MarkerDepInfos.MarkerType.NORMAL))
                                    {
                                        Unit = "dBm";
                                    }
                                    else if (m_markerTypeArray[index].Value.Equals(MarkerDepInfos.MarkerType.DELTA))
                                    {
                                        Unit = "dB";
                                    }
                                    break;

                                default:
                                    throw new Exception("Transmit Analysis MarkerHandler: Unsupported Marker Function Type is specified");
                            }
                            this.m_spectralGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[index].Value;
                            // The formatted Y value and the unit are joined with no separator
                            // added here.
                            this.m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerYArray[m_SelectedMarker.Value - 1].FormattedValue + Unit;
                            #endregion
                        }
                        // Every marker is positioned by rounding its point index.
                        display.Markers[i].XIndex = (int)Math.Round(m_dataHandler.GetMarkerXIndex(i));
                        #endregion format the read outs

                        // now set the marker position
                        display.Markers[i].Y = m_helper.GetMarkerAbsYPosition(i);
                        display.Markers[i].TraceData = display.Traces[0]; // trace is ignored
                    }
                    else
                    {
                        // A marker that is off gets MODE_OFF on the display chosen by its trace.
                        display.Markers[i].Mode = MarkerMode.MODE_OFF;
                    }
                }

                // now do the marker readout updates
                if (m_helper.IsAnyMarkerOn)
                {
                    for (int i = 0; i < m_markerStateArray.Size; i++)
                    {
                        GTC.DisplayBase display = m_Graphs[(int)(MarkerTrace)m_markerTraceArray[i].Value];

                        if (display.Markers[index].Mode != MarkerMode.MODE_OFF)
                        {
                            display.MarkerReadOut.Visible = true;
                            display.MarkerReadOut.FirstLineText.Value = m_markerXArray[index].Value;
                            display.MarkerReadOut.SecondLineText.Value = m_markerYArray[index].Value;
                        }
                        else
                        {
                            display.MarkerReadOut.Visible = false;
                        }
                    }
                }
            }

            // now loop through all graphs and redraw
            for (int i = 0; i < m_Graphs.Length; i++)
            {
                ((GTCDrawEngineAdapter)m_Graphs[i]).Invalidate(false);
            }

            // Sync the SoftPanel to the DataObjects, their current values.
            SyncPanelsToDataObjects();
        }

        //------------------------------------------------------------------------
        //	Sync the current DataObject values to the display.
        //------------------------------------------------------------------------
        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                // The 1-based number is passed to the graph as is.
                // RfSpectrumGraph_SelectMarkerNumChanged reads it back the same way.
                m_Graphs[(int)MarkerTrace.TRACE_2].SelectedMarker = m_SelectedMarker.Value;

            }
        }
        #endregion MarkerHandling

        #region Event Handler
        //------------------------------------------------------------------------
        //		Called when the markers should be refreshed directly from a trace data.
        //	This method is directly connect to the trace data refresh event
        //------------------------------------------------------------------------
        private void TraceRefreshed(object sender, EventArgs e)
        {
            // Every trace update rebuilds every marker, so marker Y values and wings follow the
            // newest data.
            DoMarkerRefresh();
        }
        //------------------------------------------------------------------------
        private void MarkerTraceChanged(object sender, EventArgs e)
        {
            // let us do some setup based on the marker trace position
            IEnumParameter traceParam = (IEnumParameter)sender;
            int index = this.m_markerTraceArray.FindIndex(traceParam);
            // The setup below acts on the selected marker's slot, not on the slot whose trace
            // changed.
            int selectedMarker = m_SelectedMarker.Value - 1;

            // if rf spectrum and spectrogram trace is selected, we need to setup all of the markers
            MarkerTrace trace = (MarkerTrace)traceParam.Value;
            // Only a change to TRACE_2 reconfigures the X parameter. For any other trace, only the
            // active function is re-pointed.
            if (trace == MarkerTrace.TRACE_2)
            {
                // first of all, update the marker selection on the new graph - yep - this is how it needs to be done
                this.m_Graphs[(int)MarkerTrace.TRACE_2].SelectedMarker = m_SelectedMarker.Value;

                // Frequency step per trace point is span divided by point count, which is then
                // scaled by the stored absolute X.
                double rfResolutionBW = (m_stopFrequency.Value - m_startFrequency.Value) / m_rfSpectrumTrace.Value.Length;
                m_markerXArray[selectedMarker].StepProvider = m_RfSpectrumStepProvider;
                m_markerXArray[selectedMarker].RpgProvider = m_RfSpectrumRpgProvider;
                // Example: start 1 GHz, stop 1.1 GHz and 1000 points give a step of 100 kHz. An
                // absolute X of 250 then gives 1 GHz + 25 MHz = 1.025 GHz.
                m_markerXArray[selectedMarker].Value = m_startFrequency.Value + rfResolutionBW * m_markerAbsXArray[selectedMarker].Value;
                m_markerXArray[selectedMarker].FormattedValueSuffix = "Hz";
            }

            // need to sync the soft callback object stuff here
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }
        //------------------------------------------------------------------------
        private void MarkerStateChanged(object sender, EventArgs e)
        {
            // when the marker state has changed and has been turned off we need to remove
            // it from all of the displays.
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                // Scans every marker rather than only the sender. Each marker that is off is
                // hidden on both graph slots, while turning a marker on is left to the next
                // DoMarkerRefresh.
                if (m_markerStateArray[i].Value == false)
                {
                    for (int j = 0; j < m_Graphs.Length; j++)
                    {
                        m_Graphs[j].Markers[i].Mode = MarkerMode.MODE_OFF;
                    }
                }
            }
        }
        private void RfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // The graph is the source here: its selected number is copied into the parameter, and
            // the active function then follows the new marker's X.
            m_SelectedMarker.Value = m_Graphs[(int)MarkerTrace.TRACE_2].SelectedMarker;

            // need to sync the soft callback object stuff here
            m_measView.ActiveFunction.SelectedObject = m_markerXArray[m_SelectedMarker.Value - 1];
        }

        private void RfSpectrumGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            m_SelectedMarker.Value = m_Graphs[(int)MarkerTrace.TRACE_2].SelectedMarker;
            int index = m_SelectedMarker.Value - 1;

            // Dragging a normal marker sets both of its values from the graph: X from the point
            // index and Y from the trace sample there. With the example above, index 500 gives
            // 1.05 GHz. The index must lie inside the trace, or the sample lookup fails.
            if (((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value) == MarkerDepInfos.MarkerType.NORMAL)
            {
                // Update the X value to match
                int xposition = this.m_Graphs[(int)MarkerTrace.TRACE_2].Markers[index].XIndex;
                double rfStep = (m_stopFrequency.Value - m_startFrequency.Value) / m_rfSpectrumTrace.Value.Length;
                m_markerXArray[index].Value = xposition * rfStep + m_startFrequency.Value;
                m_markerYArray[index].Value = m_rfSpectrumTrace.Value[xposition];
            }
            else if (((MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value) == MarkerDepInfos.MarkerType.DELTA)
            {
                // First get the X value from the reference marker
                int referenceNumber = m_helper.GetMarkerReference(index) - 1;

                // A delta marker's X parameter holds its offset from the reference. For example, a
                // reference at absolute X 300 and a delta value of 50 place the delta marker at
                // 350.
                m_helper.SetMarkerAbsXPosition(index, m_helper.GetMarkerAbsXPosition(referenceNumber) + this.m_markerXArray[index].Value);
            }
        }

        private void OnNextLower_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextLower(m_SelectedMarker.Value);
        }

        private void OnNextLeft_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextLeft(m_SelectedMarker.Value);
        }

        private void OnNextRight_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerNextRight(m_SelectedMarker.Value);

        }

        private void OnMarkerDelta_Button(object sender, EventArgs e)
        {
            // Changes only the selected marker's type. Its reference is left as it is, and the
            // graph shows the delta mode on the next DoMarkerRefresh.
            m_markerTypeArray[m_SelectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.DELTA;
        }

        private void OnPkToPkSearch_Button(object sender, EventArgs e)
        {
            // Like the other search buttons, this hands the 1-based selected marker number to the
            // data handler, which moves the marker.
            m_dataHandler.MarkerPkToPk(m_SelectedMarker.Value);
        }

        private void OnMinSearch_Button(object sender, EventArgs e)
        {
            m_dataHandler.MarkerMin(m_SelectedMarker.Value);
        }
        #endregion Events Handler
    }
}
