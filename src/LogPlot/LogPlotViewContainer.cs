/*
 * Shows the log plot measurement as a graph of up to three result traces, with at most one table
 * (decade, spur or marker) stacked below it. The constructor reads named parameters from the
 * measurement's data dictionary, hooks their change events through EventConnectionManager, builds
 * every result control and picks a layout. Change handlers marshal onto the UI thread with
 * SafeBeginInvoke and update axes, labels and tables; the offset handlers also raise
 * ResultsUpdated. DrawResults acts only while ResultsUpdated is true: under two locks it copies
 * each valid trace into a reusable buffer, refreshes the graph, refills the decade and spur
 * tables, then clears the flag. Hardware key overrides open the matching soft panels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Xsa.Presentation.DrawEngineBase;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.LogPlot
{
    using RefreshType = Agilent.SA.Graph.DrawEngine.RefreshType;
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Same object as the constructor's measurement argument, cast to its concrete type; its
        /// SyncRoot is the outer lock in DrawResults, and its MarkerDataHandler serves marker and
        /// peak search work.
        /// </summary>
        private LogPlotMeasurement m_logPlotMeas;

        /// <summary>
        /// Created in InitializeComponent, so any constructor must call that before touching this
        /// field.
        /// </summary>
        private LogPlotMeasBar m_measBar;
        /// <summary>
        /// Handles Marker and Marker Function key presses; built at the end of the full constructor
        /// and unset when the designer constructor is used.
        /// </summary>
        private LogPlotUIMarkerHandler m_markerHandler;

        /// <summary>
        /// The parameter fields below back the public properties and are filled once, by name, in
        /// the full constructor.
        /// </summary>
        private IDoubleParameter m_refValue;
        private IEnumParameter m_refPosition;
        private IAmplitudeParameter m_carrierPower;
        private IRelativeAmplitudeParameter m_scalePerDiv;
        private IFrequencyParameter m_startOffset;
        private IFrequencyParameter m_stopOffset;
        /// <summary>
        /// Holds one list parameter per trace, indexed 0 to 2; each value is a LogPlotListValue,
        /// and a zero-length value means the trace has no data.
        /// </summary>
        private IListParameterArray m_traceArray;
        /// <summary>
        /// Checked and then cleared by DrawResultsFromGraphView; the offset handlers set it so the
        /// next draw checks the traces against the new range.
        /// </summary>
        private IBooleanParameter m_resultsUpdated;
        private IIntParameter m_selectedTrace;
        /// <summary>
        /// Holds one trace type per trace, with the same index as TraceArray; RefP turns ViewMode
        /// on and Blank empties the matching trace value.
        /// </summary>
        private IEnumParameterArray m_traceTypeArray;
        private IBooleanParameter m_dirtyMarker;
        private IBooleanParameter m_decadeTable;
        private IBooleanParameter m_markerTable;
        private IFrequencyParameter _freqMultiplierHandler;

        private LogPlotResultControl m_logPlotResultControl;
        private DecadeTableResultControl _decadeTableResultCtrl;
        private MarkerTableResultControl m_markerTableResultControl;

        /// <summary>
        /// Holds one reusable buffer per trace, sized to DISPLAY_POINTS on first use;
        /// ReleaseResources nulls them when the view is hidden, and the next draw makes them again.
        /// </summary>
        private double[][] _mResultTraces = new double[3][];

        /// <summary>
        /// Is true while a graph-plus-table layout is active; SetSize reads it to choose a 60/40
        /// height split or a full-size graph.
        /// </summary>
        private bool _isDualHorizontalLayout = false;

        /// <summary>
        /// Raised at the end of every DrawResults call while both locks are still held, so handlers
        /// should not wait on anything that needs those locks.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #region Component Designer generated code

        /// <summary>
        /// Stays null unless designer code assigns it; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer,
            // before the base class cleans up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_measBar = new LogPlotMeasBar(Measurement);
            SuspendLayout();

            // m_measBar
            Controls.Add(m_measBar);

            // this
            Name = "LogPlotViewContainer";
            Size = new System.Drawing.Size(687, 585);
            ResumeLayout(false);

        }
        #endregion

        #region Constructors
        /// <summary>
        /// Designer constructor: it builds only the measure bar, so parameters, result controls and
        /// the marker handler all stay unset.
        /// </summary>
        public LogPlotViewContainer()
            : base()
        {
            InitializeComponent(); // Required to support the Visual Studio
        }

        /// <summary>
        /// Constructor with regular arguments
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="parentView"></param>
        public LogPlotViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Required to support the VS Form designer
            InitializeComponent();

            // The measure bar's events are wired before it becomes the MeasurementBar and before
            // UpdateAssociations runs.
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
            m_measBar.AddGateState(EventConnectionManager);
            this.MeasurementBar = m_measBar;
            UpdateAssociations();

            // Get/Assign named measurement parameters to local storage
            m_logPlotMeas = (LogPlotMeasurement)theMeas;


            // Every parameter is cast to its interface by dictionary name; an entry of the wrong
            // type throws InvalidCastException here, before any event is hooked.
            RefValue = (IDoubleParameter)m_logPlotMeas.DataDictionary["YRefValue"];
            RefPosition = (IEnumParameter)m_logPlotMeas.DataDictionary["YRefPosition"];
            CarrierPower = (IAmplitudeParameter)m_logPlotMeas.DataDictionary[NameStrings.CarrierPower];
            ScalePerDiv = (IRelativeAmplitudeParameter)m_logPlotMeas.DataDictionary["YScalePerDiv"];
            StartOffset = (IFrequencyParameter)m_logPlotMeas.DataDictionary[NameStrings.StartOffset];
            StopOffset = (IFrequencyParameter)m_logPlotMeas.DataDictionary[NameStrings.StopOffset];
            TraceArray = (IListParameterArray)m_logPlotMeas.DataDictionary["ResultTraceArray"];
            ResultsUpdated = (IBooleanParameter)m_logPlotMeas.DataDictionary[NameStrings.ResultsUpdated];
            SelectedTrace = (IIntParameter)m_logPlotMeas.DataDictionary[NameStrings.SelectedTrace];
            TraceTypeArray = (IEnumParameterArray)m_logPlotMeas.DataDictionary[NameStrings.TraceType];
            DirtyMarker = (IBooleanParameter)m_logPlotMeas.DataDictionary["DirtyMarker"];
            DecadeTable = (IBooleanParameter)m_logPlotMeas.DataDictionary[NameStrings.DecadeTable];
            // SpurTable is the only parameter this class null-checks, so every use of it is
            // guarded.
            SpurTable = (IBooleanParameter)m_logPlotMeas.DataDictionary[NameStrings.SpurTable];
            this.MarkerTable = (IBooleanParameter)m_logPlotMeas.DataDictionary[NameStrings.MarkerTable];
            this.FreqMultiplierHandler = (IFrequencyParameter)m_logPlotMeas.DataDictionary[NameStrings.MultiplierHandler];
            // The time and spur offset formatters are standalone DoubleParameter objects, not
            // dictionary entries; SetupSpurTable only writes Value and reads FormattedValue.
            this.TimeMultiplierHandler = new DoubleParameter() { FormatString = "{0:A4}" };
            this.SpurTableOffsetFreqMultiplierHandler = new DoubleParameter() { FormatString = "{0:A4}" };

            // Connect the events with the event handlers
            EventConnectionManager.Add(RefValue, new EventHandler(YScale_ValueChanged));
            // Reference value, reference position and scale per division share one handler,
            // because a change to any of them means the whole Y range must be worked out again.
            EventConnectionManager.Add(RefPosition, new EventHandler(YScale_ValueChanged));
            EventConnectionManager.Add(CarrierPower, new EventHandler(CarrierPower_ValueChanged));
            EventConnectionManager.Add(ScalePerDiv, new EventHandler(YScale_ValueChanged));
            EventConnectionManager.Add(StartOffset, new EventHandler(StartOffset_ValueChanged));
            EventConnectionManager.Add(StopOffset, new EventHandler(StopOffset_ValueChanged));
            EventConnectionManager.Add(SelectedTrace, new EventHandler(SelectedTrace_ValueChanged));
            EventConnectionManager.Add(DirtyMarker, new EventHandler(DirtyMarker_ValueChanged));
            EventConnectionManager.Add(DecadeTable, new EventHandler(DecadeTable_ValueChanged));
            EventConnectionManager.Add(MarkerTable, new EventHandler(MarkerTable_ValueChanged));
            if (SpurTable != null)
            {
                EventConnectionManager.Add(SpurTable, new EventHandler(SpurTable_ValueChanged));
            }

            // The trace count is fixed at three here and in the draw and table loops, so
            // TraceTypeArray and TraceArray need at least three entries.
            for (int i = 0; i < 3; i++)
            {
                EventConnectionManager.Add(TraceTypeArray[i], new EventHandler(TraceType_ValueChanged));
            }

            // The order matters: the splitter layout is chosen first, AddDisplays makes the
            // controls, and only then can UpdateLayout put them into layouts.
            UseSplitterLayout();
            AddDisplays();
            UpdateLayout();

            SOAppsTerminationProvider terminationProvider = new SOAppsTerminationProvider(m_logPlotMeas.DataDictionary);
            // Gives YRefValue its own termination unit; the other parameters use what the provider
            // resolves from the dictionary.
            terminationProvider.SpecialCases.Add("YRefValue", SOAppsTerminationProvider.TermDbmPerHelts);

            this.TerminationProvider = terminationProvider;

            // Created after the displays exist, and given this view together with the
            // measurement's marker data handler.
            m_markerHandler = new LogPlotUIMarkerHandler(m_logPlotMeas.DataDictionary, this, m_logPlotMeas.MarkerDataHandler);

            // Uses the same frequency panel and arguments as ProcessFrequencyKey, except that the
            // dictionary comes from the measurement rather than _dataDictionary.
            this.DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] {m_logPlotMeas.DataDictionary, m_logPlotMeas});
        }
        #endregion

        /// <summary>
        /// Hiding the view frees the trace buffers; DrawResultsFromGraphView makes them again on
        /// the next draw with new results.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                ReleaseResources();
            }
        }

        #region Private Methods

        /// <summary>
        /// Makes the graph and all three table controls up front, whichever table is on, so
        /// UpdateLayout can switch layouts later without creating controls.
        /// </summary>
        private void AddDisplays()
        {
            this.LogPlotResultControl = new LogPlotResultControl();
            LogPlotResultControl.Name = LogPlotResultControl.ResultName = "LogPlotResultControl";
            LogPlotResultControl.LogPlotGraph.DirtyMarker.Visible = true;

            // X labels and range are seeded from the current offsets here, because the offset
            // handlers run only on later changes.
            this.LogPlotResultControl.LogPlotGraph.XLeftText.FormatedString = StartOffset.FormattedValue;
            this.LogPlotResultControl.LogPlotGraph.XRightText.FormatedString = StopOffset.FormattedValue;
            this.LogPlotResultControl.LogPlotGraph.SetUpXRange(StartOffset.Value, StopOffset.Value);

            // Each trace colour is the named colour at two-thirds brightness; for example Yellow
            // (255,255,0) divided by 1.5 and truncated gives (170,170,0).
            this.LogPlotResultControl.LogPlotGraph.Traces[0].ViewColor =
                    Color.FromArgb((int)(Color.Yellow.R / 1.5), (int)(Color.Yellow.G / 1.5), (int)(Color.Yellow.B / 1.5));
            this.LogPlotResultControl.LogPlotGraph.Traces[0].Label.Visible = true;

            this.LogPlotResultControl.LogPlotGraph.Traces[1].ViewColor =
                    Color.FromArgb((int)(Color.Cyan.R / 1.5), (int)(Color.Cyan.G / 1.5), (int)(Color.Cyan.B / 1.5));
            this.LogPlotResultControl.LogPlotGraph.Traces[1].Label.Visible = true;

            this.LogPlotResultControl.LogPlotGraph.Traces[2].ViewColor =
                    Color.FromArgb((int)(Color.Magenta.R / 1.5), (int)(Color.Magenta.G / 1.5), (int)(Color.Magenta.B / 1.5));
            this.LogPlotResultControl.LogPlotGraph.Traces[2].Label.Visible = true;

            // The tables are bound to the base class DataDictionary, while the parameters above
            // came from the measurement's own dictionary.
            this.DecadeTableResultCtrl = new DecadeTableResultControl(DataDictionary);
            DecadeTableResultCtrl.Name = DecadeTableResultCtrl.ResultName = "DecadeTableResultCtrl";

            this.SpurTableResultControl = new SpurTableResultControl(DataDictionary);
            SpurTableResultControl.Name = SpurTableResultControl.ResultName = "SpurTableResultControl";

            this.MarkerTableResultControl = new MarkerTableResultControl(DataDictionary);
            MarkerTableResultControl.Name = MarkerTableResultControl.ResultName = "MarkerTableResultControl";
        }

        /// <summary>
        /// Picks one layout in a fixed order: decade table, then spur table, then marker table,
        /// then the graph alone. So when several table flags are true, only the first one in that
        /// order is shown. Each layout is built once under its name and only activated after that.
        /// controlList is filled only when a layout is built.
        /// </summary>
        private void UpdateLayout()
        {
            List<Control> controlList = new List<Control>();
            if (this.DecadeTable.Value)
            {
                if (!FindLayout("LogPlotDecadeTableLayout"))
                {
                    controlList.Add(LogPlotResultControl);
                    controlList.Add(this.DecadeTableResultCtrl);
                    AddLayout("LogPlotDecadeTableLayout", LayoutType.Horizontal, controlList);
                }

                ActiveLayout("LogPlotDecadeTableLayout");
                _isDualHorizontalLayout = true;
            }
            else if ((this.SpurTable != null) && this.SpurTable.Value)
            {
                if (!FindLayout("LogPlotSpurTableLayout"))
                {
                    controlList.Add(LogPlotResultControl);
                    controlList.Add(this.SpurTableResultControl);
                    AddLayout("LogPlotSpurTableLayout", LayoutType.Horizontal, controlList);
                }

                ActiveLayout("LogPlotSpurTableLayout");
                _isDualHorizontalLayout = true;
            }
            else if (this.MarkerTable.Value)
            {
                if (!FindLayout("LogPlotMarkerTableLayout"))
                {
                    controlList.Add(LogPlotResultControl);
                    controlList.Add(this.MarkerTableResultControl);
                    AddLayout("LogPlotMarkerTableLayout", LayoutType.Horizontal, controlList);
                }

                ActiveLayout("LogPlotMarkerTableLayout");
                _isDualHorizontalLayout = true;
            }
            else
            {
                if (!FindLayout("LogPlotSingleGraphLayout"))
                {
                    controlList.Add(LogPlotResultControl);
                    AddLayout("LogPlotSingleGraphLayout", LayoutType.Single, controlList);
                }

                ActiveLayout("LogPlotSingleGraphLayout");
                _isDualHorizontalLayout = false;
            }

            // Sizes the controls after the layout switch, so the new layout starts out with the
            // right split.
            SetSize();

        }

        /// <summary>
        /// Uses the same table order as UpdateLayout, so the sizes match the active layout. In a
        /// dual layout the graph gets 60% of the height, truncated, and the table gets the rest: a
        /// height of 585 gives 351 and 234. The null checks let this run before AddDisplays has
        /// made the controls.
        /// </summary>
        protected override void SetSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;

            if (_isDualHorizontalLayout)
            {
                int LogPlotHeight = (int)((double)height * 0.6);

                if (DecadeTable.Value)
                {
                    if (this.LogPlotResultControl != null)
                        this.LogPlotResultControl.DesiredSize = new System.Drawing.Size(width, LogPlotHeight);

                    if (DecadeTableResultCtrl != null)
                        this.DecadeTableResultCtrl.DesiredSize = new System.Drawing.Size(width, height - LogPlotHeight);
                }
                else if ((SpurTable != null) && SpurTable.Value)
                {
                    if (this.LogPlotResultControl != null)
                        this.LogPlotResultControl.DesiredSize = new System.Drawing.Size(width, LogPlotHeight);

                    if (this.SpurTableResultControl != null)
                        this.SpurTableResultControl.DesiredSize = new System.Drawing.Size(width, height - LogPlotHeight);
                }
                else if (MarkerTable.Value)
                {
                    if (this.LogPlotResultControl != null)
                        this.LogPlotResultControl.DesiredSize = new System.Drawing.Size(width, LogPlotHeight);

                    if (this.MarkerTableResultControl != null)
                        this.MarkerTableResultControl.DesiredSize = new System.Drawing.Size(width, height - LogPlotHeight);
                }
            }
            else
            {
                if (this.LogPlotResultControl != null)
                    this.LogPlotResultControl.DesiredSize = new System.Drawing.Size(width, height);
            }

            SizeLayout();
        }

        /// <summary>
        /// Replays the trace type handler for each trace and the Y scale handler, so the labels,
        /// view modes and Y range match the current parameters each time the view is activated.
        /// </summary>
        protected override void Activate()
        {
            // Updates the Bar and any Common View data
            base.Activate();

            // TraceType_ValueChanged is called directly here, so its graph updates run on the
            // caller's thread instead of being queued with BeginInvoke.
            foreach (IEnumParameter tt in TraceTypeArray)
            {
                TraceType_ValueChanged(tt, EventArgs.Empty);
            }

            YScale_ValueChanged(this, EventArgs.Empty);

        }

        /// <summary>
        /// The measurement lock is always taken before the shared DataObject lock; other code that
        /// takes both must use the same order.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_logPlotMeas.SyncRoot)
            {
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    DrawResultsFromGraphView();

                    if (TraceRefreshed != null)
                    {
                        TraceRefreshed(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Draws nothing unless ResultsUpdated is set. A trace is shown only if it has data, its
        /// stored start and stop offsets equal the current ones, and its length is DISPLAY_POINTS.
        /// Otherwise it is turned off, which hides results taken over an older range. The graph is
        /// refreshed and both tables are refilled before the flag is cleared.
        /// </summary>
        private void DrawResultsFromGraphView()
        {
            if (ResultsUpdated.Value)
            {
                // Draw each available Result Trace
                for (int TraceIndex = 0; TraceIndex < 3; TraceIndex++)
                {
                    // An empty trace, such as one blanked by TraceType_ValueChanged, is hidden and
                    // skips the buffer work.
                    if (this.TraceArray[TraceIndex].Value.Length > 0)
                    {
                        // A buffer is reallocated only when it is missing (at first use or after
                        // ReleaseResources) or has the wrong length; otherwise it is reused.
                        if ((ResultTracesArray[TraceIndex] == null) || (ResultTracesArray[TraceIndex].Length != LogPlotMeasurement.DISPLAY_POINTS))
                        {
                            ResultTracesArray[TraceIndex] = new double[LogPlotMeasurement.DISPLAY_POINTS];
                        }

                        LogPlotListValue lpListValue = (LogPlotListValue)TraceArray[TraceIndex].Value;
                        if (lpListValue.StartOffset == StartOffset.Value &&
                            lpListValue.StopOffset == StopOffset.Value &&
                            lpListValue.Length == ResultTracesArray[TraceIndex].Length)
                        {
                            // Update the trace
                            this.LogPlotResultControl.LogPlotGraph.Traces[TraceIndex].On = true;
                            // ViewMode is turned off while Update runs and then set again only for
                            // RefP traces.
                            this.LogPlotResultControl.LogPlotGraph.Traces[TraceIndex].ViewMode = false;

                            // Copies the points into the reusable buffer, so the graph reads the
                            // buffer rather than the list value.
                            lpListValue.CopyTo(ResultTracesArray[TraceIndex], 0);
                            // The spacing passed in is the span divided by the point count: with
                            // start 1000, stop 101000 and 1000 points, each step is 100.
                            this.LogPlotResultControl.LogPlotGraph.Traces[TraceIndex].Update
                                (StartOffset.Value,
                                ((StopOffset.Value - StartOffset.Value) / lpListValue.Length),
                                ResultTracesArray[TraceIndex],
                                ResultTracesArray[TraceIndex].Length,
                                ResultTracesArray[TraceIndex].Length);


                            // Only RefP traces stay in view mode once they have been drawn.
                            this.LogPlotResultControl.LogPlotGraph.Traces[TraceIndex].ViewMode =
                                (TraceTypeArray[TraceIndex].Value.Equals((TraceType.RefP)));
                        }
                        else
                        {
                            // Data taken with other offsets, or of another length, is kept but not
                            // shown.
                            this.LogPlotResultControl.LogPlotGraph.Traces[TraceIndex].On = false;
                        }
                    }
                    else
                    {
                        this.LogPlotResultControl.LogPlotGraph.Traces[TraceIndex].On = false;
                    }
                }

                // Refreshes once for all three traces instead of once per trace.
                this.LogPlotResultControl.LogPlotGraph.Refresh(RefreshType.RefreshAllWithClearDisplayAppend);

                // Fill Up the Decade Table
                SetupDecadeTable();

                // Fill Up the Spur Table
                SetupSpurTable();

                // Cleared last, so a change flagged during the table fills is still covered by
                // this draw.
                ResultsUpdated.Value = false;
            }
        }

        /// <summary>
        /// Public so callers other than OnVisibleChanged can free the buffers; it nulls each slot
        /// but keeps the outer array.
        /// </summary>
        public void ReleaseResources()
        {
            for (int i = 0; i < ResultTracesArray.Length; i++)
            {
                ResultTracesArray[i] = null;
            }
        }

        #endregion

        #region Protected Functions


        /// <summary>
        /// Builds the panel arguments from _dataDictionary, a different field from the dictionary
        /// used for DefaultPanel in the constructor.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), new object[] { _dataDictionary, m_logPlotMeas }));
        }

        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanelInfo)));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LogPlotAmplitudePanelInfo)));
        }

        protected override void ProcessBWKey()
        {
            // Shows a blank panel titled with the BW resource, along with the numeric argument
            // passed to it.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.BW,
                19067));
        }

        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), _dataDictionary, m_logPlotMeas));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TracePanelInfo), _dataDictionary, m_logPlotMeas));
        }

        protected override void ProcessMarkerKey()
        {
            // Switches to the marker panel first and only then tells the marker handler about the
            // key press.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LogPlotMarkerPanelInfo), new object[] {
                new int[] { 19047, 19048, 19048, 19048, 19056, 19057 },

                new int[] { 19052, 19052 },

                new int[] { 19079, 19079, 19079, 19079, 19079, 19079, 19079,
                            19079, 19079, 19079, 19079, 19079, 19079 },

                new int[] { 19053, 19053, 19053, 19053, 19053, 19053, 19053,
                            19053, 19053, 19053, 19053, 19053, 19053 },
                typeof(LogPlotMarkerTracePanelInfo), true }));

            m_markerHandler.MarkerHKeyPressed();
        }

        /// <summary>
        /// Panel handling for Marker Function is left entirely to the marker handler.
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            m_markerHandler.MarkerFunctionKeyPressed();
        }

        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _dataDictionary, false));
        }

        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LPSweepControlPanelInfo),
                                                             new object[] {
            _dataDictionary,
            "m_isPausing", // the pause mode indicator
            19069,
            3290 } ) );
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.MarkerTo,
                19071));
        }

        /// <summary>
        /// Runs the spur search before the panel opens, so the panel sees updated marker data.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            m_logPlotMeas.MarkerDataHandler.PeakSpurSearch();
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PeakSearchPanelInfo), m_logPlotMeas.MarkerDataHandler,
                                                             typeof(LogPlotMarkerTracePanelInfo)));
        }

        /// <summary>
        /// Next Window is deliberately ignored in this view.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
        }

        protected override void ProcessZoomKey()
        {
            // nothing to do.
        }

        /// <summary>
        /// The first KeyState argument is available only when the AmpcorLLAllowed entry is true;
        /// the (bool) cast throws if that entry is missing or not a bool.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            KeyState hardKeyState = KeyState.UnavailKey;

            if ((bool)DataDictionary["AmpcorLLAllowed"])
                hardKeyState = KeyState.AvailKey;

            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, hardKeyState, null, null,
                KeyState.AvailKey, KeyState.UnavailKey));
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The Y range is worked out on the UI thread from the current values. With a reference
        /// value of 0 and 10 per division: Top gives -100 to 0, Ctr gives -50 to 50, and any other
        /// position gives 0 to 100.
        /// </summary>
        private void YScale_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The Y range spans ten divisions. With the reference at the top, the range
                // runs from the reference value down; at the centre it is shifted up by five
                // divisions, at the bottom by ten.
                double refValue = RefValue.Value - (ScalePerDiv.Value * 10);
                double resultValue = RefValue.Value;

                // Any reference position other than Top or Ctr is treated as the bottom.
                if (!RefPosition.Value.Equals(YRefPosition.Top))
                {
                    if (RefPosition.Value.Equals(YRefPosition.Ctr))
                    {
                        refValue += ScalePerDiv.Value * 5;
                        resultValue += ScalePerDiv.Value * 5;
                    }
                    else
                    {
                        refValue += ScalePerDiv.Value * 10;
                        resultValue += ScalePerDiv.Value * 10;
                    }
                }

                // YRef always shows the raw reference value, whatever the reference position.
                this.LogPlotResultControl.LogPlotGraph.YRef.Value = RefValue.Value;
                this.LogPlotResultControl.LogPlotGraph.SetUpYRange(refValue, resultValue);
            }); // End of BeginInvoke delegate
        }

        /// <summary>
        /// Copies the carrier power onto the graph on the UI thread.
        /// </summary>
        private void CarrierPower_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.LogPlotResultControl.LogPlotGraph.CarrierPower.Value = this.CarrierPower.Value;
            }); // End of BeginInvoke delegate
        }

        /// <summary>
        /// Updates the left label and X range, then sets ResultsUpdated so the next draw checks
        /// trace offsets against the new start.
        /// </summary>
        private void StartOffset_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.LogPlotResultControl.LogPlotGraph.XLeftText.FormatedString = StartOffset.FormattedValue;
                this.LogPlotResultControl.LogPlotGraph.SetUpXRange(StartOffset.Value, StopOffset.Value);
                ResultsUpdated.Value = true;
            }); // End of BeginInvoke delegate
        }

        /// <summary>
        /// Works like the start handler, but for the right label, against the new stop.
        /// </summary>
        private void StopOffset_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.LogPlotResultControl.LogPlotGraph.XRightText.FormatedString = StopOffset.FormattedValue;
                this.LogPlotResultControl.LogPlotGraph.SetUpXRange(StartOffset.Value, StopOffset.Value);
                ResultsUpdated.Value = true;
            }); // End of BeginInvoke delegate
        }

        /// <summary>
        /// Copies the selected trace index onto the graph's trace collection on the UI thread.
        /// </summary>
        private void SelectedTrace_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.LogPlotResultControl.LogPlotGraph.Traces.SelectedTrace = SelectedTrace.Value;
            }); // End of BeginInvoke delegate
        }

        /// <summary>
        /// Runs on the calling thread without BeginInvoke. The trace index is found by looking up
        /// the sender in TraceTypeArray. Raw, Overlay and RefP set the label and view mode; Blank
        /// keeps the label and swaps in an empty value, so the next draw hides the trace and the
        /// decade table shows "---". Values with no case leave everything unchanged.
        /// </summary>
        private void TraceType_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter changedTrace = (IEnumParameter)sender;

            int index = TraceTypeArray.FindIndex(changedTrace);

            switch ((TraceType)changedTrace.Value)
            {
                case TraceType.Raw:
                    this.LogPlotResultControl.LogPlotGraph.Traces[index].Label.Name = "Raw";
                    this.LogPlotResultControl.LogPlotGraph.Traces[index].ViewMode = false;
                    break;

                case TraceType.Overlay:
                    this.LogPlotResultControl.LogPlotGraph.Traces[index].Label.Name = "Smoothed";
                    this.LogPlotResultControl.LogPlotGraph.Traces[index].ViewMode = false;
                    break;
                case TraceType.RefP:
                    this.LogPlotResultControl.LogPlotGraph.Traces[index].Label.Name = "Ref(View)";
                    this.LogPlotResultControl.LogPlotGraph.Traces[index].ViewMode = true;
                    break;
                case TraceType.Blank:
                    TraceArray[index].Value = new LogPlotListValue(new double[0]);
                    break;
            }
        }

        /// <summary>
        /// Clears the trace table, shows or hides the dirty marker, and repaints the graph without
        /// invalidating its child controls.
        /// </summary>
        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.LogPlotResultControl.ClearTraceTable();
                this.LogPlotResultControl.LogPlotGraph.DirtyMarker.Visible = DirtyMarker.Value;
                this.LogPlotResultControl.LogPlotGraph.Invalidate(false);
            }); // End of BeginInvoke delegate
        }

        /// <summary>
        /// Refills the table before changing the layout, so it already has data when it appears.
        /// SelectedWindow is set to 1 only when the table is turned on.
        /// </summary>
        private void DecadeTable_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetupDecadeTable();

                if (DecadeTable.Value)
                {
                    SelectedWindow = 1;
                }

                UpdateLayout();
            });
        }

        /// <summary>
        /// One row per decade boundary: rows = ceil(log10(stop) - log10(start)) + 1. With start 100
        /// and stop 500000, that is 5.70 - 2 = 3.70 decades, which rounds up to 4, giving 5 rows:
        /// 100, 1k, 10k, 100k and a clamped 500k. Rows are only ever added; extra rows are blanked.
        /// Column 0 holds the frequency and columns 1 to 3 hold traces 0 to 2.
        /// </summary>
        private void SetupDecadeTable()
        {
            if (DecadeTable.Value)
            {
                // Calculate how many decades the current span represents
                double decades = Math.Log10(StopOffset.Value) - Math.Log10(StartOffset.Value);
                // Calculate how many rows need to be present in the Decade Table
                double rowCount = Math.Ceiling(decades) + 1;

                // Increase the number of rows in the decade table if the design data grid has less than needed
                if (DecadeTableResultCtrl.DecadeTable.DataTable.Rows.Count < rowCount)
                {
                    // Suspend layout to stop flickering
                    DecadeTableResultCtrl.SuspendLayout();
                    // Adds only the shortfall, with all four cells set to DBNull until the fill
                    // loop below writes them.
                    int rowsToAdd = (int)rowCount - DecadeTableResultCtrl.DecadeTable.DataTable.Rows.Count;
                    for (int i = 0; i < rowsToAdd; i++)
                    {
                        // Create a new empty row
                        DataRow newRow = DecadeTableResultCtrl.DecadeTable.DataTable.NewRow();
                        newRow[0] = System.DBNull.Value;
                        newRow[1] = System.DBNull.Value;
                        newRow[2] = System.DBNull.Value;
                        newRow[3] = System.DBNull.Value;

                        // Append the row to the row collection
                        DecadeTableResultCtrl.DecadeTable.DataTable.Rows.Add(newRow);
                    }
                    // Resume once complete
                    DecadeTableResultCtrl.ResumeLayout();
                }

                // Fill up each row of the decade table
                for (int j = 0; j < DecadeTableResultCtrl.DecadeTable.DataTable.Rows.Count; j++)
                {
                    // Row j is the start offset times 10^j, clamped to the stop offset so the last
                    // row never lies past the span.
                    if (j < rowCount)
                    {
                        // Calculate frequency
                        double frequency = StartOffset.Value * Math.Pow(10, j);

                        // Ensure bottom-bound decades appear up to StopOffset
                        if (frequency > StopOffset.Value)
                            frequency = StopOffset.Value;

                        // Update freq text with the correct formatted value for the frequency
                        FreqMultiplierHandler.Value = frequency;
                        // Reuses the one frequency formatter for every row, so its Value ends up
                        // as the last row's frequency.
                        DecadeTableResultCtrl.DecadeTable.DataTable.Rows[j][0] = FreqMultiplierHandler.FormattedValue;

                        // Loop through all traces
                        for (int traceIndex = 0; traceIndex < 3; traceIndex++)
                        {
                            LogPlotListValue trace = (LogPlotListValue)TraceArray[traceIndex].Value;

                            // Finds the point index from the trace's own stored offsets, not the
                            // current ones, so the lookup stays in step with how that trace was
                            // measured.
                            if (trace.Length != 0)
                            {
                                // Convert frequency to corresponding index
                                int index = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(trace.StartOffset,
                                                                                                    trace.StopOffset,
                                                                                                    frequency));

                                // Check that the index is bounded by the array size
                                if (index >= 0 && index < trace.Length)
                                {
                                    // Fill up value in cell
                                    double currentCellValue = (double)trace[index];
                                    // double.MinValue marks a point with no value and is shown as
                                    // "---", like an index out of range or an empty trace.
                                    if (currentCellValue != double.MinValue)
                                    {
                                        DecadeTableResultCtrl.DecadeTable.DataTable.Rows[j][traceIndex + 1] =
                                                currentCellValue.ToString("0.00") + " dBc/Hz";
                                    }
                                    else
                                    {
                                        DecadeTableResultCtrl.DecadeTable.DataTable.Rows[j][traceIndex + 1] = "---";
                                    }
                                }
                                else
                                {
                                    DecadeTableResultCtrl.DecadeTable.DataTable.Rows[j][traceIndex + 1] = "---";
                                }
                            }
                            else
                            {
                                DecadeTableResultCtrl.DecadeTable.DataTable.Rows[j][traceIndex + 1] = "---";
                            }
                        }
                    }
                    else
                    {
                        // Empty unnecessary rows
                        for (int colIndex = 0; colIndex <= 3; colIndex++)
                        {
                            // Rows beyond the current decade count are set to empty strings, not
                            // removed, so the table keeps its largest size so far.
                            DecadeTableResultCtrl.DecadeTable.DataTable.Rows[j][colIndex] = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refills the spur table before the layout may show it; SelectedWindow is set to 1 only
        /// when the table is turned on.
        /// </summary>
        private void SpurTable_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetupSpurTable();

                if (SpurTable.Value)
                {
                    SelectedWindow = 1;
                }

                UpdateLayout();
            });
        }
        /// <summary>
        /// Does nothing while the spur table is absent or off, or while any of the three spur lists
        /// is null. The power and jitter lists are read with the frequency list's count, so they
        /// need at least that many entries. Rows are added as needed, every existing row is
        /// rewritten, and rows past the spur count are blanked.
        /// </summary>
        private void SetupSpurTable()
        {
            if (this.SpurTable == null || (!this.SpurTable.Value))
            {
                return;
            }

            var spurFreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.SpuriousOffsetFrequencyList);
            var spurPowerList = DataDictionary.SafeGet<IListParameter>(NameStrings.SpuriousPowerList);
            var spurJitterList = DataDictionary.SafeGet<IListParameter>(NameStrings.SpuriousJitterList);

            if (spurFreqList.Value == null || spurPowerList.Value == null || spurJitterList.Value == null)
            {
                return;
            }

            int spurCount = spurFreqList.Value.Length;

            // Increase the number of rows in the Spur table if the design data grid has less than needed
            var dataTable = this.SpurTableResultControl.SpurTable.DataTable;
            if (dataTable.Rows.Count < spurCount)
            {
                // Suspend layout to stop flickering
                this.SpurTableResultControl.SuspendLayout();

                // Starts at the current row count, so only missing rows are added; each gets a
                // plain 1-based number, which the fill loop then replaces.
                for (int i = dataTable.Rows.Count; i < spurCount; i++)
                {
                    // Create a new empty row
                    DataRow newRow = dataTable.NewRow();
                    newRow[0] = (i + 1);
                    newRow[1] = System.DBNull.Value;
                    newRow[2] = System.DBNull.Value;
                    newRow[3] = System.DBNull.Value;
                    // Append the row to the row collection
                    dataTable.Rows.Add(newRow);
                }
                // Resume once complete
                this.SpurTableResultControl.ResumeLayout();
            }

            // Fill up each row of the Spur table
            for (int j = 0; j < this.SpurTableResultControl.SpurTable.DataTable.Rows.Count; j++)
            {
                DataRow row = dataTable.Rows[j];
                if (j < spurCount)
                {
                    // The number cell comes from GetSpurNumber, which adds the suffix to the plain
                    // row number.
                    row[0] = GetSpurNumber(j, spurFreqList);
                    // Calculate offset frequency
                    this.SpurTableOffsetFreqMultiplierHandler.Value = (double)spurFreqList.Value[j];
                    this.TimeMultiplierHandler.Value = (double)spurJitterList.Value[j];
                    // The offset and jitter cells use the standalone formatters, followed by the
                    // unit letters "Hz" and "s".
                    row[1] = this.SpurTableOffsetFreqMultiplierHandler.FormattedValue + "Hz";

                    // Calculate offset power
                    row[2] = ((double)spurPowerList.Value[j]).ToString("F2") + " dBc";

                    // Calculate offset jitter
                    row[3] = this.TimeMultiplierHandler.FormattedValue + "s";
                }
                else
                {
                    // Rows past the current spur count are kept but emptied, so a shorter result
                    // does not leave old spurs showing.
                    row[0] = string.Empty;
                    row[1] = string.Empty;
                    row[2] = string.Empty;
                    row[3] = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the 1-based spur number followed by a resource suffix. The PM suffix is used
        /// when AM rejection is on and this spur's offset is below the AM rejection offset;
        /// otherwise the other suffix is used. For i = 2 the result is "3" plus the suffix. Both
        /// dictionary entries are read again on every call.
        /// </summary>
        private string GetSpurNumber(int i, IListParameter spurFreqList)
        {
            string lpResult = (i + 1).ToString();
            string spurGrader = (m_logPlotMeas.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.EnableAMRejection).Value &&
                                    (double)spurFreqList.Value[i] < m_logPlotMeas.DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.AmRejectionOffset).Value) ?
                    ResourceCatalog.SoftpanelResources.Methods.PMParentheses() :
                    ResourceCatalog.SoftpanelResources.Methods.UsbParentheses();
            return lpResult + spurGrader;
        }

        /// <summary>
        /// Unlike the decade and spur handlers, this one fills no table; it only selects the window
        /// and changes the layout.
        /// </summary>
        private void MarkerTable_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (MarkerTable.Value)
                {
                    SelectedWindow = 1;
                }

                UpdateLayout();
            });
        }

        #endregion

        #region Properties

        public LogPlotResultControl LogPlotResultControl
        {
            get { return m_logPlotResultControl; }
            set { m_logPlotResultControl = value; }
        }

        public MarkerTableResultControl MarkerTableResultControl
        {
            get { return m_markerTableResultControl; }
            set { m_markerTableResultControl = value; }
        }

        public IDoubleParameter RefValue
        {
            get { return m_refValue; }
            set { m_refValue = value; }
        }

        public IEnumParameter RefPosition
        {
            get { return m_refPosition; }
            set { m_refPosition = value; }
        }

        public IAmplitudeParameter CarrierPower
        {
            get { return m_carrierPower; }
            set { m_carrierPower = value; }
        }

        public IRelativeAmplitudeParameter ScalePerDiv
        {
            get { return m_scalePerDiv; }
            set { m_scalePerDiv = value; }
        }

        public IFrequencyParameter StartOffset
        {
            get { return m_startOffset; }
            set { m_startOffset = value; }
        }

        public IFrequencyParameter StopOffset
        {
            get { return m_stopOffset; }
            set { m_stopOffset = value; }
        }

        public IListParameterArray TraceArray
        {
            get { return m_traceArray; }
            set { m_traceArray = value; }
        }

        public IBooleanParameter ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }

        public IIntParameter SelectedTrace
        {
            get { return m_selectedTrace; }
            set { m_selectedTrace = value; }
        }

        public IEnumParameterArray TraceTypeArray
        {
            get { return m_traceTypeArray; }
            set { m_traceTypeArray = value; }
        }

        public IBooleanParameter DirtyMarker
        {
            get { return m_dirtyMarker; }
            set { m_dirtyMarker = value; }
        }

        public IBooleanParameter DecadeTable
        {
            get { return m_decadeTable; }
            set { m_decadeTable = value; }
        }

        /// <summary>
        /// May hold null when the dictionary gives no spur table entry; every caller checks for
        /// that.
        /// </summary>
        public IBooleanParameter SpurTable
        {
            get;
            set;
        }

        public IBooleanParameter MarkerTable
        {
            get { return m_markerTable; }
            set { m_markerTable = value; }
        }

        public IFrequencyParameter FreqMultiplierHandler
        {
            get { return _freqMultiplierHandler; }
            set { _freqMultiplierHandler = value; }
        }

        /// <summary>
        /// Set in the constructor to a standalone parameter used only to format spur jitter.
        /// </summary>
        public IDoubleParameter TimeMultiplierHandler
        {
            get;
            set;
        }

        public IDoubleParameter SpurTableOffsetFreqMultiplierHandler
        {
            get;
            set;
        }

        public DecadeTableResultControl DecadeTableResultCtrl
        {
            get { return _decadeTableResultCtrl; }
            set { _decadeTableResultCtrl = value; }
        }

        public SpurTableResultControl SpurTableResultControl
        {
            get;
            set;
        }

        public LogPlotMeasurement LogPlotMeas
        {
            get { return m_logPlotMeas; }
            set { m_logPlotMeas = value; }
        }

        /// <summary>
        /// A replacement array must have at least three slots, because the draw loop indexes traces
        /// 0 to 2, while ReleaseResources clears every slot it holds.
        /// </summary>
        public double[][] ResultTracesArray
        {
            get { return _mResultTraces; }
            set { _mResultTraces = value; }
        }

        #endregion
    }
}
