/*
 * Drives the marker and peak-search soft panels of the spectral flatness view, turning marker
 * parameters from the data dictionary into markers and readout text on the view's
 * IqErrorVsSymbolGraph. The constructor binds the container, graph, data handler and parameter
 * arrays and subscribes to the container's trace-refreshed event, while ConnectEvents and
 * DisconnectEvents pair the marker-state, selected-marker and graph-drag subscriptions around the
 * Marker sub-menu. On each trace refresh the markers are redrawn through the data handler or all
 * turned off, the graph gets a trace-only refresh, and the graph's selected marker is reset from
 * the parameter. The selected-marker parameter is one-based while the parameter arrays and graph
 * markers are zero-based, so each array lookup by it subtracts one.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Utils;

using Xsa.Presentation.DrawEngineBase;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using DataObject = Keysight.SA.Data.DataObject;
    using Trace = System.Diagnostics.Trace;
    internal class SpectralFlatnessMarkerUIHandler
    {

        #region private members
        private IDataDictionary m_data;
        private SpectralFlatViewContainer m_spectralFlatViewContainer;
        private SpectralFlatView m_currentView;
        private SpectralFlatnessMarkerDataHandler m_dataHandler;
        private IqErrorVsSymbolGraph m_Graph;


        /// <summary>
        /// Per-marker X values, X positions and Y values, indexed zero-based by marker; the X value
        /// entry is what the active function edits.
        /// </summary>
        private IDoubleParameterArray m_markerXArray,
            m_markerXIndexArray,
            m_markerYArray;

        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;

        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling; // PNA/SA compatibility

        public static readonly int MARKER_NUM = 12;

        /// <summary>
        /// Passed to every label slot of the peak search panel except the one given 0.
        /// </summary>
        private const int PEAK_SEARCH_LABEL = 45738;

        #endregion

        #region constructor, deconstructor
        public SpectralFlatnessMarkerUIHandler(IDataDictionary dataContainer, SpectralFlatViewContainer parentMeasView, MarkerDataHandlerBase helper)
        {

            m_data = dataContainer;
            m_spectralFlatViewContainer = parentMeasView;
            m_currentView = m_spectralFlatViewContainer.TraceView;
            m_Graph = m_currentView.OfdmGraph;
            m_dataHandler = (SpectralFlatnessMarkerDataHandler)helper;

            // Attaches the first twelve graph markers to the first trace and chains each marker's
            // reference to the next one, wrapping at the end: index 0 gets RefNumber 2, index 10
            // gets 12, and index 11 gets 1. UpdateMarkerText later replaces RefNumber with the
            // data handler's reference for markers that are on.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                m_Graph.Markers[i].TraceData = m_Graph.Traces[0];
                if (i != (MARKER_NUM - 1))
                    m_Graph.Markers[i].RefNumber = i + 2;
                else
                    m_Graph.Markers[i].RefNumber = 1;
            }

            // Both readout lines take their text from FormatedString, which UpdateMarkerText
            // writes.
            m_Graph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_Graph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            // Subscribed for the handler's lifetime, unlike the events in ConnectEvents, so
            // markers are redrawn on every refresh even outside the Marker sub-menu.
            m_spectralFlatViewContainer.SpectralFlatTraceRefreshed += new EventHandler(SpectralFlatnessTraceRefreshed);

            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXPos);
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>(NameStrings.MarkerYValue);

            m_selectedMarker = m_data.SafeGet<IIntParameter>(NameStrings.MarkerSelected);
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStrings.MarkerType);
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>(NameStrings.MarkerRelativeTo);
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>(NameStrings.MarkerState);
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>(NameStrings.MarkerCouple); // PNA/SA compatibility
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
        }

        /// <summary>
        /// Called when the user presses the Marker Hardkey.
        /// Shows the Marker Panel and sets the Function Bar if any marker is currently on.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // The four label arrays and the trailing arguments are passed positionally to
            // MarkerPanelInfo, so their order must match what that panel expects.
            int[][] MarkerSoftKeyNums = new int[4][];
            MarkerSoftKeyNums[0] = new int[] { SoftKeyLabels.MARKER
				,SoftKeyLabels.NORMAL
				,SoftKeyLabels.NORMAL
				,SoftKeyLabels.NORMAL
				,SoftKeyLabels.CF_STEP
				,SoftKeyLabels.OFFSET };

            MarkerSoftKeyNums[1] = new int[] { SoftKeyLabels.CONTINUOUS };

            MarkerSoftKeyNums[2] = new int[] { SoftKeyLabels.OFF,
				SoftKeyLabels.OFF,SoftKeyLabels.OFF,SoftKeyLabels.OFF,
				SoftKeyLabels.OFF,SoftKeyLabels.OFF,SoftKeyLabels.OFF,SoftKeyLabels.OFF,
				SoftKeyLabels.OFF,SoftKeyLabels.OFF,SoftKeyLabels.OFF,SoftKeyLabels.OFF,SoftKeyLabels.OFF };

            MarkerSoftKeyNums[3] = new int[]{ SoftKeyLabels.MKR_OFF,
				SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF,
				SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF,
				SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF,
				SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF,SoftKeyLabels.MKR_OFF };

            SoftPanelActivationInfo markerPanelInfo = new SoftPanelActivationInfo(typeof(MarkerPanelInfo), new object[] {
                                                                                         MarkerSoftKeyNums[0], MarkerSoftKeyNums[1], MarkerSoftKeyNums[2], MarkerSoftKeyNums[3]
                                                                                         , typeof(SelectTracePanelInfo), true, SoftKeyLabels.BACK });

            m_spectralFlatViewContainer.PanelBase.SetContext(markerPanelInfo);


            // Pressing Marker with all markers off switches on the selected marker, so the key
            // always leaves at least one marker showing.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }
         
            // Points the active function at the selected marker's X value so knob and keypad entry
            // move that marker.
            m_spectralFlatViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];

        }

        /// <summary>
        /// Connects marker related events.
        /// Call this when entering the Marker sub-menu.
        /// </summary>
        public void ConnectEvents()
        {
            // Must be called at most once per DisconnectEvents; each extra call adds another
            // subscription and the handlers would run repeatedly.
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                m_markerStateArray[i].AfterValueChanged += new EventHandler(this.MarkerStateChanged);
            }

            m_selectedMarker.AfterValueChanged += new EventHandler(SelectedMarker_ValueChanged);
            m_Graph.SelectMarkerXChanged += new EventHandler(Graph_SelectMarkerXChanged);
        }

        /// <summary>
        /// Disconnects marker related events.
        /// Call this when exiting the Marker sub-menu.
        /// </summary>
        public void DisconnectEvents()
        {
            for (int i = 0; i < m_markerStateArray.Size; i++)
            {
                // Removal with a new delegate works because delegates to the same method on the
                // same instance compare equal.
                m_markerStateArray[i].AfterValueChanged -= new EventHandler(this.MarkerStateChanged);
            }
            m_selectedMarker.AfterValueChanged -= new EventHandler(SelectedMarker_ValueChanged);
            m_Graph.SelectMarkerXChanged -= new EventHandler(Graph_SelectMarkerXChanged);
        }

        /// <summary>
        /// Called when the user presses the Peak Search Hardkey.
        /// Shows the Peak Search Panel and sets the Function Bar.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // Read before the panel switch and passed one-based straight to PeakSearchMax, whereas
            // the button handlers ask the data handler for the selected marker.
            int selectedMarkInd = m_selectedMarker.Value;
            SoftPanelActivationInfo peakSearchPanel = new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), new object[] {
                                                                           PEAK_SEARCH_LABEL
                                                                           , PEAK_SEARCH_LABEL
                                                                           , PEAK_SEARCH_LABEL
                                                                           , PEAK_SEARCH_LABEL
                                                                           , PEAK_SEARCH_LABEL
                                                                           , 0
                                                                           , PEAK_SEARCH_LABEL
                                                                           , PEAK_SEARCH_LABEL
                                                                           , new EventHandler(NextLowerButton_Click)
                                                                           , new EventHandler(NextRightButton_Click)
                                                                           , new EventHandler(NextLeftButton_Click)
                                                                           , new EventHandler(MarkerDeltaButton_Click)
                                                                           , null
                                                                           , new EventHandler(PkToPkSearchButton_Click)
                                                                           , new EventHandler(MinSearchButton_Click)
                                                                           , true }); // PNA/SA compatibility

            m_spectralFlatViewContainer.PanelBase.SetContext(peakSearchPanel);

            // Runs after the panel is shown, so opening Peak Search also moves the selected marker
            // to the maximum.
            m_dataHandler.PeakSearchMax(selectedMarkInd);         //Change marker to peak mode
        }

        /// <summary>
        /// Same effect as the panel's Marker Delta button, for callers outside this class.
        /// </summary>
        internal void SetMarkerDelta()
        {
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }
        #endregion

        #region event handlers
        private delegate void EventHandlerWithArgs(object sender, EventArgs e);

        /// <summary>
        /// Parameter events may arrive off the UI thread, so the update is queued to the container;
        /// ActiveFunction is checked because it can be null when the delegate runs.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
          
            ControlsHelper.SafeBeginInvoke(m_spectralFlatViewContainer, delegate
            {
                if (m_spectralFlatViewContainer.ActiveFunction != null)
                {
                    m_spectralFlatViewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
                }
            });   
        }

        /// <summary>
        /// This function is called when the marker is moved on the graph.  It syncs all values to same as DP marker.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Graph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Copies the dragged graph marker's X back into the selected marker's X value
            // parameter, so the parameter follows the graph.
            ControlsHelper.SafeBeginInvoke(m_spectralFlatViewContainer, delegate
            {
                m_markerXArray[m_selectedMarker.Value - 1].Value = m_Graph.Markers[m_selectedMarker.Value - 1].X;
            });
        }

        /// <summary>
        /// Only turns markers off on the graph; a marker switched on appears on the next trace
        /// refresh, when UpdateMarker draws it through UpdateMarkerText.
        /// </summary>
        private void MarkerStateChanged(object sender, EventArgs e)
        {

            for (int index = 0; index < m_markerStateArray.Size; index++)
            {   // clear the markers that are off
                if (!m_markerStateArray[index].Value)
                    m_Graph.Markers[index].Mode = MarkerMode.Off;
            }

        }

        private void MarkerTypeButton_Click(object sender, EventArgs e)
        {
            OneOfNSelectionButton button = (OneOfNSelectionButton)sender;
            int markerTypeNum = (int)button.ButtonData;

            if (markerTypeNum == 1)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Normal;
            }
            else if (markerTypeNum == 2)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
            }
            else if (markerTypeNum == 4)
            {
                m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Fixed;
            }
            else
            {
                Trace.Write("SpectralFlatness MarkerHandler.cs: MarkerTypeNum does not exist.");
            }
        }

        /// <summary>
        /// Each search button takes its marker from the data handler at click time, so it acts on
        /// whichever marker is selected then.
        /// </summary>
        private void NextLowerButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = m_dataHandler.GetSelectedMarker();
            m_dataHandler.PeakSearchNext(selectedMarker);
        }

        private void NextLeftButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = m_dataHandler.GetSelectedMarker();
            m_dataHandler.PeakSearchNextLeft(selectedMarker);
        }

        private void NextRightButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = m_dataHandler.GetSelectedMarker();
            m_dataHandler.PeakSearchNextRight(selectedMarker);
        }

        private void PkToPkSearchButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = m_dataHandler.GetSelectedMarker();
            m_dataHandler.PeakSearchPkToPk(selectedMarker);
        }

        private void MinSearchButton_Click(object sender, EventArgs e)
        {
            int selectedMarker = m_dataHandler.GetSelectedMarker();
            m_dataHandler.PeakSearchMin(selectedMarker);
        }

        private void MarkerDeltaButton_Click(object sender, EventArgs e)
        {
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = MarkerDepInfos.MarkerType.Delta;
        }

        #endregion

        #region utility methods

        /// <summary>
        /// Places one marker and writes its readout. X comes from the integer absolute position and
        /// Y from the absolute Y position, while the title shows the X index as the carrier. For
        /// example, marker index 2 of Delta type at carrier 5 with amplitude -0.123456 gives "ΔMkr3
        /// 5 Carr" and "-0.12346 dB". The two readout lines are shared, so the last marker updated
        /// sets the text.
        /// </summary>
        private void UpdateMarkerText(int markerNum)
        {
            MarkerDepInfos.MarkerType markerType = m_dataHandler.GetMarkerType(markerNum);

            int displayMarkerNum = markerNum + 1;
            // Every type other than Normal, Fixed included, gets the Δ prefix.
            string markerTypeString = (markerType == MarkerDepInfos.MarkerType.Normal) ? "Mkr" + displayMarkerNum.ToString() + " " : "ΔMkr" + displayMarkerNum.ToString() + " ";

            double amplitude = m_dataHandler.GetMarkerY(markerNum);

            double yPosition = m_dataHandler.GetMarkerAbsYPosition(markerNum);
            double adjustedX = 0;
            double carrier = 0;

            // Reattached on each update so the marker always reads from the first trace.
            m_Graph.Markers[markerNum].TraceData = m_Graph.Traces[0];

            SetMarkerPointer(markerNum, markerType);

            m_Graph.Markers[markerNum].RefNumber = (int)m_dataHandler.GetMarkerReference(markerNum);

            // Graph markers sit on whole sample positions because the position is taken as an
            // integer before the cast.
            adjustedX = ((double)m_dataHandler.GetMarkerAbsXPositionInInt(markerNum));

            carrier = (double)m_dataHandler.GetMarkerXIndex(markerNum);

            m_Graph.Markers[markerNum].Visible = true;
            m_Graph.Markers[markerNum].X = adjustedX;
            m_Graph.Markers[markerNum].Y = yPosition;
            string strMarkerTitle = markerTypeString + carrier.ToString() + " Carr";

            // Five decimals, with no check for NaN or infinity.
            string strResult = amplitude.ToString("F5") + " dB";

            m_Graph.MarkerReadOut.FirstLineText.FormatedString = strMarkerTitle;
            m_Graph.MarkerReadOut.SecondLineText.FormatedString = strResult;

        }


        /// <summary>
        /// With no marker on, all twelve are cleared without consulting per-marker state; otherwise
        /// UpdateMarker clears only those whose state is off.
        /// </summary>
        private void SpectralFlatnessTraceRefreshed(object sender, System.EventArgs e)
        {
            if (m_dataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
                for (int index = 0; index < MARKER_NUM; index++)
                {
                    ClearMarker(index);
                }

            // Only the trace layer is redrawn, which is enough for marker position and readout
            // changes.
            Agilent.SA.Graph.DrawEngine.RefreshType refreshType = Agilent.SA.Graph.DrawEngine.RefreshType.TraceOnly;
            RefreshMarker(refreshType);

            // Must run after UpdateMarker, because SetMarkerPointer leaves the graph's selected
            // marker on the last marker updated; this puts it back to the parameter's value.
            SyncPanelsToDataObjects();

        }

        private void SyncPanelsToDataObjects()
        {
            lock (DataObject.SyncRoot)
            {
                m_Graph.SelectedMarker = m_selectedMarker.Value;
            }
        }

        public void UpdateMarker()
        {
            
            // Holds the data lock so marker parameters cannot change between reading the selected
            // index and drawing the markers.
            lock (DataObject.SyncRoot)
            {
                int selectedMarkInd = m_selectedMarker.Value - 1;
                for (int index = 0; index < MARKER_NUM; index++)
                {
                    if (m_markerStateArray[index].Value)
                    {
                        if (index != selectedMarkInd)
                        {
                            // The selected marker is skipped here and drawn after the loop, so its
                            // text is the last written to the shared readout lines.
                            UpdateMarkerText(index);
                        }
                    }
                    else
                    {
                        ClearMarker(index);
                    }
                }
                // bug32170 In linear the active marker amplitude not updated. 
                // This is because the selected marker is updated last but yet the active marker value shown on the SoftKey (in linear) is the first to be updated.
                if (m_markerStateArray[selectedMarkInd].Value)
                {
                    UpdateMarkerText(selectedMarkInd);
                }
                // END bug32170

                if (!m_spectralFlatViewContainer.ActiveFunction.InputInProgress())
                {
                    // EndInput is called only when no entry is in progress, so a trace refresh
                    // does not end a value the user is typing.
                    m_spectralFlatViewContainer.ActiveFunction.EndInput();
                }
            }
        }

        #region utility methods
        /// <summary>
        /// Sets the mode only, leaving the Visible flag that UpdateMarkerText set.
        /// </summary>
        private void ClearMarker(int index)
        {
            m_Graph.Markers[index].Mode = MarkerMode.Off;
        }

        /// <summary>
        /// The draw engine takes its own RefreshType enum, so the value is cast across.
        /// </summary>
        private void RefreshMarker(Agilent.SA.Graph.DrawEngine.RefreshType refreshType)
        {
            m_Graph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)refreshType);
        }

        private string FormatText(double result)
        {
            if (double.IsNaN(result) || double.IsNegativeInfinity(result) || double.IsPositiveInfinity(result))
                return " --- ";
            else
                return result.ToString("F2");
        }
        #endregion

        #endregion
        /// <summary>
        /// Normal and Delta map to the matching graph modes; any other type, Fixed included, hides
        /// the marker. The graph's selected marker is one-based, so index 2 selects marker 3.
        /// </summary>
        private void SetMarkerPointer(int markerNum, MarkerDepInfos.MarkerType markerType)
        {
            switch (markerType)
            {
                case MarkerDepInfos.MarkerType.Normal:
                    m_Graph.Markers[markerNum].Mode = MarkerMode.Normal;
                    break;
                case MarkerDepInfos.MarkerType.Delta:
                    m_Graph.Markers[markerNum].Mode = MarkerMode.Delta;
                    break;
                default:
                    m_Graph.Markers[markerNum].Mode = MarkerMode.Off;
                    break;
            }
            //Forcing this line even though Selected Marker is set to Normal or Off,
            //It is required to have the Graph aware of what marker is currently selected for other purposes
            //typical case in linear mode when tracking off, switching between marker1 and marker2 the current Mkr1 becomes mkr2 so the tracking is done by forcing a UpdateMarkers
            m_Graph.SelectedMarker = markerNum + 1;
        }

    }
}
