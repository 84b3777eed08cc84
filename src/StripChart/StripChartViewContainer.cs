/*
 * Hosts the strip chart measurement's on-screen view. The constructor builds a measurement bar, a
 * result view, a unit termination provider and a default frequency panel. The front-panel key
 * handlers open soft panels through PanelBase.SetContext, and some of them also turn on a marker
 * or run a peak search. Each DrawResults call holds the measurement's SyncRoot while it does three
 * things in turn: it refreshes the result control, updates the PASS/FAIL cell, and copies marker
 * state from the measurement's MarkerDataHandler onto the graph markers and the marker readout. It
 * then raises TraceRefreshed.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;

using Agilent.SA.Measurements.SpecialFunctions;
using AEP = Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// <para>Definition of StripChartMeasurement's subclass container.</para> 
    /// <para>Decendant of  <see cref="Agilent.SA.Application.Controls.MeasurementViewContainer"/></para>
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // suppress Winforms designer
    public class StripChartViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// Need for assign measurement type help ID
        /// </summary>
        StripChartMeasurement m_schMeas;
        /// <summary>
        /// Data name/value pair to a page containing various other pages 
        /// </summary>
        IDataDictionary m_data;
        /// <summary>
        /// Measurement bar shown in the top of the graph
        /// </summary>
        StripChartMeasBar m_measBar;

        /// <summary>
        /// Display control containing graph and other UI elements
        /// </summary>
        StripChartResultView m_schResultView;
        /// <summary>
        /// Need for display measurement selected unit in the end
        /// </summary>
        SOAppsTerminationProvider m_yUnitTermProvider;

        /// <summary>
        /// Holds the last limit result written to the bar's PASS/FAIL cell. The cell is rewritten
        /// only when a new result differs from this value. It starts at the int default of 0.
        /// </summary>
        private int m_oldLimitResult;

        /// <summary>
        /// Looked up once in the constructor under the "m_isPausing" key. It is null if that entry
        /// is not an IBooleanParameter.
        /// </summary>
        private IBooleanParameter m_isPausing;

        /// <summary>
        /// handles Marker UI Update
        /// </summary>
        private StripChartMarkerUIHandler _markerUiHandler;

        /// <summary>
        /// Raise if Trace is Refreshed in Stripchart
        /// </summary>
        public event System.EventHandler TraceRefreshed;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="parentView"></param>
        public StripChartViewContainer(Agilent.SA.Application.IMeasurement theMeas,
            Agilent.SA.Application.Controls.IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // Precondition: theMeas must be a StripChartMeasurement that also implements
            // IDataContainer. Otherwise the as-casts yield null and reading DataDictionary on the
            // next line throws.
            m_schMeas = theMeas as StripChartMeasurement;
            IDataContainer dataContainer = m_schMeas as IDataContainer;
            m_data = dataContainer.DataDictionary;
            m_isPausing = m_data["m_isPausing"] as IBooleanParameter;

            // Runs before any child control is added, so the components container exists for
            // Dispose.
            InitializeComponent();
            SetHelpID();
            // The bar is built with four false flags. It becomes the base MeasurementBar, docks to
            // the top and joins Controls before its value-changed events are hooked up below.
            m_measBar = new StripChartMeasBar(theMeas, false, false, false, false);
            this.MeasurementBar = m_measBar;
            m_measBar.Dock = DockStyle.Top;
            Controls.Add(m_measBar);
            UpdateAssociations();
            // The same EventConnectionManager is passed to the result view and later to
            // ControlActivate, so all of these subscriptions share one manager.
            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);

            // 0.1s = 100 ms - measurement interval
            Interval = 100;

            // Initialize the result view for this instance.
            m_schResultView = new StripChartResultView(theMeas, this.EventConnectionManager);

            // for scripting
            m_schResultView.ViewName = "StripChartResultView";

            // Show main results
            this.AddView(m_schResultView);

            // Built on the same data dictionary as the measurement, so the units it supplies
            // follow the measurement's settings.
            m_yUnitTermProvider = new SOAppsTerminationProvider(m_data);
            this.TerminationProvider = m_yUnitTermProvider;
            // This is the same frequency panel and Freq resource id that ProcessFrequencyKey
            // opens.
            this.DefaultPanel = new SoftPanelActivationInfo(
                typeof(Agilent.SA.Measurements.FrequencyPanelInfo), 
                new object[] { (int)(ResourceCatalog.AMEas.Freq) });

            // ofter soft panel setting, keep default view at result view
            this.ActiveView(m_schResultView);
            // Set after DefaultPanel so the result view stays the active and default view once the
            // panel is in place.
            DefaultView = m_schResultView;
            // Created last, once the view and its data dictionary are ready. UpdateMarkers relies
            // on it to format the marker Y readout text.
            _markerUiHandler = new StripChartMarkerUIHandler(this, DataDictionary);
        }

        /// <summary>
        /// Gives outside code direct access to the result view built in the constructor.
        /// </summary>
        public StripChartResultView StripChartResultView
        {
            get
            {
                return m_schResultView;
            }
        }

        private void SetHelpID()
        {
        }

        /// <summary>
        /// Opens the given panel type, passing the measurement and this container as activation
        /// arguments. The span, peak search, trace, meas setup, sweep, marker, marker function and
        /// next marker keys all use it.
        /// </summary>
        void SetContext(Type type)
        {
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    type,
                    new object[] { m_schMeas, this }
                    )
                );
        }

        /// <summary>
        /// Called from DrawResults and from UpdatePassFailAnnot. It only forwards to UpdateMarkers.
        /// </summary>
        void Graph_TraceRefreshed()
        {
            UpdateMarkers();
        }

        /// <summary>
        /// Copies every marker's state from MarkerDataHandler onto the graph, using a 0-based index
        /// i over MARKER_NUM markers, then updates the readout for the selected marker. The
        /// selected marker number is 1-based, so it is reduced by one before indexing.
        /// </summary>
        void UpdateMarkers()
        {

            for (int i = 0; i < StripChartMeasurement.MARKER_NUM; i++)
            {
                // Only enabled markers get their mode, X, Y and trace updated. A disabled marker
                // is just switched off on the graph.
                if (m_schMeas.MarkerDataHandler.GetMarkerState(i))
                {
                    // update marker position from SCPI X value
                    if (m_schMeas.MarkerDataHandler.GetMarkerType(i) != MarkerDepInfos.MarkerType.OFF)
                    {
                        // The Y sync is skipped for markers whose type is OFF.
                        m_schMeas.MarkerDataHandler.SyncYSCPIandValue(i);
                    }

                    // A delta marker has its reference number set before its mode is switched.
                    // Types other than these three leave the graph marker's mode unchanged.
                    switch (m_schMeas.MarkerDataHandler.GetMarkerType(i))
                    {
                        case MarkerDepInfos.MarkerType.NORMAL:
                            (m_schResultView.StripChartGraph as DisplayBase).Markers[i].Mode = Agilent.SA.Graph.MarkerMode.Marker;
                            break;
                        case MarkerDepInfos.MarkerType.DELTA:
                            (m_schResultView.StripChartGraph as DisplayBase).Markers[i].RefNumber = m_schMeas.MarkerDataHandler.GetMarkerReference(i);
                            (m_schResultView.StripChartGraph as DisplayBase).Markers[i].Mode = Agilent.SA.Graph.MarkerMode.DeltaMarker;
                            break;
                        case MarkerDepInfos.MarkerType.OFF:
                            (m_schResultView.StripChartGraph as DisplayBase).Markers[i].Mode = Agilent.SA.Graph.MarkerMode.MarkerOff;
                            break;
                    }

                    (m_schResultView.StripChartGraph as DisplayBase).Markers[i].X = m_schMeas.MarkerDataHandler.GetMarkerAbsXPosition(i);

                    (m_schResultView.StripChartGraph as DisplayBase).Markers[i].Y = m_schMeas.MarkerDataHandler.GetMarkerAbsYPosition(i);

                    (m_schResultView.StripChartGraph as DisplayBase).Markers[i].TraceData =
                       (m_schResultView.StripChartGraph as DisplayBase).Traces[m_schMeas.MarkerDataHandler.GetMarkerTrace(i)];
                }
                else // marker off
                {
                    (m_schResultView.StripChartGraph as DisplayBase).Markers[i].Mode = Agilent.SA.Graph.MarkerMode.MarkerOff;
                }
            }

            // With screen annotation off, every marker is hidden after the loop. This overrides
            // the modes set above while keeping the positions just written.
            if (m_data.SafeGet<IBooleanParameter>(DataNames.ScreenAnnotState).Value == false)
            {
                for (int i = 0; i < StripChartMeasurement.MARKER_NUM; i++)
                {
                    (m_schResultView.StripChartGraph as DisplayBase).Markers[i].Mode = Agilent.SA.Graph.MarkerMode.MarkerOff;
                }
            }

            // EndInput is called only when InputInProgress reports false.
            if (ActiveFunction.InputInProgress() == false)
            {
                ActiveFunction.EndInput();
            }

            (m_schResultView.StripChartGraph as DisplayBase).SelectedMarker = m_schMeas.MarkerDataHandler.GetSelectedMarker();
            
            // draw the active marker's delta
            if (m_schMeas.MarkerDataHandler.IsAnyMarkerOn
                && (m_data.SafeGet<IBooleanParameter>(DataNames.ScreenAnnotState).Value))
            {
                string markerYText = _markerUiHandler.GetMarkerAbsYValue();
                // GetMarkerAbsYValue is called first so the MarkerY array holds current values
                // before its raw value is read below; the formatted text is the one it returns.
                IMarkerYParameterArray marker_yA = this.DataDictionary[DataNames.MarkerY] as IMarkerYParameterArray;
                // The readout block runs only when some marker is on and annotation is visible. If
                // MarkerY is missing or of another type, the readout keeps its previous contents.
                if (marker_yA != null)
                {
                    // Example: if the selected marker is 2, this uses the type at index 1, and
                    // marker_yA[1] for a delta readout. Marker types other than NORMAL and DELTA
                    // leave the readout untouched.
                    switch (m_schMeas.MarkerDataHandler.GetMarkerType((m_schResultView.StripChartGraph as DisplayBase).SelectedMarker - 1))
                    {
                        case MarkerDepInfos.MarkerType.NORMAL:
                            m_schResultView.StripChartGraph.MarkerResults.IsDelta = false;
                            // A normal marker shows the pre-formatted text. Because the string is
                            // cleared and then appended to, it ends up exactly equal to
                            // markerYText.
                            m_schResultView.StripChartGraph.MarkerResults.Result.UseExternalFormat = true;
                            m_schResultView.StripChartGraph.MarkerResults.Result.FormatedString = "";
                            m_schResultView.StripChartGraph.MarkerResults.Result.FormatedString += markerYText;
                            break;

                        case MarkerDepInfos.MarkerType.DELTA:
                            {
                                // A delta marker passes the raw value instead and turns external
                                // formatting off, so the graph formats the number itself in delta
                                // style.
                                m_schResultView.StripChartGraph.MarkerResults.Result.Value = marker_yA
                                    [(m_schResultView.StripChartGraph as DisplayBase).SelectedMarker - 1].Value;
                                m_schResultView.StripChartGraph.MarkerResults.Result.UseExternalFormat = false;
                                m_schResultView.StripChartGraph.MarkerResults.IsDelta = true;
                                break;
                            }
                    }
                }
            }

            (m_schResultView.StripChartGraph as Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter).Invalidate(false);
        }

        /// <summary>
        /// User presses the Front Panel FREQ key
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Unlike most keys here, the base handler is not called first.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(Agilent.SA.Measurements.FrequencyPanelInfo),
                    new object[] { (int)(ResourceCatalog.AMEas.Freq) }
                    )
                );
        }

        protected override void ProcessSpanKey()
        {
            SetContext(typeof(XScalePanelInfo));            
        }

        protected override void ProcessInputOutputKey()
        {
            // The IO panel receives this container plus two key states, with null between them.
            PanelBase.SetContext(
               new SoftPanelActivationInfo(
                   typeof(StripChartIOPanelInfo),
                   new object[] { this, KeyState.Normal, null, KeyState.Active }
                   )
               );
        }

        /// <summary>
        /// User pressess the front panel Peak Search key
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            // The base handler runs first. The peak search panel then opens, and a peak search
            // runs on the currently selected marker.
            base.ProcessPeakSearchKey();

            SetContext(typeof(PeakSearchPanelInfo));
            m_schMeas.PeakSearchStateFactory.DoPeak(m_schMeas.MarkerDataHandler.GetSelectedMarker());
        }

        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();

            // The amplitude panel receives three true flags and the measurement.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(Agilent.SA.Measurements.AmplitudePanelInfo),
                    new object[] { true, true, true, m_schMeas })
                    );
        }

        protected override void ProcessUpKey()
        {
            // With no active function, the key is ignored entirely. The scroll bar stays enabled
            // and the base handler is not called.
            if (null == ActiveFunction)
            {
                return;
            }
            // The scroll bar is disabled before the base handler moves the value. DrawResults
            // turns it back on at the start of every draw.
            m_schResultView.StripChartResultControl.StripChartGraph.EnableScrollBar(false);
            base.ProcessUpKey();
        }

        protected override void ProcessDownKey()
        {
            if (null == ActiveFunction)
            {
                return;
            }
            // Same pattern as the up key: return if no active function, otherwise disable the
            // scroll bar and defer to the base handler.
            m_schResultView.StripChartResultControl.StripChartGraph.EnableScrollBar(false);
            base.ProcessDownKey();
        }

        protected override void ProcessLeftKey()
        {
            if (null == ActiveFunction)
            {
                return;
            }
            // Same pattern as the up key.
            m_schResultView.StripChartResultControl.StripChartGraph.EnableScrollBar(false);
            base.ProcessLeftKey();
        }

        protected override void ProcessRightKey()
        {
            if (null == ActiveFunction)
            {
                return;
            }

            // Same pattern as the up key.
            m_schResultView.StripChartResultControl.StripChartGraph.EnableScrollBar(false);
            base.ProcessRightKey();
        }

        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();

            SetContext(typeof(TracePanelInfo));           
        }

        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();

            // The bandwidth panel opens on the resolution bandwidth resource.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(Agilent.SA.Measurements.BWPanelInfo),
                    new object[] { SoftpanelResources.ResBw, true })
                    );
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel receives the measurement's data dictionary and two true flags.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(Agilent.SA.Measurements.TriggerPanelInfoEx),
                    new object[] { m_data, true, true })
                    );
        }

        protected override void ProcessSourceKey()
        {
            // put up blank panel
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(Agilent.SA.Application.BlankPanelInfo),
                    new object[] { "Source", SoftpanelResources.Source })
                    );
        }

        protected override void ProcessMeasSetupKey()
        {
            SetContext(typeof(MeasSetupPanelInfo));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessBWKey();
            // Opens the sweep control panel with the measurement and this container.
            SetContext(typeof(SweepControlPanelInfo));
        }

        protected override void ProcessMarkerKey()
        {
            // The panel opens first. If no marker is on, the selected marker is switched on
            // through its state parameter at index selected - 1. The active function is then
            // pointed at that marker's X value parameter.
            SetContext(typeof(MarkerPanelInfo));

            if (m_schMeas.MarkerDataHandler.IsAnyMarkerOn == false)
            {
                // turn the selected marker on
                IBooleanParameterArray markerStateParameter = DataDictionary[DataNames.MarkerState] as IBooleanParameterArray;
                if (markerStateParameter != null)
                {
                    markerStateParameter[m_schMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value = true;
                }
            }

            // If MarkerXValue is not a double parameter array, the active function's selected
            // object is left unchanged.
            IDoubleParameterArray marker_xA = DataDictionary["MarkerXValue"] as IDoubleParameterArray;
            if (marker_xA != null)
            {
                ActiveFunction.SelectedObject = marker_xA[m_schMeas.MarkerDataHandler.GetSelectedMarker()-1];
            }
        }

        /// <summary>
        /// Display marker funcsoftkey panel
        /// </summary>
        protected override void ProcessMarkerFunctionKey()
        {
            // Behaves like ProcessMarkerKey, except that the X array is fetched before the
            // selected marker may be turned on.
            SetContext(typeof(MarkerFuncPanelInfo));
            IDoubleParameterArray marker_xA = DataDictionary["MarkerXValue"] as IDoubleParameterArray;
           
            if (m_schMeas.MarkerDataHandler.IsAnyMarkerOn == false)
            {
                // turn the selected marker on
                IBooleanParameterArray markerStateParameter = DataDictionary[DataNames.MarkerState] as IBooleanParameterArray;
                if (markerStateParameter != null)
                {
                    markerStateParameter[m_schMeas.MarkerDataHandler.GetSelectedMarker() - 1].Value = true;
                }
            }

            if (marker_xA != null)
            {
                ActiveFunction.SelectedObject = marker_xA[m_schMeas.MarkerDataHandler.GetSelectedMarker() - 1];
            }
        }

        protected override void ProcessNextMarkerKey()
        {
            SetContext(typeof(MarkerToPanelInfo));
        }

        protected override void ProcessViewDisplayKey()
        {
            base.ProcessMeasSetupKey();

            // The view/display panel receives this container as its only argument.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof(Agilent.SA.Measurements.StripChart.ViewDisplayPanelInfo),
                    new object[] { this })
                );
        }

        #region General MeasurementView methods
        protected override void Activate()
        {
            base.Activate();
            // The result control subscribes through the container's EventConnectionManager after
            // the base activation.
            m_schResultView.StripChartResultControl.ControlActivate(this.EventConnectionManager);
        }

        protected override void Inactivate()
        {
            base.Inactivate();
            // Mirrors Activate: the base inactivation runs first, then the result control is
            // inactivated.
            m_schResultView.StripChartResultControl.ControlInactivate();
        }

        /// <summary>
        /// Draw result on Graphs
        /// </summary>
        protected override void DrawResults()
        {
            // Restores the scroll bar that the arrow-key handlers disable.
            m_schResultView.StripChartResultControl.StripChartGraph.EnableScrollBar(true);
            // Everything in this block, including TraceRefreshed handlers, runs while holding the
            // measurement's SyncRoot. Results, the limit result and marker data are therefore read
            // under the same lock as any other code that takes it.
            lock (this.m_schMeas.SyncRoot)
            {
                m_schResultView.StripChartResultControl.UpdateResults();

                // notify measurement bar PASS/FAIL
                // notify view to do other annotations
                UpdatePassFailAnnot();
                m_measBar.Refresh();
                this.Graph_TraceRefreshed();

                // Raised only when there are subscribers, with this container as sender and
                // EventArgs.Empty.
                if(this.TraceRefreshed != null)
                {
                    this.TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible == false)
            {
                // Resources are released only when the container becomes hidden. The bar graph
                // size is updated on every visibility change.
                m_schResultView.ReleaseResources();
            }
            m_schResultView.StripChartResultControl.UpdateBarGraphSize();
        }

        /// <summary>
        /// Delegate to the view
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                // Has only a setter, which forwards the value to the result view.
                m_schResultView.ScreenAnnotationVisible = value;
            }
        }

        /// <summary>
        /// Maps the limit handler's result to the bar cell: OFF clears it, PASS shows "PASS", and
        /// any other value shows "FAIL". For example, PASS followed by FAIL rewrites the cell,
        /// while PASS twice in a row leaves it alone. The bar refresh and marker sync below always
        /// run.
        /// </summary>
        private void UpdatePassFailAnnot()
        {
            // check new settings
            int result = m_schMeas.LimitHandler.CLimit();

            if (result != m_oldLimitResult) // there is a change
            {
                m_oldLimitResult = result;

                if (result == LimitResults.OFF)
                {
                    m_measBar.CellAB = "";
                }
                else if (result == LimitResults.PASS)
                {
                    m_measBar.CellAB = "PASS";
                }
                else
                {
                    m_measBar.CellAB = "FAIL";
                }
            }

            m_measBar.Refresh();
            Graph_TraceRefreshed();
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only when disposing. The base Dispose always runs.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }

}
