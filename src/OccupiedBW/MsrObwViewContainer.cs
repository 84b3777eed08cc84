/*
 * Extends the occupied bandwidth view with its own metrics result control, a frequency soft panel
 * as the default panel, and a spectrum graph redrawn from data-dictionary parameters. Changes to
 * the active carrier count, actual center, actual span or span auto/manual setting each post
 * CalculateSpectrumXRange to the UI thread. DrawResults clears the ResultDataReady flag under the
 * measurement's SyncRoot lock, sets the PASS/FAIL cell, refreshes the results and then raises
 * TraceRefreshed. The graph's start, step and x-axis annotation come from the actual center and
 * actual span parameters. UpdateMetrics and the GraphAndResults view use the control that
 * AddDisplays creates.
 */
namespace Agilent.SA.Measurements.OccupiedBW {
    using System;
    using System.Windows.Forms;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application;
    using Agilent.SA.Data;
    using Agilent.SA.Drawing;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine.DataSheet;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.InstConfInterfaces;
    using Agilent.SA.Utils;
    using Agilent.SA.InputPatching;
    using Agilent.SA.Preferences;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using Xsa.Presentation.DrawEngineBase;


    public class MsrObwViewContainer : ObwViewContainer {
        
        /// <summary>
        /// Created in AddDisplays and null before that, so UpdateMetrics and the GraphAndResults
        /// view depend on AddDisplays having run first.
        /// </summary>
        private MsrObwMetricsResultControl _msrObwMetricsResultControl;

        /// <summary>
        /// One instance, created in the constructor and reused both as the default panel and for
        /// every Frequency key press.
        /// </summary>
        private SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        #region Contructors

        #region Public

        public MsrObwViewContainer (IMeasurement theMeas, IApplicationView parentView) : base (theMeas, parentView) {

            // Add active panel infomation.
            FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(MsrFreqPanelInfo), false);
            // Set the default panel to the frequency soft panel, not the measurement one.
            base.DefaultPanel = FreqPanelActiveInfo;
        }

        #endregion

        #endregion

        #region Functions

        #region Protected

