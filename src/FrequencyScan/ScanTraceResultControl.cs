/*
 * Keeps a frequency scan graph and a detector meter bar in step with the parameters in a
 * measurement's data dictionary. The constructor looks up every parameter in InitializeDataObject,
 * hooks change handlers in SubscribeEvents and sets up the graph traces; Activate then replays
 * most handlers once so the display matches the current values. Nearly every handler queues its
 * work on the control's UI thread with SafeBeginInvoke and reads parameter values itself instead
 * of using the event arguments, which is why they can be called with a null argument. Trace data
 * flows from the decimated X and spectrum list parameters, through two reusable buffers, into the
 * graph traces, and the measurement's ResultDrawn flag records that this copy has been done.
 * NextRange and the range outline handler copy one range's stored settings from the measurement's
 * result holder into the UI parameters, whose own handlers then update the graph.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.Common;
using Agilent.SA.Types;
using Keysight.SA.Data;

using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Summary description for ScanTraceResultControl.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public partial class ScanTraceResultControl : ResultControl
	{
        /// <summary>
        /// Graph built in InitializeComponent, which gives it the signal list annotation through
        /// its constructor; it holds the traces, limit lines, measure-at-marker panel, subrange
        /// edges and range outline that this class drives.
        /// </summary>
        public FreqScanGraph m_graph;
        /// <summary>
        /// Detector meter bar, docked on the right and 202 pixels wide in the designer layout; the
        /// bar handlers below push power values, limits and detectors into it for bars 0 to 2.
        /// </summary>
        public FreqScanMeter m_meterBar;

		/// <summary>
		/// Visibility of the detector bars saved by TurnOffDetBars so that TurnOnDetBars can
		/// restore it; it starts false, so TurnOnDetBars does nothing until TurnOffDetBars has run
		/// once.
		/// </summary>
		private bool m_wasMetersVisible;
		private System.ComponentModel.Container components;

        #region persistenceData

        #region variables
        IFrequencyParameter m_startFreq;
        IFrequencyParameter m_stopFreq;
        IFrequencyParameter m_metersFreq;
        /// <summary>
        /// The measurement passed to the constructor, cast to FreqScanMeasurement; it supplies the
        /// result trace holder, the limit handler, the ResultDrawn flag and the StateRecalled
        /// event.
        /// </summary>
        FreqScanMeasurement m_freqScanMeas;
        IEnumParameter<ScaleTypeEnum> m_scaleType;
        IBooleanParameter m_nextRangeOutlineState;
        /// <summary>
        /// Data dictionary of the measurement; InitializeDataObject looks up every
        /// dictionary-backed field below from it by key.
        /// </summary>
        IDataDictionary m_data;
        SignalListAnnotation m_signalListAnnotation;

        /// <summary>
        /// Per-trace parameter arrays; the constructor and SubscribeEvents index them from 0 to
        /// TRACE_NUM - 1, so each must hold at least that many entries.
        /// </summary>
        IBooleanParameterArray m_traceUpdate;
        IBooleanParameterArray m_traceDisplay;
        IEnumParameterArray m_traceType;
        IEnumParameterArray m_traceDetector;
        IBooleanParameterArray m_traceSearchState;
        IIntParameter m_selectedTrace;
        IBooleanParameter m_graphDirtyMkr;
        IBooleanParameter m_meterDirtyMkr;
        IBooleanParameter m_pkThresholdLineState;
        IBooleanParameter m_pkThresholdState;
        IAmplitudeParameter m_pkThreshold;
        IBooleanParameter m_pkExcursionState;
        IRelativeAmplitudeParameter m_pkExcursion;

        IAmplitudeParameter m_displayLineValue;
        IBooleanParameter m_displayLineState;
        IAmplitudeUnitParameter m_yAxisUnit;
        IRelativeAmplitudeParameter m_refLevelOffset;
        IAmplitudeParameter m_refLevel;
        IRelativeAmplitudeParameter m_scalePerDiv;
        IImpedanceParameter m_impedance;

        // ----  Hold a copy of y-axis unit ---
        private IAmplitudeParameter m_yAnnot;

        IIntParameter m_numOfSubranges;
        IEnumParameter m_searchCriteria;

        /// <summary>
        /// Reusable copy buffers for one trace's Y and X values, shared by every trace; DrawResults
        /// and OnStateRecalled reallocate them only when a trace's length differs from the current
        /// buffer, and ReleaseResources drops them.
        /// </summary>
        SpannedArray<double> m_trace;
        SpannedArray<double> m_traceX;

        IEnumParameter m_mamPosition;
        IBooleanParameter m_mamWindow;
        IFrequencyParameter m_mamFrequency;
        IEnumParameter m_lisnType;
        IEnumParameter m_mamPhase;
        IEnumParameter m_mamPE;
        /// <summary>
        /// MAM detector arrays; UpdateMeasureAtMarker reads entries 0 to 2 of each, while
        /// SubscribeEvents hooks entries 0 to TRACE_NUM - 1.
        /// </summary>
        IAmplitudeParameterArray m_mamDetValue;
        IRelativeAmplitudeParameterArray m_mamDetDelta;
        IEnumParameterArray m_mamDetType;
        IIntParameterArray m_mamDetLLine;
        /// <summary>
        /// Decimated spectrum and X values per trace; a trace is drawn from them only when both
        /// entries for that trace have the same length.
        /// </summary>
        SAListParameterArray<float> m_minMaxDecSpectrum;
        SAListParameterArray<double> m_minMaxDecTraceX;
        /// <summary>
        /// Undecimated X values of the whole scan; DrawResults reads the frequency of the last
        /// valid point from it to place the partial-scan indicator.
        /// </summary>
        SAListParameter<double> m_fullTraceX;

        //Parameters holding UI setting
        IFrequencyParameter m_uiResBW;
        IBooleanParameter m_uiResBWMode;
        IRelativeAmplitudeParameter m_uiAtten;
        IBooleanParameter m_uiIntPreamp;
        ITimeParameter m_uiMeasTime;
        IBooleanParameter m_uiMeasTimeMode;
        IIntParameter m_uiScanPoints;
        IBooleanParameter m_uiScanPointsMode;
        ITimeParameter m_uiScanTime;
        IBooleanParameter m_uiScanTimeMode;
        IFrequencyParameter m_uiStepSize;
        IBooleanParameter m_uiStepSizeMode;
        IBooleanParameter m_startFreqMode;
        IBooleanParameter m_stopFreqMode;
        IBooleanParameter m_freqLineMode;
        IEnumParameter m_stepTimeControl;

        /// <summary>
        /// Local annotation parameters created in InitializeDataObject rather than taken from the
        /// dictionary; they only carry and format the X axis start, stop, span and center text.
        /// </summary>
        IFrequencyParameter m_startFreqAnnot;
        IFrequencyParameter m_stopFreqAnnot;
        IFrequencyParameter m_centerFreqAnnot;
        IFrequencyParameter m_spanAnnot;
        IBooleanParameter m_systemAnnot;
        IBooleanParameter m_traceAnnotState;

        /// <summary>
        /// Detector bar switches: DetBarOn alone turns the graph's bar view on, while the bars are
        /// shown only when DetBarOn and DetBarVisible are both true.
        /// </summary>
        IBooleanParameter m_detectorBarOn;
        IBooleanParameter m_detectorBarVisible;

        /// <summary>
        /// Bar graph arrays; the bar handlers read entries 0 to 2 and SubscribeEvents hooks entries
        /// 0 to TRACE_NUM - 1, so each array must cover the larger of the two ranges.
        /// </summary>
        IBooleanParameterArray m_bargraphStateArray;
        IAmplitudeParameterArray m_maxPower;
        IAmplitudeParameterArray m_currPower;
        IAmplitudeParameterArray m_currDetBarPowerArray;
        IEnumParameterArray m_bargraphDetector;
        IBooleanParameterArray m_bargraphLimitDisplay;
        IAmplitudeParameterArray m_bargraphLimitAmplitude;

        /// <summary>
        /// Inputs of the signal list annotation; the amplitude, frequency and on-trace lists must
        /// each hold at least as many entries as the signal count.
        /// </summary>
        IIntParameter m_selectSignal;
        IIntParameter m_numberOfSignals;
        SAListParameter<double> m_amptdList;
        SAListParameter<double> m_freqList;
        SAListParameter<bool> m_signalOnTrace;


        // ------------Themes---------------
        IEnumParameter m_themes;
        #endregion

        #endregion

        /// <summary>
        /// Index into the result holder's per-range arrays for the range outline now shown;
        /// NextRange steps it and NextRangeOutline_ValueChanged sets it when the outline is
        /// switched on.
        /// </summary>
        private int currentRangeIndex;
        /// <summary>
        /// Read once in InitializeDataObject and never again; when true, OnCurrentPowerChanged
        /// leaves the current bar power to OnCurrDetBarPowerValueChanged.
        /// </summary>
        private bool m_isT2Enabled;
        /// <summary>
        /// Stop frequency of each subrange, rebuilt by RecalculateSubrangeEdge whenever start,
        /// stop, subrange count or scale type changes, and handed to the graph.
        /// </summary>
        private double[] subrangeStop;
        private IBooleanParameter _perMHzState;

        /// <summary>
        /// Builds the control for one measurement; the argument must be a FreqScanMeasurement, or
        /// the cast below throws InvalidCastException.
        /// </summary>
        public ScanTraceResultControl(IMeasurement theMeas, SignalListAnnotation signalListAnnotation)
        {
            m_freqScanMeas = (FreqScanMeasurement)theMeas;
            m_data = theMeas.DataDictionary;
            // Must be set before InitializeComponent, which passes m_signalListAnnotation to the
            // FreqScanGraph constructor; assigned later, the graph would be built with null.
            m_signalListAnnotation = signalListAnnotation;
            InitializeComponent();

            // Both dirty markers start visible in yellow; OnDirtyMarkerChanged and
            // OnMeterDirtyMarkerChanged later switch their visibility from the dictionary flags.
            m_graph.DirtyMarker.TextColor = Color.Yellow;
            m_meterBar.DirtyMarker.TextColor = Color.Yellow;

            m_graph.DirtyMarker.Visible = true;
            m_meterBar.DirtyMarker.Visible = true;

            // Parameters must be fetched before SubscribeEvents hooks them and before the trace
            // loop below reads m_traceUpdate and m_traceDisplay.
            InitializeDataObject();
            SubscribeEvents();

            // Registers the scan graph as the default graph of the result control base class.
            DefaultGraph = m_graph;

            int i;

            // A trace starts on when its update flag is set, and its ViewMode is the inverse of
            // its display flag. Limit, margin and extrema companion traces sit at fixed offsets
            // from each trace; only the limit ones get a label, numbered from 1, so trace index 2
            // gives "Limit 3". Every trace uses the parent coordinate and starts with a log X
            // scale, which ScaleType_ValueChanged may later switch.
            for (i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
            {
                m_graph.Traces.Items[i].On = m_traceUpdate[i].Value;
                m_graph.Traces.Items[i].ViewMode = !m_traceDisplay[i].Value;
                m_graph.Traces[i + m_graph.LimitTraceStartIndex].Label.Name = "Limit " + (i + 1);
                m_graph.Traces[i + m_graph.MarginTraceStartIndex].Label.Name = "";
                m_graph.Traces[i + m_graph.LimitExtremaStartIndex].Label.Name = "";
                m_graph.Traces[i + m_graph.MarginExtremaStartIndex].Label.Name = "";
                m_graph.Traces.Items[i].UseParentCoordinate = true;
                m_graph.Traces.Items[i].ViewXScale = Agilent.SA.Graph.ScaleType.Log;
            }
            // The amplitude correction trace gets its own fixed label.
            m_graph.Traces[m_graph.AmpcorTraceIndex].Label.Name = "AmpCor";

            // Use external formatter on X Axis, and not let display component to do automatic span class formating.
            m_graph.Annotation.XAxis.X1.UseExternalFormat = true;
            m_graph.Annotation.XAxis.X2.UseExternalFormat = true;

            // Set all Y division to use external formatter -- Do not let display component do automatic span class formatting.
            for (i = 0; i <= m_graph.Graticule.YDivision; i++)
            {
                // The loop runs to YDivision inclusive because the Y axis has one more annotation
                // than divisions, e.g. 10 divisions give 11 labels; each of them takes an
                // externally set string.
                m_graph.Graticule.YSideAnnotation[i].UseExternalFormat = true;
            }
        }

        #region Activate
        /// <summary>
        /// Replays the handlers once with a null sender so the graph and meter bar show the current
        /// parameter values when the control becomes active. Each handler reads its parameters
        /// itself and queues its work with SafeBeginInvoke, so the updates run later on the UI
        /// thread in this order.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            OnMetersFreq_ValueChanged(this, null);
            UIMeasTime_ValueChanged(this, null);
            UIMeasTimeMode_ValueChanged(this, null);
            UIScanPoints_ValueChanged(this, null);
            UIScanPointsMode_ValueChanged(this, null);
            UIScanTime_ValueChanged(this, null);
            UIScanTimeMode_ValueChanged(this, null);
            UIResBW_ValueChanged(this, null);
            UIResBWMode_ValueChanged(this, null);
            UIStepSize_ValueChanged(this, null);
            UIStepSizeMode_ValueChanged(this, null);
            BargraphFreqLineOn_ValueChanged(this, null);
            OnDetBarOnValueChanged(this, null);
            // Start and stop frequency each recompute the subrange edges; the subrange count
            // replay runs after both, so the final edges use both current limits.
            StartFreq_ValueChanged(this, null);
            StopFreq_ValueChanged(this, null);
            SubrangeNum_ValueChanged(this, null);
            SubrangeCrit_ValueChanged(this, null);

            // The remaining state is refreshed last: trace detector labels, theme, display line,
            // meter bar max and current power, and the Y scale with its reference level text.
            OnTraceDetectorChanged(this, null);
            ThemeChanged(this, null);
            OnDisplayLine_ValueChanged(this, null);
            OnMaxPowerChanged(this, null);
            OnCurrentPowerChanged(this, null);
            OnYScale_ValueChanged(this, null);
        }
        #endregion

        /// <summary>
        /// Setter only, and nothing happens before m_graph exists. Turning screen annotation on
        /// also reapplies all three bar states and detectors through OnBargraphStateChanged;
        /// turning it off only hides the annotation.
        /// </summary>
        public override bool ScreenAnnotationVisible
        {
            set
            {
                if (m_graph != null)
                {
                    if (value)
                    {
                        m_graph.TurnOnScreenAnnotation();
                        OnBargraphStateChanged(this, null);
                    }
                    else
                    {
                        m_graph.TurnOffScreenAnnotation();
                    }
                }
            }
        }

        #region OnResize
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Parent != null && m_data != null)
            {
                if (Visible)
                {
                }
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Standard dispose pattern: the components container is disposed only on an explicit
        /// Dispose call, when disposing is true, and the base class is always given the same flag
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region SetThemes
        /// <summary>
        /// Applies the current theme to the graph and meter bar directly on the calling thread;
        /// ThemeChanged runs the same three steps queued on the UI thread. UpdateMAM is applied
        /// again after the graph theme with the current MAM window state.
        /// </summary>
        public void SetThemes()
        {
            m_graph.SetGraphThemes((Themes)m_themes.Value);
            m_graph.UpdateMAM(m_mamWindow.Value);
            m_meterBar.SetBarsThemes((Themes)m_themes.Value);
        }
        #endregion

        #region public methods ReleaseResources
        /// <summary>
        /// Drops both trace buffers and the graph's trace resources; DrawResults and
        /// OnStateRecalled allocate new buffers when they find them null.
        /// </summary>
        public void ReleaseResources()
        {
            m_trace = null;
            m_traceX = null;
            m_graph.Traces.ReleaseResources();

        }
        #endregion

        #region TurnOffDetBars
        /// <summary>
        /// Hides the detector bars and records whether they were visible, for TurnOnDetBars.
        /// Setting DetBarVisible to false goes through its subscription to OnDetBarOnValueChanged,
        /// which hides the meter bar and narrows the graph margin.
        /// </summary>
        public void TurnOffDetBars()
        {
            m_wasMetersVisible = m_detectorBarVisible.Value;
            if (m_detectorBarVisible.Value)
            {
                m_detectorBarVisible.Value = false;
            }
        }
        #endregion

        #region TurnOnDetBars
        /// <summary>
        /// Restores the bars only if they were visible when TurnOffDetBars ran and DetBarOn is
        /// still set; in every other case visibility is left as it is.
        /// </summary>
        public void TurnOnDetBars()
        {
            if (m_wasMetersVisible)
            {
                if (m_detectorBarOn.Value) // we had detector bars on before, and we want to show them again now
                {
                    m_detectorBarVisible.Value = true;
                }
            }
        }
        #endregion

        #region NextRange

        /// <summary>
        /// Steps the range outline to the next range and loads the settings stored for it. The
        /// index wraps round: with three ranges it goes 0, 1, 2, 0. Nothing happens while the
        /// result holder has no range array.
        /// </summary>
        public void NextRange()
        {
            if (m_freqScanMeas.ResultTraceHolder.RangeNum == null)
                return;

            // do subrange calculation
            if (currentRangeIndex < m_freqScanMeas.ResultTraceHolder.RangeNum.Length - 1)
            {
                currentRangeIndex++;
            }
            else
            {
                currentRangeIndex = 0;
            }
            // The outline on the graph covers the start and stop frequency of the selected range.
            m_graph.ViewStartFreq = m_freqScanMeas.ResultTraceHolder.RangeStartFreq[currentRangeIndex];
            m_graph.ViewStopFreq = m_freqScanMeas.ResultTraceHolder.RangeStopFreq[currentRangeIndex];

            // The UI parameters take the values the selected range was measured with; all except
            // attenuation and preamp are hooked in SubscribeEvents, and those handlers pass the
            // new values to the graph annotation.
            m_uiAtten.Value = m_freqScanMeas.ResultTraceHolder.RangeAtten[currentRangeIndex];
            m_uiIntPreamp.Value = m_freqScanMeas.ResultTraceHolder.RangeIntPreamp[currentRangeIndex];

            m_uiResBW.Value = m_freqScanMeas.ResultTraceHolder.RangeRBW[currentRangeIndex];
            m_uiResBWMode.Value = m_freqScanMeas.ResultTraceHolder.RangeRBWMode[currentRangeIndex];
            m_uiMeasTime.Value = m_freqScanMeas.ResultTraceHolder.RangeMeasTime[currentRangeIndex];
            m_uiMeasTimeMode.Value = m_freqScanMeas.ResultTraceHolder.RangeMeasTimeMode[currentRangeIndex];
            m_uiStepSize.Value = m_freqScanMeas.ResultTraceHolder.RangeStepSize[currentRangeIndex];
            m_uiStepSizeMode.Value = m_freqScanMeas.ResultTraceHolder.RangeStepSizeMode[currentRangeIndex];

            m_uiScanTime.Value = m_freqScanMeas.ResultTraceHolder.RangeScanTime[currentRangeIndex];
            m_uiScanTimeMode.Value = m_freqScanMeas.ResultTraceHolder.RangeScanTimeMode[currentRangeIndex];
            m_uiScanPoints.Value = m_freqScanMeas.ResultTraceHolder.RangePoints[currentRangeIndex];
            m_uiScanPointsMode.Value = m_freqScanMeas.ResultTraceHolder.RangeScanPointsMode[currentRangeIndex];

            // Invalidate(false) repaints the graph without its child controls, so the outline
            // moves at once.
            m_graph.Invalidate(false);
        }
        #endregion

        #region UpdateLimitLines
        /// <summary>
        /// Updates limit lines first, then the measure-at-marker panel, in one call for the caller.
        /// </summary>
        public void UpdateLimitLinesAmpcorTrace()
        {
            UpdateLimitLines();
            UpdateMeasureAtMarker();
        }
        #endregion

        #region DrawResults
        /// <summary>
        /// Copies the decimated result traces into the graph once per result, guarded by the
        /// measurement's ResultDrawn flag; once it is set, later calls only repaint the meter bar.
        /// The flag is set only when at least one trace has X and Y of equal length, so a result
        /// with no such trace is tried again on the next call.
        /// </summary>
        public void DrawResults()
        {
            if (!m_freqScanMeas.ResultDrawn)
            {
                // Print loop
                for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
                {
                    // Traces whose X and Y lengths differ are skipped rather than drawn from
                    // mismatched arrays.
                    if (IsTraceDataXYLengthMatched(i))
                    {
                        // The same two buffers serve every trace in the loop; they are reallocated
                        // only when a trace's length differs from the buffer, so traces of 1001
                        // points each keep one allocation across calls.
                        if (m_traceX == null || m_traceX.Length != m_minMaxDecTraceX[i].Value.Length)
                        {
                            m_traceX = new SpannedArray<double>(m_minMaxDecTraceX[i].Value.Length);
                        }

                        ListValueUtil.Copy(m_minMaxDecTraceX[i].Value, ref m_traceX);

                        if (m_trace == null || m_trace.Length != m_minMaxDecSpectrum[i].Value.Length)
                        {
                            m_trace = new SpannedArray<double>(m_minMaxDecSpectrum[i].Value.Length);
                        }

                        ListValueUtil.Copy(m_minMaxDecSpectrum[i].Value, ref m_trace);

                        // It's okay to not have corresponding frequency array entry because we don't plot on screen then.
                        m_graph.Traces.Items[i].Update(m_traceX, m_trace, m_traceX.Length, m_traceX.Length);

                        m_freqScanMeas.ResultDrawn = true;
                    }
                }

                // The partial-scan indicator shows whenever fewer points are valid than the scan
                // holds, e.g. 400 of 1000 points valid.
                m_graph.IndicatorVisible = m_freqScanMeas.ResultTraceHolder.ValidTotalNumberOfPoints != m_freqScanMeas.ResultTraceHolder.TotalNumberOfPoints;
                // The indicator is placed at the frequency of the last valid point, and only when
                // that index lies inside the full X list: with 400 valid points it reads
                // m_fullTraceX[399]. With zero valid points its frequency stays as it was.
                if (m_freqScanMeas.ResultTraceHolder.ValidTotalNumberOfPoints < m_fullTraceX.Value.Length && (m_freqScanMeas.ResultTraceHolder.ValidTotalNumberOfPoints > 0))
                {
                    m_graph.IndicatorFreq = (double)m_fullTraceX.Value[m_freqScanMeas.ResultTraceHolder.ValidTotalNumberOfPoints - 1];
                }
            }
            else
            {
                // Result already drawn: only the meter bar rectangle is repainted so its powers
                // stay current.
                m_meterBar.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rectangle);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Creates the four local annotation parameters and looks up every other parameter from the
        /// dictionary by key, either a literal string or a name from NameStrings, EMINameStrings or
        /// Names. It must run before SubscribeEvents and before any handler, since they all read
        /// these fields.
        /// </summary>
        private void InitializeDataObject()
        {
            // Each annotation parameter starts at 0 Hz with a four-digit format; FormatFreqAnnot
            // later swaps in a format with the digit count from CustomFreqFormat.
            m_centerFreqAnnot = new FrequencyParameter();
            m_centerFreqAnnot.FormatString = "{0:A4}Hz";
            m_centerFreqAnnot.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0);
            m_centerFreqAnnot.Value = 0.0;

            m_spanAnnot = new FrequencyParameter();
            m_spanAnnot.FormatString = "{0:A4}Hz";
            m_spanAnnot.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0);
            m_spanAnnot.Value = 0.0;

            m_startFreqAnnot = new FrequencyParameter();
            m_startFreqAnnot.FormatString = "{0:A4}Hz";
            m_startFreqAnnot.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0);
            m_startFreqAnnot.Value = 0.0;

            m_stopFreqAnnot = new FrequencyParameter();
            m_stopFreqAnnot.FormatString = "{0:A4}Hz";
            m_stopFreqAnnot.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(12, 0);
            m_stopFreqAnnot.Value = 0.0;

            m_minMaxDecSpectrum = m_data.SafeGet<SAListParameterArray<float>>(NameStrings.MinMaxDecimatedSpectrum);

            m_startFreq = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
            m_stopFreq = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
            m_startFreqMode = m_data.SafeGet<IBooleanParameter>(NameStrings.StartFrequencyState);
            m_stopFreqMode = m_data.SafeGet<IBooleanParameter>(NameStrings.StopFrequencyState);
            m_numOfSubranges = m_data.SafeGet<IIntParameter>(NameStrings.NumOfSubranges);
            m_searchCriteria = m_data.SafeGet<IEnumParameter>(NameStrings.SearchCriteria);

            m_metersFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");

            m_stepTimeControl = m_data.SafeGet<IEnumParameter>(NameStrings.StepTimeControl);
            m_nextRangeOutlineState = m_data.SafeGet<IBooleanParameter>(NameStrings.NextRangeOutlineState);

            m_uiMeasTime = m_data.SafeGet<ITimeParameter>(NameStrings.UIMeasTime);
            m_uiMeasTimeMode = m_data.SafeGet<IBooleanParameter>(NameStrings.UIMeasTimeMode);
            m_uiScanPoints = m_data.SafeGet<IIntParameter>(NameStrings.UIScanPoints);
            m_uiScanPointsMode = m_data.SafeGet<IBooleanParameter>(NameStrings.UIScanPointsMode);
            m_uiScanTime = m_data.SafeGet<ITimeParameter>(NameStrings.UIScanTime);
            m_uiScanTimeMode = m_data.SafeGet<IBooleanParameter>(NameStrings.UIScanTimeMode);
            m_uiAtten = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UIAttenuation);
            m_uiIntPreamp = m_data.SafeGet<IBooleanParameter>(NameStrings.UIIntPreamp);
            m_uiResBW = m_data.SafeGet<IFrequencyParameter>(NameStrings.UIResBW);
            m_uiResBWMode = m_data.SafeGet<IBooleanParameter>(NameStrings.UIResBWMode);
            m_uiStepSize = m_data.SafeGet<IFrequencyParameter>(NameStrings.UIStep);
            m_uiStepSizeMode = m_data.SafeGet<IBooleanParameter>(NameStrings.UIStepMode);
            m_freqLineMode = m_data.SafeGet<IBooleanParameter>(NameStrings.BargraphFreqLineOn);
            m_scaleType = m_data.SafeGet<IEnumParameter<ScaleTypeEnum>>(EMINameStrings.ScaleType);

            m_selectedTrace = m_data.SafeGet<IIntParameter>(NameStrings.SelectedTrace);

            m_graphDirtyMkr = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_meterDirtyMkr = m_data.SafeGet<IBooleanParameter>(NameStrings.MeterDirtyMarkerFlag);

            m_pkThresholdLineState = m_data.SafeGet<IBooleanParameter>("PeakThreshLineState");

            m_traceAnnotState = m_data.SafeGet<IBooleanParameter>("TraceAnnotState");
            m_pkThresholdState = m_data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            m_pkThreshold = m_data.SafeGet<IAmplitudeParameter>("PeakThreshold");
            m_pkExcursionState = m_data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            m_pkExcursion = m_data.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion");

            m_displayLineValue = m_data.SafeGet<IAmplitudeParameter>("DisplayLineValue");
            m_displayLineState = m_data.SafeGet<IBooleanParameter>("DisplayLineState");
            m_refLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_refLevel = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            m_scalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_yAxisUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            m_impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");

            // Local parameter ( not in datadictionary )
            m_yAnnot = new AmplitudeParameter();
            // The local Y annotation parameter is given the dictionary's Y axis unit and impedance
            // parameter objects themselves, not copies of their values.
            m_yAnnot.AmplitudeUnit = m_yAxisUnit;
            m_yAnnot.Impedance = m_impedance;
            m_yAnnot.Key = "YAnnotation";
            m_yAnnot.FormatString = "{0:A3} dBm";

            m_mamWindow = m_data.SafeGet<IBooleanParameter>("MAMWindow");
            m_mamPosition = m_data.SafeGet<IEnumParameter>("MAMPosition");
            m_mamFrequency = m_data.SafeGet<IFrequencyParameter>("MAMFrequency");
            m_lisnType = m_data.SafeGet<IEnumParameter>("LISNType");
            m_mamPhase = m_data.SafeGet<IEnumParameter>("MAM Phase");
            m_mamPE = m_data.SafeGet<IEnumParameter>("MAM PE");

            m_detectorBarVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            m_detectorBarOn = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);

            m_systemAnnot = m_data.SafeGet<IBooleanParameter>("SystemAnnotations");

            m_traceUpdate = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_traceDisplay = m_data.SafeGet<IBooleanParameterArray>("Trace Display");
            m_traceType = m_data.SafeGet<IEnumParameterArray>("Trace Type");
            m_traceDetector = m_data.SafeGet<IEnumParameterArray>("Detector");
            m_traceSearchState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.TraceSearchStateArray);

            m_mamDetValue = m_data.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
            m_mamDetDelta = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MAM Detector Delta");
            m_mamDetType = m_data.SafeGet<IEnumParameterArray>("MAMDetector");
            m_mamDetLLine = m_data.SafeGet<IIntParameterArray>("MAM Limit For Delta");

            m_bargraphStateArray = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphState);

            m_bargraphDetector = m_data.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
            m_bargraphLimitDisplay = m_data.SafeGet<IBooleanParameterArray>(Names.BargraphLimitDisplay);
            m_bargraphLimitAmplitude = m_data.SafeGet<IAmplitudeParameterArray>(Names.BargraphLimitAmplitude);
            m_maxPower = m_data.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorPower);
            m_currPower = m_data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
            m_currDetBarPowerArray = m_data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorBarPower);


            //Signal List
            m_selectSignal = m_data.SafeGet<IIntParameter>("Selected Signal");
            m_numberOfSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            m_amptdList = m_data.SafeGet<SAListParameter<double>>("Signal List Amptd");
            m_freqList = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            m_signalOnTrace = m_data.SafeGet<SAListParameter<bool>>("Signal List On Trace");

            m_minMaxDecTraceX = m_data.SafeGet<SAListParameterArray<double>>(NameStrings.MinMaxDecimatedTraceX);
            m_fullTraceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);

            //Theme
            m_themes = m_data.SafeGet<IEnumParameter>("Themes");

            // Fpga is not loaded at this point
            m_isT2Enabled = FpgaUtil.TimeDomainScanFpgaIsLoaded;

            _perMHzState = m_data.SafeGet<IBooleanParameter>("PerMHzState");
        }

        /// <summary>
        /// Hooks every display-related parameter to its handler through EventConnectionManager.
        /// Several parameters share one handler: reference level and scale per division both go to
        /// OnYScale_ValueChanged, and MAM window, position, frequency and per-trace detector values
        /// all go to OnMAMDetValueChanged.
        /// </summary>
        private void SubscribeEvents()
        {


            #region Event hook for indivisual variables -------
            #region 0. Global setting----
            // A change of decimated X data only refreshes the trace start and stop frequencies,
            // not the drawn data.
            EventConnectionManager.Add(m_minMaxDecTraceX, MinMaxDecTraceXChanged);

            EventConnectionManager.Add(m_startFreq, StartFreq_ValueChanged);
            EventConnectionManager.Add(m_stopFreq, StopFreq_ValueChanged);
            EventConnectionManager.Add(m_startFreqMode, StartFreqMode_ValueChanged);
            EventConnectionManager.Add(m_stopFreqMode, StopFreqMode_ValueChanged);

            EventConnectionManager.Add(m_numOfSubranges, SubrangeNum_ValueChanged);
            EventConnectionManager.Add(m_searchCriteria, SubrangeCrit_ValueChanged);

            EventConnectionManager.Add(m_metersFreq, OnMetersFreq_ValueChanged);//added for FSCAN meter frequency
            EventConnectionManager.Add(m_stepTimeControl, StepTimeControl_ValueChanged);
            EventConnectionManager.Add(m_nextRangeOutlineState, NextRangeOutline_ValueChanged);

            EventConnectionManager.Add(m_uiMeasTime, UIMeasTime_ValueChanged);
            EventConnectionManager.Add(m_uiMeasTimeMode, UIMeasTimeMode_ValueChanged);
            EventConnectionManager.Add(m_uiScanPoints, UIScanPoints_ValueChanged);
            EventConnectionManager.Add(m_uiScanPointsMode, UIScanPointsMode_ValueChanged);
            EventConnectionManager.Add(m_uiScanTime, UIScanTime_ValueChanged);
            EventConnectionManager.Add(m_uiScanTimeMode, UIScanTimeMode_ValueChanged);
            EventConnectionManager.Add(m_uiResBW, UIResBW_ValueChanged);
            EventConnectionManager.Add(m_uiResBWMode, UIResBWMode_ValueChanged);
            EventConnectionManager.Add(m_uiStepSize, UIStepSize_ValueChanged);
            EventConnectionManager.Add(m_uiStepSizeMode, UIStepSizeMode_ValueChanged);
            EventConnectionManager.Add(m_freqLineMode, BargraphFreqLineOn_ValueChanged);
            EventConnectionManager.Add(m_scaleType, ScaleType_ValueChanged);

            EventConnectionManager.Add(m_selectedTrace, OnSelectedTraceChanged);
            EventConnectionManager.Add(m_graphDirtyMkr, OnDirtyMarkerChanged);
            EventConnectionManager.Add(m_meterDirtyMkr, OnMeterDirtyMarkerChanged);

            EventConnectionManager.Add(m_pkThresholdLineState, OnPeakThresholdLineState_ValueChanged);
            EventConnectionManager.Add(m_traceAnnotState, OnTraceAnnotStateChanged);
            EventConnectionManager.Add(m_pkThreshold, OnPeakThreshold_ValueChanged);
            EventConnectionManager.Add(m_pkExcursionState, OnPeakExcursionState_ValueChanged);
            EventConnectionManager.Add(m_pkExcursion, OnPeakExcursion_ValueChanged);

            EventConnectionManager.Add(m_displayLineValue, OnDisplayLine_ValueChanged);
            EventConnectionManager.Add(m_displayLineState, OnDisplayLineState_ValueChanged);
            EventConnectionManager.Add(m_refLevelOffset, OnRefLevelOffset_ValueChanged);
            EventConnectionManager.Add(m_refLevel, OnYScale_ValueChanged);
            EventConnectionManager.Add(m_scalePerDiv, OnYScale_ValueChanged);
            EventConnectionManager.Add(m_yAxisUnit, OnYAxisUnit_ValueChanged);

            EventConnectionManager.Add(m_mamWindow, OnMAMDetValueChanged);
            EventConnectionManager.Add(m_mamPosition, OnMAMDetValueChanged);
            EventConnectionManager.Add(m_mamFrequency, OnMAMDetValueChanged);
            EventConnectionManager.Add(m_mamPhase, OnMAMPhaseValueChanged);
            EventConnectionManager.Add(m_mamPE, OnMAMPEValueChanged);

            EventConnectionManager.Add(m_detectorBarVisible, OnDetBarOnValueChanged);
            EventConnectionManager.Add(m_detectorBarOn, OnDetBarOnValueChanged);
            EventConnectionManager.Add(m_themes, ThemeChanged);

            // The measurement's StateRecalled event, hooked by its name, redraws displayed traces
            // and resets their frequency limits.
            EventConnectionManager.Add(m_freqScanMeas, OnStateRecalled, "StateRecalled");

            // All five signal list inputs rebuild the whole annotation through one handler, so any
            // one of them changing refreshes every signal.
            EventConnectionManager.Add(m_selectSignal, OnSignalListAnnotChanged);
            EventConnectionManager.Add(m_numberOfSignals, OnSignalListAnnotChanged);
            EventConnectionManager.Add(m_amptdList, OnSignalListAnnotChanged);
            EventConnectionManager.Add(m_freqList, OnSignalListAnnotChanged);
            EventConnectionManager.Add(m_signalOnTrace, OnSignalListAnnotChanged);
            EventConnectionManager.Add(_perMHzState, OnPerMHzStateChanged);

            #endregion

            #region 1. Trace setting----
            // Per-trace hooks for indexes 0 to TRACE_NUM - 1; handlers that need the index recover
            // it from the sender, by FindIndex or by parsing the parameter's Key.
            for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
            {
                EventConnectionManager.Add(m_traceUpdate[i], OnTraceUpdateChanged);
                EventConnectionManager.Add(m_traceDisplay[i], OnTraceDisplayChanged);
                EventConnectionManager.Add(m_traceType[i], OnTraceTypeChanged);

                EventConnectionManager.Add(m_traceDetector[i], OnTraceDetectorChanged);
                EventConnectionManager.Add(m_mamDetValue[i], OnMAMDetValueChanged);
                EventConnectionManager.Add(m_mamDetDelta[i], OnMAMDetDeltaChanged);
                EventConnectionManager.Add(m_mamDetType[i], OnMAMDetTypeChanged);
                EventConnectionManager.Add(m_mamDetLLine[i], OnMAMDetLLineChanged);

                EventConnectionManager.Add(m_maxPower[i], OnMaxPowerChanged);
                EventConnectionManager.Add(m_currPower[i], OnCurrentPowerChanged);
                EventConnectionManager.Add(m_currDetBarPowerArray[i], OnCurrDetBarPowerValueChanged);
                EventConnectionManager.Add(m_bargraphDetector[i], OnBargraphDetectorChanged);
                // Trace type is hooked a second time for its DataTouched event, so
                // OnTraceTypeChanged runs on that event as well as on the default one.
                EventConnectionManager.Add(m_traceType[i], OnTraceTypeChanged, "DataTouched");

                EventConnectionManager.Add(m_bargraphStateArray[i], OnBargraphStateChanged);
                EventConnectionManager.Add(m_bargraphLimitDisplay[i], OnLimitChanged);

                EventConnectionManager.Add(m_bargraphLimitAmplitude[i], OnLimitChanged);
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Recomputes span and center from the current start and stop before formatting: start 30
        /// MHz and stop 1 GHz give span 970 MHz and center 515 MHz.
        /// </summary>
        private void FormatStartFreq(object sender, EventArgs arg)
        {
            m_startFreqAnnot.Value = m_startFreq.Value;

            m_spanAnnot.Value = m_stopFreq.Value - m_startFreq.Value;
            m_centerFreqAnnot.Value = m_startFreq.Value + (m_spanAnnot.Value / 2.0);

            FormatFreqAnnot();
        }

        /// <summary>
        /// Same derivation as FormatStartFreq, but stores the stop value into its annotation
        /// instead of the start value.
        /// </summary>
        private void FormatStopFreq(object sender, EventArgs args)
        {
            m_stopFreqAnnot.Value = m_stopFreq.Value;

            m_spanAnnot.Value = m_stopFreq.Value - m_startFreq.Value;
            m_centerFreqAnnot.Value = m_startFreq.Value + (m_spanAnnot.Value / 2.0);
            m_spanAnnot.Value = m_stopFreq.Value - m_startFreq.Value;
            m_centerFreqAnnot.Value = m_startFreq.Value + (m_spanAnnot.Value / 2.0);

            FormatFreqAnnot();
        }

        /// <summary>
        /// Chooses the X axis text by span: zero span shows center and "Span", any other span shows
        /// start and "Stop". Each format string is set from CustomFreqFormat before FormattedValue
        /// is read, so the text uses the new digit count.
        /// </summary>
        private void FormatFreqAnnot()
        {
            if (m_spanAnnot.Value == 0.0)
            {
                m_centerFreqAnnot.FormatString = CustomFreqFormat(m_centerFreqAnnot.Value, m_spanAnnot.Value);
                m_graph.Annotation.XAxis.X1.FormatedString = m_centerFreqAnnot.FormattedValue;
                m_graph.Annotation.XAxis.X2.FormatedString = "Span " + m_spanAnnot.FormattedValue;
            }
            else
            {
                m_startFreqAnnot.FormatString = CustomFreqFormat(m_startFreqAnnot.Value, m_spanAnnot.Value);
                m_stopFreqAnnot.FormatString = CustomFreqFormat(m_stopFreqAnnot.Value, m_spanAnnot.Value);

                m_graph.Annotation.XAxis.X1.FormatedString = m_startFreqAnnot.FormattedValue;
                m_graph.Annotation.XAxis.X2.FormatedString = "Stop " + m_stopFreqAnnot.FormattedValue;
            }
        }

        /// <summary>
        /// Builds a format whose digit count resolves about one two-hundredth of the span. Worked:
        /// span 10 MHz gives span/200 = 50 kHz, log10 4.69, sinc 4; freq 30 MHz has log10 7.48, so
        /// digit is 8; len = max(2, 8 - 4 + 1) = 5 and the result is "{0:A5}Hz".
        /// </summary>
        private string CustomFreqFormat(double freq, double span)
        {
            // Span is divided by 200 in case when there are too many points that SA can't display all
            int sinc = (int)Math.Log10(span / 200);

            // Spans under 2 kHz make span/200 fall below 10, so the log is under 1 and sinc is
            // clamped to 1, which keeps len at most equal to digit.
            if (sinc < 1) sinc = 1;

            int digit = (int)Math.Log10(Math.Abs(freq)) + 1;              // e.g. 30MHz has 8 digits

            // At least two digits are requested even when sinc is larger than the frequency's own
            // digit count.
            int len = Math.Max(2, digit - sinc + 1);

            string q = "{0:A" + len + "}Hz";

            return q;
        }

        #region UpdateMeterBarLimit
        /// <summary>
        /// Pushes limit display and amplitude of every bar graph entry to the meter bar. When a
        /// limit is off only its flag is cleared; the stored limit amplitude keeps its earlier
        /// value.
        /// </summary>
        private void UpdateMeterBarLimit()
        {
            for (int i = 0; i < m_bargraphLimitDisplay.Size; i++)
            {
                if (m_bargraphLimitDisplay[i].Value)
                {
                	m_meterBar.Limit[i] = m_bargraphLimitAmplitude[i].Value;

                    m_meterBar.LimitOn[i] = true;
                }
                else
                {
                    m_meterBar.LimitOn[i] = false;
                }
            }
        }
        #endregion

        #region UpdateLimitLines
        /// <summary>
        /// Sends changed limit lines to the graph. A limit is redrawn when its Changed flag is set
        /// or new results have arrived, and its flag is cleared so it is not redrawn again until it
        /// changes.
        /// </summary>
        private void UpdateLimitLines()
        {
            // update sweep data


            FreqScanLimitHandler limit = m_freqScanMeas.LimitHandler;
            bool cleared = false;
            for (int j = 0; j < limit.Length; j++)
            {
                if (limit[j].Changed || m_freqScanMeas.ResultsUpdated)
                {
                    limit[j].Changed = false;
                    if (!cleared)
                    {
                        // Graph limit assignments are cleared once per call, before the first
                        // limit is redrawn, sized from that first limit's point count.
                        m_graph.ClearLimitAssignments(limit[j].Y.Count);
                        cleared = true;
                    }
                    // Display region of limit j, computed from the measurement and handed to the
                    // graph with that limit's line data.
                    int[] displayRegion = EmiUtilities.CalculateDisplayRegion(m_freqScanMeas, j);

                    // Any Y scale other than linear takes the stored limit and margin values as
                    // they are; a linear Y scale converts them first.
                    if (m_graph.YScale != Agilent.SA.Graph.ScaleType.Linear)
                    {
                        m_graph.SetLimitAssignments(j, limit[j].On, limit[j].TraceNum, limit[j].Margin, limit[j].X, limit[j].Y, limit[j].MarginY);
                        m_graph.UpdateLimitLine(j, limit[j].On, limit[j].TraceLength, limit[j].TraceNum, limit[j].X, limit[j].Y, limit[j].MarginY, displayRegion);
                    }
                    else
                    {
                        // Linear Y scale: limit and margin values go through ConvertYArray into
                        // new float arrays; margin_y stays null when Margin is 0 or less.
                        float[] y;
                        float[] margin_y = null;

                        y = new float[limit[j].Y.Count];
                        ConvertYArray(limit[j].Y, y);

                        if (limit[j].Margin > 0)
                        {
                            margin_y = new float[limit[j].MarginY.Length];
                            ConvertYArray(limit[j].MarginY, margin_y);
                        }

                        m_graph.SetLimitAssignments(j, limit[j].On, limit[j].TraceNum, limit[j].Margin, limit[j].X, y, margin_y);
                        m_graph.UpdateLimitLine(j, limit[j].On, limit[j].TraceLength, limit[j].TraceNum, limit[j].X, y, margin_y, displayRegion);
                    } // convert

                } // changed
            } // for

            // Pass/fail state of every limit is sent whenever something was redrawn or results
            // updated, and DirtyFlag is set so the graph repaints.
            if (cleared || m_freqScanMeas.ResultsUpdated)
            {
                bool[] on = new bool[limit.Length];
                int[] traceNum = new int[limit.Length];
                int[] passFail = new int[limit.Length];

                for (int i = 0; i < limit.Length; i++)
                {
                    on[i] = limit[i].On;
                    traceNum[i] = limit[i].TraceNum;
                    passFail[i] = (int)limit[i].PassFail;
                }
                m_graph.UpdateLimitPassFail(limit.TestLimits, on, traceNum, passFail);
                m_graph.DirtyFlag = true;
            }
        } // UpdateLimitLines

        #endregion

        /// <summary>
        /// Copies limit Y values into yTo, which must hold at least yFrom.Count entries. Only float
        /// lists are accepted; any other element type throws ArgumentException. On a linear Y scale
        /// with an impedance parameter present, each dBm value is converted to volts RMS; otherwise
        /// the values are copied unchanged.
        /// </summary>
        protected void ConvertYArray<T>(IList<T> yFrom, float[] yTo)
        {
            if (typeof(T) == typeof(float))
            {
                IList<float> yf = (IList<float>)yFrom;
                if (m_graph.YScale == Agilent.SA.Graph.ScaleType.Linear)
                {
                    // parameter value is DBM
                    IImpedanceParameter z = m_data.SafeGet<IImpedanceParameter>("Impedance");
                    if (z != null)
                    {
                        double impedanceInOhms = z.Value;
                        for (int k = 0; k < yf.Count; k++)
                        {
                            // Worked: 0 dBm into 50 ohms is 1 mW, so Vrms = sqrt(0.001 × 50) ≈
                            // 0.2236 V.
                            yTo[k] = (float)Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbmToVrms(yf[k], impedanceInOhms);
                        }
                        return;
                    }
                }

                // else
                for (int k = 0; k < yf.Count; k++)
                {
                    // Non-linear Y scale, or no impedance parameter found: values pass through as
                    // they are.
                    yTo[k] = yf[k];
                }
                return;
            }
            // else
            throw new System.ArgumentException("ScanTraceResultControl.ConvertYArray(IList yFrom): " +
                yFrom.GetType().ToString() + " is not supported"
                );
        }

        #region UpdateMeasureAtMarker
        /// <summary>
        /// Fills the measure-at-marker panel: window position, then each of three detectors' type,
        /// limit line, value and delta as both text and number, then frequency, phase and PE.
        /// UpdateMAM runs last, after every field has been set.
        /// </summary>
        private void UpdateMeasureAtMarker()
        {
            m_graph.SetMamPosition((MAMWindowPosition)m_mamPosition.Value);

            // Fixed count of three MAM detectors; each MAM array must hold at least three entries.
            for (int i = 0; i < 3; i++)
            {
                m_graph.SetDetectorTypes((DetectorMAM)m_mamDetType[i].Value, m_mamDetLLine[i].Value, i);
                m_graph.SetDetectorValues(m_mamDetValue[i].FormattedValue, i);
                m_graph.SetDetectorValues2(m_mamDetValue[i].Value, i);
                m_graph.SetDetectorDelta(EmiUtilities.GetLDeltaOrAmcorString(m_mamDetDelta[i].Value, m_yAxisUnit.Value, false), i);
                m_graph.SetDetectorDelta2(m_mamDetDelta[i].Value, i);
            }
            m_graph.SetFrequency(m_mamFrequency.ToString());
            // For the domestic LISN type phase and PE are shown blank; every other type shows the
            // enum names of the current phase and PE values.
            if ((LISNType)m_lisnType.Value == LISNType.DomesticLISN)
            {
                m_graph.SetPhase("");
                m_graph.SetPE("");
            }
            else
            {
                m_graph.SetPhase(m_mamPhase.Value.ToString());
                m_graph.SetPE(m_mamPE.Value.ToString());
            }
            m_graph.UpdateMAM(m_mamWindow.Value);
        }
        #endregion

        #region Private methods - recalculation

        #region RecalculateSubrangeEdge
        /// <summary>
        /// Splits start to stop into m_numOfSubranges equal parts, equal in log10 of frequency for
        /// the logarithmic scale type and in hertz for any other, and hands the stops to the graph.
        /// The last stop is the stop frequency itself. A count of zero gives an empty array and
        /// neither loop runs.
        /// </summary>
        private void RecalculateSubrangeEdge()
        {
            subrangeStop = new double[m_numOfSubranges.Value];

            if (m_scaleType.Value == ScaleTypeEnum.Logarithmic)
            {
                // Worked log case: start 1 MHz, stop 10 MHz, three subranges; log10 runs 6 to 7 in
                // thirds, giving stops 10^6.333 ≈ 2.154 MHz, 10^6.667 ≈ 4.642 MHz and then 10 MHz.
                for (int i = 1; i < m_numOfSubranges.Value + 1; ++i)
                {
                    if (i < m_numOfSubranges.Value)
                    {
                        double tempSubstop = i * ((Math.Log(m_stopFreq.Value, 10) - Math.Log(m_startFreq.Value, 10)) /
                                                m_numOfSubranges.Value) + Math.Log(m_startFreq.Value, 10);

                        subrangeStop[i - 1] = Math.Pow(10, tempSubstop);
                    }
                    else
                    {
                        // The final stop is copied directly instead of going through Math.Pow, so
                        // it equals the stop frequency exactly with no rounding.
                        subrangeStop[m_numOfSubranges.Value - 1] = m_stopFreq.Value;
                    }
                }
            }
            else
            {
                // Worked linear case: start 1 MHz, stop 10 MHz, three subranges; each part is 3
                // MHz wide, giving stops 4, 7 and 10 MHz.
                for (int i = 1; i < m_numOfSubranges.Value + 1; ++i)
                {
                    if (i < m_numOfSubranges.Value)
                    {
                        subrangeStop[i - 1] = i * ((m_stopFreq.Value - m_startFreq.Value) /
                                                m_numOfSubranges.Value) + m_startFreq.Value;
                    }
                    else
                    {
                        subrangeStop[m_numOfSubranges.Value - 1] = m_stopFreq.Value;
                    }
                }

            }

            m_graph.SubrangeStopFreq = subrangeStop;

        }
        #endregion
        /// <summary>
        /// Computes current power text, max power text and unit on the calling thread, then assigns
        /// them to the meter bar on the UI thread; the delegate captures the strings computed here.
        /// </summary>
        private void UpdateCurrAndMaxPwrWithUnit()
        {
            string[] maxPowerText, currPowerText;
            string unitText;
            EmiGraphUtils.GetCurrAndMaxPwrWithUnit(m_yAxisUnit.Value, m_bargraphStateArray, m_currPower, m_maxPower,
                                                            out currPowerText,
                                                            out maxPowerText,
                                                            out unitText);

            this.SafeBeginInvoke(
                delegate
                {
                    m_meterBar.MaxPowerTxt = maxPowerText;
                    m_meterBar.CurrPowerTxt = currPowerText;
                    m_meterBar.YAxisUnit = unitText;
                }
                );
        }
        #endregion
        #endregion

        #region Helpers
        /// <summary>
        /// This should be called from within SafeBeginInvoke
        /// The data entry in both Trace data arrays should have matching lengths.
        /// </summary>
        /// <param name="traceNum"></param>
        /// <returns></returns>
        private bool IsTraceDataXYLengthMatched(int traceNum)
        {
            return m_minMaxDecTraceX[traceNum].Value.Length == m_minMaxDecSpectrum[traceNum].Value.Length;
        }
        #endregion
        #region Events
        /// <summary>
        /// Theme handler; the same three steps as SetThemes, queued on the UI thread.
        /// </summary>
        public void ThemeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate ()
            {
                m_graph.SetGraphThemes((Themes)m_themes.Value);
                m_graph.UpdateMAM(m_mamWindow.Value);
                m_meterBar.SetBarsThemes((Themes)m_themes.Value);
            });
        }

        /// <summary>
        /// Finds which MAM limit line entry changed by locating the sender in its array, sets that
        /// detector's delta to -999.0 and rebuilds the panel.
        /// </summary>
        private void OnMAMDetLLineChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    int i = m_mamDetLLine.FindIndex(sender);
                    m_mamDetDelta[i].Value = -999.0;
                    UpdateMeasureAtMarker();
                }
            );
        }

        /// <summary>
        /// A detector type change sets both value and delta of that detector to -999.0, then
        /// rebuilds the panel.
        /// </summary>
        private void OnMAMDetTypeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    int i = m_mamDetType.FindIndex(sender);
                    m_mamDetValue[i].Value = -999.0;
                    m_mamDetDelta[i].Value = -999.0;
                    UpdateMeasureAtMarker();
                }
            );
        }

        /// <summary>
        /// Any change of a bar limit display flag or amplitude re-sends every limit through
        /// UpdateMeterBarLimit.
        /// </summary>
        private void OnLimitChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(UpdateMeterBarLimit);
        }
        /// <summary>
        /// Copies state and detector of bars 0 to 2 to the meter bar; used by the state hooks and
        /// when screen annotation is turned on.
        /// </summary>
        private void OnBargraphStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_meterBar.BarGraphState[i] = m_bargraphStateArray[i].Value;
                        m_meterBar.DetectorType[i] = (Detector)m_bargraphDetector[i].Value;
                    }
                }
                );

        }

        /// <summary>
        /// The bar view follows DetBarOn alone, while the graph bar area and meter bar are visible
        /// only when DetBarOn and DetBarVisible both hold. A visible bar widens the graph's right
        /// margin from 3 to 200 pixels, room for the meter bar docked on the right.
        /// </summary>
        private void OnDetBarOnValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.DetBarViewOn = (m_detectorBarOn.Value);
                    m_graph.DetBarVisible = (m_detectorBarOn.Value && m_detectorBarVisible.Value);
                    m_meterBar.Visible = (m_detectorBarOn.Value && m_detectorBarVisible.Value);

                    m_graph.Graticule.XMarginRight = m_graph.DetBarVisible ? 200 : 3;

                    m_graph.Invalidate(false);
                }
            );
        }

        /// <summary>
        /// Copies max power of bars 0 to 2 to the meter bar, then recomputes max power text and
        /// unit from the same arrays.
        /// </summary>
        private void OnMaxPowerChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_meterBar.MaxBarPower[i] = m_maxPower[i].Value;
                    }

                    m_meterBar.MaxPowerTxt = EmiGraphUtils.GetMaxPowerText(m_yAxisUnit.Value, m_bargraphStateArray, m_currPower,
                                                          m_maxPower);
                    m_meterBar.YAxisUnit = EmiGraphUtils.GetUnitText(m_yAxisUnit.Value, m_bargraphStateArray, m_currPower,
                                                    m_maxPower);

                }
                );
        }

        /// <summary>
        /// Current bar power comes from m_currPower only when m_isT2Enabled was false at
        /// construction; otherwise OnCurrDetBarPowerValueChanged supplies it. The text update runs
        /// after the queuing call, and UpdateCurrAndMaxPwrWithUnit queues its own UI work.
        /// </summary>
        private void OnCurrentPowerChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (!m_isT2Enabled)
                        {
                            m_meterBar.CurrBarPower[i] = m_currPower[i].Value;
                        }
                    }
                }
                );
            UpdateCurrAndMaxPwrWithUnit();
        }

        /// <summary>
        /// Copies current detector bar power of bars 0 to 2 to the meter bar whatever m_isT2Enabled
        /// holds.
        /// </summary>
        private void OnCurrDetBarPowerValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_meterBar.CurrBarPower[i] = m_currDetBarPowerArray[i].Value;
                    }
                }
                );
        }
        /// <summary>
        /// Copies the detector type of bars 0 to 2 to the meter bar.
        /// </summary>
        private void OnBargraphDetectorChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_meterBar.DetectorType[i] = (Detector)m_bargraphDetector[i].Value;
                    }

                }
                );
        }
        /// <summary>
        /// MAM window, position, frequency and detector value changes all rebuild the whole panel
        /// and repaint the graph rectangle; the phase, PE and delta handlers below do exactly the
        /// same.
        /// </summary>
        private void OnMAMDetValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    UpdateMeasureAtMarker();
                    m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rectangle);
                }
            );
        }
        private void OnMAMPhaseValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    UpdateMeasureAtMarker();
                    m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rectangle);
                }
            );
        }
        private void OnMAMPEValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    UpdateMeasureAtMarker();
                    m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rectangle);
                }
            );
        }
        private void OnMAMDetDeltaChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    UpdateMeasureAtMarker();
                    m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rectangle);
                }
            );
        }



        /// <summary>
        /// Reads the dirty marker flag again from the dictionary by key instead of using the field;
        /// if the lookup gives null, the marker is left as it is.
        /// </summary>
        private void OnDirtyMarkerChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    IBooleanParameter param = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                    if (param != null)
                    {
                        m_graph.DirtyMarker.Visible = param.Value;
                        m_graph.Invalidate(false);
                    }
                }
            );
        }

        /// <summary>
        /// Meter bar counterpart of OnDirtyMarkerChanged, keyed by MeterDirtyMarkerFlag.
        /// </summary>
        private void OnMeterDirtyMarkerChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                 delegate ()
                 {
                     IBooleanParameter param = m_data.SafeGet<IBooleanParameter>(NameStrings.MeterDirtyMarkerFlag);
                     if (param != null)
                     {
                         m_meterBar.DirtyMarker.Visible = param.Value;
 
                         m_meterBar.Invalidate(false);
                     }  
                 }
                 );
        }

        /// <summary>
        /// Any scale type other than Logarithmic counts as linear for the graph X axis and for
        /// every trace; subrange edges are recomputed because their spacing depends on the scale
        /// type.
        /// </summary>
        private void ScaleType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {

                    bool linear = m_scaleType.Value == ScaleTypeEnum.Logarithmic ? false : true;

                    m_graph.XScale = linear ? Agilent.SA.Graph.ScaleType.Linear : Agilent.SA.Graph.ScaleType.Log;

                    for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
                    {
                        m_graph.Traces.Items[i].ViewXScale = linear ? Agilent.SA.Graph.ScaleType.Linear : Agilent.SA.Graph.ScaleType.Log;
                    }

                    RecalculateSubrangeEdge();
                }
            );
        }

        /// <summary>
        /// Dwell mode on the graph is on only for the Dwell step time control; every other value
        /// turns it off.
        /// </summary>
        private void StepTimeControl_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {

                    if ((StepTimeControl)m_stepTimeControl.Value == StepTimeControl.Dwell)
                    {
                        m_graph.IsStepDwellMode = true;
                    }
                    else
                    {
                        m_graph.IsStepDwellMode = false;
                    }
                }
            );
        }


        /// <summary>
        /// Sets each non-empty trace's start and stop frequency from its first and last X values,
        /// e.g. X from 1 MHz to 10 MHz gives 1 MHz and 10 MHz. Without forceUpdate only traces
        /// whose update flag is set are changed, and each property is written only when its value
        /// differs.
        /// </summary>
        private void UpdateGraphTraceStartStopFreq(bool forceUpdate)
        {
            // Update trace start stop freq
            for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
            {
                int count = m_minMaxDecTraceX[i].Value.Length;
                if (count != 0)
                {
                    if (forceUpdate || m_traceUpdate[i].Value)
                    {
                        double startFreq = m_minMaxDecTraceX[i].Value[0];
                        double stopFreq = m_minMaxDecTraceX[i].Value[count - 1];

                        if (m_graph.Traces.Items[i].StartFreq != startFreq)
                        {
                            m_graph.Traces.Items[i].StartFreq = startFreq;
                        }
                        if (m_graph.Traces.Items[i].StopFreq != stopFreq)
                        {
                            m_graph.Traces.Items[i].StopFreq = stopFreq;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Decimated X data changed: start and stop are refreshed only for traces that are
        /// updating.
        /// </summary>
        public void MinMaxDecTraceXChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate()
                {
                    UpdateGraphTraceStartStopFreq(false);
                }
            );
        }
        /// <summary>
        /// Start frequency change: X annotation, graph start, the view range begin of every trace,
        /// then subrange edges, all on the UI thread.
        /// </summary>
        public void StartFreq_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    FormatStartFreq(this, null);

                    m_graph.StartFreq = m_startFreq.Value;

                    for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
                    {
                        m_graph.Traces.Items[i].ViewXRange.RangeBegin = m_startFreq.Value;
                    }
                    RecalculateSubrangeEdge();
                }
            );
        }

        /// <summary>
        /// Stop side counterpart of StartFreq_ValueChanged, setting each trace's view range end.
        /// </summary>
        public void StopFreq_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    FormatStopFreq(this, null);

                    m_graph.StopFreq = m_stopFreq.Value;

                    for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
                    {
                        m_graph.Traces.Items[i].ViewXRange.RangeEnd = m_stopFreq.Value;
                    }
                    RecalculateSubrangeEdge();
                }
            );
        }

        /// <summary>
        /// The meter frequency is shared by the graph, which gets MetersFreq, and the meter bar,
        /// which gets DetFreq.
        /// </summary>
        private void OnMetersFreq_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.MetersFreq = m_metersFreq.Value;
                    m_meterBar.DetFreq = m_metersFreq.Value;

                    m_graph.Invalidate(false);
                }
            );
        }



        private void StartFreqMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.StartFreqMode = m_startFreqMode.Value;
                }
            );
        }
        private void StopFreqMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.StopFreqMode = m_stopFreqMode.Value;
                }
            );
        }

        /// <summary>
        /// Subrange count change: edges recomputed on the UI thread.
        /// </summary>
        private void SubrangeNum_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(RecalculateSubrangeEdge);
        }

        /// <summary>
        /// Subrange edges are shown only when the search criterion is MaximumSubrange.
        /// </summary>
        private void SubrangeCrit_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.SubrangeEdgeVisible = (SearchCriteria)m_searchCriteria.Value == SearchCriteria.MaximumSubrange;
                }
            );
        }


        /// <summary>
        /// Outline on: if the outline was hidden it is shown and starts at range 0, after which
        /// NextRange steps it; the chosen range's settings are copied into the UI parameters only
        /// when the start frequency array reaches that index. Outline off hides it and leaves
        /// currentRangeIndex unchanged.
        /// </summary>
        private void NextRangeOutline_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {

                    if (m_nextRangeOutlineState.Value)
                    {
                        if (!m_graph.ViewRangeVisible)
                        {
                            m_graph.ViewRangeVisible = true;
                            currentRangeIndex = 0;
                        }
                        else
                        {
                            currentRangeIndex = (m_freqScanMeas.ResultTraceHolder.RangeNum.Length + 1);
                        }

                        // do subrange calculation
                        if (m_freqScanMeas.ResultTraceHolder.RangeStartFreq.Length > currentRangeIndex)
                        {
                            m_graph.ViewStartFreq = m_freqScanMeas.ResultTraceHolder.RangeStartFreq[currentRangeIndex];
                            m_graph.ViewStopFreq = m_freqScanMeas.ResultTraceHolder.RangeStopFreq[currentRangeIndex];

                            m_uiAtten.Value = m_freqScanMeas.ResultTraceHolder.RangeAtten[currentRangeIndex];
                            m_uiIntPreamp.Value = m_freqScanMeas.ResultTraceHolder.RangeIntPreamp[currentRangeIndex];

                            m_uiResBW.Value = m_freqScanMeas.ResultTraceHolder.RangeRBW[currentRangeIndex];
                            m_uiResBWMode.Value = m_freqScanMeas.ResultTraceHolder.RangeRBWMode[currentRangeIndex];
                            m_uiMeasTime.Value = m_freqScanMeas.ResultTraceHolder.RangeMeasTime[currentRangeIndex];
                            m_uiMeasTimeMode.Value = m_freqScanMeas.ResultTraceHolder.RangeMeasTimeMode[currentRangeIndex];
                            m_uiStepSize.Value = m_freqScanMeas.ResultTraceHolder.RangeStepSize[currentRangeIndex];
                            m_uiStepSizeMode.Value = m_freqScanMeas.ResultTraceHolder.RangeStepSizeMode[currentRangeIndex];
                            m_uiScanTime.Value = m_freqScanMeas.ResultTraceHolder.RangeScanTime[currentRangeIndex];
                            m_uiScanTimeMode.Value = m_freqScanMeas.ResultTraceHolder.RangeScanTimeMode[currentRangeIndex];
                            m_uiScanPoints.Value = m_freqScanMeas.ResultTraceHolder.RangePoints[currentRangeIndex];
                            m_uiScanPointsMode.Value = m_freqScanMeas.ResultTraceHolder.RangeScanPointsMode[currentRangeIndex];
                        }
                    }
                    else
                    {
                        m_graph.ViewRangeVisible = false;
                    }
                }
            );
        }

        /// <summary>
        /// VBW is derived as ten times RBW, e.g. RBW 120 kHz gives VBW 1.2 MHz.
        /// </summary>
        private void UIResBW_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {

                    m_graph.Rbw = m_uiResBW.Value;
                    m_graph.Vbw = 10.0 * m_uiResBW.Value;
                }
            );
        }

        /// <summary>
        /// This and the UI handlers that follow each copy one parameter, value or auto mode, to the
        /// matching graph annotation property on the UI thread.
        /// </summary>
        private void UIResBWMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.RbwMode = m_uiResBWMode.Value;
                }
            );
        }

        private void UIMeasTime_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                   
                    m_graph.MeasTime = m_uiMeasTime.Value;
                }
            );
        }

        private void UIMeasTimeMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                  delegate ()
                  {
                      
                      m_graph.MeasTimeMode = m_uiMeasTimeMode.Value;
                  }
            );
        }

        private void UIStepSize_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.StepSize = m_uiStepSize.Value;
                }
            );
        }

        private void UIStepSizeMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                () => m_graph.StepSizeMode = m_uiStepSizeMode.Value
            );

        }

        private void UIScanPoints_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.ScanPoints = m_uiScanPoints.Value;
                }
            );

        }

        private void UIScanPointsMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.ScanPointsMode = m_uiScanPointsMode.Value;
                }
            );

        }

        private void UIScanTime_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.ScanTime = m_uiScanTime.Value;
                }
            );

        }

        private void UIScanTimeMode_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.ScanTimeMode = m_uiScanTimeMode.Value;
                }
            );

        }


        /// <summary>
        /// Frequency line visibility follows its parameter, then the graph repaints.
        /// </summary>
        private void BargraphFreqLineOn_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.FreqLineVisible = m_freqLineMode.Value;
                    m_graph.Invalidate(false);
                }
            );
        }

        private void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.SelectedTrace = m_selectedTrace.Value;
                }
            );
        }

        /// <summary>
        /// Clears the stored data of the changed trace whenever its type is anything but Max; the
        /// index comes from finding the sender in the Trace Type array fetched again by key.
        /// </summary>
        private void OnTraceTypeChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    IEnumParameterArray param = m_data.SafeGet<IEnumParameterArray>("Trace Type");
                    int i = param.FindIndex(sender);

                    if ((TraceType)param[i].Value != TraceType.Max)
                    {
                        m_freqScanMeas.ClearTraceData(i);
                    }
                }
            );
        }

        /// <summary>
        /// Relabels every trace with the annotation of its detector, whichever detector changed.
        /// </summary>
        private void OnTraceDetectorChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    for (int i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
                    {
                        m_graph.Traces[i].Label.Name = Xsa.Presentation.Emi.FrequencyScan.EmiDisplayUtils.GetDetectorAnnot((Detector)m_traceDetector[i].Value);
                    }
                }
            );
        }

        /// <summary>
        /// Trace update flag change. The trace index is parsed from the parameter's Key, so the key
        /// must be a decimal number. Matching X and Y data is copied into the buffers and drawn,
        /// ViewMode is set to the inverse of the flag, and the graph rectangle repaints.
        /// </summary>
        private void OnTraceUpdateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    IBooleanParameter param = (IBooleanParameter)sender;
                    int traceNum = int.Parse(param.Key);

                    
                    if (IsTraceDataXYLengthMatched(traceNum))
                    {
                       
                        ListValueUtil.Copy(m_minMaxDecTraceX[traceNum].Value, ref m_traceX);
                        ListValueUtil.Copy(m_minMaxDecSpectrum[traceNum].Value, ref m_trace);

                        UpdateGraphTraceStartStopFreq(false);
                        // It's okay to not have corresponding frequency array entry because we don't plot on screen then.
                        m_graph.Traces.Items[traceNum].Update(m_traceX, m_trace, m_traceX.Length, m_traceX.Length);
                        m_graph.Traces.Items[traceNum].ViewMode = !param.Value;
                        
                        m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rectangle);
                    }
                }
            );
        }


        /// <summary>
        /// Trace display flag change. A displayed trace's search state follows the result holder's
        /// TraceState entry, a hidden trace's search state is set false, and while TraceState is
        /// null the search state is not touched.
        /// </summary>
        private void OnTraceDisplayChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    IBooleanParameter param = (IBooleanParameter)sender;
                    int traceNum = int.Parse(param.Key);
                    try
                    {
                        if (m_freqScanMeas.ResultTraceHolder.TraceState != null)
                        {
                            if (param.Value)
                            {
                                if (m_freqScanMeas.ResultTraceHolder.TraceState != null)
                                {
                                    if (m_freqScanMeas.ResultTraceHolder.TraceState[traceNum])
                                    {
                                        m_traceSearchState[traceNum].Value = true;
                                    }
                                    else
                                    {
                                        m_traceSearchState[traceNum].Value = false;
                                    }
                                }
                            }
                            else
                            {
                                m_traceSearchState[traceNum].Value = false;
                            }
                        }


                        // A trace in view mode with matching data is redrawn from the stored data,
                        // ResultDrawn is set, and start and stop are forced for all non-empty
                        // traces.
                        if (m_graph.Traces[traceNum].ViewMode && IsTraceDataXYLengthMatched(traceNum))
                        {
                            ListValueUtil.Copy(m_minMaxDecTraceX[traceNum].Value, ref m_traceX);
                            ListValueUtil.Copy(m_minMaxDecSpectrum[traceNum].Value, ref m_trace);

                            // It's okay to not have corresponding frequency array entry because we don't plot on screen then.
                            m_graph.Traces.Items[traceNum].Update(m_traceX, m_trace, m_traceX.Length, m_traceX.Length);
                            m_freqScanMeas.ResultDrawn = true;
                            UpdateGraphTraceStartStopFreq(true);
                        }

                        // Trace visibility follows the display flag after any redraw.
                        m_graph.Traces.Items[traceNum].On = param.Value;
                        m_graph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rectangle);
                    }
                    catch (Exception ex)
                    {
                       
                        // An exception anywhere in the block is shown in a message box with the
                        // trace index, buffer lengths and point counts instead of being passed on.
                        System.Windows.Forms.MessageBox.Show(ex + " traceNum" + traceNum + 
                                        " m_traceX.Length:" + m_traceX.Length + 
                                        " Trace.Length:" + m_trace.Length + 
                                        " ResultTraceHolder.TotalNumberOfPoints:" + m_freqScanMeas.ResultTraceHolder.TotalNumberOfPoints +
                                        " ResultTraceHolder.ValidTotalNumberOfPoints:" + m_freqScanMeas.ResultTraceHolder.ValidTotalNumberOfPoints
                                       );
                    }
                }
            );
        }
        /// <summary>
        /// Threshold line visibility. Hiding the line also hides the excursion band; showing it
        /// shows the band only while excursion is on, then reformats the threshold, which in turn
        /// updates the excursion band.
        /// </summary>
        private void OnPeakThresholdLineState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_graph.PkThreshLine.Visible = m_pkThresholdLineState.Value;

                    if (m_graph.PkThreshLine.Visible == false)
                    {
                        m_graph.PeakExcDisplay.Visible = false;
                    }
                    else
                    {
                        if (m_pkExcursionState.Value == true)
                        {
                            m_graph.PeakExcDisplay.Visible = true;
                        }
                        // The line is already marked visible at this point, so the threshold
                        // handler does not return early.
                        OnPeakThreshold_ValueChanged(this, null);
                    }
                    m_graph.Invalidate(false);
                }
            );
        }

        /// <summary>
        /// Runs on the calling thread and acts only while system annotations are on: every graph
        /// trace's label, companion traces included, shows or hides with TraceAnnotState, then the
        /// overlay is refreshed.
        /// </summary>
        protected void OnTraceAnnotStateChanged(object sender, EventArgs e)
        {
            if (m_systemAnnot.Value)
            {
                int s;
                for (s = 0; s < m_graph.Traces.Count; s++)
                {
                    m_graph.Traces[s].Label.Visible = m_traceAnnotState.Value;
                }

                m_graph.Refresh(RefreshType.Overlay);
            }
        }

        /// <summary>
        /// Y unit change reformats the Y scale, the display line and, if present, the peak
        /// threshold on the UI thread, then the meter power text.
        /// </summary>
        private void OnYAxisUnit_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                 delegate ()
                 {
                     OnYScale_ValueChanged(this, null);
                     OnDisplayLine_ValueChanged(this, null);
                     if (m_pkThreshold != null)
                     {
                         // If PkThreshold on the screen is formatted by unit type and not formatstring.
                         // Then it's ok to not specifiy any format string change.
                         OnPeakThreshold_ValueChanged(this, null);
                     }
                 }
            );
            UpdateCurrAndMaxPwrWithUnit();
        }

        /// <summary>
        /// Per-MHz toggle: the reference level text is reformatted, and the meter unit is the
        /// second space-separated word of bar 0's formatted current power, e.g. "-45.20 dBm" gives
        /// "dBm"; the formatted value must contain a space.
        /// </summary>
        private void OnPerMHzStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
               delegate ()
               {
                   m_graph.YRef.FormatedString = m_refLevel.FormattedValue;
                   m_meterBar.YAxisUnit = m_currPower[0].FormattedValue.Split(' ')[1];
                   m_graph.Refresh(RefreshType.Overlay);
               }
           );
        }

        /// <summary>
        /// The reference offset is shown only when it is nonzero; an offset of 0 hides it.
        /// </summary>
        private void OnRefLevelOffset_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
               delegate ()
               {
                   double v = m_refLevelOffset.Value;
                   m_graph.RefOffset.Value = v;
                   m_graph.RefOffset.Visible = !(v == 0);
                   m_graph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Overlay);
               }
           );
        }

        /// <summary>
        /// Applies reference level and scale per division to both meter bar and graph, then the
        /// graph unit and reference label, all while holding the shared data object lock, so other
        /// code that takes SyncRoot waits until the update ends.
        /// </summary>
        private void OnYScale_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                    delegate ()
                    {
                        lock (Keysight.SA.Data.DataObject.SyncRoot)
                        {
                            m_meterBar.Coordinate.ReferenceLvl = m_refLevel.Value;
                            m_meterBar.Coordinate.YScalePerDiv = m_scalePerDiv.Value;

                            m_graph.Coordinate.ReferenceLvl = m_refLevel.Value;
                            m_graph.Coordinate.YScalePerDiv = m_scalePerDiv.Value;

                            m_graph.YUnitConversion.CurrentUnit = EmiUtilities.GetYUnitType(m_yAxisUnit);
                            // The reference level takes the Y axis unit parameter before its
                            // formatted value is read for the label below.
                            m_refLevel.AmplitudeUnit = m_yAxisUnit;

                            //Display RefLevel Y axis is not using external format. So we must do it manually here.
                            m_graph.YRef.UseExternalFormat = true;
                            m_graph.YRef.FormatedString = m_refLevel.FormattedValue;

                            // Y side annotations are regenerated from the scale per division over
                            // 10 divisions on a linear annotation scale.
                            m_graph.Graticule.YSideAnnotGenerator.UpdateAnnotations(m_scalePerDiv.Value, 10, Agilent.SA.Types.ScaleType.Linear, true, false);
                            m_graph.Refresh(RefreshType.Overlay);
                        }
                    }
            );
        }

        /// <summary>
        /// Returns early while the threshold line is hidden; OnPeakThresholdLineState_ValueChanged
        /// calls it again once the line is shown. Linear units format as A4 followed by the unit,
        /// log units with two decimals and a space, e.g. -50 in dBm gives "-50.00 dBm". The
        /// excursion band is updated afterwards because it starts at the threshold.
        /// </summary>
        private void OnPeakThreshold_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                    delegate ()
                    {
                        if (m_graph.PkThreshLine.Visible == false)
                        {
                            return;
                        }
                        m_graph.YRef.UnitType = m_graph.YUnitConversion.CurrentUnit;
                        if (m_graph.YUnitConversion.IsLinUnit(m_graph.YUnitConversion.CurrentUnit))
                        {
                            m_pkThreshold.FormatString = "{0:A4}" + m_graph.YRef.Unit;
                        }
                        else
                        {
                            m_pkThreshold.FormatString = "{0:F2} " + m_graph.YRef.Unit;
                        }
                        m_graph.PkThreshLine.Value = m_pkThreshold.Value;
                        m_graph.PkThreshLine.Label.FormatedString = m_pkThreshold.FormattedValue;
                        OnPeakExcursion_ValueChanged(sender, e);
                        m_graph.Invalidate(false);
                    }
                );
        }

        /// <summary>
        /// The excursion band shows only when excursion and threshold are both on; turning
        /// excursion on with the threshold off leaves the band as it was.
        /// </summary>
        private void OnPeakExcursionState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                   delegate ()
                   {
                       if (m_pkExcursionState.Value == false)
                       {
                           m_graph.PeakExcDisplay.Visible = false;
                       }
                       else
                       {
                           if (m_pkThresholdState.Value == true)
                           {
                               m_graph.PeakExcDisplay.Visible = true;
                           }
                       }
                       m_graph.Invalidate(false);
                   }
                );
        }

        /// <summary>
        /// The band runs from the threshold to threshold plus excursion, e.g. threshold -60 dBm and
        /// excursion 6 dB give -60 to -54 dBm. Nothing happens when there is no excursion
        /// parameter.
        /// </summary>
        private void OnPeakExcursion_ValueChanged(object sender, EventArgs e)
        {

            this.SafeBeginInvoke(
                 delegate ()
                 {
                     if (m_pkExcursion == null)
                     {
                         return;
                     }
                     m_graph.PeakExcDisplay.TopY = m_pkThreshold.Value + m_pkExcursion.Value;
                     m_graph.PeakExcDisplay.BottomwY = m_pkThreshold.Value;
                     m_graph.PeakExcDisplay.Label.FormatedString = m_pkExcursion.FormattedValue;
                     m_graph.Invalidate(false);
                 }
            );
        }

        /// <summary>
        /// The display line uses the same format rule as the peak threshold: A4 with the unit for
        /// linear units, two decimals and a space for log units.
        /// </summary>
        private void OnDisplayLine_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                 delegate ()
                 {
                     if (m_graph.YUnitConversion.IsLinUnit(m_graph.YUnitConversion.CurrentUnit))
                     {
                         m_displayLineValue.FormatString = "{0:A4}" + m_graph.YRef.Unit;
                     }
                     else
                     {
                         m_displayLineValue.FormatString = "{0:F2} " + m_graph.YRef.Unit;
                     }
                     m_graph.DisplayLine.Value = m_displayLineValue.Value;
                     m_graph.DisplayLine.Label.FormatedString = m_displayLineValue.FormattedValue;
                     m_graph.Invalidate(false);
                 }
            );
        }

        private void OnDisplayLineState_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                 delegate ()
                 {
                     m_graph.DisplayLine.Visible = m_displayLineState.Value;
                     m_graph.Invalidate(false);
                 }
            );
        }

        /// <summary>
        /// After a state recall, displayed traces with matching data are redrawn, then every
        /// trace's start and stop are set to the measurement's overall start and stop.
        /// </summary>
        private void OnStateRecalled(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                   delegate ()
                   {
                       int i;
                       // Display results and reset display trace with newly updated start-stop freqs
                       for (i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
                       {
                           if (m_traceDisplay[i].Value && IsTraceDataXYLengthMatched(i))
                           {
                               if (m_traceX == null || m_traceX.Length != m_minMaxDecTraceX[i].Value.Length)
                               {
                                   m_traceX = new SpannedArray<double>(m_minMaxDecTraceX[i].Value.Length);
                               }

                               ListValueUtil.Copy(m_minMaxDecTraceX[i].Value, ref m_traceX);

                               if (m_trace == null || m_trace.Length != m_minMaxDecSpectrum[i].Value.Length)
                               {
                                   m_trace = new SpannedArray<double>(m_minMaxDecSpectrum[i].Value.Length);
                               }

                               ListValueUtil.Copy(m_minMaxDecSpectrum[i].Value, ref m_trace);

                               // It's okay to not have corresponding frequency array entry because we don't plot on screen then.
                               m_graph.Traces.Items[i].Update(m_traceX, m_trace, m_traceX.Length, m_traceX.Length);

                               m_freqScanMeas.ResultDrawn = true;
                           }
                       }

                       for (i = 0; i < FreqScanMeasurement.TRACE_NUM; i++)
                       {
                           m_graph.Traces.Items[i].StartFreq = m_startFreq.Value;
                           m_graph.Traces.Items[i].StopFreq = m_stopFreq.Value;

                       }
                   }
            );
        }

        /// <summary>
        /// Rebuilds the signal list annotation. The selected signal is 1-based in the parameter and
        /// 0-based in the annotation, so 3 becomes 2; it is set only inside the loop, so with zero
        /// signals the earlier selection stays.
        /// </summary>
        private void OnSignalListAnnotChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(
                delegate ()
                {
                    m_signalListAnnotation.NumSignals = m_numberOfSignals.Value;
                    for (int i = 0; i < m_numberOfSignals.Value; i++)
                    {
                        m_signalListAnnotation.SelectedSignal = m_selectSignal.Value - 1;
                        m_signalListAnnotation.Signals[i].Y = m_amptdList.Value[i];
                        m_signalListAnnotation.Signals[i].X = m_freqList.Value[i];
                        m_signalListAnnotation.ShowAnnot[i] = m_signalOnTrace.Value[i];
                    }
                    m_graph.Invalidate(false);
                }
            );
        }


        #endregion
    }
}
