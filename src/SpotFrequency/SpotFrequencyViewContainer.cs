/*
 * Shows a spot-frequency measurement's results in a Windows Forms view, either as a graph layout
 * (graphical control over a scalar panel, with a delta-frequency track graph beside it while
 * signal tracking is on) or as a table layout (result table beside the graphical control). The
 * full constructor reads its parameters from the measurement's data dictionary and registers
 * change handlers with EventConnectionManager. It then builds the result controls and activates
 * the layout that matches the view-select parameter. DrawResults redraws only when the
 * results-updated flag is set, reading results under the measurement's SyncRoot. Parameter-change
 * handlers queue their UI work on this control through ControlsHelper.SafeBeginInvoke. Hiding the
 * view blanks the shown values, and the front-panel key overrides open the matching soft panels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.ResourceCatalog;

using Agilent.SA.Types;
using Agilent.SA.Application.Services;
using System.Collections.Generic;
using Agilent.Common.UI.Display;

namespace Agilent.SA.Measurements.SpotFrequency
{
    [DesignerCategory( "" )]
    public class SpotFrequencyViewContainer : Agilent.SA.Application.Controls.MeasurementViewContainer
    {
        private SpotFrequencyMeasurement m_spotFreqMeas;
        private SpotFrequencyMeasBar m_measBar;
        private Keysight.SA.Data.IEnumParameter m_viewSelect;
        private Keysight.SA.Data.IBooleanParameter m_resultsUpdated;
        private ResultTableResultControl m_tableControl;
        private Keysight.SA.Data.IListParameter m_resultTrace;
        private Keysight.SA.Data.IListParameter m_resultTraceAvg;
        private Keysight.SA.Data.IIntParameter m_tableIndex;
        private Keysight.SA.Data.IBooleanParameter m_dirtyMarker;

        /// <summary>
        /// Fixed 101-point buffers, matching the 0 to 100 X range set up for the track graph in
        /// AddDisplays. The draw methods copy results in from index 0, so entries past a shorter
        /// trace keep whatever an earlier draw or release left there.
        /// </summary>
        private double[] m_trace = new double[101];
        private double[] m_traceAvg = new double[101];
        private double[] m_deltaTrace = new double[101];

        private GraphicalResultControl m_graphicalResultControl;
        private ScalarResultControl m_scalarResultControl;
        private SignalTrackResultControl m_signalTrackResultControl;



        private Keysight.SA.Data.IListParameter m_resultTraceForGraphView;
        private Keysight.SA.Data.IListParameter m_resultDeltaTrace;
        private Keysight.SA.Data.IDoubleParameter m_ssbResult;
        private Keysight.SA.Data.IDoubleParameter m_ssbAvgResult;
        private Keysight.SA.Data.IDoubleParameter m_carrierPower;
        private Keysight.SA.Data.IDoubleParameter m_spotOffset;
        private Keysight.SA.Data.IDoubleParameter m_carrierFreq;
        private Keysight.SA.Data.IDoubleParameter m_initialFreq;
        private Keysight.SA.Data.IDoubleParameter m_deltaFreq;
        private Keysight.SA.Data.IBooleanParameter m_signalTracking;
        private Keysight.SA.Data.IDoubleParameter m_deltaFreqYRef;
        private Keysight.SA.Data.IDoubleParameter m_deltaFreqYScalePerDiv;
        private Keysight.SA.Data.IBooleanParameter m_autoScalingDeltaFreq;
        private Keysight.SA.Data.IBooleanParameter m_dirtyMarkerForGraphView;

        /// <summary>
        /// Stays null, since InitializeComponent adds nothing to it, so Dispose only reaches
        /// base.Dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;


        /// <summary>
        /// Buffer for the delta-frequency trace. DrawResultsForGraphicalView fills it, AutoScaling
        /// scans it, and the track graph is drawn from it.
        /// </summary>
        public double[] DeltaTrace
        {
            get
            {
                return m_deltaTrace;
            }

            set
            {
                m_deltaTrace = value;
            }
        }


        /// <summary>
        /// Builds only the measurement bar. No parameters are bound, so m_viewSelect and the result
        /// controls stay null.
        /// </summary>
        public SpotFrequencyViewContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters here. The measurement bar exists only after
        /// InitializeComponent. Each property used in an EventConnectionManager.Add call reads a
        /// field that must already be assigned. AddDisplays has to create the controls before
        /// UpdateLayout places them.
        /// </summary>
        public SpotFrequencyViewContainer( Agilent.SA.Application.IMeasurement theMeas, Agilent.SA.Application.Controls.IApplicationView parentView )
            : base( theMeas, parentView )
        {
            InitializeComponent();
            // m_measBar was created by InitializeComponent just above, with the base Measurement
            // passed in.
            m_measBar.InitializeMeasurementBar( this.EventConnectionManager );

            m_measBar.InitializeValueChangedEvents( EventConnectionManager );

            // Setup Measurment Bar (only one can be added)
            MeasurementBar = m_measBar;
            UpdateAssociations();
            // theMeas must be a SpotFrequencyMeasurement. Otherwise the as-cast yields null and
            // the dictionary reads below throw.
            m_spotFreqMeas = theMeas as SpotFrequencyMeasurement;

            ResultTrace =  (Keysight.SA.Data.IListParameter) m_spotFreqMeas.DataDictionary[NameStrings.ResultTrace];
            ResultTraceAvg = (Keysight.SA.Data.IListParameter)m_spotFreqMeas.DataDictionary[NameStrings.ResultAvgTrace];
            TableIndex = (Keysight.SA.Data.IIntParameter)m_spotFreqMeas.DataDictionary[NameStrings.TableIndex];
            DirtyMarker = (Keysight.SA.Data.IBooleanParameter)m_spotFreqMeas.DataDictionary["DirtyMarker"];


            EventConnectionManager.Add(TableIndex, new EventHandler(TableIndexValueChanged));
            EventConnectionManager.Add(DirtyMarker, new EventHandler(DirtyMarkerValueChanged));

            m_resultTrace = (Keysight.SA.Data.IListParameter)m_spotFreqMeas.DataDictionary[NameStrings.ResultTrace];

            m_resultDeltaTrace = (Keysight.SA.Data.IListParameter)m_spotFreqMeas.DataDictionary[NameStrings.ResultDeltaTrace];
            m_ssbResult = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.SsbResult];
            m_ssbAvgResult = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.SsbAvgResult];
            m_spotOffset = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.SpotOffset];
            m_carrierFreq = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary["Center Frequency"];
            m_carrierPower = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.CarrierPower];
            m_initialFreq = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.InitialFrequency];
            m_deltaFreq = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.DeltaFrequency];
            m_signalTracking = (Keysight.SA.Data.IBooleanParameter)m_spotFreqMeas.DataDictionary["SignalTracking"];
            m_deltaFreqYRef = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.FreqDeltaYRefValue];
            m_deltaFreqYScalePerDiv = (Keysight.SA.Data.IDoubleParameter)m_spotFreqMeas.DataDictionary[NameStrings.FreqDeltaScalePerDiv];
            m_autoScalingDeltaFreq = (Keysight.SA.Data.IBooleanParameter)m_spotFreqMeas.DataDictionary[NameStrings.AutoScalingDeltaFreq];
            m_dirtyMarkerForGraphView = (Keysight.SA.Data.IBooleanParameter)m_spotFreqMeas.DataDictionary["DirtyMarker"];

            // SignalTracking and the two Y-window properties return the fields assigned just
            // above. These registrations must stay after those assignments.
            EventConnectionManager.Add(SignalTracking, new EventHandler(CarrierTracking_ValueChanged));
            // The reference and the scale per division both define the track graph's Y window, so
            // both go to the same handler.
            EventConnectionManager.Add(DeltaFreqYRef, new EventHandler(DeltaFreqWindowEventHandler));
            EventConnectionManager.Add(DeltaFreqYScalePerDiv, new EventHandler(DeltaFreqWindowEventHandler));
            EventConnectionManager.Add(DirtyMarkerForGraphView, new EventHandler(DirtyMarkerValueChanged_GraphicalView));

            SOAppsTerminationProvider term = new SOAppsTerminationProvider(m_spotFreqMeas.DataDictionary);
            this.TerminationProvider = term;



            CreateSoftPanels();

            // Must be assigned before UpdateLayout and before SetSize does anything. SetSize skips
            // all sizing while this is still null.
            m_viewSelect = (Keysight.SA.Data.IEnumParameter)m_spotFreqMeas.DataDictionary[NameStrings.ViewSelect];
            m_resultsUpdated = (Keysight.SA.Data.IBooleanParameter)m_spotFreqMeas.DataDictionary[NameStrings.ResultsUpdated];

            EventConnectionManager.Add(m_viewSelect, new EventHandler(ViewSelect_ValueChanged));

            // View must be setup for Splitter Layout
            // This will result in the Splitter Layout being used.
            UseSplitterLayout();


            AddDisplays();

            // At the end of the constructor, call UpdateLayout to set the
            // to the correct layout.
            UpdateLayout();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_measBar = new SpotFrequencyMeasBar( Measurement );
            this.SuspendLayout();
            // 
            // Measurement Bar
            // 
            this.Controls.Add(this.m_measBar);
            // 
            // View
            // 
            this.Name = "SpotFrequencyViewContainer";
            this.Size = new System.Drawing.Size(687, 585);
            this.ResumeLayout(false);
        }
        #endregion
           
        private void CreateSoftPanels()
        {            
             // Uses the same panel type and arguments as ProcessFrequencyKey, so the default panel
             // matches what the Frequency key opens.
             DefaultPanel = new SoftPanelActivationInfo( typeof( FreqPanelInfo ), _dataDictionary, this.m_spotFreqMeas);
        }
       
        /// <summary>
        /// Runs both release methods whenever the view becomes hidden, whichever layout is active.
        /// Neither graph nor table keeps showing old numbers when the view comes back.
        /// </summary>
        protected override void OnVisibleChanged( EventArgs e )
        {
            base.OnVisibleChanged(e);
            if ( !Visible )
            {
                ReleaseResourcesForGraphicalView();
                ReleaseResourcesForTableView();
            }
        }

        /// <summary>
        /// NaN is written to the numeric fields and "---" to the formatted frequency fields, then
        /// the scalar panel is invalidated so it repaints with those values.
        /// </summary>
        private void ReleaseResourcesForGraphicalView()
        {
            GraphicalResultControl.ReleaseResources();
            SignalTrackResultControl.GraphControl.Traces.ReleaseResources();
            ScalarResultControl.ScalarResultsGraph.CarrierPowerValue.Value = Double.NaN;
            ScalarResultControl.ScalarResultsGraph.SsbValue.Value = Double.NaN;
            ScalarResultControl.ScalarResultsGraph.SsbAvgValue.Value = Double.NaN;
            ScalarResultControl.ScalarResultsGraph.SpotOffsetValue.FormatedString = "---";
            ScalarResultControl.ScalarResultsGraph.CarrierFreqValue.FormatedString = "---";
            ScalarResultControl.ScalarResultsGraph.Invalidate( false );

        }

        /// <summary>
        /// Overwrites every cached table point with Double.MinValue before handing the array back
        /// to the table. The next repaint shows these values rather than the last result.
        /// </summary>
        private void ReleaseResourcesForTableView()
        {
            GraphicalResultControl.ReleaseResources();
            for ( int i = 0; i < TraceArray.Length; i++ )
            {
                TraceArray[i] = Double.MinValue;
            }
            TableResultControl.ResultTable.ResultTrace = TraceArray;
            TableResultControl.ResultTable.Invalidate( false );

        }

        /// <summary>
        /// Creates all four result controls up front. UpdateLayout only chooses which of them go
        /// into a layout, so none may be null by then.
        /// </summary>
        private void AddDisplays()
        {
            GraphicalResultControl = new GraphicalResultControl(m_spotFreqMeas.DataDictionary);
            GraphicalResultControl.Name = GraphicalResultControl.ResultName = "GraphicalResultControl";

            ScalarResultControl = new ScalarResultControl();
            ScalarResultControl.Name = ScalarResultControl.ResultName = "ScalarResultControl";

            SignalTrackResultControl = new SignalTrackResultControl();
            SignalTrackResultControl.Name = SignalTrackResultControl.ResultName = "SignalTrackResultControl";
            // 101 points are indexed 0 to 100 on the axis, while the end labels read 1 and 101.
            SignalTrackResultControl.GraphControl.SetUpXRange(0, 100);
            SignalTrackResultControl.GraphControl.XLeftText.Value = 1;
            SignalTrackResultControl.GraphControl.XRightText.Value = 101;
            SignalTrackResultControl.GraphControl.YCenter.Visible = false;
            SignalTrackResultControl.GraphControl.YRef.UseExternalFormat = true;
            
            
            // Create and add the ResultControl
            TableResultControl = new ResultTableResultControl( m_spotFreqMeas.DataDictionary );
            TableResultControl.Name = TableResultControl.ResultName = "TableResultControl";
        }

        /// <summary>
        /// Each layout is built once under a fixed name and cached. The control list is filled only
        /// when FindLayout misses, and later calls only activate the existing layout. Example: in
        /// graph view with tracking on, the first call adds graphical, signal-track and scalar
        /// controls as "SpotFreqGraphicalDeltaFreqLayout". Turning tracking off switches to the
        /// two-control layout, and turning it back on reuses the first one. A view-select value
        /// that is neither GRAPH nor TABLE activates nothing, but SetSize still runs.
        /// </summary>
        private void UpdateLayout()
        {
            List<Control> controls = new List<Control>();
            if ( m_viewSelect.Value.Equals(ViewSelect.GRAPH) )
            {
                if (SignalTracking.Value)
                {
                    if (!FindLayout("SpotFreqGraphicalDeltaFreqLayout"))
                    {
                        controls.Add(GraphicalResultControl);
                        controls.Add(SignalTrackResultControl);
                        controls.Add(ScalarResultControl);
                        AddLayout("SpotFreqGraphicalDeltaFreqLayout", LayoutType.TwoAcross, controls);
                    }
                    ActiveLayout("SpotFreqGraphicalDeltaFreqLayout");
                }
                else
                {
                    if (!FindLayout("SpotFreqGraphicalNoDeltaFreqLayout"))
                    {
                        controls.Add(GraphicalResultControl);
                        controls.Add(ScalarResultControl);
                        AddLayout("SpotFreqGraphicalNoDeltaFreqLayout", LayoutType.TwoVertical, controls);
                    }
                    ActiveLayout("SpotFreqGraphicalNoDeltaFreqLayout");
                }
            }
            else if (m_viewSelect.Value.Equals( ViewSelect.TABLE ) )
            {
                if (!FindLayout("SpotFreqTableViewLayout"))
                {
                    controls.Add(TableResultControl);
                    controls.Add(GraphicalResultControl);
                    AddLayout("SpotFreqTableViewLayout", LayoutType.TwoAcrossMonikerTop, controls);
                }
                ActiveLayout("SpotFreqTableViewLayout");
            }

            // Set the size of the controls
            SetSize();
        }

        
        /// <summary>
        /// Splits the client area by the active view. Graph view gives 63 percent of the height to
        /// the top row and the rest to the scalar panel. For a 1000 by 600 client, the top row is
        /// 378 high and the scalar panel 222. With tracking on, the top row is halved: int casts
        /// give 500 and 500, or 343 and 344 for a width of 687. Table view gives the table 30
        /// percent of the width at full height, so 300 against 700 for 1000 wide.
        /// </summary>
        protected override void SetSize()
        {
            int clientWidth = ViewClientSize.Width;
            int clientHeight = ViewClientSize.Height;
            // SetSize does nothing while m_viewSelect is still unassigned, as in the parameterless
            // constructor.
            if (m_viewSelect != null)
            {
                if (m_viewSelect.Value.Equals( ViewSelect.GRAPH))
                {
                    int graphicalScalarControlHeight = (int)(clientHeight* 0.63);
                    if (SignalTracking.Value)
                    {
                        int graphHalfwidth = (int)(clientWidth * 0.5);
                        if (GraphicalResultControl != null)
                        {
                            GraphicalResultControl.DesiredSize = new Size(graphHalfwidth, graphicalScalarControlHeight);
                        }
                        if (SignalTrackResultControl != null)
                        {
                            // Takes the remainder instead of a second half, so the two widths
                            // always add up to the client width despite truncation.
                            SignalTrackResultControl.DesiredSize = new Size(clientWidth - graphHalfwidth, graphicalScalarControlHeight);
                        }
                        if (ScalarResultControl != null)
                        {
                            ScalarResultControl.DesiredSize = new Size(clientWidth, (clientHeight - graphicalScalarControlHeight)); ;
                        }
                    }
                    else
                    {
                        if (GraphicalResultControl != null)
                        {
                            GraphicalResultControl.DesiredSize = new Size(clientWidth, graphicalScalarControlHeight);
                        }
                        if (ScalarResultControl != null)
                        {
                            ScalarResultControl.DesiredSize = new Size(clientWidth, (clientHeight - graphicalScalarControlHeight));
                        }
                    }
                }
                else if (m_viewSelect.Value.Equals( ViewSelect.TABLE ) )
                {
                    // Set the width of the TableResultControl to 30% and make it as high as the view.
                    int controlWidth = (int)(clientWidth* 0.3);
                    if (TableResultControl != null)
                    {
                        TableResultControl.DesiredSize = new Size(controlWidth, clientHeight);
                    }
                    if (GraphicalResultControl != null)
                    {
                        GraphicalResultControl.DesiredSize = new Size(clientWidth-controlWidth,clientHeight);
                    }
                }

                // Applies the DesiredSize values set above to the active layout. It runs only when
                // m_viewSelect is set.
                SizeLayout();
            }
        }



        /// <summary>
        /// Re-applies the track graph's Y window from the current reference and scale whenever the
        /// view is activated.
        /// </summary>
        protected override void Activate()
        {
            DeltaFreqWindowEventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws nothing unless the measurement has flagged new results. The result parameters are
        /// read while holding the measurement's SyncRoot. The flag is cleared after the lock is
        /// released, so the same results are not drawn again on the next call.
        /// </summary>
        protected override void DrawResults()
        {
            if (m_resultsUpdated.Value)
            {
                lock (m_spotFreqMeas.SyncRoot)
                {
                    if (m_viewSelect.Value.Equals(ViewSelect.GRAPH))
                    {
                        DrawResultsForGraphicalView();
                    }
                    else if (m_viewSelect.Value.Equals(ViewSelect.TABLE))
                    {
                        DrawResultsForTableView();
                    }
                }

                m_resultsUpdated.Value = false;
            }
        }

        /// <summary>
        /// Does nothing while the result trace is empty. Otherwise the plain and averaged traces
        /// are copied into their 101-point buffers from index 0, and the table gets TraceArray and
        /// is repainted.
        /// </summary>
        public void DrawResultsForTableView()
        {
            if (ResultTrace.Value.Length != 0)
            {
                // update Metrics parameters
                ResultTrace.Value.CopyTo(TraceArray, 0);
                ResultTraceAvg.Value.CopyTo(TraceAvgArray, 0);

                GraphicalResultControl.DrawResults();

                TableResultControl.ResultTable.ResultTrace = TraceArray;
                TableResultControl.ResultTable.Invalidate(false);
            }
        }

        /// <summary>
        /// The graph is drawn only when the result trace has data. The scalar panel then gets the
        /// latest numbers. The delta trace, the optional auto-scaling and the initial and delta
        /// frequency fields apply only while signal tracking is on. The scalar panel is repainted
        /// once at the end either way.
        /// </summary>
        public void DrawResultsForGraphicalView()
        {
            if (ResultTrace.Value.Length != 0)
            {
                GraphicalResultControl.DrawResults();
               
                ScalarResultControl.ScalarResultsGraph.CarrierPowerValue.Value = m_carrierPower.Value;
                ScalarResultControl.ScalarResultsGraph.SsbValue.Value = m_ssbResult.Value;
                ScalarResultControl.ScalarResultsGraph.SsbAvgValue.Value = m_ssbAvgResult.Value;
                ScalarResultControl.ScalarResultsGraph.SpotOffsetValue.FormatedString = m_spotOffset.FormattedValue;
                ScalarResultControl.ScalarResultsGraph.CarrierFreqValue.FormatedString = m_carrierFreq.FormattedValue;

          
                if (m_signalTracking.Value)
                {
                    // The copy fills DeltaTrace from index 0, so AutoScaling and the trace update
                    // both see the newest delta values.
                    m_resultDeltaTrace.Value.CopyTo(DeltaTrace, 0);

                    if (m_autoScalingDeltaFreq.Value)
                    {
                        // Runs before the trace update, so any new reference and scale written to
                        // the parameters come first.
                        AutoScaling();
                    }

                    SignalTrackResultControl.GraphControl.Traces[0].Update(0.0, 1.0, DeltaTrace, DeltaTrace.Length, DeltaTrace.Length);
                    SignalTrackResultControl.GraphControl.Refresh();

                    ScalarResultControl.ScalarResultsGraph.CarrierFreqInitialValue.FormatedString = m_initialFreq.FormattedValue;
                    ScalarResultControl.ScalarResultsGraph.DeltaFreqValue.FormatedString = m_deltaFreq.FormattedValue;
                }

                ScalarResultControl.ScalarResultsGraph.Invalidate(false);
            }

        }


        /// <summary>
        /// The names are swapped. realMinValue ends as the largest delta value, and realMaxValue as
        /// the smallest value not equal to double.MinValue. The window shown is the reference plus
        /// or minus five divisions. It is recentred when the largest value lies above the top or
        /// more than two divisions below it, or when the smallest value lies below the bottom or
        /// more than two divisions above it.
        /// </summary>
        private void AutoScaling()
        {
            double realMinValue = Double.MinValue;
            double realMaxValue = Double.MaxValue;
            double curYRef;
            double curMax;

            for (int i = 0; i < DeltaTrace.Length; i++)
            {
                if (DeltaTrace[i] > realMinValue)
                {
                    realMinValue = DeltaTrace[i];
                }
                if (DeltaTrace[i] != double.MinValue && DeltaTrace[i] < realMaxValue)
                {
                    realMaxValue = DeltaTrace[i];
                }
            }

            // curYRef is the bottom of the ten-division window and curMax the top.
            curYRef = m_deltaFreqYRef.Value - m_deltaFreqYScalePerDiv.Value * 5;
            curMax = m_deltaFreqYRef.Value + m_deltaFreqYScalePerDiv.Value * 5;

            // Worked case: reference 0 and 10 per division give a window of -50 to 50. Data
            // spanning -5 to 20 has its maximum 20 below 50 - 20 = 30, so this branch runs. The
            // new reference is 7.5 and the new scale 25 / 8 = 3.125, giving a window of -8.125 to
            // 23.125. On the next pass, 20 lies between 16.875 and 23.125 and -5 between -8.125
            // and -1.875, so the window stays put.
            if (realMinValue > curMax || realMinValue < curMax - m_deltaFreqYScalePerDiv.Value * 2 || realMaxValue < curYRef || realMaxValue > curYRef + m_deltaFreqYScalePerDiv.Value * 2)
            {
                curYRef = realMaxValue;
                curMax = realMinValue;
                // The reference becomes the midpoint of the data. The range is split over eight
                // divisions, which leaves about one division of margin at each end of the
                // ten-division window. DeltaFreqWindowEventHandler is registered on both
                // parameters, so the graph's Y range is updated through that handler.
                m_deltaFreqYRef.Value = (curYRef + curMax) / 2;
                m_deltaFreqYScalePerDiv.Value = (curMax - curYRef) / 8;
            }
        }

        /// <summary>
        /// Whenever the view layout needs to be updated for a new window.
        /// </summary>
        /// <param name="args"></param>
        private void ViewSelect_ValueChanged(object sender, EventArgs args)
        {
            // Queued on this control through ControlsHelper.SafeBeginInvoke. The redraw here
            // happens straight away, without checking the results-updated flag and without taking
            // SyncRoot.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if (m_viewSelect.Value.Equals(ViewSelect.GRAPH))
                {
                    UpdateLayout();

                    // draw results
                    DrawResultsForGraphicalView();
                }
                else if (m_viewSelect.Value.Equals(ViewSelect.TABLE))
                {
                    UpdateLayout();

                    // draw results
                    DrawResultsForTableView();
                }
            });
        }

        /// <summary>
        /// An event Handler for Assoiciation of CurrentWindowChanged
        /// </summary>


        public event EventHandler CurrentWindowChanged;
        /// <summary>
        /// The base handling runs first, and then CurrentWindowChanged is raised for any
        /// subscribers.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();
            if (CurrentWindowChanged != null)
            {
                CurrentWindowChanged(this, EventArgs.Empty);
            }
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpotFreqAmplitudePanelInfo), this));
        }
        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PnBwPanelInfo)));
        }
        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), _dataDictionary, this.m_spotFreqMeas));
        }
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), _dataDictionary, m_spotFreqMeas));            
        }
        protected override void ProcessSweepKey()
        {
            // The sweep panel receives the data dictionary, the "m_isPausing" string and the Sweep
            // and Meas Restart softkey IDs.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof( SfSweepControlPanelInfo ), _dataDictionary, "m_isPausing", SoftkeyID.KeySweep, SoftkeyID.KeyMeasRestart ) );
        }
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( ViewDisplayPanelInfo ), DataDictionary, this ) );
        }

        /// <summary>
        /// This key activates the Trigger panel.
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( TriggerPanelInfoEx ), _dataDictionary, false) );
        }

        protected override void ProcessSourceKey()
        {
            // The BlankPanelInfo panels open an empty panel titled with the given text. Source
            // passes -1 where the other keys pass a softkey ID.
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( BlankPanelInfo ), "Source", -1 ) );
        }

        protected override void ProcessMarkerKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( BlankPanelInfo ), "Marker", SoftkeyID.KeyMarker ) );
        }
        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( BlankPanelInfo ), "Marker Function", SoftkeyID.KeyMarkerFunc ) );
        }
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( BlankPanelInfo ), SoftpanelResources.MarkerTo, SoftkeyID.KeyMarkerToMarker ) );
        }
        protected override void ProcessPeakSearchKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( BlankPanelInfo ), "Peak Search", SoftkeyID.KeyMarkerSearch ) );
        }
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( BlankPanelInfo ), "Trace/Detector", SoftkeyID.KeyMeasSetup ) );
        }
        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( BlankPanelInfo ), "X Scale", SoftkeyID.KeyX_Span_Spacing ) );
        }
        /// <summary>
        /// The accessories key shows as Enabled only when the dictionary's "AmpcorLLAllowed" entry
        /// is true. Otherwise it stays Invisible, like the last two key states passed in.
        /// </summary>
        protected override void ProcessInputOutputKey()
        {
            KeyState accessoriesState = KeyState.Invisible;
            if ((bool)DataDictionary["AmpcorLLAllowed"]) 
                accessoriesState = KeyState.Enabled;
            PanelBase.SetContext( new SoftPanelActivationInfo( typeof( IOPanelInfo ), this, accessoriesState, null, null, KeyState.Invisible, KeyState.Invisible) );        
        }

        /// <summary>
        /// Keeps the table's selected row in step with the TableIndex parameter, on the UI thread.
        /// </summary>
        private void TableIndexValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                TableResultControl.ResultTable.SelectRow(TableIndex.Value);
            });
        }

        /// <summary>
        /// Updates only the main graph's dirty-marker indicator. The handler below, bound to the
        /// same dictionary entry, also covers the scalar panel and the track graph.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs args)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                GraphicalResultControl.GraphControl.DirtyMarker.Visible = (bool)(DirtyMarker).Value;
                GraphicalResultControl.GraphControl.Refresh();                
             
            });
        }

        /// <summary>
        /// Only the graph layouts depend on tracking, so the layout is rebuilt just in graph view.
        /// The scalar panel's tracking mode is updated in either view, since the next graph-view
        /// draw depends on it.
        /// </summary>
        private void CarrierTracking_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if ( m_viewSelect.Value.Equals( ViewSelect.GRAPH ))
                {
                    UpdateLayout();
                }

                ScalarResultControl.ScalarResultsGraph.CarrierTrackingMode = m_signalTracking.Value;
                ScalarResultControl.ScalarResultsGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// The Y range is the reference plus or minus five scale divisions. Reference 0 and 10 per
        /// division give -50 to 50. The reference label shows the parameter's formatted value.
        /// </summary>
        private void DeltaFreqWindowEventHandler(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                double minY = m_deltaFreqYRef.Value - m_deltaFreqYScalePerDiv.Value * 5;
                double maxY = m_deltaFreqYRef.Value + m_deltaFreqYScalePerDiv.Value * 5;

                SignalTrackResultControl.GraphControl.YRef.FormatedString = m_deltaFreqYRef.FormattedValue;
                SignalTrackResultControl.GraphControl.SetUpYRange(minY, maxY);
            });
        }

        /// <summary>
        /// Applies the shared "DirtyMarker" value to all three graph displays and then repaints
        /// each one.
        /// </summary>
        private void DirtyMarkerValueChanged_GraphicalView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScalarResultControl.ScalarResultsGraph.DirtyMarker.Visible = (bool)m_dirtyMarkerForGraphView.Value;
                SignalTrackResultControl.GraphControl.DirtyMarker.Visible = (bool)m_dirtyMarkerForGraphView.Value;
                GraphicalResultControl.GraphControl.DirtyMarker.Visible = (bool)m_dirtyMarkerForGraphView.Value;

                ScalarResultControl.ScalarResultsGraph.Invalidate(false);
                SignalTrackResultControl.GraphControl.Refresh();
                GraphicalResultControl.GraphControl.Refresh();

            });
        }

        /// <summary>
        /// The trailing properties only read and write their backing fields. Code reading them must
        /// run after the constructor has assigned those fields.
        /// </summary>
        public ResultTableResultControl TableResultControl { get => m_tableControl; set => m_tableControl = value; }
        public Keysight.SA.Data.IListParameter ResultTrace { get => m_resultTrace; set => m_resultTrace = value; }
        public Keysight.SA.Data.IListParameter ResultTraceAvg { get => m_resultTraceAvg; set => m_resultTraceAvg = value; }
        public Keysight.SA.Data.IIntParameter TableIndex { get => m_tableIndex; set => m_tableIndex = value; }
        public Keysight.SA.Data.IBooleanParameter DirtyMarker { get => m_dirtyMarker; set => m_dirtyMarker = value; }
        /// <summary>
        /// Backing buffer for the table view. Both DrawResultsForTableView and
        /// ReleaseResourcesForTableView write into it in place. An array set here must be at least
        /// as long as the incoming result trace, because the copy starts at index 0.
        /// </summary>
        public double[] TraceArray
        {
            get
            {
                return m_trace;
            }

            set
            {
                m_trace = value;
            }
        }
        /// <summary>
        /// Receives the averaged trace in DrawResultsForTableView. It is sized to 101 points like
        /// TraceArray.
        /// </summary>
        public double[] TraceAvgArray
        {
            get
            {
                return m_traceAvg;
            }

            set
            {
                m_traceAvg = value;
            }
        }

        public GraphicalResultControl GraphicalResultControl { get => m_graphicalResultControl; set => m_graphicalResultControl = value; }
        public ScalarResultControl ScalarResultControl { get => m_scalarResultControl; set => m_scalarResultControl = value; }
        public SignalTrackResultControl SignalTrackResultControl { get => m_signalTrackResultControl; set => m_signalTrackResultControl = value; }
        public Keysight.SA.Data.IListParameter ResultTraceForGraphView { get => m_resultTraceForGraphView; set => m_resultTraceForGraphView = value; }
        public Keysight.SA.Data.IListParameter ResultDeltaTrace { get => m_resultDeltaTrace; set => m_resultDeltaTrace = value; }
        public Keysight.SA.Data.IDoubleParameter SsbResult { get => m_ssbResult; set => m_ssbResult = value; }
        public Keysight.SA.Data.IDoubleParameter SsbAvgResult { get => m_ssbAvgResult; set => m_ssbAvgResult = value; }
        public Keysight.SA.Data.IDoubleParameter CarrierPower { get => m_carrierPower; set => m_carrierPower = value; }
        public Keysight.SA.Data.IDoubleParameter SpotOffset { get => m_spotOffset; set => m_spotOffset = value; }
        public Keysight.SA.Data.IDoubleParameter CarrierFreq { get => m_carrierFreq; set => m_carrierFreq = value; }
        public Keysight.SA.Data.IDoubleParameter InitialFreq { get => m_initialFreq; set => m_initialFreq = value; }
        public Keysight.SA.Data.IDoubleParameter DeltaFreq { get => m_deltaFreq; set => m_deltaFreq = value; }
        /// <summary>
        /// Read by UpdateLayout and SetSize to choose between the two graph layouts and their
        /// sizes.
        /// </summary>
        public Keysight.SA.Data.IBooleanParameter SignalTracking { get => m_signalTracking; set => m_signalTracking = value; }
        public Keysight.SA.Data.IDoubleParameter DeltaFreqYRef { get => m_deltaFreqYRef; set => m_deltaFreqYRef = value; }
        public Keysight.SA.Data.IDoubleParameter DeltaFreqYScalePerDiv { get => m_deltaFreqYScalePerDiv; set => m_deltaFreqYScalePerDiv = value; }
        public Keysight.SA.Data.IBooleanParameter AutoScalingDeltaFreq { get => m_autoScalingDeltaFreq; set => m_autoScalingDeltaFreq = value; }
        public Keysight.SA.Data.IBooleanParameter DirtyMarkerForGraphView { get => m_dirtyMarkerForGraphView; set => m_dirtyMarkerForGraphView = value; }
    }
}