        /// <summary>
        /// Create controls
        /// </summary>
        protected override void InitializeDataObject () {
            
            // Call base to hook normal objects up
            base.InitializeDataObject();

            // All four parameters share one handler, so a change to any of them recomputes the
            // spectrum x range.
            this.EventConnectionManager.Add(
                DataDictionary.SafeGet<IIntParameter>("ActiveCarriers"), new EventHandler(OnNumOfActiveCarrierChanged));
            this.EventConnectionManager.Add(
                DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency"), new EventHandler(OnNumOfActiveCarrierChanged));
            this.EventConnectionManager.Add(
                DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan"), new EventHandler(OnNumOfActiveCarrierChanged));
            this.EventConnectionManager.Add(
                DataDictionary.SafeGet<IBooleanParameter>("ObwSpanAutoMan"), new EventHandler(OnNumOfActiveCarrierChanged));
        }

        /// <summary>
        /// Method to create display and set outputs
        /// </summary>
        protected override void AddDisplays () {
            // Call base method
            base.AddDisplays();

            // Built on the base's m_data dictionary, the same data the rest of the view reads.
            _msrObwMetricsResultControl = new MsrObwMetricsResultControl(m_data);
            _msrObwMetricsResultControl.Name = _msrObwMetricsResultControl.ResultName = "MsrObwMetricsResultControl";

            // The X2 annotation is switched to external format. Its text is the FormatedString
            // that SetGraphAnnotation assembles.
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.UseExternalFormat = true;
        }

        /// <summary>
        /// Used to update the view based on user selection
        /// </summary>
        protected override void SetActiveView () {
            // For any other view value, the layout and CurrentResultControl stay as they were, but
            // SetSize still runs.
            switch ((ObwView)ViewSelection.Value) {
                case ObwView.GraphAndResults:
                    // Each view passes a gated and an ungated layout name along with its result
                    // control.
                    AddControls(_msrObwMetricsResultControl, "MsrObwGateLayout", "MsrObwNoGateLayout");
                    CurrentResultControl = _msrObwMetricsResultControl;
                    break;
                case ObwView.ObwAndXdbBoundaries:
                    AddControls(ObwBoundariesResultControl, "ObwBoundariesGateLayout", "ObwBoundariesNoGateLayout");
                    CurrentResultControl = ObwBoundariesResultControl;
                    break;
            }

            SetSize();
        }

        /// <summary>
        /// It refreshes the displays containing the measurement results.
        /// </summary>
        protected override void DrawResults () {
            // Holding the measurement's SyncRoot keeps the ready, limit and pass/fail flags
            // consistent with each other while they are read and cleared.
            lock (m_theMeasurement.SyncRoot) {
                IBooleanParameter resDataready = DataDictionary.SafeGet<IBooleanParameter>("ResultDataReady");
                IBooleanParameter limitState = DataDictionary.SafeGet<IBooleanParameter>("Limit State");
                IBooleanParameter passFail = DataDictionary.SafeGet<IBooleanParameter>("PassFailStatus");
                // ResultDataReady acts as a one-shot flag. Clearing it here means each result set
                // updates the display once; later calls only raise TraceRefreshed.
                if (resDataready.Value) {
                    resDataready.Value = false;
                    // With limits off, the cell is blanked with a space. With limits on, it shows
                    // PASS when PassFailStatus is true and FAIL otherwise.
                    if (limitState.Value) {
                        if (passFail.Value) {
                            this.m_measBar.CellAB = "PASS";
                        }
                        else {
                            this.m_measBar.CellAB = "FAIL";
                        }
                    }
                    else {
                        this.m_measBar.CellAB = " ";
                    }
                    UpdateResults();
                }
                // Raised on every call, whether or not new results arrived, and still inside the
                // lock, so handlers run while SyncRoot is held.
                if (this.TraceRefreshed != null) {
                    this.TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        #region Soft panel processing

        /// <summary>
        /// Used to process a Trigger Key press
        /// </summary>
        protected override void ProcessTriggerKey () {
            // A new trigger panel activation object is built on each key press.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }

        /// <summary>
        /// Used to process a Frequency Key press
        /// </summary>
        protected override void ProcessFrequencyKey () {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

        /// <summary>
        /// Used to process a Measure Setup Key press
        /// </summary>
        protected override void ProcessMeasSetupKey () {
            // The measurement setup panel receives the measurement, while the span panel below
            // receives this view.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrObwMeasSetupPanelInfo), m_theMeasurement));
        }

        /// <summary>
        /// Used to process a Span Key press
        /// </summary>
        protected override void ProcessSpanKey () {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MsrObwSpanPanelInfo), this));
        }

        #endregion
        #endregion
        #region Private

        private void OnNumOfActiveCarrierChanged (object sender, EventArgs e) {
            // Posted through SafeBeginInvoke so the range is computed on this view's UI thread,
            // whichever thread raises the parameter event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(CalculateSpectrumXRange));
        }
        /// <summary>
        /// See Base, update our measurement specific metrics block
        /// </summary>
        protected override void UpdateMetrics () {
            _msrObwMetricsResultControl.UpdateResults();
        }

        /// <summary>
        /// Used to update the graph view based on new data
        /// </summary>
        protected override void UpdateGraphView () {
            // Element zero of the list holds the float samples passed to the first graph trace.
            SAListParameterArray<float> traceData = base.DataDictionary.SafeGet<SAListParameterArray<float>>
                ("ResultTraceArray");
            // The start is center minus half the span. For example, a center of 1 GHz and a span
            // of 10 MHz give a start of 995 MHz.
            double dStartFrequency =
                DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency").Value -       
                DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value / 2;               
            // Dividing by points minus one puts the last point exactly at center plus half the
            // span. For example, 10 MHz over 1001 points gives a 10 kHz step.
            double dFreqStep =                                                                        
                DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value /                  
                (ObwMeasurement.ResultTraceHolder.NumberOfPoints - 1);    

            // Both the full point count and the valid point count are passed with the samples.
            GraphControl.ChpSpectrumGraph.Traces[0].Update(dStartFrequency, dFreqStep,
                traceData[0].Value, ObwMeasurement.ResultTraceHolder.NumberOfPoints,
                ObwMeasurement.ResultTraceHolder.ValidNumberOfPoints);

            // The occupied bandwidth bar is centered on the OBW range and spans the OBW result.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterOfObwRange.Value;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = ObwResult.Value;

            // It actually represents XdB bandwidth. However since the type of its parent graph display is bar graph,
            // to reuse the properties of bar graph types, I continue to use the propertiey defined at bar graph types.
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.X = CenterOfXdBRange.Value; ;
            // The x dB bar also carries the bandwidth, the peak power as its value, and the x dB
            // setting.
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.ReferenceBw = XdbBandwidthResult.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.Value = MaxPower.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.XdB = XDb.Value;

            // Visibility is reapplied from the "x dB Boundaries" parameter on every update.
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.Visible = m_data.SafeGet<IBooleanParameter>("x dB Boundaries").Value;

            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.TraceNGraphic);
        }
                
        /// <summary>
        /// The centerFrequency argument is not used. The start and stop come from the actual center
        /// and span, so 1 GHz and 10 MHz give 995 MHz to 1005 MHz.
        /// </summary>
        protected override void SetGraphAnnotation (IFrequencyParameter centerFrequency) {
            double[] freqs = new double[2];
            freqs[0] = DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency").Value -
                DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value / 2;
            freqs[1] = DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency").Value +
                DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value / 2;

            // The graph is not refreshed here. The single annotation-only refresh at the end
            // covers it.
            GraphControl.ChpSpectrumGraph.SetStartStpFreqWithoutRefresh(freqs);
            // Stays zero unless the span is automatic and the carrier count is nonzero.
            int activeCarriers = 0;
            if (DataDictionary.SafeGet<IBooleanParameter>("ObwSpanAutoMan").Value ) {
                if (DataDictionary.SafeGet<IIntParameter>("ActiveCarriers").Value != 0) {
                    activeCarriers = _dataDictionary.SafeGet<IIntParameter>("ActiveCarriers").Value;
                }
            }

            // Produces text such as "Active Carrier(s) 2, " followed by the X2 title, its
            // formatted value and its unit; {0:d} prints the count as a plain integer.
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.FormatedString = string.Format("Active Carrier(s) {0:d}, {1:s} {2:s} {3:s}",
                                                                                                 activeCarriers,
                                                                                                 GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2Title[0],
                                                                                                 GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.FormatValue(),
                                                                                                 GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.Unit);
            GraphControl.ChpSpectrumGraph.Refresh(RefreshType.AnnotationOnly);
        }
        #endregion
        #endregion
    }
}
