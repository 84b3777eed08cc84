/*
 * Drives the marker display of the PFER graphs from marker parameters held in the measurement's
 * data dictionary. The constructor fetches those parameters, subscribes to changes of the selected
 * marker and of each of the 12 markers' trace and on/off state, and prepares every graph's readout
 * and marker chain. UpdateMarkers redraws all 12 markers: each marker appears only on the graph
 * mapped to its trace, with readout text computed from PferMarkerDataHandler values. Change
 * handlers and peak searches are deferred through ControlsHelper.SafeBeginInvoke on the view
 * container. Most paths end by pointing the active function at the selected marker's X value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.GpsaData;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Application;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using MarkerMode = Agilent.SA.Graph.MarkerMode;

namespace Agilent.SA.Measurements.GmskPfer
{
    /// <summary>
    /// Event data that carries a single refresh-kind string, fixed at construction and read through
    /// RefreshType.
    /// </summary>
    [DesignerCategory("")]
    public class RefreshEventArgs : EventArgs
    {
        private string _refreshType;
        public string RefreshType => _refreshType;

        public RefreshEventArgs(string type)
        {
            _refreshType = type;
        }
    }

    public class PferMarkerUIHandler
    {
        private IDataDictionary m_data;
        private PferMeas m_theMeas;
        private PferViewContainer m_viewContainer;
        private PferMarkerDataHandler m_dataHandler;

        /// <summary>
        /// Maps a MarkerTrace value to the DisplayBase graph that plots that trace; this is the
        /// view container's own table object, and every lookup of a marker's graph by its trace
        /// goes through it.
        /// </summary>
        private Hashtable m_graphToMarkerTable;
        private Hashtable m_platform;

        /// <summary>
        /// Per-marker parameter arrays are indexed 0 to 11, while SelectedMarker holds a 1-based
        /// marker number, which is why `Value - 1` recurs throughout.
        /// </summary>
        private IDoubleParameterArray m_markerX;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerType;
        private IEnumParameterArray m_markerTrace;
        private IIntParameterArray m_referenceTo;
        private IBooleanParameterArray m_markerState;
        private IBooleanParameter m_markerCoupling;
        private SAListParameterArray<double> m_traceArray;

        private IEnumParameter m_viewSwitch;

        public PferMarkerUIHandler(PferMeas theMeas, PferViewContainer viewContainer, PferMarkerDataHandler dataHandler)
        {
            m_theMeas = theMeas;
            m_viewContainer = viewContainer;
            m_graphToMarkerTable = viewContainer.GraphToMarkerTable;
            m_data = m_theMeas.DataDictionary;
            m_platform = (Hashtable)m_data["PlatformDatabase"];
            m_dataHandler = dataHandler;

            // Order matters here: the parameters must be fetched before InitializeEvents
            // subscribes to them, and the graphs are prepared last.
            InitializeDataObjects();
            CreateSoftPanels();
            InitializeEvents(theMeas);
            InitializeGraphs();
        }


        private void InitializeDataObjects()
        {
            m_markerX = (IDoubleParameterArray)m_data.SafeGet("MarkerXValue");
            m_selectedMarker = (IIntParameter)m_data.SafeGet("SelectedMarker");
            m_markerType = (IEnumParameterArray)m_data.SafeGet("MarkerTypeEnum");
            m_markerTrace = (IEnumParameterArray)m_data.SafeGet("MarkerTraceEnum");
            m_referenceTo = (IIntParameterArray)m_data.SafeGet("ReferenceTo");
            m_markerState = (IBooleanParameterArray)m_data.SafeGet("MarkerState");
            m_markerCoupling = (IBooleanParameter)m_data.SafeGet("CoupleMarkers");
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");

            m_viewSwitch = (IEnumParameter)m_data.SafeGet("Current View");
        }

        private void CreateSoftPanels()
        {
        }

        private void InitializeEvents(PferMeas theMeas)
        {
            m_viewContainer.EventConnectionManager.Add(
                m_selectedMarker,
                new EventHandler(SelectedMarker_ValueChanged));
            // One shared handler instance per event kind is registered for all 12 markers, so a
            // handler cannot assume which marker changed.
            EventHandler markerTraceValueChanged = new EventHandler(MarkerTrace_ValueChanged);
            EventHandler markerStateValueChanged = new EventHandler(MarkerState_ValueChanged);
            for (int ix = 0; ix < 12; ix++)
            {
                m_viewContainer.EventConnectionManager.Add(
               m_markerTrace[ix],
               markerTraceValueChanged);

                m_viewContainer.EventConnectionManager.Add(
               m_markerState[ix],
               markerStateValueChanged);
            }
        }

        private void InitializeGraphs()
        {
            foreach (DictionaryEntry dEntry in m_graphToMarkerTable)
            {
                DisplayBase theGraph = (DisplayBase)dEntry.Value;
                // Turned on so the three readout lines show the FormatedString text that
                // UpdateIndexedMarker writes.
                theGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
                theGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
                theGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;
                theGraph.IsCustomerMarker = true;

                for (int jx = 0; jx < 12; ++jx)
                {
                    ((BasicMarker)theGraph.Markers[jx]).TraceData = theGraph.Traces[0];

                    // Chains the default references: marker index jx refers to display number jx +
                    // 2, which is the next marker, and the last one wraps around; Mkr1 (jx 0) gets
                    // 2 and Mkr12 (jx 11) gets 1.
                    if (jx != 12 - 1)
                        theGraph.Markers[jx].RefNumber = jx + 2;
                    else
                        theGraph.Markers[jx].RefNumber = 1;
                }
            }
        }

        public void MarkerHKeyPressed()
        {
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), new object[]
            {
                new int[] { 14533, 14538, 14538, 14538, 14545, 14546 },
                new int[] { 14542 },
                new int[] { 14517, 14517, 14517, 14517, 14517, 14517, 14517, 14517, 14517, 14517, 14517, 14517, 14517 },
                new int[] { 14543, 14543, 14543, 14543, 14543, 14543, 14543, 14543, 14543, 14543, 14543, 14543, 14543 },
                typeof(MarkerTracePanelInfo),
                true,
                14544
            }));

            // When every marker is off, pressing Marker turns on the selected marker, first
            // swapping its trace for the view's default if the current trace does not belong to
            // this view; with any marker already on, it only resyncs the active function.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                if (!IsMarkerTraceValidForView())
                {
                    m_markerTrace[m_selectedMarker.Value - 1].Value = ViewToDefaultMarkerTrace();
                }
                m_markerState[m_selectedMarker.Value - 1].Value = true;
            }

            SyncAllFpInputAndDisplay();
        }

        public void PeakSearchHKeyPressed()
        {
            // Passes the 1-based selected marker number straight to OnMarkerMax.
            OnMarkerMax(m_selectedMarker.Value);
        }

        private void AllMarkerOff_Click(object sender, EventArgs e)
        {
            m_dataHandler.MarkerAllOff();
        }

        private MarkerTrace GetTraceSelected()
        {
            MarkerTrace theTrace = (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value;
            return theTrace;
        }

        /// <summary>
        /// The Envelope view accepts only Result_I_Ref; every other view accepts I, Q or Measured,
        /// so Result_I_Ref is invalid there.
        /// </summary>
        private bool IsMarkerTraceValidForView()
        {
            MarkerTrace theTrace = GetTraceSelected();

            if ((ViewSelect)m_viewSwitch.Value == ViewSelect.Envelope)
            {
                if (theTrace == MarkerTrace.Result_I_Ref)
                    return true;
                else
                    return false;
            }

            if (theTrace == MarkerTrace.I || theTrace == MarkerTrace.Q || theTrace == MarkerTrace.Measured)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Counterpart of IsMarkerTraceValidForView: returns the trace that check accepts first for
        /// the current view.
        /// </summary>
        private MarkerTrace ViewToDefaultMarkerTrace()
        {
            if ((ViewSelect)m_viewSwitch.Value == ViewSelect.Envelope)
                return MarkerTrace.Result_I_Ref;
            else
                return MarkerTrace.I;
        }

        private void SetActiveFunction()
        {
            // Front-panel entry then edits the selected marker's X parameter; with SelectedMarker
            // 3 it targets m_markerX[2].
            m_viewContainer.ActiveFunction.SelectedObject = m_markerX[m_selectedMarker.Value - 1];
        }

        private void RefreshGraphs()
        {
            foreach (DictionaryEntry dEntry in m_graphToMarkerTable)
            {
                // refresh non-current graphs as well, to get updated marker readout text
                ((DisplayBase)dEntry.Value).Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.Overlay);
            }
        }

        private void SyncAllFpInputAndDisplay()
        {
            SetActiveFunction();
        }

        #region Event Handler
        #region PFER Refresh Markers
        /// <summary>
        /// Updates each of the 12 markers before a single overlay refresh of all graphs, so
        /// readouts on every graph are redrawn once per call.
        /// </summary>
        public void UpdateMarkers()
        {
            for (int i = 0; i < 12; ++i)
            {
                UpdateIndexedMarker(i);
            }
            RefreshGraphs();
        }

        /// <summary>
        /// Shows the marker at index on the graph mapped to its trace and hides it on every other
        /// graph; a REF_ONLY marker is hidden on all graphs. Constellation graphs get polar
        /// positions and a three-line readout, while other graphs get an X index and a two-line
        /// readout. Only the selected marker writes readout text.
        /// </summary>
        protected virtual void UpdateIndexedMarker(int index)
        {
            MarkerTrace curTrace = (MarkerTrace)m_markerTrace[index].Value;
            // A Hashtable lookup returns null when the trace has no graph in the table.
            DisplayBase currentDb = (DisplayBase)m_graphToMarkerTable[curTrace];
            bool refOnly = m_markerType[index].Value.Equals(MarkerDepInfos.MarkerType.REF_ONLY);

            // Update the marker for all graphs
            foreach (DictionaryEntry dEntry in m_graphToMarkerTable)
            {
                DisplayBase db = (DisplayBase)dEntry.Value;
                if (!(db.Equals(currentDb)) || refOnly)
                {
                    // turn off the marker on the non-current plots
                    db.Markers[index].Mode = MarkerMode.Off;
                    db.Invalidate(false);
                }
            }
            // Early return to avoid NULL pointer exception
            if (refOnly) return;

            int displayMarkerNum = index + 1;

            if (currentDb is ConstellationGraph)
            {
                // The data handler's selected marker is 1-based, so it is converted to the same
                // 0-based form as index.
                int selMarker = m_dataHandler.GetSelectedMarker() - 1;
                double posX, posY, symIndex;
                double deltaSymbol = 0;

                if (index == selMarker)
                {
                    string leadString, xValStr, yValStr;
                    if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.NORMAL)
                    {
                        currentDb.Markers[index].Mode = MarkerMode.PolarMarker;
                        symIndex = m_dataHandler.GetMarkerSymbolIndex(index);
                        posX = m_dataHandler.GetMarkerComplexReal(index);
                        posY = m_dataHandler.GetMarkerComplexImag(index);
                        leadString = "Mkr" + displayMarkerNum.ToString() + " ";
                    }
                    else
                    {
                        currentDb.Markers[index].Mode = MarkerMode.PolarDeltaMarker;
                        symIndex = m_dataHandler.GetMarkerSymbolIndex(index);
                        int refIndex = m_dataHandler.GetMarkerReference(index) - 1;
                        double refSymbolIndex = m_dataHandler.GetMarkerSymbolIndex(refIndex);
                        // The delta readout uses the symbol distance to the reference marker: a
                        // marker at symbol 10 whose reference sits at 4 gives 6.
                        deltaSymbol = symIndex - refSymbolIndex;
                        // When the pair is not valid for a delta, both coordinates become NaN and
                        // the readout shows "---".
                        if (m_dataHandler.IsDeltaMarkerValid(index, refIndex))
                        {
                            posX = m_dataHandler.GetMarkerComplexReal(index) - m_dataHandler.GetMarkerComplexReal(refIndex);
                            posY = m_dataHandler.GetMarkerComplexImag(index) - m_dataHandler.GetMarkerComplexImag(refIndex);
                        }
                        else
                        {
                            posX = double.NaN;
                            posY = double.NaN;
                        }
                        leadString = "Δ" + "Mkr" + displayMarkerNum.ToString() + " ";
                    }

                    GetMarkerReadoutTextPolar(index, posX, posY, symIndex, deltaSymbol, out xValStr, out yValStr, out string symIndexStr);
                    // The plotted point uses this marker's own complex value even in delta mode;
                    // only the readout is relative.
                    UpdatePolarMarkerPosition(index, symIndex, currentDb);

                    currentDb.MarkerReadOut.FirstLineText.FormatedString = leadString + symIndexStr + " " + "bits";
                    currentDb.MarkerReadOut.SecondLineText.FormatedString = "X: " + xValStr;
                    currentDb.MarkerReadOut.ThirdLineText.FormatedString = "Y: " + yValStr;
                }
                else
                {
                    // A non-selected marker that is the selected marker's reference is shown again
                    // only if it is NORMAL; any other non-selected marker just has its position
                    // refreshed, with no change to its mode.
                    if (index == m_dataHandler.GetMarkerReference(selMarker) - 1)
                    {
                        if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.NORMAL)
                        {
                            currentDb.Markers[index].Mode = MarkerMode.PolarMarker;
                            symIndex = m_dataHandler.GetMarkerSymbolIndex(index);
                            UpdatePolarMarkerPosition(index, symIndex, currentDb);
                        }
                    }
                    else
                    {
                        symIndex = m_dataHandler.GetMarkerSymbolIndex(index);
                        UpdatePolarMarkerPosition(index, symIndex, currentDb);
                    }
                }
            }
            else
            {
                // The data handler's X index is cast to int, which truncates any fraction.
                currentDb.Markers[index].XIndex = (int)m_dataHandler.GetMarkerXIndex(index);
                double symbolIndex, yVal;
                string leadString;
                int selectedMarker = m_dataHandler.GetSelectedMarker() - 1;

                if (index == selectedMarker)
                {
                    string symbolValStr, phaseOrPowerValStr, unit;
                    if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.NORMAL)
                    {
                        currentDb.Markers[index].Mode = MarkerMode.Marker;
                        symbolIndex = m_dataHandler.GetMarkerSymbolIndex(index);
                        leadString = "Mkr" + displayMarkerNum.ToString() + " ";
                    }
                    else
                    {
                        currentDb.Markers[index].Mode = MarkerMode.DeltaMarker;
                        int refIndex = m_dataHandler.GetMarkerReference(index) - 1;
                        // In delta mode, X is the symbol difference to the reference marker.
                        symbolIndex = m_dataHandler.GetMarkerSymbolIndex(index) - m_dataHandler.GetMarkerSymbolIndex(refIndex);
                        leadString = "Δ" + "Mkr" + displayMarkerNum.ToString() + " ";
                    }

                    yVal = m_dataHandler.GetAnnotationYValue(index);
                    // This call must follow the Mode assignment above, because
                    // GetMarkerReadoutText picks dB or dBm from that mode.
                    GetMarkerReadoutText(currentDb, index, symbolIndex, yVal, out symbolValStr, out phaseOrPowerValStr, out unit);
                    // Measured values are scaled from seconds to milliseconds in
                    // GetMarkerReadoutText, so the unit is fixed as ms; other traces use the X
                    // parameter's suffix, which MarkerTrace_ValueChanged sets.
                    if (m_markerTrace[index].Value.Equals(MarkerTrace.Measured))
                        currentDb.MarkerReadOut.FirstLineText.FormatedString = leadString + symbolValStr + " " + "ms";
                    else
                        currentDb.MarkerReadOut.FirstLineText.FormatedString = leadString + symbolValStr + " " + m_markerX[index].FormattedValueSuffix;
                    currentDb.MarkerReadOut.SecondLineText.FormatedString = phaseOrPowerValStr + unit;
                }
                else
                {
                    if (index == m_dataHandler.GetMarkerReference(selectedMarker) - 1 && m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.NORMAL)
                    {
                        currentDb.Markers[index].Mode = MarkerMode.Marker;
                    }
                }
            }

            // The graph receives the 1-based selected marker number unchanged.
            currentDb.SelectedMarker = m_dataHandler.GetSelectedMarker();
        }
        private void GetMarkerReadoutText(DisplayBase targetDb, int index, double symbolVal, double yVal, out string symbolValStr, out string yValStr, out string unit)
        {
            if (m_markerTrace[index].Value.Equals(MarkerTrace.I) || m_markerTrace[index].Value.Equals(MarkerTrace.Q))
            {
                unit = "\u00b0";
            }
            else
            {
                if (targetDb.Markers[index].Mode == MarkerMode.DeltaMarker)
                {
                    unit = "dB";
                }
                else
                {
                    unit = "dBm";
                }
            }
            if (!double.IsNaN(yVal))
            {
                yValStr = yVal.ToString("F5");
            }
            else
            {
                yValStr = "---";
            }

            if (!double.IsNaN(symbolVal))
            {
                if (m_markerTrace[index].Value.Equals(MarkerTrace.Measured))
                {
                    // Measured X is multiplied by 1000, so 0.002 becomes 2, to match the ms label.
                    symbolValStr = (symbolVal * 1000).ToString();
                }
                else
                {
                    symbolValStr = symbolVal.ToString();
                }
            }
            else
            {
                symbolValStr = "---";
            }


        }

        /// <summary>
        /// Polar variant of the readout: both coordinates get five decimals, and the symbol text
        /// shows the absolute symbol for NORMAL markers and the delta symbol otherwise, with NaN
        /// shown as "---".
        /// </summary>
        private void GetMarkerReadoutTextPolar(int index, double xVal, double yVal, double symbolVal, double deltaSymbolVal, out string xValStr, out string yValStr, out string symbolValStr)
        {
            if (!double.IsNaN(xVal))
            {
                xValStr = xVal.ToString("F5");
            }
            else
            {
                xValStr = "---";
            }

            if (!double.IsNaN(yVal))
            {
                yValStr = yVal.ToString("F5");
            }
            else
            {
                yValStr = "---";
            }

            if (m_dataHandler.GetMarkerType(index) == MarkerDepInfos.MarkerType.NORMAL)
            {
                if (!double.IsNaN(symbolVal))
                {
                    symbolValStr = symbolVal.ToString();
                }
                else
                {
                    symbolValStr = "---";
                }
            }
            else
            {
                if (!double.IsNaN(deltaSymbolVal))
                {
                    symbolValStr = deltaSymbolVal.ToString();
                }
                else
                {
                    symbolValStr = "---";
                }
            }
        }

        private void UpdatePolarMarkerPosition(int index, double symbolVal, DisplayBase graph)
        {
            // Hide the marker for symbols out of range
            int sweepLength = m_dataHandler.GetTraceLength(MarkerTrace.Result_I_Ref);
            // Integer division truncates before the half is added: a trace length of 1250 gives 62
            // + 0.5 = 62.5, so symbols outside 0.5 to 62.5 hide the marker through NaN
            // coordinates.
            double deltaHalfSym = sweepLength / 20 + 0.5;
            if (symbolVal < 0.5 || symbolVal > deltaHalfSym)
            {
                graph.Markers[index].X = double.NaN;
                graph.Markers[index].Y = double.NaN;
            }
            else
            {
                graph.Markers[index].X = m_dataHandler.GetMarkerComplexReal(index);
                graph.Markers[index].Y = m_dataHandler.GetMarkerComplexImag(index);
            }
        }

        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            // The work is deferred through SafeBeginInvoke on the view container;
            // MarkerState_ValueChanged runs the same steps.
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new System.Windows.Forms.MethodInvoker(delegate
            {
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
                SyncAllFpInputAndDisplay();
            }));
        }

        private void MarkerState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new System.Windows.Forms.MethodInvoker(delegate
            {
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                {
                    m_viewContainer.ActiveFunction.EndInput();
                }
                SyncAllFpInputAndDisplay();
            }));
        }

        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new System.Windows.Forms.MethodInvoker(delegate
            {
                int selectedMarker = m_selectedMarker.Value;
                IEnumParameter markerTrace = (IEnumParameter)sender;
                // Unless the selected marker is REF_ONLY, hides it on the graph of the trace held
                // before the change, using the sender's PreviousValue as the table key.
                if ((MarkerDepInfos.MarkerType)(m_markerType[selectedMarker - 1].Value) != MarkerDepInfos.MarkerType.REF_ONLY)
                {
                    DisplayBase targetGraph =
                        (DisplayBase)m_graphToMarkerTable[markerTrace.PreviousValue];
                    targetGraph.Markers[selectedMarker - 1].Mode = MarkerMode.Off;
                }

                // Resets step settings for all 12 markers, not only the changed one: Measured
                // markers use the envelope step provider, an RPG step of 0.00001 and an "s"
                // suffix; all others use a step of 10, an RPG step of 1 and "bits".
                for (int i = 0; i < 12; i++)
                {
                    if ((MarkerTrace)m_markerTrace[i].Value == MarkerTrace.Measured)
                    {
                        m_markerX[i].StepProvider = new RfEnvelpeStepProvider(m_data);
                        m_markerX[i].RpgProvider = new ConstantStepProvider(0.00001);
                        m_markerX[i].FormattedValueSuffix = "s";
                    }
                    else
                    {
                        m_markerX[i].StepProvider = new ConstantStepProvider(10);
                        m_markerX[i].RpgProvider = new ConstantStepProvider(1);
                        m_markerX[i].FormattedValueSuffix = "bits";
                    }

                }

                SyncAllFpInputAndDisplay();
            }));
        }

        #endregion

        #region Marker Peak Search 
        /// <summary>
        /// Both peak searches take the marker number as given and defer the search itself to the
        /// data handler through SafeBeginInvoke.
        /// </summary>
        public void OnMarkerMax(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new System.Windows.Forms.MethodInvoker(delegate
            {
                m_dataHandler.OnMarkerMax(markerIndex);
            }));
        }

        public void OnMarkerMin(int markerIndex)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new System.Windows.Forms.MethodInvoker(delegate
            {
                m_dataHandler.OnMarkerMin(markerIndex);
            }));
        }

        #endregion
        #endregion
    }
}
