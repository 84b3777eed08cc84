/*
 * Keeps the power-step measurement's twelve marker parameters in step with the markers drawn on
 * two graphs, an RF envelope graph and a phase error graph. The constructor binds every graph
 * marker to a default trace and reference number. Initialize then fetches the parameters from the
 * measurement's data dictionary and subscribes to graph, view and parameter events. A marker is
 * drawn on the RF envelope graph when its trace setting is RF envelope or RF premask, and on the
 * phase error graph otherwise. Parameter changes and trace refreshes are queued to the view
 * container before they touch the graphs, while graph-side selection and drags write straight back
 * into the parameters.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Exceptions;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.MarkerDepInfos;
using System.Windows.Forms;
using Agilent.SA.Instrument.Shared.RFInstTrans;
using Agilent.SA.Data;
using Agilent.SA.Measurements.SpecTypes;
using Agilent.SA.Types;
using Agilent.Vsa.Display;
using Keysight.NativeMemory.Arrays;

namespace Agilent.SA.Measurements.PowerStep
{
    using MarkerMode = Agilent.SA.Graph.MarkerMode;
    /// <summary>
    /// Apart from references to the parameters and graphs it is given or fetches, the class keeps
    /// no marker state; the parameters and the graph markers hold it.
    /// </summary>
    class MarkerParamsFacade
    {
        #region Data Members
        /// <summary>
        /// Number of markers handled on each graph. Every loop and index check uses it, so each
        /// graph's Markers collection and each parameter array must hold at least this many
        /// entries.
        /// </summary>
        private const int MaxSupportPconMarkerNumber = 12;

        private IDataDictionary m_data;
        private PowerStepMeas m_parentMeas;
        private PowerStepViewContainer m_viewContainer;

        /// <summary>
        /// The two graphs share marker slots: marker i of one graph and marker i of the other stand
        /// for the same parameter index, and the refresh handler sets the copy on the unused graph
        /// to Ordinary mode.
        /// </summary>
        private PconRfEnvelopeGraph m_rfEnvelopeGraph;
        private PconPhaseErrorGraph m_phaseErrorGraph;

        /// <summary>
        /// Per-marker X values, written unchanged into the first readout line of the selected
        /// marker.
        /// </summary>
        private ITimeParameterArray m_markerXArray;
        /// <summary>
        /// Per-marker X values, copied into the graph markers' X on refresh and whenever one
        /// element changes.
        /// </summary>
        private IDoubleParameterArray m_markerAbsXArray;
        /// <summary>
        /// Per-marker X position as a possibly fractional point index. It is rounded to pick the
        /// trace point read for dB markers, and it is written from a graph marker's XIndex when the
        /// selected marker is moved.
        /// </summary>
        private IDoubleParameterArray m_markerXIndexArray;
        private IDoubleParameterArray m_markerYArray;

        /// <summary>
        /// One-based number of the selected marker; handlers subtract one and reject results
        /// outside 0 to 11.
        /// </summary>
        private IIntParameter m_selectedMarker;

        private IBooleanParameterArray m_markerStateArray;

        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// One-based index into m_traceArray, used only by the refresh handler to read a dB
        /// marker's Y.
        /// </summary>
        private IIntParameterArray m_fakeMarkerTraceArray;
        /// <summary>
        /// One-based number of the marker each marker refers to. Subtracting one gives the array
        /// index of the reference marker whose Y is checked for NaN.
        /// </summary>
        private IIntParameterArray m_relativeToArray;
        private IBooleanParameter m_markerCoupling;
        /// <summary>
        /// Gates the trace refresh handler; when false, refreshes leave the graph markers alone.
        /// </summary>
        private IBooleanParameter m_isAnyMarkerOn;

        private IBooleanParameter m_chipPhaseTraceState;

        /// <summary>
        /// Trace point lists. The X-change handler reads entries 0 to 4 for RF envelope, RF
        /// premask, phase error, frequency error and chip phase.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        private IEnumParameter m_viewType;

        private MarkerPanelsContainer m_markerPanelsContainer;

        #endregion

        #region Constructor
        /// <summary>
        /// theMeas must be a PowerStepMeas or the cast throws. Both graphs must already hold at
        /// least twelve markers and at least one trace.
        /// </summary>
        internal MarkerParamsFacade(IMeasurement theMeas, PconRfEnvelopeGraph rfEnvelopeGraph, PconPhaseErrorGraph phaseErrorGraph, PowerStepViewContainer viewContainer)
        {
            m_parentMeas = (PowerStepMeas)theMeas;
            m_data = theMeas.DataDictionary;
            m_rfEnvelopeGraph = rfEnvelopeGraph;
            m_phaseErrorGraph = phaseErrorGraph;
            m_viewContainer = viewContainer;

            // Every marker on both graphs starts bound to its graph's first trace;
            // MarkerTraceArray_ValueChanged rebinds a marker later when its trace setting changes.
            for (int i = 0; i < MaxSupportPconMarkerNumber; i++)
            {
                ((BasicMarker)m_rfEnvelopeGraph.Markers[i]).TraceData = m_rfEnvelopeGraph.Traces[0];
                ((BasicMarker)m_phaseErrorGraph.Markers[i]).TraceData = m_phaseErrorGraph.Traces[0];

                // Default references form a ring, with each marker referring to the next one.
                // Index 0 (marker 1) refers to marker 2, and index 10 refers to marker 12. Index
                // 11, which is marker 12, wraps back to marker 1.
                if (i != 11)
                {
                    m_rfEnvelopeGraph.Markers[i].RefNumber = i + 2;
                    m_phaseErrorGraph.Markers[i].RefNumber = i + 2;
                }
                else
                {
                    m_rfEnvelopeGraph.Markers[i].RefNumber = 1;
                    m_phaseErrorGraph.Markers[i].RefNumber = 1;
                }
            }

            m_rfEnvelopeGraph.IsCustomerMarker = true;
            m_phaseErrorGraph.IsCustomerMarker = true;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Must run once after construction; until it does, the parameter fields are null and no
        /// events are hooked. BindData has to come first because InitializeEvents registers
        /// handlers on the parameters it fetches.
        /// </summary>
        internal void Initialize(MarkerPanelsContainer markerPanelsContainer)
        {
            m_markerPanelsContainer = markerPanelsContainer;

            BindData();
            InitializeEvents();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Looks up each parameter by name once and keeps it in a field, so the handlers never
        /// repeat the lookup.
        /// </summary>
        private void BindData()
        {
            m_markerXArray = m_data.SafeGet<ITimeParameterArray>(NameStringMarker.MarkerXValue);
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXValueAbs);
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXPosition);
            m_markerYArray = m_data.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerYValue);

            m_selectedMarker = m_data.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker);

            m_markerStateArray = m_data.SafeGet<IBooleanParameterArray>(NameStringMarker.MarkerState);

            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerType);
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerTrace);
            m_fakeMarkerTraceArray = m_data.SafeGet<IIntParameterArray>(NameStringMarker.FakeMarkerTrace);
            m_relativeToArray = m_data.SafeGet<IIntParameterArray>(NameStringMarker.RelativeTo);
            m_markerCoupling = m_data.SafeGet<IBooleanParameter>(NameStringMarker.MarkerCoupleState);
            m_isAnyMarkerOn = m_data.SafeGet<IBooleanParameter>(NameStringMarker.IsAnyMarkerOn);
            // When this state is false, a marker on the phase error trace is shown in Ordinary
            // mode during refresh, whatever its type.
            m_chipPhaseTraceState = m_data.SafeGet<IBooleanParameter>("Chip Phase Trace State");

            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStringTrace.TraceArray);

            m_viewType = m_data.SafeGet<IEnumParameter>(NameStringDisplay.ViewType);
        }

        /// <summary>
        /// Graph events write parameters directly, while parameter changes are wired through the
        /// view container's EventConnectionManager, one element at a time.
        /// </summary>
        private void InitializeEvents()
        {
            m_viewContainer.MarkerPeakSearchHkeyPressed += MarkerPeakSearchHkeyPressed;

            m_rfEnvelopeGraph.SelectMarkerNumChanged += RfEnvelopeGraph_SelectMarkerNumChanged;
            m_rfEnvelopeGraph.SelectMarkerXChanged += RfEnvelopeGraph_SelectMarkerXChanged;
            m_phaseErrorGraph.SelectMarkerNumChanged += PhaseErrorGraph_SelectMarkerNumChanged;
            m_phaseErrorGraph.SelectMarkerXChanged += PhaseErrorGraph_SelectMarkerXChanged;
            m_viewContainer.TraceRefreshed += ViewContainer_TraceRefreshed;

            m_viewContainer.EventConnectionManager.Add(m_selectedMarker, SelectedMarker_ValueChanged);

            // One delegate per array is shared by all twelve elements, so each handler recovers
            // the marker index from the sender rather than from the subscription.
            EventHandler markerTypeArrayValueChanged = MarkerTypeArray_ValueChanged;
            EventHandler markerTraceArrayValueChanged = MarkerTraceArray_ValueChanged;
            EventHandler relativeToArrayValueChanged = RelativeToArray_ValueChanged;
            EventHandler markerAbsXArrayValueChanged = MarkerAbsXArray_ValueChanged;
            for (int i = 0; i < MaxSupportPconMarkerNumber; i++)
            {
                m_viewContainer.EventConnectionManager.Add(m_markerTypeArray[i], markerTypeArrayValueChanged);
                m_viewContainer.EventConnectionManager.Add(m_markerTraceArray[i], markerTraceArrayValueChanged);
                m_viewContainer.EventConnectionManager.Add(m_relativeToArray[i], relativeToArrayValueChanged);
                m_viewContainer.EventConnectionManager.Add(m_markerAbsXArray[i], markerAbsXArrayValueChanged);
            }

        }

        #region Event Handlers
        /// <summary>
        /// Peak search runs on the selected marker and takes its one-based number, so no conversion
        /// is made here.
        /// </summary>
        private void MarkerPeakSearchHkeyPressed(object sender, EventArgs e)
        {
            int selectedMarkerIndex = GetMarkerSelectedIndexOneBase();
            m_parentMeas.MarkerPG.MarkerImmediate.DoMarkerMax(selectedMarkerIndex);
        }

        private int GetMarkerSelectedIndexOneBase()
        {
            int markerIndex = m_selectedMarker.Value;
            return markerIndex;
        }

        /// <summary>
        /// Converts the one-based selection to an array index, so marker 1 gives 0. No range check
        /// is made here.
        /// </summary>
        private int GetMarkerSelectedIndexZeroBase()
        {
            int markerIndex = m_selectedMarker.Value;
            --markerIndex;
            return markerIndex;
        }

        /// <summary>
        /// Copies the graph's selection into the parameter. When the value changes,
        /// SelectedMarker_ValueChanged pushes it back to whichever graph holds that marker's trace.
        /// </summary>
        private void RfEnvelopeGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_rfEnvelopeGraph.SelectedMarker;
        }

        /// <summary>
        /// Treats the moved marker as the selected one: the new XIndex is stored in the selected
        /// marker's position slot, so a selection of 4 writes slot 3.
        /// </summary>
        private void RfEnvelopeGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            int markerIndex = m_selectedMarker.Value - 1;
            // A selection of 0 or above 12 throws here instead of writing any slot.
            if (markerIndex < 0 || markerIndex >= MaxSupportPconMarkerNumber)
            {
                throw new Exception("MarkerParamsFacade.RfEnvelopeGraph_SelectMarkerXChanged: markerIndex out of range.");
            }
            m_markerXIndexArray[markerIndex].Value = m_rfEnvelopeGraph.Markers[markerIndex].XIndex;
        }

        private void PhaseErrorGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_phaseErrorGraph.SelectedMarker;
        }

        /// <summary>
        /// Same as the RF envelope handler, but reads the phase error graph's marker at the
        /// selected slot.
        /// </summary>
        private void PhaseErrorGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            int markerIndex = m_selectedMarker.Value - 1;
            if (markerIndex < 0 || markerIndex >= MaxSupportPconMarkerNumber)
            {
                throw new Exception("MarkerParamsFacade.PhaseErrorGraph_SelectMarkerXChanged: markerIndex out of range.");
            }
            m_markerXIndexArray[markerIndex].Value = m_phaseErrorGraph.Markers[markerIndex].XIndex;
        }

        /// <summary>
        /// Acts only when at least one marker is on. It queues one pass that rebuilds every marker
        /// that is on, fills the selected marker's readout, and then refreshes the markers of the
        /// visible graph only.
        /// </summary>
        private void ViewContainer_TraceRefreshed(object sender, EventArgs e)
        {
            if (m_isAnyMarkerOn.Value)
            {
                // Setting markers on the graph should be done on the GUI thread. 
                // This event handler is executed on a Thread Pool Thread (per the Instrument framework).
                ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
                {
                    // Any view other than Spectrum counts as the RF envelope view, which decides
                    // which graph gets the readout and the refresh.
                    bool rfEnvelopeOn = (EnumViewType)m_viewType.Value != EnumViewType.Spectrum;

                    lock (Keysight.SA.Data.DataObject.SyncRoot) // These updates are three steps meant to appear atomic, so lock here.
                    {
                        for (int i = 0; i < MaxSupportPconMarkerNumber; ++i)
                        {
                            // Markers that are off are skipped and keep whatever mode and position
                            // their graph markers had.
                            if (m_markerStateArray[i].Value)
                            {
                                // RF envelope and RF premask markers go on the RF envelope graph.
                                // The same slot on the phase error graph is set to Ordinary, so
                                // the marker does not also keep a delta or dB mode there.
                                if ((EnumMarkerTraceType)m_markerTraceArray[i].Value == EnumMarkerTraceType.RFEnvelope || (EnumMarkerTraceType)m_markerTraceArray[i].Value == EnumMarkerTraceType.RFPremask)
                                {
                                    m_phaseErrorGraph.Markers[i].Mode = MarkerMode.Ordinary;

                                    // The graph's selection is set inside the loop, once for each
                                    // marker that is on and drawn on this graph, and always to the
                                    // same parameter value.
                                    m_rfEnvelopeGraph.SelectedMarker = m_selectedMarker.Value;

                                    // The marker type maps to a graph mode: Delta to Delta, Db to
                                    // RefDb, and anything else to Ordinary.
                                    if ((MarkerType)m_markerTypeArray[i].Value == MarkerType.Delta)
                                    {
                                        m_rfEnvelopeGraph.Markers[i].Mode = MarkerMode.Delta;
                                    }
                                    else if ((MarkerType)m_markerTypeArray[i].Value == MarkerType.Db)
                                    {
                                        m_rfEnvelopeGraph.Markers[i].Mode = MarkerMode.RefDb;
                                    }
                                    else
                                    {
                                        m_rfEnvelopeGraph.Markers[i].Mode = MarkerMode.Ordinary;
                                    }

                                    // X comes from the absolute X parameter, not from the point
                                    // index.
                                    m_rfEnvelopeGraph.Markers[i].X = m_markerAbsXArray[i].Value;
                                    // Markers that are not dB take their Y straight from the
                                    // parameter; a dB marker needs both its own Y and its
                                    // reference marker's Y.
                                    if (!m_markerTypeArray[i].Value.Equals(MarkerType.Db))
                                    {
                                        m_rfEnvelopeGraph.Markers[i].Y = m_markerYArray[i].Value;
                                    }
                                    else
                                    {
                                        // The reference number is one-based, so a reference to
                                        // marker 1 gives index 0.
                                        int relativeIndex = m_relativeToArray[i].Value - 1;
                                        // If either Y is NaN, the graph marker recomputes itself
                                        // through Update. Otherwise Y is the trace point at the
                                        // rounded position: fake trace 2 with position 10.6 reads
                                        // m_traceArray[1].Value[11].
                                        if (double.IsNaN(m_markerYArray[i].Value) || double.IsNaN(m_markerYArray[relativeIndex].Value))
                                        {
                                            m_rfEnvelopeGraph.Markers[i].Update();
                                        }
                                        else
                                        {
                                            m_rfEnvelopeGraph.Markers[i].Y = m_traceArray[m_fakeMarkerTraceArray[i].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[i].Value)];
                                        }
                                    }
                                }
                                else
                                {
                                    // Phase error, frequency error and chip phase markers mirror
                                    // the branch above, with the RF envelope copy set to Ordinary.
                                    m_rfEnvelopeGraph.Markers[i].Mode = MarkerMode.Ordinary;

                                    m_phaseErrorGraph.SelectedMarker = m_selectedMarker.Value;

                                    if ((MarkerType)m_markerTypeArray[i].Value == MarkerType.Delta)
                                    {
                                        m_phaseErrorGraph.Markers[i].Mode = MarkerMode.Delta;
                                    }
                                    else if ((MarkerType)m_markerTypeArray[i].Value == MarkerType.Db)
                                    {
                                        m_phaseErrorGraph.Markers[i].Mode = MarkerMode.RefDb;
                                    }
                                    else
                                    {
                                        m_phaseErrorGraph.Markers[i].Mode = MarkerMode.Ordinary;
                                    }

                                    // With the chip phase trace state off, a phase error marker is
                                    // set back to Ordinary after the type mapping, replacing Delta
                                    // or RefDb.
                                    if ((EnumMarkerTraceType)m_markerTraceArray[i].Value == EnumMarkerTraceType.PhaseError && !m_chipPhaseTraceState.Value)
                                    {
                                        m_phaseErrorGraph.Markers[i].Mode = MarkerMode.Ordinary;
                                    }

                                    m_phaseErrorGraph.Markers[i].X = m_markerAbsXArray[i].Value;
                                    if (!m_markerTypeArray[i].Value.Equals(MarkerType.Db))
                                    {
                                        m_phaseErrorGraph.Markers[i].Y = m_markerYArray[i].Value;
                                    }
                                    else
                                    {
                                        int relativeIndex = m_relativeToArray[i].Value - 1;
                                        // Uses the same NaN rule and fake-trace lookup as the RF
                                        // envelope branch.
                                        if (double.IsNaN(m_markerYArray[i].Value) || double.IsNaN(m_markerYArray[relativeIndex].Value))
                                        {
                                            m_phaseErrorGraph.Markers[i].Update();
                                        }
                                        else
                                        {
                                            m_phaseErrorGraph.Markers[i].Y = m_traceArray[m_fakeMarkerTraceArray[i].Value - 1].Value[(int)Math.Round(m_markerXIndexArray[i].Value)];
                                        }
                                    }
                                }
                            }
                        }

                        // The readout shows the selected marker. A selection outside 1 to 12
                        // throws here, after the graph markers have already been set in the loop
                        // above.
                        int index = m_selectedMarker.Value - 1;
                        if (index < 0 || index >= MaxSupportPconMarkerNumber)
                        {
                            throw new Exception("MarkerParamsFacade.ViewContainer_TraceRefreshed: markerIndex out of range.");
                        }

                        if (rfEnvelopeOn)
                        {
                            // For Read only Marker, it is no need to call MarkerDataProcEvent.
                            string readOutUnit = "";
                            // Unit for the second readout line: a Delta marker reads in dBm, a Db
                            // marker in dB, and other types get an empty unit.
                            if (m_markerTypeArray[index].Value.Equals(MarkerType.Delta))
                            {
                                readOutUnit = "dBm";
                            }
                            else if (m_markerTypeArray[index].Value.Equals(MarkerType.Db))
                            {
                                readOutUnit = "dB";
                            }

                            m_rfEnvelopeGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[index].Value;
                            m_rfEnvelopeGraph.MarkerReadOut.SecondLineText.Value = m_markerYArray[index].Value;
                            m_rfEnvelopeGraph.MarkerReadOut.SecondLineText.Unit = readOutUnit;
                        }
                        else
                        {
                            // For Read only Marker, it is no need to call MarkerDataProcEvent.
                            m_phaseErrorGraph.MarkerReadOut.FirstLineText.Value = m_markerXArray[index].Value;
                            m_phaseErrorGraph.MarkerReadOut.SecondLineText.Value = m_markerYArray[index].Value;
                            // The phase error readout always uses degrees, whatever the marker
                            // type.
                            m_phaseErrorGraph.MarkerReadOut.SecondLineText.Unit = "°";
                        }
                    } // unlock

                    // No need for inner MarkerReadOut.Update()
                    if (rfEnvelopeOn)
                        m_rfEnvelopeGraph.Refresh(RefreshType.Marker);
                    else
                        m_phaseErrorGraph.Refresh(RefreshType.Marker);
                }));
            }
        }

        /// <summary>
        /// Forwards a selection change to the graph that holds the selected marker's trace; the
        /// other graph's selection is left as it was.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                int index = m_selectedMarker.Value - 1;
                if (index < 0 || index >= MaxSupportPconMarkerNumber)
                {
                    throw new Exception("MarkerParamsFacade.m_selectedMarker_ValueChanged: markerIndex out of range.");
                }

                if ((EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFEnvelope || (EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFPremask)
                {
                    m_rfEnvelopeGraph.SelectedMarker = m_selectedMarker.Value;
                }
                else
                {
                    m_phaseErrorGraph.SelectedMarker = m_selectedMarker.Value;
                }

            }));
        }

        /// <summary>
        /// Moves one marker as soon as its X parameter changes, without waiting for the next trace
        /// refresh.
        /// </summary>
        private void MarkerAbsXArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                // The index is the sender's position in the array, since all twelve elements share
                // this handler.
                int index = m_markerAbsXArray.FindIndex(sender);

                if (index < 0 || index >= MaxSupportPconMarkerNumber)
                {
                    throw new Exception("MarkerParamsFacade.MarkerAbsXArray_ValueChanged: markerIndex out of range.");
                }

                bool isRfEnvelopeTrace = false;
                if ((EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFEnvelope || (EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFPremask)
                {
                    isRfEnvelopeTrace = true;
                }

                if (isRfEnvelopeTrace)
                {
                    m_rfEnvelopeGraph.Markers[index].X = m_markerAbsXArray[index].Value;
                }
                else
                {
                    m_phaseErrorGraph.Markers[index].X = m_markerAbsXArray[index].Value;
                }

                // Y is handled as in the refresh handler, except for how a dB marker's trace is
                // chosen.
                if (!m_markerTypeArray[index].Value.Equals(MarkerType.Db))
                {
                    if (isRfEnvelopeTrace)
                    {
                        m_rfEnvelopeGraph.Markers[index].Y = m_markerYArray[index].Value;
                    }
                    else
                    {
                        m_phaseErrorGraph.Markers[index].Y = m_markerYArray[index].Value;
                    }
                }
                else
                {
                    // One-based reference number turned into the reference marker's array index.
                    int relativeIndex = m_relativeToArray[index].Value - 1;
                    if (double.IsNaN(m_markerYArray[index].Value) || double.IsNaN(m_markerYArray[relativeIndex].Value))
                    {
                        if (isRfEnvelopeTrace)
                        {
                            m_rfEnvelopeGraph.Markers[index].Update();
                        }
                        else
                        {
                            m_phaseErrorGraph.Markers[index].Update();
                        }
                    }
                    else
                    {
                        // Here the trace is chosen from the marker's trace setting, using the
                        // fixed order of m_traceArray: RF envelope 0, RF premask 1, phase error 2,
                        // frequency error 3, chip phase 4. A chip phase marker at position 7.4
                        // reads m_traceArray[4].Value[7].
                        switch ((EnumMarkerTraceType)m_markerTraceArray[index].Value)
                        {
                            case EnumMarkerTraceType.RFEnvelope:
                                m_rfEnvelopeGraph.Markers[index].Y = m_traceArray[0].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                                break;

                            case EnumMarkerTraceType.RFPremask:
                                m_rfEnvelopeGraph.Markers[index].Y = m_traceArray[1].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                                break;

                            case EnumMarkerTraceType.PhaseError:
                                m_phaseErrorGraph.Markers[index].Y = m_traceArray[2].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                                break;

                            case EnumMarkerTraceType.FreqError:
                                m_phaseErrorGraph.Markers[index].Y = m_traceArray[3].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                                break;

                            case EnumMarkerTraceType.ChipPhase:
                                m_phaseErrorGraph.Markers[index].Y = m_traceArray[4].Value[(int)Math.Round(m_markerXIndexArray[index].Value)];
                                break;

                            default:
                                throw new Exception("MarkerParamFacade.MarkerAbsXArray_ValueChanged: This MarkerTraceType is not supported.");
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Applies a type change to the graph marker of the changed slot, on the graph chosen by
        /// that marker's trace setting.
        /// </summary>
        private void MarkerTypeArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                IEnumParameter param = (IEnumParameter)sender;
                // The parameter's Key holds the zero-based marker index as text, so a key of "3"
                // gives slot 3.
                int index = int.Parse(param.Key);

                if (index < 0 || index >= MaxSupportPconMarkerNumber)
                {
                    throw new Exception("MarkerParamsFacade.MarkerTypeArray_ValueChanged: markerIndex out of range.");
                }

                bool isRfEnvelopeTrace = false;
                if ((EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFEnvelope || (EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFPremask)
                {
                    isRfEnvelopeTrace = true;
                }

                // Unlike the refresh handler, Off is passed on as graph mode Off, and an unknown
                // type throws.
                switch ((MarkerType)param.Value)
                {
                    case MarkerType.Delta:
                        if (isRfEnvelopeTrace)
                        {
                            m_rfEnvelopeGraph.Markers[index].Mode = MarkerMode.Delta;
                        }
                        else
                        {
                            m_phaseErrorGraph.Markers[index].Mode = MarkerMode.Delta;
                        }
                        break;

                    case MarkerType.Db:
                        if (isRfEnvelopeTrace)
                        {
                            m_rfEnvelopeGraph.Markers[index].Mode = MarkerMode.RefDb;
                        }
                        else
                        {
                            m_phaseErrorGraph.Markers[index].Mode = MarkerMode.RefDb;
                        }
                        break;

                    case MarkerType.Normal:
                        if (isRfEnvelopeTrace)
                        {
                            m_rfEnvelopeGraph.Markers[index].Mode = MarkerMode.Ordinary;
                        }
                        else
                        {
                            m_phaseErrorGraph.Markers[index].Mode = MarkerMode.Ordinary;
                        }
                        break;

                    case MarkerType.Off:
                        if (isRfEnvelopeTrace)
                        {
                            m_rfEnvelopeGraph.Markers[index].Mode = MarkerMode.Off;
                        }
                        else
                        {
                            m_phaseErrorGraph.Markers[index].Mode = MarkerMode.Off;
                        }
                        break;

                    default:
                        throw new Exception("MarkerParamsFacade.MarkerTypeArray_ValueChanged: This MarkerType is not supported.");
                }
            }));
        }

        /// <summary>
        /// Rebinds the changed marker's graph marker to the graph trace that matches its new
        /// setting: RF envelope and premask use traces 0 and 1 of the RF envelope graph, and phase
        /// error, frequency error and chip phase use traces 0 to 2 of the phase error graph.
        /// </summary>
        private void MarkerTraceArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                // The marker rebound here is the one whose trace setting changed. Its index comes
                // from the sender's Key, as in MarkerTypeArray_ValueChanged.
                IEnumParameter param = (IEnumParameter)sender;
                int index = int.Parse(param.Key);
                switch ((EnumMarkerTraceType)param.Value)
                {
                    case EnumMarkerTraceType.RFEnvelope:
                        // A trace with no valid points is not bound, so the marker keeps its
                        // previous trace until the setting changes again.
                        if (m_rfEnvelopeGraph.Traces[0].NumValidPoints != 0)
                        {
                            ((BasicMarker)m_rfEnvelopeGraph.Markers[index]).TraceData = m_rfEnvelopeGraph.Traces[0];
                        }
                        break;

                    case EnumMarkerTraceType.RFPremask:
                        if (m_rfEnvelopeGraph.Traces[1].NumValidPoints != 0)
                        {
                            ((BasicMarker)m_rfEnvelopeGraph.Markers[index]).TraceData = m_rfEnvelopeGraph.Traces[1];
                        }
                        break;

                    case EnumMarkerTraceType.PhaseError:
                        if (m_phaseErrorGraph.Traces[0].NumValidPoints != 0)
                        {
                            ((BasicMarker)m_phaseErrorGraph.Markers[index]).TraceData = m_phaseErrorGraph.Traces[0];
                        }
                        break;

                    case EnumMarkerTraceType.FreqError:
                        if (m_phaseErrorGraph.Traces[1].NumValidPoints != 0)
                        {
                            ((BasicMarker)m_phaseErrorGraph.Markers[index]).TraceData = m_phaseErrorGraph.Traces[1];
                        }
                        break;

                    case EnumMarkerTraceType.ChipPhase:
                        if (m_phaseErrorGraph.Traces[2].NumValidPoints != 0)
                        {
                            ((BasicMarker)m_phaseErrorGraph.Markers[index]).TraceData = m_phaseErrorGraph.Traces[2];
                        }
                        break;

                    default:
                        throw new Exception("MarkerParamFacade.MarkerTraceArray_ValueChanged: This MarkerTraceType is not supported.");
                }
            }));
        }

        /// <summary>
        /// Passes a new reference number to the graph marker of the changed slot, on the graph that
        /// holds its trace.
        /// </summary>
        private void RelativeToArray_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(m_viewContainer, new MethodInvoker(() =>
            {
                IIntParameter param = (IIntParameter)sender;
                int index = int.Parse(param.Key);

                if (index < 0 || index >= MaxSupportPconMarkerNumber)
                {
                    throw new Exception("MarkerParamsFacade.RelativeToArray_ValueChanged: markerIndex out of range.");
                }

                if ((EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFEnvelope || (EnumMarkerTraceType)m_markerTraceArray[index].Value == EnumMarkerTraceType.RFPremask)
                {
                    // The one-based number is passed on unchanged, matching the RefNumber values
                    // set in the constructor.
                    m_rfEnvelopeGraph.Markers[index].RefNumber = param.Value;
                }
                else
                {
                    m_phaseErrorGraph.Markers[index].RefNumber = param.Value;
                }
            }));
        }
        #endregion
        #endregion
    }
}
