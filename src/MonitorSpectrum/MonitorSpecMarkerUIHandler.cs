/*
 * Connects the Monitor Spectrum measurement's marker parameters, held in a shared data dictionary,
 * to the spectral graph that draws the markers and shows their readout. The constructor binds the
 * graph's twelve markers to the first trace and gives them default reference numbers. It then
 * looks up the marker parameters by name and subscribes to the graph's marker selection and drag
 * events, which write back into those parameters through the marker data handler. UpdateMarkers
 * copies parameter state into the graph while holding the DataObject lock, builds the readout for
 * the selected marker, and then syncs the active function and the band adjust softkeys. The
 * hardkey methods switch the soft panel, turn on the selected marker if no marker is on, and point
 * the active function at that marker's X value.
 */
using System;
using System.ComponentModel;

// Windows forms and controls

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.CommonGUI;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SAPhysics;
using Agilent.SA.Measurements;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;

//Aliases for controls
using SASpectrumGraphControl = Agilent.SA.Spectrum.SpectralGraph;
using Steps;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Owns no marker values of its own, only references to shared parameters. The parameter arrays
    /// use 0-based indices, while the selected marker number and the graph's selection are 1-based.
    /// </summary>
    public class MonitorSpecMarkerUIHandler
    {
        #region PRIVATE_DATA

        /// <summary>
        /// Dictionary from which the constructor fetches every marker parameter by name.
        /// </summary>
        private IDataDictionary m_data;
        private MonitorSpecViewContainer m_monitorSpecViewContainer;
        /// <summary>
        /// Taken from the view container's spectrum result control. Marker drawing, the readout and
        /// both event subscriptions all go through this graph.
        /// </summary>
        private SpectralGraph m_spectralGraph;

        /// <summary>
        /// Its elements are the objects the active function is given, so SyncPanelsToDataObjects
        /// compares the active function's selection against them.
        /// </summary>
        private IFrequencyParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerYArray;
        /// <summary>
        /// Holds a 1-based marker number, and each use subtracts 1 before indexing an array: a
        /// value of 3 reads index 2.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        /// <summary>
        /// The numeric value of each enum is a 1-based trace number, which UpdateMarkers turns into
        /// a graph trace index.
        /// </summary>
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// For delta markers, holds the 1-based number of the marker they are relative to.
        /// </summary>
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;
        private IFrequencyParameter m_centerFrequency;
        private IFrequencyParameter m_span;
        private IEnumParameterArray m_markerFctnTypeArray;
        private SAListParameterArray<float> m_traceArray;
        private IDoubleParameterArray m_bandSpanArray;
        private IDoubleParameterArray m_bandLeftArray;
        private IDoubleParameterArray m_bandRightArray;

        /// <summary>
        /// Does the position, type and peak search work. It is cast from the constructor's helper
        /// argument, so any other MarkerDataHandlerBase subtype makes the constructor throw
        /// InvalidCastException.
        /// </summary>
        private MonitorSpectrumMarkerDataHandler m_dataHandler;

        #endregion

        /// <summary>
        /// The fields are set before ConnectEvents runs, so a graph event raised after subscription
        /// finds m_selectedMarker and m_dataHandler already in place.
        /// </summary>
        public MonitorSpecMarkerUIHandler(IDataDictionary dataContainer,
                                          MonitorSpecViewContainer parentMeasView,
                                          MarkerDataHandlerBase helper)
        {
            m_data = dataContainer;
            m_monitorSpecViewContainer = parentMeasView;
            m_spectralGraph = m_monitorSpecViewContainer.SpectrumResultControl.SpectralGraph;
            m_dataHandler = (MonitorSpectrumMarkerDataHandler)helper;

            // Assumes the graph has at least twelve markers and at least one trace.
            for (int i = 0; i < 12; i++)
            {
                // Define markers for Marker readout
                m_spectralGraph.Markers[i].TraceData = m_spectralGraph.Traces[0];
                // Marker Reference Number 1 is assigned to Marker 12. Marker Reference 2 is assigned to Marker 1 and so on.
                if (i != 11)
                {
                    // Marker 1 (i = 0) gets RefNumber 2, and Marker 11 (i = 10) gets 12. These are
                    // only defaults: UpdateMarkers overwrites RefNumber for every marker that is
                    // on and of Delta type.
                    m_spectralGraph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    // Marker 12
                    m_spectralGraph.Markers[i].RefNumber = 1;
                }
            }

            m_spectralGraph.IsCustomerMarker = true;
            // Starts in external format, which matches the function-off readout path.
            // UpdateMarkers switches this flag according to the selected marker's function.
            m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            
            // Each name must match the parameter name registered in the dictionary, or SafeGet
            // will not return the intended parameter.
            m_markerXArray = m_data.SafeGet<IFrequencyParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            m_markerFctnTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType);
            m_traceArray = m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            m_bandSpanArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan);
            m_bandRightArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandRight);
            m_bandLeftArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandLeft);

            // Subscription comes last, after every field the handlers use has been assigned.
            ConnectEvents();
        }
        private void ConnectEvents()
        {
            m_spectralGraph.SelectMarkerNumChanged += new System.EventHandler(this.SpectralGraph_SelectMarkerNumChanged);
            m_spectralGraph.SelectMarkerXChanged += new System.EventHandler(this.SpectralGraph_SelectMarkerXChanged);
        }

        /// <summary>
        /// Removing a handler with a new delegate instance works because delegates are compared by
        /// target and method. Call this before dropping the handler so the graph stops calling into
        /// it.
        /// </summary>
        internal void DisconnectEvents()
        {
            m_spectralGraph.SelectMarkerNumChanged -= new System.EventHandler(this.SpectralGraph_SelectMarkerNumChanged);
            m_spectralGraph.SelectMarkerXChanged -= new System.EventHandler(this.SpectralGraph_SelectMarkerXChanged);
        }

        internal void DisposePanels()
        {
        }

        /// <summary>
        /// The constructed activation info selects the marker panel and its softkey layout. The
        /// steps after SetContext make sure a marker is visible and can be edited.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            m_monitorSpecViewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo),
                                                       new int[] { (int)StandardSoftkeyEnum.MarkerControl,
                                                                    (int)AnalyzerUnitSoftkeyEnum.MarkerOn,
                                                                    (int)AnalyzerUnitSoftkeyEnum.MarkerOn,
                                                                    (int)AnalyzerUnitSoftkeyEnum.MarkerOn,
                                                                    (int)AnalyzerUnitSoftkeyEnum.MarkerAllOff,
                                                                    (int)StandardSoftkeyEnum.Hardkey},
                                                       new int[] { (int)AnalyzerUnitSoftkeyEnum.AllFunctionsOff },
                                                       new int[] { (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTable},
                                                       new int[] { (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace,
                                                                   (int)AnalyzerUnitSoftkeyEnum.MarkerTrace},
                                                       typeof(MarkerTracePanelInfo),
                                                       true,
                                                       (int)AnalyzerUnitSoftkeyEnum.MarkerProperties));

            // If every marker is off, the selected marker is switched on so that pressing the key
            // always shows a marker. The active function then edits that marker's X frequency.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
            m_monitorSpecViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        public void MarkerFunctionHKeyPressed()
        {
            // Mkr Fctn Panel:
            m_monitorSpecViewContainer.PanelBase.SetContext(new Application.SoftPanelActivationInfo(typeof(SpecMarkerFunctionPanelInfo)));
            // Same rule as MarkerHKeyPressed: turn on the selected marker if none is on, then
            // focus its X value.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
            m_monitorSpecViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        public void PeakSearchHKeyPressed()
        {
            // Passes the 1-based marker number, whereas the handler's Get/Set calls in this class
            // take 0-based indices.
            m_dataHandler.PeakSearch(m_selectedMarker.Value);
        }

        private void SpectralGraph_SelectMarkerNumChanged(object sender, System.EventArgs e)
        {
            // Copied without offset because both the graph and the parameter use 1-based marker
            // numbers.
            m_selectedMarker.Value = m_spectralGraph.SelectedMarker;
        }


        private void  SpectralGraph_SelectMarkerXChanged(object sender, System.EventArgs e)
        {
		    // Reads the graph from the sender rather than from the field. The 1-based selection
		    // becomes a 0-based index before it reaches the handler.
		    SpectralGraph spectralGraph = (SpectralGraph)sender;
            int markerIndex = spectralGraph.SelectedMarker - 1;

            m_dataHandler.SetMarkerAbsXPosition(markerIndex, spectralGraph.SelectedMarkerData.X);

        }

        /// <summary>
        /// Holds the DataObject lock while reading the parameters, so the values used for drawing
        /// come from one consistent state. The repaint and the panel sync happen after the lock is
        /// released.
        /// </summary>
        public void UpdateMarkers()
        {
            lock (DataObject.SyncRoot)
            {
                // Markers
                //--------
                for (int i = 0; i < 12; i++)
                {
                    // A marker that is on gets its mode, band width display, position and trace
                    // set. A marker that is off only gets Mode Off and keeps its other graph
                    // properties.
                    if (m_markerStateArray[i].Value)
                    {
                        // A marker type other than Normal or Delta leaves the mode as it was.
                        if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Normal)
                        {
                            m_spectralGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Normal;
                        }
                        else if (m_dataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta)
                        {
                            // Overrides the constructor's default reference number with the
                            // handler's reference, so the delta marker is drawn against the right
                            // marker.
                            m_spectralGraph.Markers[i].RefNumber = m_dataHandler.GetMarkerReference(i);
                            m_spectralGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Delta;
                        }

                        // The function type decides the band wings. Noise and adjacent channel
                        // power use full-height wings, band power uses shorter wings, and Off
                        // hides them. Any other value throws; the lock statement still releases
                        // the lock, but the later markers, the readout and the repaint are
                        // skipped.
                        switch (m_dataHandler.GetMarkerFunctionType(i))
                        {
                            case MarkerFunctionType.Off:
                                m_spectralGraph.Markers[i].WidthVisible = false;
                                break;

                            case MarkerFunctionType.BandPower:
                                m_spectralGraph.Markers[i].WidthVisible = true;
                                m_spectralGraph.Markers[i].WingFullHeight = false;
                                m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                break;

                            case MarkerFunctionType.Noise:
                                m_spectralGraph.Markers[i].WidthVisible = true;
                                m_spectralGraph.Markers[i].WingFullHeight = true;
                                m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                break;

                            case MarkerFunctionType.AdjacentChannelPower:
                                m_spectralGraph.Markers[i].WidthVisible = true;
                                m_spectralGraph.Markers[i].WingFullHeight = true;
                                m_spectralGraph.Markers[i].Width = m_dataHandler.GetBandSpan(i);
                                break;

                            default:
                                throw new Exception("MonitorSpec MarkerHandler: Unsupported Marker Function Type is specified");
                        }

                        // Positions come from the handler as absolute X and Y values, not from the
                        // raw parameter arrays.
                        m_spectralGraph.Markers[i].X = m_dataHandler.GetMarkerAbsXPosition(i);
                        m_spectralGraph.Markers[i].Y = m_dataHandler.GetMarkerAbsYPosition(i);

                        // Marker Trace selection to Marker Object
                         m_spectralGraph.Markers[i].TraceData = m_spectralGraph.Traces[(int)m_markerTraceArray[i].Value - 1];
                    }
                    else
                    {
                        // Marker is "Off"
                        m_spectralGraph.Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Off;
                    }
                }

                // EndInput runs only when no entry is being typed, so the periodic refresh does
                // not cut off a value the user is entering.
                if (!m_monitorSpecViewContainer.ActiveFunction.InputInProgress())
                {
                    m_monitorSpecViewContainer.ActiveFunction.EndInput();
                }

                // The readout is built from the selected marker whenever any marker is on.
                if (m_dataHandler.IsAnyMarkerOn)
                {
                    // one of the markers is on
                    int mkr = m_selectedMarker.Value - 1;
                    // Stays empty for the band functions, because only the Off case appends a unit
                    // to the text.
                    string mkrUnit = "";
                    // For band functions, the graph formats the second line itself according to
                    // BFMode. For Off, the code supplies a formatted string and a unit.
                    switch (m_dataHandler.GetMarkerFunctionType(mkr))
                    {
                        case MarkerFunctionType.BandPower:
                            m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                            m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.BandPower;
                            break;

                        case MarkerFunctionType.Noise:
                            m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                            m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.Noise;
                            break;

                        case MarkerFunctionType.AdjacentChannelPower:
                            m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                            m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.ACPower;
                            break;

                        case MarkerFunctionType.Off:
                            m_spectralGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                            m_spectralGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.Off;
                            // if marker is Absolute dBm ( Delta markers absolute dBm means the actual
                            // value of the marker when the marker function is OFF - even though
                            // it might be a Delta marker)
                            if (m_markerTypeArray[mkr].Value.Equals(MarkerDepInfos.MarkerType.Normal))
                            {
                                mkrUnit = "dBm";
                            }
                            else if (m_markerTypeArray[mkr].Value.Equals(MarkerDepInfos.MarkerType.Delta))
                            {
                                mkrUnit = "dB";
                                // Converts the 1-based reference to an index. For example, marker
                                // 3 as a delta relative to marker 1, whose function is BandPower,
                                // shows dB-Hz. A Noise reference keeps dB.
                                int rel = m_relativeToArray[mkr].Value - 1;
                                if (m_markerFctnTypeArray[rel].Value.Equals(MarkerFunctionType.BandPower) ||
                                    m_markerFctnTypeArray[rel].Value.Equals(MarkerFunctionType.AdjacentChannelPower))
                                {
                                    // ref is power or ACPower
                                    mkrUnit = "dB-Hz";
                                }
                            }
                            break;

                        default:
                            throw new Exception("MonitorSpec MarkerHandler: Unsupported Marker Function Type is specified");
                    }

                    // The first readout line always shows the selected marker's X value.
                    m_spectralGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[mkr].Value;
                        
                    // With the function off, the text is the formatted Y value followed by the
                    // unit, such as dBm or dB. Otherwise the raw Y value is passed and the graph
                    // formats it according to BFMode.
                    if (m_dataHandler.GetMarkerFunctionType(mkr) == MarkerFunctionType.Off)
                    {
                        // Update marker string with proper format from current Y
                        m_spectralGraph.MarkerReadOut.SecondLineText.FormatedString =
                                (m_markerYArray[mkr].FormattedValue) + mkrUnit;
                    }
                    else
                    {
                        // Update marker value from current Y
                        m_spectralGraph.MarkerReadOut.SecondLineText.Value =
                                m_markerYArray[m_selectedMarker.Value - 1].Value;
                    }
                }
            }

            // Display Change
            m_spectralGraph.Invalidate(false);

            // Runs after the lock is released; SyncPanelsToDataObjects takes the lock again
            // itself.
            SyncPanelsToDataObjects();
        }

        /// <summary>
        //    Sync dataobjects to Panels/softkeys whose data the 
        //    Panels use.  This
        //    method should be called from the Execute callback of
        //    input data/softkeys as well as when Preset is pressed.
        /// </summary>
        private void
        SyncPanelsToDataObjects()
        {
            // Moves the active function to the selected marker only when it is already showing
            // some marker's X. If it is editing any other parameter, it is left alone.
            lock (DataObject.SyncRoot)
            {
                // ActiveFunctionControl
                ActiveFunctionControl afc = m_monitorSpecViewContainer.ActiveFunction;
                if (afc != null)
                {
                    foreach (IParameter obj in m_markerXArray)
                    {
                        if (afc.SelectedObject != null && afc.SelectedObject.Equals(obj))
                        {
                            afc.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                            break;
                        }
                    }
                }
                // Marker number - update whether number or selected marker, b/c the graph widgets maintain their
                //  own selected marker and number & we need to keep the two in sync.
                m_spectralGraph.SelectedMarker = m_selectedMarker.Value;

                #region Marker Function Panel Stuff
                // BandWidth, Attanuation left, right softkeys
                int mkr = m_selectedMarker.Value - 1;
                // Only the band adjust panel is touched: its Left and Right softkeys show the
                // selected marker's band edges. ApplyProperties is needed for the new DataText to
                // appear.
                SoftPanelInfo panelInfo = m_monitorSpecViewContainer.PanelBase.CurrentContextInfo;
                if (panelInfo != null)
                {
                    if (panelInfo.Name == (typeof(SpecBandAdjustPanelInfo).Name))
                    {
                        ISoftKeyInfo left = panelInfo.CurrentSoftkeyInfo((int)StandardSoftkeyEnum.Left);
                        if (left != null)
                        {
                            left.DataText = m_bandLeftArray[mkr].FormattedValue;
                            left.ApplyProperties();
                        }
                        ISoftKeyInfo right = panelInfo.CurrentSoftkeyInfo((int)StandardSoftkeyEnum.Right);
                        if (right != null)
                        {
                            right.DataText = m_bandRightArray[mkr].FormattedValue;
                            right.ApplyProperties();
                        }
                    }
                }

                #endregion
            }
        }
        #region SoftKey methods

        /// <summary>
        /// Turns every marker off through the data handler rather than by writing the state array
        /// here.
        /// </summary>
        private void AllMarkerOff_Click(object sender, System.EventArgs e)
        {
            // all markers off from panel
            m_dataHandler.MarkerAllOff();
        }

        #endregion

    }

}
