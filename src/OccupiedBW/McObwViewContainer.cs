/*
 * Multi-carrier OBW view container that uses its own metrics control and graph handling. Changes
 * to carrier count, actual center frequency, actual span or span auto/man each queue a
 * recalculation of the spectrum X range. DrawResults works under the measurement's lock: it
 * acknowledges fresh results, sets the PASS/FAIL cell, calls UpdateResults and raises
 * TraceRefreshed. UpdateGraphView and SetGraphAnnotation draw the trace and the axis from the
 * actual center and span.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph.OccupiedBW;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
    /// <summary>
    /// This control displays a graph and the OBW Metrics Results Display.
    /// </summary>
	public class McObwViewContainer : ObwViewContainer
	{
        /// <summary>
        /// Built in AddDisplays and shown only when the view selection is Results; UpdateMetrics
        /// forwards to it.
        /// </summary>
        private McObwMetricsResultControl _mcObwMetricsResultControl;

        /// <summary>
        /// Gets or sets FreqPanelActiveInfo
        /// </summary>
        protected SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }

        /********************* Constructors / Destructors ***************************/
        /// <summary>
        /// Default constructor
        /// </summary>
        public McObwViewContainer(IMeasurement theMeas, IApplicationView parentView)
			: base(theMeas, parentView)
		{
            // Calls the virtual InitializePanels, which is empty here, once the base constructor
            // has finished. An override is where FreqPanelActiveInfo, later passed on by
            // ProcessFrequencyKey, can be given a value.
            InitializePanels();
		}

        /// <summary>
        /// Initialize soft panel controls for mc OBW
        /// </summary>
        protected virtual void InitializePanels()
        {
        }

        /// <summary>
        /// Subscribe data changed event for each IParameter and IParameterArrays which are required for the measurement
        /// </summary>
        protected override void InitializeDataObject()
        {
            // The base subscriptions stay in place. The four added ones all route to the same
            // handler, so a change to carrier count, center, span or span mode each triggers one
            // X-range recalculation.
            base.InitializeDataObject();
            EventConnectionManager.Add(_dataDictionary.SafeGet<IIntParameter>("ActiveCarriers"), OnNumOfActiveCarrierChanged);
            EventConnectionManager.Add(_dataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency"), OnNumOfActiveCarrierChanged);
            EventConnectionManager.Add(_dataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan"), OnNumOfActiveCarrierChanged);
            EventConnectionManager.Add(_dataDictionary.SafeGet<IBooleanParameter>("ObwSpanAutoMan"), OnNumOfActiveCarrierChanged);
        }

        /// <summary>
        /// Gathers all of the result control objects and Ads them to the view.
        /// </summary>
        protected override void AddDisplays()
        {
            base.AddDisplays();

            // Turns on external formatting for the X2 axis annotation, whose text
            // SetGraphAnnotation then builds itself.
            GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.UseExternalFormat = true;

            _mcObwMetricsResultControl = new McObwMetricsResultControl(m_data);
			_mcObwMetricsResultControl.Name = _mcObwMetricsResultControl.ResultName = "McObwMetricsResultControl";
        }

        /// <summary>
        /// Each view pairs a result control with a gated and an ungated layout name. A selection
        /// other than Results or Boundaries leaves CurrentResultControl unchanged but still
        /// resizes.
        /// </summary>
        protected override void SetActiveView()
        {
            // Update active view
            switch ((ObwView)ViewSelection.Value)
            {
                case ObwView.Results:
                    AddControls(_mcObwMetricsResultControl, "McObwGateLayout", "McObwNoGateLayout");
                    CurrentResultControl = _mcObwMetricsResultControl;
                    break;

                case ObwView.Boundaries:
                    AddControls(ObwBoundariesResultControl, "ObwBoundariesGateLayout", "ObwBoundariesNoGateLayout");
                    CurrentResultControl = ObwBoundariesResultControl;
                    break;
            }

            SetSize();
        }

        protected override void DrawResults()
        {
            // Holding the measurement's SyncRoot keeps the flag check, the PASS/FAIL decision and
            // the result reads inside one locked section.
            lock (m_theMeasurement.SyncRoot)
            {
                var ResultDataReady = _dataDictionary.SafeGet<IBooleanParameter>("ResultDataReady");
                var limitStateParam = _dataDictionary.SafeGet<IBooleanParameter>("Limit State");
                var passFailStatus = _dataDictionary.SafeGet<IBooleanParameter>("PassFailStatus");

                // Clearing the flag acknowledges this result set, so the next call without new
                // data skips this block and only refreshes traces.
                if (ResultDataReady.Value)
                {
                    // Reset data ready flag to false as acknowledgement
                    ResultDataReady.Value = false;

                    // With limits on, a true pass status gives "PASS" and a false one gives
                    // "FAIL"; with limits off, the cell is blanked with a single space.
                    if (limitStateParam.Value)
                    {
                        if (passFailStatus.Value)
                        {
                            m_measBar.CellAB = "PASS";
                        }
                        else
                        {
                            m_measBar.CellAB = "FAIL";
                        }
                    }
                    else
                    {
                        m_measBar.CellAB = " ";
                    }

                    UpdateResults();
                }
                
                // Update Traces
                if (TraceRefreshed != null)
                {
                    // Raised on every call, with or without new results, so trace listeners redraw
                    // even when the metrics are unchanged.
                    TraceRefreshed(this, EventArgs.Empty);
                }
            }
        }

        protected override void ProcessTriggerKey()
        {
            // Opens the extended trigger panel with fixed constructor arguments, the same ones
            // TdscdmaObwViewContainer uses.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { true, false, true }));
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(FreqPanelActiveInfo);
        }

        void OnNumOfActiveCarrierChanged(object sender, EventArgs e)
        {
            // Called by the four subscriptions made in InitializeDataObject. The recalculation is
            // handed to ControlsHelper.SafeBeginInvoke with this control as target, instead of
            // running inside the change event.
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(CalculateSpectrumXRange));
        }

		protected override void UpdateMetrics()
		{
			// Forwards to the multi-carrier metrics control built in AddDisplays, which reads its
			// values from the data dictionary.
			_mcObwMetricsResultControl.UpdateResults();
        }

		protected override void UpdateGraphView()
        {
            SAListParameterArray<float> carrierPwrData = base.DataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");

            // bwStart is the left edge of the displayed band: center minus half the span. For
            // example, a 1 GHz center and a 10 MHz span give 995 MHz.
            double bwStart = base.DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency").Value - (base.DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value / 2);
            // bwStop holds the spacing between trace points: the span divided by one less than the
            // point count. With 10 MHz and 1001 points that is 10 kHz; it is passed as the second
            // Update argument, next to the start.
            double bwStop = base.DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value / (this.ObwMeasurement.ResultTraceHolder.NumberOfPoints - 1);

            GraphControl.ChpSpectrumGraph.Traces[0].Update(
                                                            bwStart,
                                                            bwStop,
                                                            carrierPwrData[0].Value,
                                                            this.ObwMeasurement.ResultTraceHolder.NumberOfPoints,
                                                            this.ObwMeasurement.ResultTraceHolder.ValidNumberOfPoints);

            // Only the first carrier entry of the bar graph is updated, centered on the OBW range
            // and sized by the OBW result.
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterOfObwRange.Value;
            GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = ObwResult.Value;

            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.X = CenterOfXdBRange.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.ReferenceBw = XdbBandwidthResult.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.Value = MaxPower.Value;
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.XdBBoundaryResults.XdB = XDb.Value;
            // The x dB bar graph gets new values every time but is drawn only while "x dB
            // Boundaries" is on.
            GraphControl.ChpSpectrumGraph.DrawObwXdBBarGraph.Visible = m_data.SafeGet<IBooleanParameter>("x dB Boundaries").Value;

            GraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.SynchronousTraceOnly);
        }

        protected override void SetGraphAnnotation(IFrequencyParameter centerFrequency)
        {
            double[] freqList = new double[2];

            // The axis spans the same edges as the trace: with a 1 GHz center and a 10 MHz span,
            // freqList becomes 995 MHz to 1005 MHz.
            freqList[0] = base.DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency").Value - (base.DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value / 2);
            freqList[1] = base.DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency").Value + (base.DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value / 2);

            GraphControl.ChpSpectrumGraph.SetStartStpFreqWithoutRefresh(freqList);

            var isAutoMode = base.DataDictionary.SafeGet<IBooleanParameter>("ObwSpanAutoMan").Value;
            // In auto span mode the annotation shows the active carrier count. In manual mode the
            // count is replaced by "-", and the remaining fields move down one format index.
            if (isAutoMode)
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.FormatedString = string.Format(
                    "Active Carrier(s) {0:d}, {1:s} {2:s} {3:s}",
                    _dataDictionary.SafeGet<IIntParameter>("ActiveCarriers").Value,
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2Title[0],
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.FormatValue(),
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.Unit);
            }
            else
            {
                GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.FormatedString = string.Format(
                    "Active Carrier(s) -, {0:s} {1:s} {2:s}",
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2Title[0],
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.FormatValue(),
                    GraphControl.ChpSpectrumGraph.Annotation.XAxis.X2.Unit);
            }

            // Only the annotation is refreshed here; trace drawing is left to UpdateGraphView.
            GraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)RefreshType.AnnotationOnly);
        }
    }
}
