/*
 * Keeps the marker pointers and readouts of twelve WLAN EVM result graphs in step with marker
 * parameters held in a data dictionary and with a marker data handler that supplies marker
 * positions and values. The constructor caches the graphs and parameters and wires the
 * trace-refresh event, while ConnectEvents and DisconnectEvents attach and detach every other
 * subscription as a pair. On each trace refresh, UpdateMarker either redraws every enabled marker
 * through UpdateMarkerText, which picks the target graph or graphs by the marker's trace, or
 * switches all markers off, and then every graph is repainted. Going the other way, moving the
 * selected marker on a graph copies its X back into the MarkerXValue parameter, and the H-key and
 * soft-panel handlers start peak searches or set a panel context.
 */
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;
using Agilent.SA.UI;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.WlanEvm
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    using DataObject = Keysight.SA.Data.DataObject;
    /// <summary>
    /// Class for default marker UI handler
    /// </summary>
    public class WlanEVMMarkerUIHandler
    {
        /// <summary>
        /// Data dictionary.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// view container.
        /// </summary>
        protected WlanEvmViewContainer m_viewContainer;

        /// <summary>
        /// Marker data handler.
        /// </summary>
        protected WlanEVMMarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Graph controls cached by InitGraphs. Every marker operation in this class repeats over
        /// this same set of twelve, so a graph added here also has to be added to InitGraphs,
        /// ConnectEvents, DisconnectEvents, ClearMarker and RefreshMarker.
        /// </summary>
        private ConstellationGraph m_iqPolarGraph;
        private ConstellationGraph m_iqPolarGraphOFDM;
        private IqErrorVsSymbolGraph m_errorVsCarrGraph;
        private IqErrorVsSymbolGraph m_errorVsSymbGraph;
        private IqErrorVsSymbolGraph m_magErrorGraph;
        private IqErrorVsSymbolGraph m_phaseErrorGraph;
        private IqErrorVsSymbolGraph m_errorVsChipGraph;
        private WlanPreFreqErrGraph m_preFreqErrGraph;
        private IqErrorVsSymbolGraph m_iqGainImbGraph;
        private IqErrorVsSymbolGraph m_iqQuadSkewGraph;
        private IqErrorVsSymbolGraph m_errorVsCarrGraphOnIQImpView;
        private WlanAXUnusedToneErrorGraph m_unusedToneErrorGraph;

        /// <summary>
        /// Parameters fetched by name from the data dictionary. The arrays are indexed by
        /// zero-based marker index, while m_selectedMarker holds a one-based number, which is why
        /// lookups through it subtract 1.
        /// </summary>
        protected IDoubleParameterArray m_markerXArray;
        protected IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IListParameterArray m_markerYArray;
        protected IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTypeArray;
        protected IEnumParameterArray m_markerTraceArray;
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameterArray m_markerStateArray;
        private IBooleanParameter m_markerCoupling;
        protected IBooleanParameter m_iqNormalize;

        /// <summary>
        /// Starts true and is cleared the first time any marker is switched to the FreqError trace,
        /// so the one-time preload of absolute X values in MarkerTraceChanged runs once per handler
        /// instance.
        /// </summary>
        protected bool m_firstInTime;

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="data">data.</param>
        /// <param name="viewContainer">viewContainer.</param>
        /// <param name="markerDataHandler">markerDataHandler.</param>
        public WlanEVMMarkerUIHandler(IDataDictionary data, WlanEvmViewContainer viewContainer, MarkerDataHandlerBase markerDataHandler)
        {
            m_data = data;
            m_viewContainer = viewContainer;
            // The handler is accepted as the base type but cast directly, so passing any other
            // subclass throws InvalidCastException here, before any graph is touched.
            m_markerDataHandler = (WlanEVMMarkerDataHandler)markerDataHandler;
            m_firstInTime = true;

            // InitGraphs is virtual and runs inside this constructor, so an override executes
            // before a derived class's constructor body and before the parameter fields below are
            // assigned; an override must not rely on those fields.
            InitGraphs();

            // Subscribed here instead of in ConnectEvents, so this handler stays attached across
            // ConnectEvents and DisconnectEvents cycles and keeps reacting to trace refreshes.
            m_viewContainer.TraceRefreshed += GraphView_TraceRefreshed;

            // SafeGet looks each parameter up by its dictionary name; the names must match the
            // ones the data handler registers, or these fields will not point at the shared
            // parameters.
            m_markerXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = m_data.SafeGet<IListParameterArray>("MarkerYValue");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_iqNormalize = m_data.SafeGet<IBooleanParameter>(NameStrings.IQNormalize);
        }

        /// <summary>
        /// Initializes graphs.
        /// </summary>
        protected virtual void InitGraphs()
        {
            // Each field is reached through the view container's nested controls, so every view
            // must already be built when the handler is constructed.
            m_iqPolarGraph = m_viewContainer.WlanPolarView.PolarGraphResultControl.PolarGraph;
            m_iqPolarGraphOFDM = m_viewContainer.WlanOFDMErrorView.IqPolarGraph.PolarGraph;
            m_errorVsCarrGraph = m_viewContainer.WlanOFDMErrorView.CarrierEVMGraph.ErrorVsCarrGraph;
            m_errorVsSymbGraph = m_viewContainer.WlanOFDMErrorView.SymbolEVMGraph.ErrorVsSymbolGraph;
            m_magErrorGraph = m_viewContainer.WlanIQErrorView.MagErrorVsChipGraph.IqErrorVsSymbolGraph;
            m_phaseErrorGraph = m_viewContainer.WlanIQErrorView.PhaseErrorVsChipGraph.IqErrorVsChipsGraph;
            m_errorVsChipGraph = m_viewContainer.WlanIQErrorView.EvmVsChipGraph.IqErrorVsSymbolGraph;
            m_preFreqErrGraph = m_viewContainer.OFDMPreFreqErrView.OfdmPreFreqErrorControl.OFDMPreFreqErrGraph;
            m_iqGainImbGraph = m_viewContainer.IQImpairmentView.GainImbalanceGraph.GainImbalanceVsCarrGraph;
            m_iqQuadSkewGraph = m_viewContainer.IQImpairmentView.QuadSkewGraph.QuadSkewVsCarrGraph;
            m_errorVsCarrGraphOnIQImpView = m_viewContainer.IQImpairmentView.EvmGraph.ErrorVsCarrGraph;
            m_unusedToneErrorGraph = m_viewContainer.UnusedToneErrorView.UnusedToneErrorGraphControl.UnusedToneErrorGraph;

            // Configures marker slot i identically on all twelve graphs, so a given marker index
            // means the same marker everywhere.
            for (int i = 0; i < WlanEVMMarkerDataHandler.MARKER_NUM; i++)
            {
                // Binds every marker to the graph's first trace; UpdateMarkerText rebinds it
                // before drawing on most graphs, but the two constellation graphs rely on this
                // binding alone.
                m_iqPolarGraph.Markers[i].TraceData = m_iqPolarGraph.Traces[0];
                m_iqPolarGraphOFDM.Markers[i].TraceData = m_iqPolarGraphOFDM.Traces[0];
                m_errorVsCarrGraph.Markers[i].TraceData = m_errorVsCarrGraph.Traces[0];
                m_errorVsSymbGraph.Markers[i].TraceData = m_errorVsSymbGraph.Traces[0];
                m_magErrorGraph.Markers[i].TraceData = m_magErrorGraph.Traces[0];
                m_phaseErrorGraph.Markers[i].TraceData = m_phaseErrorGraph.Traces[0];
                m_errorVsChipGraph.Markers[i].TraceData = m_errorVsChipGraph.Traces[0];
                m_preFreqErrGraph.Markers[i].TraceData = m_preFreqErrGraph.Traces[0];
                m_iqGainImbGraph.Markers[i].TraceData = m_iqGainImbGraph.Traces[0];
                m_iqQuadSkewGraph.Markers[i].TraceData = m_iqQuadSkewGraph.Traces[0];
                m_errorVsCarrGraphOnIQImpView.Markers[i].TraceData = m_errorVsCarrGraphOnIQImpView.Traces[0];
                m_unusedToneErrorGraph.Markers[i].TraceData = m_unusedToneErrorGraph.Traces[0];

                // Default reference numbers are one-based and point to the next marker, wrapping
                // at the end. For example, index 0 (shown as marker 1) gets 2 and index 1 gets 3,
                // while the last index gets 1. SetRefNumber later overwrites these with the data
                // handler's value for each marker that is drawn.
                if (i != WlanEVMMarkerDataHandler.MARKER_NUM - 1)
                {
                    m_iqPolarGraph.Markers[i].RefNumber = i + 2;
                    m_iqPolarGraphOFDM.Markers[i].RefNumber = i + 2;
                    m_errorVsCarrGraph.Markers[i].RefNumber = i + 2;
                    m_errorVsSymbGraph.Markers[i].RefNumber = i + 2;
                    m_magErrorGraph.Markers[i].RefNumber = i + 2;
                    m_phaseErrorGraph.Markers[i].RefNumber = i + 2;
                    m_errorVsChipGraph.Markers[i].RefNumber = i + 2;
                    m_preFreqErrGraph.Markers[i].RefNumber = i + 2;
                    m_iqGainImbGraph.Markers[i].RefNumber = i + 2;
                    m_iqQuadSkewGraph.Markers[i].RefNumber = i + 2;
                    m_errorVsCarrGraphOnIQImpView.Markers[i].RefNumber = i + 2;
                    m_unusedToneErrorGraph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    // The last marker wraps around to reference marker 1, completing the cycle.
                    m_iqPolarGraph.Markers[i].RefNumber = 1;
                    m_iqPolarGraphOFDM.Markers[i].RefNumber = 1;
                    m_errorVsCarrGraph.Markers[i].RefNumber = 1;
                    m_errorVsSymbGraph.Markers[i].RefNumber = 1;
                    m_magErrorGraph.Markers[i].RefNumber = 1;
                    m_phaseErrorGraph.Markers[i].RefNumber = 1;
                    m_errorVsChipGraph.Markers[i].RefNumber = 1;
                    m_preFreqErrGraph.Markers[i].RefNumber = 1;
                    m_iqGainImbGraph.Markers[i].RefNumber = 1;
                    m_iqQuadSkewGraph.Markers[i].RefNumber = 1;
                    m_errorVsCarrGraphOnIQImpView.Markers[i].RefNumber = 1;
                    m_unusedToneErrorGraph.Markers[i].RefNumber = 1;
                }
            }

            // External format lets UpdateMarkerText write the readout text itself through
            // FormatedString. The polar graphs use three lines (header, I, Q); every other graph
            // uses two lines (header with X position, then the Y value).
            m_iqPolarGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_iqPolarGraph.MarkerReadOut.ThirdLineText.UseExternalFormat = true;

            m_iqPolarGraphOFDM.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_iqPolarGraphOFDM.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            m_iqPolarGraphOFDM.MarkerReadOut.ThirdLineText.UseExternalFormat = true;

            m_errorVsCarrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_errorVsCarrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_errorVsSymbGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_errorVsSymbGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_magErrorGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_magErrorGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_phaseErrorGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_phaseErrorGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_errorVsChipGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_errorVsChipGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_preFreqErrGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_preFreqErrGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_iqGainImbGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_iqGainImbGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_iqQuadSkewGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_iqQuadSkewGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_errorVsCarrGraphOnIQImpView.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_errorVsCarrGraphOnIQImpView.MarkerReadOut.SecondLineText.UseExternalFormat = true;

            m_unusedToneErrorGraph.MarkerReadOut.FirstLineText.UseExternalFormat = true;
            m_unusedToneErrorGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
        }

        /// <summary>
        /// Make a connection between events and handlers.
        /// </summary>
        public virtual void ConnectEvents()
        {

            // One subscription per element of the marker trace array, so a trace change on any
            // marker reaches MarkerTraceChanged, which finds the marker's index from the sender.
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                m_markerTraceArray[i].AfterValueChanged += new EventHandler(MarkerTraceChanged);
            }
            // A change of the selected marker only moves the active-function focus; it does not
            // redraw markers.
            m_selectedMarker.AfterValueChanged += SelectedMarkerValueChanged;
            // Each graph gets its own handler, so the X copied back into the parameter comes from
            // the graph that raised the event.
            m_iqPolarGraph.SelectMarkerXChanged += IqGraphSelectMarkerXChanged;
            m_iqPolarGraphOFDM.SelectMarkerXChanged += IqOfdmGraphSelectMarkerXChanged;
            m_errorVsCarrGraph.SelectMarkerXChanged += ErrorVsCarrGraphSelectMarkerXChanged;
            m_errorVsSymbGraph.SelectMarkerXChanged += ErrorVsSymbGraphSelectMarkerXChanged;
            m_magErrorGraph.SelectMarkerXChanged += MagErrorGraphSelectMarkerXChanged;
            m_phaseErrorGraph.SelectMarkerXChanged += PhaseErrorGraphSelectMarkerXChanged;
            m_errorVsChipGraph.SelectMarkerXChanged += ErrorVsChipGraphSelectMarkerXChanged;
            m_preFreqErrGraph.SelectMarkerXChanged += PreFreqErrorGraphSelectMarkerXChanged;
            m_iqGainImbGraph.SelectMarkerXChanged += IqGainImbGraphSelectMarkerXChanged;
            m_iqQuadSkewGraph.SelectMarkerXChanged += IqQuadSkewGraphSelectMarkerXChanged;
            m_errorVsCarrGraphOnIQImpView.SelectMarkerXChanged += ErrVsCarrOnIQImpViewSelectMarkerXChanged;
            m_unusedToneErrorGraph.SelectMarkerXChanged += UnusedToneErrorGraphSelectMarkerXChanged;
        }

        /// <summary>
        /// Remove connection between events and handlers.
        /// </summary>
        public virtual void DisconnectEvents()
        {
            // Must mirror ConnectEvents exactly; any subscription left out here would keep firing
            // after the handler is disconnected.
            for (int i = 0; i < m_markerTraceArray.Size; i++)
            {
                // Removing with a fresh delegate works because C# delegate equality compares
                // target and method, not instance identity.
                m_markerTraceArray[i].AfterValueChanged -= new EventHandler(MarkerTraceChanged);
            }
            m_selectedMarker.AfterValueChanged -= SelectedMarkerValueChanged;
            m_iqPolarGraph.SelectMarkerXChanged -= IqGraphSelectMarkerXChanged;
            m_iqPolarGraphOFDM.SelectMarkerXChanged -= IqOfdmGraphSelectMarkerXChanged;
            m_errorVsCarrGraph.SelectMarkerXChanged -= ErrorVsCarrGraphSelectMarkerXChanged;
            m_errorVsSymbGraph.SelectMarkerXChanged -= ErrorVsSymbGraphSelectMarkerXChanged;
            m_magErrorGraph.SelectMarkerXChanged -= MagErrorGraphSelectMarkerXChanged;
            m_phaseErrorGraph.SelectMarkerXChanged -= PhaseErrorGraphSelectMarkerXChanged;
            m_errorVsChipGraph.SelectMarkerXChanged -= ErrorVsChipGraphSelectMarkerXChanged;
            m_preFreqErrGraph.SelectMarkerXChanged -= PreFreqErrorGraphSelectMarkerXChanged;
            m_iqGainImbGraph.SelectMarkerXChanged -= IqGainImbGraphSelectMarkerXChanged;
            m_iqQuadSkewGraph.SelectMarkerXChanged -= IqQuadSkewGraphSelectMarkerXChanged;
            m_errorVsCarrGraphOnIQImpView.SelectMarkerXChanged -= ErrVsCarrOnIQImpViewSelectMarkerXChanged;
            m_unusedToneErrorGraph.SelectMarkerXChanged -= UnusedToneErrorGraphSelectMarkerXChanged;
        }

        /// <summary>
        /// Called when 'H' key is pressed for markers.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Sets the marker soft panel context first, so the panel is in place before the marker
            // state and focus change below.
            SetMarkerPanelInfoInstance();

            // Pressing the key when no marker is on switches on the currently selected marker; if
            // any marker is already on, the states are left unchanged.
            if (!m_markerDataHandler.IsAnyMarkerOn)
            {
                // m_selectedMarker is one-based, so marker 1 maps to array index 0; a value of 0
                // would make this index -1.
                m_markerStateArray[m_selectedMarker.Value - 1].Value = true;
            }

            // Puts the selected marker's X parameter in the active function, so the next entry
            // edits that marker's position.
            m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
        }

        /// <summary>
        /// set info and context for panel instance.
        /// </summary>
        public virtual void SetMarkerPanelInfoInstance()
        {
            // Help identifiers passed unchanged to SoftPanelActivationInfo. The per-key array has
            // six entries, the H-key array one, and the delta and reference arrays repeat a single
            // identifier thirteen times each.
            int[] helpKeys = { 46329,
                               46331,
                               46331,
                               46331,
                               46336,
                               46337 };
            int[] hkeyHelpKeys = { 46332 };
            int[] deltaHelpkeys = { 46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334,
                               46334};
            int[] refHelpkeys = { 46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330,
                               46330};
            // Switches the panel to the marker menu with the trace selection panel type as its
            // companion; the order of the four arrays must match the constructor's parameters.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerPanelInfo), helpKeys, hkeyHelpKeys, refHelpkeys, deltaHelpkeys, typeof(SelectTracePanelInfo), true));
        }

        /// <summary>
        /// Called when 'H' key is pressed for peak.
        /// </summary>
        public void PeakSearchHKeyPressed()
        {
            // The raw one-based selected marker value is passed to PeakSearchMax, while the click
            // handlers below get their index from GetSelectedMarker instead.
            int index = m_selectedMarker.Value;
            m_markerDataHandler.PeakSearchMax(index);
            // The fixed numbers are help identifiers in the order the constructor expects, and the
            // handlers fill the panel's button slots; the slot after MarkerDeltaButton_Click
            // receives null, so that button has no click handler attached.
            m_viewContainer.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), 20395, 20326,
                20327, 20328, 20396, 0, 20330, 20331,
                new EventHandler(NextLowerButton_Click), new EventHandler(NextRightButton_Click), new EventHandler(NextLeftButton_Click), new EventHandler(MarkerDeltaButton_Click), null, new EventHandler(PkToPkSearchButton_Click), new EventHandler(MinSearchButton_Click), true));
        }

        /// <summary>
        /// Called when traces are refreshed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void GraphView_TraceRefreshed(object sender, EventArgs e)
        {
            // With at least one marker on, every marker is redrawn or cleared according to its own
            // state; otherwise all slots are switched off on every graph.
            if (m_markerDataHandler.IsAnyMarkerOn)
            {
                UpdateMarker();
            }
            else
            {
                for (int i = 0; i < WlanEVMMarkerDataHandler.MARKER_NUM; i++)
                {
                    ClearMarker(i);
                }
            }

            // A full refresh is always requested here, so pointers and readouts are repainted
            // together after any change above.
            DrawEngine.RefreshType refreshType = DrawEngine.RefreshType.RefreshAll;

            RefreshMarker(refreshType);
        }

        /// <summary>
        /// Updates Marker.
        /// </summary>
        public void UpdateMarker()
        {
            // Holds the shared data lock while reading marker values from the data handler, so a
            // data update cannot change them halfway through drawing the marker set.
            lock (DataObject.SyncRoot)
            {
                // Converts the one-based selected marker number to an array index; a selected
                // value of 0 would give -1 and fail on the state lookup below.
                int selectedIndex = m_selectedMarker.Value - 1;

                // First pass draws every enabled marker except the selected one, and switches
                // disabled markers off on all graphs.
                for (int i = 0; i < WlanEVMMarkerDataHandler.MARKER_NUM; i++)
                {
                    if (m_markerStateArray[i].Value)
                    {
                        if (i != selectedIndex)
                        {
                            UpdateMarkerText(i);
                        }
                    }
                    else
                    {
                        ClearMarker(i);
                    }
                }

                // Make sure selected marker is updated last so its readout will be on top.
                if (m_markerStateArray[selectedIndex].Value)
                {
                    // Clearing before redrawing resets the selected marker's mode on every graph,
                    // so it is left drawn only on the graph its current trace targets.
                    ClearMarker(selectedIndex);
                    UpdateMarkerText(selectedIndex);
                }

                // Ends the active-function input only when no entry is in progress, so a value the
                // user is typing is not cut off by a trace refresh.
                if (!m_viewContainer.ActiveFunction.InputInProgress())
                    m_viewContainer.ActiveFunction.EndInput();
            }
        }

        /// <summary>
        /// Clears Marker.
        /// </summary>
        /// <param name="index"></param>
        protected virtual void ClearMarker(int index)
        {
            // Turns marker slot index off on all twelve graphs regardless of which trace the
            // marker used, so switching a marker's trace leaves no stale pointer behind.
            m_iqPolarGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_iqPolarGraphOFDM.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_errorVsCarrGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_errorVsSymbGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_magErrorGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_phaseErrorGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_errorVsChipGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_preFreqErrGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_iqGainImbGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_iqQuadSkewGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_errorVsCarrGraphOnIQImpView.Markers[index].Mode = MarkerMode.MarkerModeOff;
            m_unusedToneErrorGraph.Markers[index].Mode = MarkerMode.MarkerModeOff;
        }

        /// <summary>
        /// Refresh markers.
        /// </summary>
        /// <param name="refreshType">The type of the refresh.</param>
        protected virtual void RefreshMarker(DrawEngine.RefreshType refreshType)
        {
            // Repaints every graph with the same refresh type, including graphs that are not on
            // screen.
            m_iqPolarGraph.Refresh(refreshType);
            m_iqPolarGraphOFDM.Refresh(refreshType);
            m_errorVsCarrGraph.Refresh(refreshType);
            m_errorVsSymbGraph.Refresh(refreshType);
            m_magErrorGraph.Refresh(refreshType);
            m_phaseErrorGraph.Refresh(refreshType);
            m_errorVsChipGraph.Refresh(refreshType);
            m_preFreqErrGraph.Refresh(refreshType);
            m_iqGainImbGraph.Refresh(refreshType);
            m_iqQuadSkewGraph.Refresh(refreshType);
            m_errorVsCarrGraphOnIQImpView.Refresh(refreshType);
            m_unusedToneErrorGraph.Refresh(refreshType);
        }

        /// <summary>
        /// Updates EVM vs Carrier text.
        /// </summary>
        /// <param name="markerNum">marker index.</param>
        /// <param name="graph">target graph.</param>
        /// <param name="markerType">markerType.</param>
        /// <param name="markerHeader">markerHeader.</param>
        private void UpdateEvmvsCarrText(int markerNum, IqErrorVsSymbolGraph graph, MarkerType markerType, string markerHeader)
        {
            // The Y list holds the value shown in the readout, while the absolute Y-position list
            // holds where the pointer is drawn; only element 0 of each is used on these
            // single-value graphs.
            ListValue listValue = m_markerDataHandler.GetMarkerYList(markerNum);
            ListValue listValueForPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);
            // Rebinds the marker to trace 0 before positioning it, matching the binding made in
            // InitGraphs.
            graph.Markers[markerNum].TraceData = graph.Traces[0];

            // Passing true selects the polar-style marker modes; SetMarkerPointer also makes this
            // marker the graph's selected marker.
            SetMarkerPointer(graph, markerNum, markerType, true);
            SetRefNumber(graph, markerNum);
            // The readout labels the subcarrier number, while the pointer is placed at the value
            // from GetMarkerXSymbol; the two come from separate data-handler calls.
            double subCarr = m_markerDataHandler.GetMarkerSubCarr(markerNum);
            double symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
            // Sets the marker's plotted position from the data-handler values read above.
            graph.Markers[markerNum].X = symbol;
            graph.Markers[markerNum].Y = (double)listValueForPoint[0];
            // For example, header "Mkr2 " and subcarrier 13 give "Mkr2 13 Carr"; a Y value of
            // -35.1 gives "-35.10000 dB" with the fixed five-decimal format.
            string readout1 = markerHeader + subCarr.ToString() + " Carr";
            string readout2 = ((double)listValue[0]).ToString("F5") + " dB";
            graph.MarkerReadOut.FirstLineText.FormatedString = readout1;
            graph.MarkerReadOut.SecondLineText.FormatedString = readout2;
        }

        /// <summary>
        /// Updates the marker text.
        /// </summary>
        /// <param name="markerNum">marker index.</param>
        protected virtual void UpdateMarkerText(int markerNum)
        {
            // The marker type selects the readout header and pointer mode, and the marker trace
            // selects which graph or graphs receive the marker.
            MarkerType markerType = m_markerDataHandler.GetMarkerType(markerNum);
            MarkerTrace markerTrace = (MarkerTrace)m_markerDataHandler.GetMarkerTrace(markerNum);

            // temporary variable for use
            double subCarr = 0;
            double symbol = 0;

            // Readouts show one-based numbers, so index 0 appears as marker 1.
            int displayMarkerIndex = markerNum + 1;
            string markerHeader;

            string readout1;
            string readout2;
            string readout3;

            // Any type other than NormalMarker gets the delta prefix. For example, index 0 as a
            // delta marker gives "ΔMkr1 "; the trailing space separates the header from the X
            // text.
            if (markerType == MarkerType.NormalMarker)
                markerHeader = "Mkr" + displayMarkerIndex.ToString() + " ";
            else
                markerHeader = "ΔMkr" + displayMarkerIndex.ToString() + " ";

            // Each case writes only to the graphs for its trace; markers whose trace matches no
            // case are left as UpdateMarker set them.
            switch (markerTrace)
            {
                case MarkerTrace.Constellation:
                    ListValue listValue = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    // The same marker is drawn on both the polar view and the OFDM error view's
                    // constellation graph, with identical readouts.
                    SetMarkerPointer(m_iqPolarGraph, markerNum, markerType, true);
                    SetRefNumber(m_iqPolarGraph, markerNum);
                    // The plotted position is taken from the absolute-position list, not from the
                    // readout values.
                    m_iqPolarGraph.Markers[markerNum].X = (double)listValueForPoint[0];
                    m_iqPolarGraph.Markers[markerNum].Y = (double)listValueForPoint[1];
                    // The first line shows the marker's SCPI X value with five decimals after the
                    // header, e.g. "Mkr1 12.00000" for an X of 12.
                    readout1 = m_markerDataHandler.GetMarkerScpiX(markerNum).ToString("F5");
                    m_iqPolarGraph.MarkerReadOut.FirstLineText.FormatedString = markerHeader + readout1;

                    string Ireadout;
                    string Qreadout;
                    double Ivalue = (double)listValue[0];
                    double Qvalue = (double)listValue[1];
                    // When I/Q normalization is on, the values are shown as-is with no unit.
                    if (m_iqNormalize.Value)
                    {
                        Ireadout = Ivalue.ToString("F5");
                        Qreadout = Qvalue.ToString("F5");
                        m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + Ireadout;
                        m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + Qreadout;
                    }
                    else
                    {
                        Ireadout = (Ivalue / 1000.0).ToString("F5");
                        Qreadout = (Qvalue / 1000.0).ToString("F5");
                        m_iqPolarGraph.MarkerReadOut.SecondLineText.FormatedString = "I: " + Ireadout + "mV";
                        m_iqPolarGraph.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + Qreadout + "mV";
                    }

                    // The strings computed above are reused for the OFDM constellation graph
                    // instead of being recomputed.
                    SetMarkerPointer(m_iqPolarGraphOFDM, markerNum, markerType, true);
                    SetRefNumber(m_iqPolarGraphOFDM, markerNum);
                    m_iqPolarGraphOFDM.Markers[markerNum].X = (double)listValueForPoint[0];
                    m_iqPolarGraphOFDM.Markers[markerNum].Y = (double)listValueForPoint[1];
                    m_iqPolarGraphOFDM.MarkerReadOut.FirstLineText.FormatedString = markerHeader + readout1;

                    if (m_iqNormalize.Value)
                    {
                        m_iqPolarGraphOFDM.MarkerReadOut.SecondLineText.FormatedString = "I: " + Ireadout;
                        m_iqPolarGraphOFDM.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + Qreadout;
                    }
                    else
                    {
                        m_iqPolarGraphOFDM.MarkerReadOut.SecondLineText.FormatedString = "I: " + Ireadout + "mV";
                        m_iqPolarGraphOFDM.MarkerReadOut.ThirdLineText.FormatedString = "Q: " + Qreadout + "mV";
                    }

                    break;
                // Subcarrier error markers appear both on the OFDM error view and on the IQ
                // impairment view's EVM graph; both go through the shared helper.
                case MarkerTrace.ErrorVsSubCarr:
                    UpdateEvmvsCarrText(markerNum, m_errorVsCarrGraph, markerType, markerHeader);
                    UpdateEvmvsCarrText(markerNum, m_errorVsCarrGraphOnIQImpView, markerType, markerHeader);
                    break;
                // Same pattern as the helper, but the label comes from GetMarkerSymbol and is
                // suffixed "Symb"; the subCarr variable is only reused as scratch here.
                case MarkerTrace.ErrorVsSymbol:
                    ListValue listValueForErrVsSymb = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForErrVsSymbPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    m_errorVsSymbGraph.Markers[markerNum].TraceData = m_errorVsSymbGraph.Traces[0];
                    SetMarkerPointer(m_errorVsSymbGraph, markerNum, markerType, true);
                    SetRefNumber(m_errorVsSymbGraph, markerNum);
                    subCarr = m_markerDataHandler.GetMarkerSymbol(markerNum);
                    symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                    m_errorVsSymbGraph.Markers[markerNum].X = symbol;
                    m_errorVsSymbGraph.Markers[markerNum].Y = (double)listValueForErrVsSymbPoint[0];
                    readout1 = markerHeader + subCarr.ToString() + " Symb";
                    readout2 = ((double)listValueForErrVsSymb[0]).ToString("F5") + " dB";
                    m_errorVsSymbGraph.MarkerReadOut.FirstLineText.FormatedString = readout1;
                    m_errorVsSymbGraph.MarkerReadOut.SecondLineText.FormatedString = readout2;
                    break;
                // Magnitude error, phase error and EVM-vs-chip share one layout: the label comes
                // from GetMarkerSymbol with a "Chip" suffix, and the value is shown with five
                // decimals in its own unit.
                case MarkerTrace.MagnitudeError:
                    ListValue listValueForMagErr = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForMagErrPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    m_magErrorGraph.Markers[markerNum].TraceData = m_magErrorGraph.Traces[0];
                    SetMarkerPointer(m_magErrorGraph, markerNum, markerType, true);
                    SetRefNumber(m_magErrorGraph, markerNum);

                    subCarr = m_markerDataHandler.GetMarkerSymbol(markerNum);
                    symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                    m_magErrorGraph.Markers[markerNum].X = symbol;
                    m_magErrorGraph.Markers[markerNum].Y = (double)listValueForMagErrPoint[0];
                    // The magnitude error readout is a percentage, e.g. "Mkr1 40 Chip" over
                    // "1.25000 %".
                    readout1 = markerHeader + subCarr.ToString() + " Chip";
                    readout2 = ((double)listValueForMagErr[0]).ToString("F5") + " %";
                    m_magErrorGraph.MarkerReadOut.FirstLineText.FormatedString = readout1;
                    m_magErrorGraph.MarkerReadOut.SecondLineText.FormatedString = readout2;
                    break;
                // Same layout as magnitude error, but the value unit is degrees.
                case MarkerTrace.PhaseError:
                    ListValue listValueForPhaseErr = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForPhaseErrPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    m_phaseErrorGraph.Markers[markerNum].TraceData = m_phaseErrorGraph.Traces[0];
                    SetMarkerPointer(m_phaseErrorGraph, markerNum, markerType, true);
                    SetRefNumber(m_phaseErrorGraph, markerNum);

                    subCarr = m_markerDataHandler.GetMarkerSymbol(markerNum);
                    symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                    m_phaseErrorGraph.Markers[markerNum].X = symbol;
                    m_phaseErrorGraph.Markers[markerNum].Y = (double)listValueForPhaseErrPoint[0];
                    readout1 = markerHeader + subCarr.ToString() + " Chip";
                    readout2 = ((double)listValueForPhaseErr[0]).ToString("F5") + " deg";
                    m_phaseErrorGraph.MarkerReadOut.FirstLineText.FormatedString = readout1;
                    m_phaseErrorGraph.MarkerReadOut.SecondLineText.FormatedString = readout2;
                    break;
                // Same layout again, with the EVM value shown as a percentage.
                case MarkerTrace.EVM:
                    ListValue listValueForEvmVsChip = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForEvmVsChipPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    m_errorVsChipGraph.Markers[markerNum].TraceData = m_errorVsChipGraph.Traces[0];
                    SetMarkerPointer(m_errorVsChipGraph, markerNum, markerType, true);
                    SetRefNumber(m_errorVsChipGraph, markerNum);

                    subCarr = m_markerDataHandler.GetMarkerSymbol(markerNum);
                    symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                    m_errorVsChipGraph.Markers[markerNum].X = symbol;
                    m_errorVsChipGraph.Markers[markerNum].Y = (double)listValueForEvmVsChipPoint[0];
                    readout1 = markerHeader + subCarr.ToString() + " Chip";
                    readout2 = ((double)listValueForEvmVsChip[0]).ToString("F5") + " %";
                    m_errorVsChipGraph.MarkerReadOut.FirstLineText.FormatedString = readout1;
                    m_errorVsChipGraph.MarkerReadOut.SecondLineText.FormatedString = readout2;
                    break;
                // The frequency error graph is plotted against time, so both the position and the
                // readout come from time-based data-handler calls instead of symbol or subcarrier
                // calls.
                case MarkerTrace.FreqError:
                    ListValue listValueForFreq = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForFreqPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    m_preFreqErrGraph.Markers[markerNum].TraceData = m_preFreqErrGraph.Traces[0];
                    SetMarkerPointer(m_preFreqErrGraph, markerNum, markerType, false); // We don't draw triangle on time graph.
                    SetRefNumber(m_preFreqErrGraph, markerNum);

                    // The X position uses the handler's plotting coordinate, while the readout
                    // uses a separate time value that is scaled to a display unit.
                    double xinTime = m_markerDataHandler.GetMarkerXinTime(markerNum);
                    double time = m_markerDataHandler.GetMarkerTime(markerNum);
                    m_preFreqErrGraph.Markers[markerNum].X = xinTime;
                    m_preFreqErrGraph.Markers[markerNum].Y = (double)listValueForFreqPoint[0];
                    // The unit must be chosen from the raw time before ConvertTimeValue rescales
                    // it, because both helpers test the same magnitude thresholds.
                    string timeUnit = ConvertTimeUnit(time);
                    time = ConvertTimeValue(time);
                    // The scaled time is appended with the default double format, not the fixed
                    // five decimals used elsewhere, so its digit count varies.
                    readout1 = markerHeader + time + timeUnit;

                    // Frequency goes through the same unit-then-scale pair, then gets five
                    // decimals, e.g. 2.4e6 gives "2.40000 MHz".
                    double freq = (double)listValueForFreq[0];
                    string freqUnit = ConvertFreqUnit(freq);
                    freq = ConvertFreqValue(freq);
                    readout2 = freq.ToString("F5") + freqUnit;
                    m_preFreqErrGraph.MarkerReadOut.FirstLineText.FormatedString = readout1;
                    m_preFreqErrGraph.MarkerReadOut.SecondLineText.FormatedString = readout2;
                    break;
                // Gain imbalance and quadrature skew use subcarrier labels like the EVM-vs-carrier
                // helper, but draw only on their own IQ impairment graphs.
                case MarkerTrace.GainImb:
                    ListValue listValueForIqGainImb = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForIqGainImbPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    m_iqGainImbGraph.Markers[markerNum].TraceData = m_iqGainImbGraph.Traces[0];
                    SetMarkerPointer(m_iqGainImbGraph, markerNum, markerType, true);
                    SetRefNumber(m_iqGainImbGraph, markerNum);

                    subCarr = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                    symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                    m_iqGainImbGraph.Markers[markerNum].X = symbol;
                    m_iqGainImbGraph.Markers[markerNum].Y = (double)listValueForIqGainImbPoint[0];
                    readout1 = markerHeader + subCarr.ToString() + " Carr";
                    readout2 = ((double)listValueForIqGainImb[0]).ToString("F5") + " dB";
                    m_iqGainImbGraph.MarkerReadOut.FirstLineText.FormatedString = readout1;
                    m_iqGainImbGraph.MarkerReadOut.SecondLineText.FormatedString = readout2;
                    break;
                // Same as gain imbalance, with the value shown in degrees.
                case MarkerTrace.QuadSkew:
                    ListValue listValueForIqQuadSkew = m_markerDataHandler.GetMarkerYList(markerNum);
                    ListValue listValueForIqQuadSkewPoint = m_markerDataHandler.GetMarkerAbsYPosList(markerNum);

                    m_iqQuadSkewGraph.Markers[markerNum].TraceData = m_iqQuadSkewGraph.Traces[0];
                    SetMarkerPointer(m_iqQuadSkewGraph, markerNum, markerType, true);
                    SetRefNumber(m_iqQuadSkewGraph, markerNum);

                    subCarr = m_markerDataHandler.GetMarkerSubCarr(markerNum);
                    symbol = m_markerDataHandler.GetMarkerXSymbol(markerNum);
                    m_iqQuadSkewGraph.Markers[markerNum].X = symbol;
                    m_iqQuadSkewGraph.Markers[markerNum].Y = (double)listValueForIqQuadSkewPoint[0];
                    readout1 = markerHeader + subCarr.ToString() + " Carr";
                    readout2 = ((double)listValueForIqQuadSkew[0]).ToString("F5") + " deg";
                    m_iqQuadSkewGraph.MarkerReadOut.FirstLineText.FormatedString = readout1;
                    m_iqQuadSkewGraph.MarkerReadOut.SecondLineText.FormatedString = readout2;
                    break;
                // Unused-tone error markers reuse the subcarrier helper, so they show the same
                // "Carr" and dB readout format.
                case MarkerTrace.ToneErrSubCarr:
                    UpdateEvmvsCarrText(markerNum, m_unusedToneErrorGraph, markerType, markerHeader);
                    break;
                // Unhandled traces draw nothing; after UpdateMarker's ClearMarker the selected
                // marker stays off on every graph.
                default:
                    break;
            }
        }

        /// <summary>
        /// Output marker triangle pointer type.
        /// </summary>
        /// <param name="graph">target graph.</param>
        /// <param name="markerNum">marker index.</param>
        /// <param name="markerType">marker type.</param>
        /// <param name="polar">polar.</param>
        protected void SetMarkerPointer(DisplayBase graph, int markerNum, MarkerType markerType, bool polar)
        {
            // Chooses the pointer mode from the marker type and the polar flag; only the frequency
            // error graph passes false.
            switch (markerType)
            {
                case MarkerType.NormalMarker:
                    if (polar)
                    {
                        // Polar modes are used for every graph except the time graph, not just for
                        // the constellation graphs.
                        graph.Markers[markerNum].Mode = MarkerMode.MarkerModePolarMarker;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.MarkerModeNormal;
                    }
                    break;
                case MarkerType.DeltaMarker:
                    if (polar)
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.MarkerModePolarDelta;
                    }
                    else
                    {
                        graph.Markers[markerNum].Mode = MarkerMode.MarkerModeDelta;
                    }
                    break;
                default:
                    // Any type other than normal or delta switches the pointer off on this graph.
                    graph.Markers[markerNum].Mode = MarkerMode.MarkerModeOff;
                    break;
            }

            // The graph's selected marker is one-based, so index 0 selects marker 1. Because this
            // runs for every marker drawn, the last one drawn ends up selected, which UpdateMarker
            // arranges to be the user's selected marker.
            graph.SelectedMarker = markerNum + 1;
        }

        /// <summary>
        /// Set marker REF number.
        /// </summary>
        /// <param name="graph">target graph.</param>
        /// <param name="markerIndex">marker index.</param>
        protected void SetRefNumber(DisplayBase graph, int markerIndex)
        {
            // Replaces the default reference number set in InitGraphs with the data handler's
            // current reference for this marker.
            graph.Markers[markerIndex].RefNumber = m_markerDataHandler.GetMarkerReference(markerIndex);
        }

        #region Event handlers.
        #region On value changed.

        /// <summary>
        /// Called when selected marker value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        protected void SelectedMarkerValueChanged(object sender, EventArgs e)
        {
            // Focus moves through SafeBeginInvoke rather than inline, so the active function is
            // updated by the view container instead of on the thread that raised the parameter
            // event.
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(UpdateActiveFunction));
        }
        #endregion

        /// <summary>
        /// Set selectMarker X.
        /// </summary>
        /// <param name="graph"></param>
        protected virtual void SetSelectMarkerX(DisplayBase graph)
        {
            // Copies the graph marker's X into the selected marker's X parameter; this writes back
            // the data-dictionary value that drives the next redraw.
            m_markerXArray[m_selectedMarker.Value - 1].Value = graph.Markers[m_selectedMarker.Value - 1].X;
        }

        #region On Select Marker Changed
        /// <summary>
        /// Called when constellation graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void IqGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            // Each graph handler captures its own graph field, so the copied X always comes from
            // the graph that raised the event, through the same queued SafeBeginInvoke path.
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_iqPolarGraph); }));
        }

        /// <summary>
        /// Called when error vs carrier graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void ErrorVsCarrGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_errorVsCarrGraph); }));
        }

        /// <summary>
        /// Called when the IQ impairment view's EVM-vs-carrier graph moves the selected marker;
        /// queued through SafeBeginInvoke like the others.
        /// </summary>
        private void ErrVsCarrOnIQImpViewSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_errorVsCarrGraphOnIQImpView); }));
        }

        /// <summary>
        /// Called when constellation graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void IqOfdmGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_iqPolarGraphOFDM); }));
        }

        /// <summary>
        /// Called when error vs symbol graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void ErrorVsSymbGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_errorVsSymbGraph); }));
        }

        /// <summary>
        /// Called when the unused-tone error graph moves the selected marker; queued through
        /// SafeBeginInvoke like the others.
        /// </summary>
        private void UnusedToneErrorGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_unusedToneErrorGraph); }));
        }

        /// <summary>
        /// Called when magnitude error graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void MagErrorGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_magErrorGraph); }));
        }

        /// <summary>
        /// Called when phase error graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void PhaseErrorGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_phaseErrorGraph); }));
        }

        /// <summary>
        /// Called when error vs chip graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void ErrorVsChipGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_errorVsChipGraph); }));
        }

        /// <summary>
        /// Called when pre frequency error graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void PreFreqErrorGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_preFreqErrGraph); }));
        }

        /// <summary>
        /// Called when IQ gain imbalance graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void IqGainImbGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_iqGainImbGraph); }));
        }

        /// <summary>
        /// Called when IQ quadrature skew graph marker X value changed.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void IqQuadSkewGraphSelectMarkerXChanged(object sender, EventArgs e)
        {
            m_viewContainer.SafeBeginInvoke(new MethodInvoker(() => { SetSelectMarkerX(m_iqQuadSkewGraph); }));
        }
        #endregion


        /// <summary>
        /// Update active function.
        /// </summary>
        private void UpdateActiveFunction()
        {
            // Checked for null because this runs later through SafeBeginInvoke, when an active
            // function may not be set.
            if (m_viewContainer.ActiveFunction != null)
            {
                m_viewContainer.ActiveFunction.SelectedObject = m_markerXArray[m_selectedMarker.Value - 1];
            }
        }

        /// <summary>
        /// Peak search next lower button is clicked. 
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void NextLowerButton_Click(object sender, EventArgs e)
        {
            // Peak-search buttons ask the data handler for the selected marker index rather than
            // reading m_selectedMarker, then run the matching search on that marker.
            int index = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNext(index);
        }

        /// <summary>
        /// Peak search next left button is clicked. 
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void NextLeftButton_Click(object sender, EventArgs e)
        {
            int index = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextLeft(index);
        }

        /// <summary>
        /// Peak search next right button is clicked. 
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void NextRightButton_Click(object sender, EventArgs e)
        {
            int index = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchNextRight(index);
        }

        /// <summary>
        /// Peak search pk-pk button is clicked. 
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void PkToPkSearchButton_Click(object sender, EventArgs e)
        {
            int index = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchPkToPk(index);
        }

        /// <summary>
        /// Peak search min button is clicked. 
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void MinSearchButton_Click(object sender, EventArgs e)
        {
            int index = m_markerDataHandler.GetSelectedMarker();
            m_markerDataHandler.PeakSearchMin(index);
        }

        /// <summary>
        /// Marker delta button is clicked. 
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        private void MarkerDeltaButton_Click(object sender, EventArgs e)
        {
            // Only switches the selected marker's type to delta; the readout changes to the delta
            // header on the next UpdateMarker pass.
            m_markerTypeArray[m_selectedMarker.Value - 1].Value = Agilent.SA.Measurements.MarkerDepInfos.MarkerType.DeltaMarker;
        }

        /// <summary>
        /// Selecting marker menu.
        /// </summary>
        /// <param name="sender">object.</param>
        /// <param name="e">event handler.</param>
        protected virtual void MarkerTraceChanged(object sender, EventArgs e)
        {
            // The sender is one element of the marker trace array, as subscribed in ConnectEvents;
            // any other sender type throws on this cast.
            IEnumParameter enumParameter = (IEnumParameter)sender;
            // Recovers which marker changed by locating the sender in the array, since one handler
            // serves all markers.
            int targetArrayIndex = m_markerTraceArray.FindIndex(enumParameter);

            // Each case sets the X parameter's display suffix and preloads its absolute X from the
            // data-handler call that matches the new trace's axis.
            switch ((MarkerTrace)enumParameter.Value)
            {
                // Constellation and any unlisted trace share this branch: no suffix, and the
                // absolute X comes from the symbol index.
                case MarkerTrace.Constellation:
                default:
                    m_markerXArray[targetArrayIndex].FormattedValueSuffix = "";
                    m_markerAbsXArray[targetArrayIndex].Value = m_markerDataHandler.GetMarkerSymbol(targetArrayIndex);
                    break;
                case MarkerTrace.EVM:
                case MarkerTrace.MagnitudeError:
                case MarkerTrace.PhaseError:
                    // The chip-based traces display the same symbol index with a "chips" suffix.
                    m_markerXArray[targetArrayIndex].FormattedValueSuffix = "chips";
                    m_markerAbsXArray[targetArrayIndex].Value = m_markerDataHandler.GetMarkerSymbol(targetArrayIndex);
                    break;
                case MarkerTrace.ErrorVsSymbol:
                    m_markerXArray[targetArrayIndex].FormattedValueSuffix = "symbol";
                    m_markerAbsXArray[targetArrayIndex].Value = m_markerDataHandler.GetMarkerSymbol(targetArrayIndex);
                    break;
                case MarkerTrace.ErrorVsSubCarr:
                case MarkerTrace.GainImb:
                case MarkerTrace.QuadSkew:
                    // The subcarrier-based traces take their absolute X from the subcarrier
                    // position instead of the symbol index.
                    m_markerXArray[targetArrayIndex].FormattedValueSuffix = "subcarr";
                    m_markerAbsXArray[targetArrayIndex].Value = m_markerDataHandler.GetMarkerSubCarr(targetArrayIndex);
                    break;
                case MarkerTrace.FreqError:
                    // The first switch to FreqError in this instance preloads the absolute X of
                    // entries 0 to 11 with one fixed value before the changed marker is given its
                    // own time below.
                    if (m_firstInTime)
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            m_markerAbsXArray[i].Value = -250e-9;
                        }
                        m_firstInTime = false;
                    }
                    // The "s" suffix matches the time-based X of this trace; the changed marker's
                    // value then overrides the preloaded default.
                    m_markerXArray[targetArrayIndex].FormattedValueSuffix = "s";
                    m_markerAbsXArray[targetArrayIndex].Value = m_markerDataHandler.GetMarkerTime(targetArrayIndex);
                    break;
            }
        }

        /// <summary>
        /// Chooses a time unit from the magnitude, so negative times get the same unit as positive
        /// ones.
        /// </summary>
        private string ConvertTimeUnit(double val)
        {
            string unit = "";

            double x = Math.Abs(val);
            // Zero and anything above one second stay in seconds. The thresholds are strict, so
            // exactly 1e-3 falls to the microsecond branch, and 2.5e-4 gives " μs".
            if (x == 0.0 || x > 1.0)
            {
                unit = " s";
            }
            else if (x > 1e-3)
            {
                unit = " ms";
            }
            else if (x > 1e-6)
            {
                unit = " μs";
            }
            else
            {
                unit = " ns";
            }
            return unit;
        }
        /// <summary>
        /// Must apply the same thresholds as ConvertTimeUnit so the scaled number and its unit
        /// agree.
        /// </summary>
        private double ConvertTimeValue(double val)
        {
            double value = 0.0;
            double x = Math.Abs(val);
            // Divides by the unit size while keeping the sign: 5e-9 becomes 5 ns, and 2.5e-4
            // becomes 250 μs up to floating-point rounding.
            if (x == 0.0 || x > 1.0)
            {
                value = val;
            }
            else if (x > 1e-3)
            {
                value = val / 1e-3;
            }
            else if (x > 1e-6)
            {
                value = val / 1e-6;
            }
            else
            {
                value = val / 1e-9;
            }
            return value;
        }
        /// <summary>
        /// Chooses a frequency unit by magnitude with inclusive thresholds, so exactly 1e6 is shown
        /// in MHz and -1500 in kHz.
        /// </summary>
        private string ConvertFreqUnit(double val)
        {
            string unit = "";
            double y = Math.Abs(val);
            // Tests run from the largest unit down, so the first threshold that fits wins.
            if (y >= 1e9)
            {
                unit = " GHz";
            }
            else if (y >= 1e6)
            {
                unit = " MHz";
            }
            else if (y >= 1e3)
            {
                unit = " kHz";
            }
            else
            {
                unit = " Hz";
            }
            return unit;
        }
        /// <summary>
        /// Must use the same inclusive thresholds as ConvertFreqUnit so the scaled value and unit
        /// match.
        /// </summary>
        private double ConvertFreqValue(double val)
        {
            double value = 0.0;
            double y = Math.Abs(val);
            // Keeps the sign while scaling: -1500 becomes -1.5 kHz, 2.4e9 becomes 2.4 GHz, and
            // anything under 1e3 in magnitude is returned unchanged in Hz.
            if (y >= 1e9)
            {
                value = val / 1e9;
            }
            else if (y >= 1e6)
            {
                value = val / 1e6;
            }
            else if (y >= 1e3)
            {
                value = val / 1e3;
            }
            else
            {
                value = val;
            }
            return value;
        }
        #endregion
    }
}
