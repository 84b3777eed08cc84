/*
 * Shows a power-step measurement's envelope trace and a second average or threshold trace on one
 * graph, and keeps the graph's annotations and axis ranges in step with the measurement's
 * parameters. After construction, Initialize must run once: it fetches the parameters from the
 * measurement's data dictionary, subscribes to their value-changed events, and then seeds the
 * graph with their current values. UpdateResults copies trace arrays 0 and 1 into float buffers,
 * labels them by measurement method and type, and queues a recalculation and redraw. Each
 * value-changed handler hands its work to ControlsHelper.SafeBeginInvoke, which updates one
 * annotation or axis range and then requests a redraw. ReleaseResources drops the float buffers
 * and the graph's trace resources.
 */
using System;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.MAC.PowerStep;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.PowerStep
{
    [System.ComponentModel.DesignerCategory("")]
    public partial class RFEnvelopeTraceResult : ResultControl
    {
        /// <summary>
        /// Data dictionary of the parent measurement; every parameter field below is looked up in
        /// it by name.
        /// </summary>
        private IDataDictionary m_data;
        private PowerStepMeas m_parentMeas;
        /// <summary>
        /// Built by InitializeComponent and made the base class's DefaultGraph in the constructor;
        /// internal, so other types in the assembly can reach it.
        /// </summary>
        internal PconRfEnvelopeGraph m_rfEnvelopeTraceGraph;
        /// <summary>
        /// Index 0 holds the envelope or chip-power trace, and index 1 holds the slot-average or
        /// PRACH-threshold trace; UpdateResults reads only these two entries.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        /// <summary>
        /// Float copy of trace 0, passed by ref to ListValueUtil.Copy so the buffer can be reused
        /// between updates; set to null by ReleaseResources.
        /// </summary>
        private SpannedArray<float> m_rfEnvTrace;
        /// <summary>
        /// Float copy of trace 1, handled the same way as m_rfEnvTrace.
        /// </summary>
        private SpannedArray<float> m_avgTrace;

        private IEnumParameter m_measType;
        private IEnumParameter m_measMethod;
        private IFrequencyParameter m_ifBw;
        private IEnumParameter m_ifFilterShape;
        private IIntParameter m_numOfSamples;

        /// <summary>
        /// Shown in the PRACHThresholdText annotation; that annotation is visible only while Meas
        /// Type is PRACH.
        /// </summary>
        private IAmplitudeParameter m_prachThreshold;

        /// <summary>
        /// Drives only the graph's StopX, through OnSweepTime_ValueChanged.
        /// </summary>
        private ITimeParameter m_usedCaptureTime;
        private ITimeParameter m_startTime;
        private ITimeParameter m_stopTime;
        private ITimeParameter m_sampleInterval;
        private IFrequencyParameter m_chipRate;
        private IDoubleParameter m_rrcFilterAlpha;
        private IBooleanParameter m_rrcFilterState;

        private IIntParameter m_detectedPreambleSignature;

        /// <summary>
        /// These six parameters set the axes: for each axis, the reference value, the scale per
        /// division and the reference position (0, 1 or 2) together give a ten-division span in
        /// CalculateXRange or CalculateYRange.
        /// </summary>
        private ITimeParameter m_xRefValue;
        private ITimeParameter m_xScalePerDiv;
        private IEnumParameter m_xRefPos;
        private IAmplitudeParameter m_yRefValue;
        private IDoubleParameter m_yScalePerDiv;
        private IEnumParameter m_yRefPos;

        /// <summary>
        /// The designer code creates the graph, so it must exist before it can be handed to the
        /// base class as DefaultGraph.
        /// </summary>
        internal RFEnvelopeTraceResult()
        {
            InitializeComponent();
            DefaultGraph = m_rfEnvelopeTraceGraph;
        }

        /// <summary>
        /// The order matters: the parameter fields must be filled before events are hooked and
        /// before the graph is seeded, because both steps dereference them. If theMeas is not a
        /// PowerStepMeas, m_parentMeas is null and InitializeDataObject fails when it reads
        /// DataDictionary.
        /// </summary>
        internal void Initialize(IMeasurement theMeas)
        {
            m_parentMeas = theMeas as PowerStepMeas;

            InitializeDataObject();
            InitializeValueChangedEvents();
            InitializeGraph();
        }

        /// <summary>
        /// Disposes the designer's component container, if there is one, before the base class
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Some keys come from shared name-string classes and others are literal strings; a literal
        /// key must match the name under which the measurement registered the parameter.
        /// </summary>
        private void InitializeDataObject()
        {
            var dataObjectProvider = (IDataContainer) m_parentMeas;

            m_data = dataObjectProvider.DataDictionary;

            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(NameStringTrace.TraceArray);

            m_xRefValue = m_data.SafeGet<ITimeParameter>(NameStringDisplay.XRefValue_RFEnv);
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>(NameStringDisplay.XScalePerDiv_RFEnv);
            m_xRefPos = m_data.SafeGet<IEnumParameter>(NameStringDisplay.XRefPosition_RFEnv);
            m_yRefValue = m_data.SafeGet<IAmplitudeParameter>(NameStringDisplay.YRefValue_RFEnv);
            m_yScalePerDiv = m_data.SafeGet<IDoubleParameter>(NameStringDisplay.YScalePerDiv_RFEnv);
            m_yRefPos = m_data.SafeGet<IEnumParameter>(NameStringDisplay.YRefPosition_RFEnv);

            m_measType = m_data.SafeGet<IEnumParameter>("Meas Type");
            m_measMethod = m_data.SafeGet<IEnumParameter>("Meas Method");
            m_ifBw = m_data.SafeGet<IFrequencyParameter>("Info BW");
            m_ifFilterShape = m_data.SafeGet<IEnumParameter>("Filter Type");
            m_numOfSamples = m_data.SafeGet<IIntParameter>(NameStringDataAcq.AcqPoints);

            m_prachThreshold = m_data.SafeGet<IAmplitudeParameter>("PRACH Threshold");

            m_chipRate = m_data.SafeGet<IFrequencyParameter>("Chip Rate");
            m_rrcFilterAlpha = m_data.SafeGet<IDoubleParameter>("Filter Alpha");
            m_rrcFilterState = m_data.SafeGet<IBooleanParameter>("RRC Filter State");

            m_detectedPreambleSignature = m_data.SafeGet<IIntParameter>("Detected Preamble Sig");

            m_usedCaptureTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.CaptureTime);
            m_sampleInterval = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.SampleInterval);
            m_startTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.StartTime);
            m_stopTime = m_data.SafeGet<ITimeParameter>(NameStringTimeFreq.StopTime);
        }

        /// <summary>
        /// The filter alpha and the filter state share one handler, because the RRC annotation
        /// shows both values together.
        /// </summary>
        private void InitializeValueChangedEvents()
        {
            EventConnectionManager.Add(m_measType, OnMeasType_ValueChanged);
            EventConnectionManager.Add(m_measMethod, OnMeasMethod_ValueChanged);
            EventConnectionManager.Add(m_ifBw, OnIfBw_ValueChanged);
            EventConnectionManager.Add(m_ifFilterShape, OnIfFilterShape_ValueChanged);
            EventConnectionManager.Add(m_numOfSamples, OnNumOfSamples_ValueChanged);

            EventConnectionManager.Add(m_prachThreshold, OnPrachThreshold_ValueChanged);

            EventConnectionManager.Add(m_usedCaptureTime, OnSweepTime_ValueChanged);
            EventConnectionManager.Add(m_sampleInterval, OnSampleInterval_ValueChanged);
            EventConnectionManager.Add(m_chipRate, OnChipRate_ValueChanged);
            EventConnectionManager.Add(m_rrcFilterAlpha, OnRRCFilter_ValueChanged);
            EventConnectionManager.Add(m_rrcFilterState, OnRRCFilter_ValueChanged);

            EventConnectionManager.Add(m_xRefValue, OnXRefValue_ValueChanged);
            EventConnectionManager.Add(m_xScalePerDiv, OnXScalePerDiv_ValueChanged);
            EventConnectionManager.Add(m_xRefPos, OnXRefPos_ValueChanged);
            EventConnectionManager.Add(m_yRefValue, OnYRefValue_ValueChanged);
            EventConnectionManager.Add(m_yScalePerDiv, OnYScalePerDiv_ValueChanged);
            EventConnectionManager.Add(m_yRefPos, OnYRefPos_ValueChanged);
        }


        /// <summary>
        /// The events report only later changes, so the current values have to be pushed onto the
        /// graph here once.
        /// </summary>
        private void InitializeGraph()
        {
            m_rfEnvelopeTraceGraph.StartX = m_startTime.Value;
            m_rfEnvelopeTraceGraph.StopX = m_stopTime.Value;

            m_rfEnvelopeTraceGraph.IFBWText = m_ifBw.Value;
            m_rfEnvelopeTraceGraph.IFFilterTypeText = m_ifFilterShape.Value.ToString();
            m_rfEnvelopeTraceGraph.NumOfSamplesText = m_numOfSamples.Value;

            m_rfEnvelopeTraceGraph.PRACHThresholdText.Value = m_prachThreshold.Value;

            // The reference-position enum is cast to int to index the three cases in
            // CalculateXRange; any value other than 0, 1 or 2 throws there.
            UpdateXRefValue(m_xRefValue.Value, m_xScalePerDiv.Value, (int)m_xRefPos.Value);
            UpdateYRefValue(m_yRefValue.Value, m_yScalePerDiv.Value, (int)m_yRefPos.Value);

            // Applied after the axis setup, so the method-dependent annotation set is chosen
            // before the chip-rate and RRC texts are filled in.
            SwitchAnnotationsByMeasMethod();

            InitAnnotationValueForParameters();
        }

        /// <summary>
        /// Must run on the control's thread or through it: unlike the handlers, it sets graph
        /// properties directly and does not queue its work.
        /// </summary>
        internal void UpdateResults()
        {
            // Converts the double values of trace 0 into the reusable float buffer.
            ListValueUtil.Copy<double, float>(m_traceArray[0].Value, ref m_rfEnvTrace);

            string displayLabel;
            // With the TOTAL method the trace is labelled "RF Envelope" and the preamble signature
            // is hidden; otherwise it is labelled "Chip Power", and the signature is shown only
            // for PRACH.
            if (((MeasMethodEnum) m_measMethod.Value) == MeasMethodEnum.TOTAL)
            {
                displayLabel = "RF Envelope";
                m_rfEnvelopeTraceGraph.PreambleSignatureText.Visible = false;
            }
            else
            {
                displayLabel = "Chip Power";

                if (((MeasTypeEnum) m_measType.Value) == MeasTypeEnum.PRACH)
                {
                    m_rfEnvelopeTraceGraph.PreambleSignatureText.Visible = true;
                }
                else
                {
                    m_rfEnvelopeTraceGraph.PreambleSignatureText.Visible = false;
                }
            }

            // Each trace is placed on the x axis starting at the start time, with points one
            // sample interval apart; for example, a start of 0, an interval of 1 µs and 1000
            // points span 1 ms. The length is passed both as the point count and as the buffer
            // length.
            if (m_rfEnvTrace != null)
            {
                m_rfEnvelopeTraceGraph.Traces[0].Label.Name = displayLabel;
                m_rfEnvelopeTraceGraph.Traces[0].Label.Visible = true;
                m_rfEnvelopeTraceGraph.Traces[0].Update(m_startTime.Value, m_sampleInterval.Value, m_rfEnvTrace, m_rfEnvTrace.Length, m_rfEnvTrace.Length);
            }

            ListValueUtil.Copy<double, float>(m_traceArray[1].Value, ref m_avgTrace);

            if (m_avgTrace != null)
            {
                // The same trace slot carries a different quantity depending on measurement type,
                // so only its label changes here.
                if (((MeasTypeEnum) m_measType.Value) == MeasTypeEnum.PRACH)
                {
                    m_rfEnvelopeTraceGraph.Traces[1].Label.Name = "Threshold";
                }
                else
                {
                    m_rfEnvelopeTraceGraph.Traces[1].Label.Name = "Slot Average";
                }

                m_rfEnvelopeTraceGraph.Traces[1].Label.Visible = true;
                m_rfEnvelopeTraceGraph.Traces[1].Update(m_startTime.Value, m_sampleInterval.Value, m_avgTrace, m_avgTrace.Length, m_avgTrace.Length);
            }

            // The signature value is written every time; whether it is visible was decided above.
            m_rfEnvelopeTraceGraph.PreambleSignatureText.Value = m_detectedPreambleSignature.Value;

            // Both refreshes are queued through the graph, and the calculation is requested before
            // the drawing.
            RefreshGraph(RefreshType.Calculate);
            RefreshGraph(RefreshType.Draw);
        }

        /// <summary>
        /// The parameter's event may be raised outside the UI, so the work is handed to
        /// ControlsHelper.SafeBeginInvoke instead of touching the graph here.
        /// </summary>
        private void OnMeasType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdatePRACHThresholdAnnotationState);
        }

        /// <summary>
        /// Re-applies the method-based switching after the type change; that switching makes the
        /// preamble signature visible for every non-TOTAL method, and UpdateResults narrows it to
        /// PRACH again on the next result.
        /// </summary>
        private void UpdatePRACHThresholdAnnotationState()
        {
            if (((MeasTypeEnum) m_measType.Value) == MeasTypeEnum.PRACH)
            {
                m_rfEnvelopeTraceGraph.PRACHThresholdText.Visible = true;
            }
            else
            {
                m_rfEnvelopeTraceGraph.PRACHThresholdText.Visible = false;
            }

            SwitchAnnotationsByMeasMethod();

            RefreshGraph(RefreshType.Draw);
        }

        /// <summary>
        /// The two annotation sets are exclusive: TOTAL shows IF bandwidth, filter type, sample
        /// count and time per sample, while any other method shows chip rate, RRC filter and
        /// preamble signature.
        /// </summary>
        private void SwitchAnnotationsByMeasMethod()
        {
            if (((MeasMethodEnum) m_measMethod.Value) == MeasMethodEnum.TOTAL)
            {
                m_rfEnvelopeTraceGraph.TitleText.Name = "RF Envelope";

                m_rfEnvelopeTraceGraph.IFBWTextProp.Visible = true;
                m_rfEnvelopeTraceGraph.IFFilterTypeTextProp.Visible = true;
                m_rfEnvelopeTraceGraph.NumOfSamplesTextProp.Visible = true;
                m_rfEnvelopeTraceGraph.TimePerSampleTextProp.Visible = true;

                m_rfEnvelopeTraceGraph.ChipRateTextProp.Visible = false;
                m_rfEnvelopeTraceGraph.RRCFilterTextProp.Visible = false;
                m_rfEnvelopeTraceGraph.PreambleSignatureText.Visible = false;
            }
            else
            {
                m_rfEnvelopeTraceGraph.TitleText.Name = "Chip Power";

                m_rfEnvelopeTraceGraph.IFBWTextProp.Visible = false;
                m_rfEnvelopeTraceGraph.IFFilterTypeTextProp.Visible = false;
                m_rfEnvelopeTraceGraph.NumOfSamplesTextProp.Visible = false;
                m_rfEnvelopeTraceGraph.TimePerSampleTextProp.Visible = false;

                m_rfEnvelopeTraceGraph.ChipRateTextProp.Visible = true;
                m_rfEnvelopeTraceGraph.RRCFilterTextProp.Visible = true;
                m_rfEnvelopeTraceGraph.PreambleSignatureText.Visible = true;
            }
        }

        /// <summary>
        /// Each update method called here queues its own redraw.
        /// </summary>
        private void InitAnnotationValueForParameters()
        {
            UpdateChipRate(m_chipRate.Value);
            UpdateRRCFilter(m_rrcFilterAlpha.Value, m_rrcFilterState.Value);
        }

        private void OnMeasMethod_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateForMeasMethodAnnotation);
        }

        private void UpdateForMeasMethodAnnotation()
        {
            SwitchAnnotationsByMeasMethod();

            RefreshGraph(RefreshType.Draw);
        }

        /// <summary>
        /// The parameter value is read inside the queued delegate, so it is the value current when
        /// the delegate runs, not when the event fired; the other scalar handlers work the same
        /// way.
        /// </summary>
        private void OnPrachThreshold_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdatePRACHThreshold(m_prachThreshold.Value); });
        }

        private void UpdatePRACHThreshold(double val)
        {
            m_rfEnvelopeTraceGraph.PRACHThresholdText.Value = val;
            RefreshGraph(RefreshType.Draw);
        }

        private void OnIfBw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateIFBw(m_ifBw.Value); });
        }

        private void UpdateIFBw(double val)
        {
            m_rfEnvelopeTraceGraph.IFBWText = val;
            RefreshGraph(RefreshType.Draw);
        }

        private void OnIfFilterShape_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateIFFilterType(m_ifFilterShape.Value.ToString()); });
        }

        private void UpdateIFFilterType(string val)
        {
            m_rfEnvelopeTraceGraph.IFFilterTypeText = val;
            RefreshGraph(RefreshType.Draw);
        }

        private void OnChipRate_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateChipRate(m_chipRate.Value); });
        }

        private void UpdateChipRate(double val)
        {
            m_rfEnvelopeTraceGraph.ChipRateText = val;
            RefreshGraph(RefreshType.Draw);
        }

        private void OnRRCFilter_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateRRCFilter(m_rrcFilterAlpha.Value, m_rrcFilterState.Value); });
        }

        /// <summary>
        /// For example, state true and alpha 0.22 give "RRC On (alpha 0.22)". The alpha is turned
        /// into text by the default double-to-string conversion, so its decimal separator follows
        /// the current culture.
        /// </summary>
        private void UpdateRRCFilter(double alpha, bool state)
        {
            var stateStr = "Off";

            if (state)
            {
                stateStr = "On";
            }

            m_rfEnvelopeTraceGraph.RRCFilterText = "RRC " + stateStr + " (alpha " + alpha + ")";

            RefreshGraph(RefreshType.Draw);
        }

        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateNumOfSamples(m_numOfSamples.Value); });
        }

        /// <summary>
        /// The sample count is an int parameter, and it is widened to double for the text property.
        /// </summary>
        private void UpdateNumOfSamples(double val)
        {
            m_rfEnvelopeTraceGraph.NumOfSamplesText = val;
            RefreshGraph(RefreshType.Draw);
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateSampleInterval(m_sampleInterval.Value); });
        }

        private void UpdateSampleInterval(double val)
        {
            m_rfEnvelopeTraceGraph.TimePerSampleText = val;
            RefreshGraph(RefreshType.Draw);
        }

        private void OnSweepTime_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateSweepTime(m_usedCaptureTime.Value); });
        }

        /// <summary>
        /// Only StopX moves; StartX and the axis range set by CalculateXRange are left as they are.
        /// </summary>
        private void UpdateSweepTime(double val)
        {
            m_rfEnvelopeTraceGraph.StopX = val;
            RefreshGraph(RefreshType.Draw);
        }

        /// <summary>
        /// The reference position is read now, when the event fires, while the reference value and
        /// the scale are read later, when the queued delegate runs.
        /// </summary>
        private void OnXRefValue_ValueChanged(object sender, EventArgs e)
        {
            int refPos = (int)m_xRefPos.Value;
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateXRefValue(m_xRefValue.Value, m_xScalePerDiv.Value, refPos); });
        }

        private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);

        private delegate void UpdateScalarDoubleDel(double val);

        private delegate void RefreshGraphDel(RefreshType type);

        /// <summary>
        /// UpdateXRefValue, UpdateXScalePerDiv and UpdateXRefPosition do the same thing: they
        /// rebuild the whole X range from all three settings and then redraw.
        /// </summary>
        private void UpdateXRefValue(double refValue, double scalePerDiv, int refPos)
        {
            CalculateXRange(refValue, scalePerDiv, refPos);
            RefreshGraph(RefreshType.Draw);
        }

        private void OnXScalePerDiv_ValueChanged(object sender, EventArgs e)
        {
            int refPos = (int)m_xRefPos.Value;
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateXScalePerDiv(m_xRefValue.Value, m_xScalePerDiv.Value, refPos); });
        }

        private void UpdateXScalePerDiv(double refValue, double scalePerDiv, int refPos)
        {
            CalculateXRange(refValue, scalePerDiv, refPos);
            RefreshGraph(RefreshType.Draw);
        }

        private void OnXRefPos_ValueChanged(object sender, EventArgs e)
        {
            int refPos = (int)m_xRefPos.Value;
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateXRefPosition(m_xRefValue.Value, m_xScalePerDiv.Value, refPos); });
        }

        private void UpdateXRefPosition(double refValue, double scalePerDiv, int refPos)
        {
            CalculateXRange(refValue, scalePerDiv, refPos);
            RefreshGraph(RefreshType.Draw);
        }

        private void OnYRefValue_ValueChanged(object sender, EventArgs e)
        {
            int refPos = (int)m_yRefPos.Value;
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateYRefValue(m_yRefValue.Value, m_yScalePerDiv.Value, refPos); });
        }

        /// <summary>
        /// The Y update methods mirror the X ones, using CalculateYRange.
        /// </summary>
        private void UpdateYRefValue(double refValue, double scalePerDiv, int yRefPos)
        {
            CalculateYRange(refValue, scalePerDiv, yRefPos);
            RefreshGraph(RefreshType.Draw);
        }

        private void OnYScalePerDiv_ValueChanged(object sender, EventArgs e)
        {
            int refPos = (int)m_yRefPos.Value;
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateYScalePerDiv(m_yRefValue.Value, m_yScalePerDiv.Value, refPos); });
        }

        private void UpdateYScalePerDiv(double refValue, double scalePerDiv, int yRefPos)
        {
            CalculateYRange(refValue, scalePerDiv, yRefPos);
            RefreshGraph(RefreshType.Draw);
        }

        private void OnYRefPos_ValueChanged(object sender, EventArgs e)
        {
            int refPos = (int)m_yRefPos.Value;
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateYRefPosition(m_yRefValue.Value, m_yScalePerDiv.Value, refPos); });
        }

        private void UpdateYRefPosition(double refValue, double scalePerDiv, int yRefPos)
        {
            CalculateYRange(refValue, scalePerDiv, yRefPos);
            RefreshGraph(RefreshType.Draw);
        }

        /// <summary>
        /// The span is always ten divisions. Position 0 puts the reference at the left edge, 1 at
        /// the centre and 2 at the right edge; for example, a reference of 0, a scale of 1 ms and
        /// position 1 give -5 ms to 5 ms. This method queues a redraw, and its callers queue
        /// another.
        /// </summary>
        private void CalculateXRange(double refValue, double scalePerDiv, int refPos)
        {
            double startX, stopX;
            switch (refPos)
            {
                case 0:
                    startX = refValue;
                    stopX = refValue + (scalePerDiv * 10);
                    break;
                case 1:
                    startX = refValue - (scalePerDiv * 5);
                    stopX = refValue + (scalePerDiv * 5);
                    break;
                case 2:
                    startX = refValue - (scalePerDiv * 10);
                    stopX = refValue;
                    break;
                default:
                    // An unknown position throws here, and the graph keeps its previous range.
                    throw new Exception("No valid XRefPos exists in PowerStep RFEnvelopeTraceResults.cs");
            }

            m_rfEnvelopeTraceGraph.SetUpXRange(startX, stopX);
            m_rfEnvelopeTraceGraph.StartX = startX;
            m_rfEnvelopeTraceGraph.StopX = stopX;
            RefreshGraph(RefreshType.Draw);
        }

        /// <summary>
        /// Position 0 puts the reference at the top, 1 at the centre and 2 at the bottom. For
        /// example, a reference of 0, a scale of 10 and position 0 give a top of 0 and a bottom of
        /// -100. Unlike CalculateXRange, this method queues no redraw; its callers do.
        /// </summary>
        private void CalculateYRange(double refValue, double scalePerDiv, int yRefPos)
        {
            double bottom, top;
            switch (yRefPos)
            {
                case 0:
                    top = refValue;
                    bottom = refValue - (scalePerDiv*10);
                    break;
                case 1:
                    top = refValue + (scalePerDiv*5);
                    bottom = refValue - (scalePerDiv*5);
                    break;
                case 2:
                    top = refValue + (scalePerDiv*10);
                    bottom = refValue;
                    break;
                default:
                    throw new Exception("No valid YRefPos exists in PowerStep RFEnvelopeTraceResults.cs");
            }

            m_rfEnvelopeTraceGraph.SetUpYRange(bottom, top);
            // The graph's reference marker follows the reference value, whatever the position.
            m_rfEnvelopeTraceGraph.YRef.Value = refValue;
        }

        /// <summary>
        /// The cast to MethodInvoker turns the anonymous method into a concrete delegate type for
        /// SafeBeginInvoke; the refresh then runs through the graph control.
        /// </summary>
        private void RefreshGraph(RefreshType type)
        {
            m_rfEnvelopeTraceGraph.SafeBeginInvoke( (MethodInvoker)delegate { m_rfEnvelopeTraceGraph.Refresh(type); });
        }

        #region measurement application methods
        /// <summary>
        /// Nothing is allocated up front; the trace buffers are filled on demand in UpdateResults.
        /// </summary>
        public void PrepareResources()
        {
        }

        /// <summary>
        /// After this call, the next UpdateResults passes null buffers to ListValueUtil.Copy, and
        /// the graph's traces give up their own resources.
        /// </summary>
        public void ReleaseResources()
        {
            m_rfEnvTrace = null;
            m_avgTrace = null;
            m_rfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        private delegate void UpdateEnumDel();

        private delegate void UpdateScalarDoubleAndBoolDel(double val1, bool val2);

        private delegate void UpdateScalarStringDel(string val);

        #endregion
    }
}
