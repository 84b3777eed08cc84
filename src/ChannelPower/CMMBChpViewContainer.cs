using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.ChannelPower
{
	/// <summary>
	/// Control which displays the CMMB Channel Power measurement.
	/// </summary>
	public class CMMBChpViewContainer : ChpViewContainer
    {

        #region Member Variables

        /// <summary>
        /// Margin in hertz (500 kHz) by which each shoulder graph reaches inward past half the
        /// useful bandwidth. With an 8 MHz useful bandwidth, the inner edges sit 3.5 MHz from
        /// center instead of 4 MHz.
        /// </summary>
        private const double REDUNDANCY_SHOULDER_VIEW_CMMB = 5.0e5;//增加一个冗余情况
        /// <summary>
        /// View Selection parameter. Its value, cast to enumViewSelectCMMB, decides which branch
        /// DrawResults and UpdateLayout take. UpdateLayout fetches it again from m_data before each
        /// switch.
        /// </summary>
        private IEnumParameter m_CMMBCurrentView;

        /// <summary>
        /// Created at the end of InitializeGraph and released in Dispose. The marker and
        /// peak-search keys call straight into it, so those keys need InitializeGraph to have run
        /// first.
        /// </summary>
        private CMMBChpMarkerUIHandler m_markerUIHandler;

        #region ViewSelect
        /// <summary>
        /// Useful signal bandwidth in hertz. Half of it, less REDUNDANCY_SHOULDER_VIEW_CMMB, sets
        /// the inner edge of both shoulder graphs.
        /// </summary>
        private IFrequencyParameter m_usefulSignalBW;

        /// <summary>
        /// Y axis unit parameter. Its changes go to OnAmplitudeUnitChanged, which re-reads the unit
        /// by name rather than through this field.
        /// </summary>
        private IAmplitudeUnitParameter m_amplitudeUnit;

        private IImpedanceParameter m_impedance;

        /// <summary>
        /// Left shoulder graph, covering from the span's lower edge up to just inside the lower
        /// useful-signal edge. It is created in AddDisplays and placed in a layout only by
        /// UpdateLayout.
        /// </summary>
        private ChpShoulderGraphControl m_leftGraphResult;

        /// <summary>
        /// Right shoulder graph, the mirror of the left one above the channel center.
        /// </summary>
        private ChpShoulderGraphControl m_rightGraphResult;

        /// <summary>
        /// Metrics panel under the two graphs. It shows unit-scaled settings, maximum-shoulder
        /// frequencies and offsets, powers and attenuations.
        /// </summary>
        private CMMBChpShoulderResultControl m_chpShoulderResultControl;
        /// <summary>
        /// Display buffers for the lower and upper shoulder traces. A buffer is reallocated only
        /// when the incoming trace length changes; otherwise it is overwritten in place on every
        /// draw.
        /// </summary>
        private SpannedArray<float> m_lowerSpectrumTrace;
        private SpannedArray<float> m_upperSpectrumTrace;

        /// <summary>
        /// Trace data for the left shoulder window. Only element 0 is read, and a null Value there
        /// makes the shoulder update return before drawing anything.
        /// </summary>
        private SAListParameterArray<float> m_LeftTraceArray;

        private SAListParameterArray<float> m_RightTraceArray;

        /// <summary>
        /// Overall shoulder attenuation, shown in dB in the metrics panel.
        /// </summary>
        private IDoubleParameter m_overallShouAttenResult;

        /// <summary>
        /// Lower and upper shoulder attenuations. Each one labels its graph's shoulder bar and is
        /// also listed in the metrics panel.
        /// </summary>
        private IDoubleParameter m_lowerShouAttenResult;

        private IDoubleParameter m_upperShouAttenResult;

        /// <summary>
        /// Power at the highest point of the lower shoulder. It sets the height of the short marker
        /// line and the top of the arrow on the left graph.
        /// </summary>
        private IDoubleParameter m_lowerMaxShouPowerResult;

        /// <summary>
        /// Frequency of that highest point in hertz. It places the marker line and the arrow, and
        /// minus the center frequency it gives the signed offset shown in the panel.
        /// </summary>
        private IDoubleParameter m_lowerMaxShouFreqResult;

        private IDoubleParameter m_upperMaxShouPowerResult;

        private IDoubleParameter m_upperMaxShouFreqResult;

        /// <summary>
        /// Power at the lower channel edge. It sets the height of the horizontal line across the
        /// whole left graph and the lower end of the arrow.
        /// </summary>
        private IDoubleParameter m_lowerEdgePowerResult;

        private IDoubleParameter m_upperEdgePowerResult;
        #endregion

        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of CMMB Channel Power view container.
        /// </summary>
        /// <param name="theMeas">Reference to the associated measurement.</param>
        /// <param name="parentView">Reference to the parent view (typically this is an MDI parent form).</param>
        public CMMBChpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The default panel is the same DVBFreqPanelInfo that ProcessFrequencyKey opens, so
            // the panel shown first matches the frequency key.
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }
        #endregion

        #region Dispose Overrides
        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:CMMBChpViewContainer"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources;
        /// false to releases only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The handler is detached from TraceRefreshed before it is disposed, so a later
            // refresh cannot reach a disposed handler. Clearing the field makes any second Dispose
            // call skip this block.
            if (disposing && m_markerUIHandler != null)
            {
                TraceRefreshed -= m_markerUIHandler.GraphView_TraceRefreshed;
                m_markerUIHandler.Dispose();
                m_markerUIHandler = null;
            }
            // The base cleanup runs after this class has released its own handler.
            base.Dispose(disposing);

        }
        #endregion


        #region Initialize Data Object and UI components
        /// <summary>Create a new CMMB Channel Power measurement bar.</summary>
        protected override void CreateMeasurementBar()
        {
            // Builds the measurement bar with the "CMMB" label. The boolean flags are passed to
            // DigitalVideoCommonMeasBar as they are.
            m_measBar = new DigitalVideoCommonMeasBar(m_theMeasurement, "CMMB", false, false, true, false, true, true);
        }

        /// <summary>
        /// Initialize the data parameters and add event handlers for parameter value changes.
        /// </summary>
        protected override void InitializeDataObject()
        {
            // The base call runs first. CenterFrequency, Span, Rbw and the other parameter
            // properties used below are not assigned anywhere in this class.
            base.InitializeDataObject();

            //Initialize the View Select 
            m_CMMBCurrentView = m_data.SafeGet<IEnumParameter>("View Selection");
            // A change of view only queues UpdateLayout. The results themselves are redrawn on the
            // next DrawResults for the new view.
            EventConnectionManager.Add(m_CMMBCurrentView, CMMBViewSwitch_ValueChanged);

            #region Graph Control
            // Initialize the graph axis when values change
            EventConnectionManager.Add(CenterFrequency, OnCenterFrequencyValueChanged_ShoulderAttenView);
            // Center frequency, span and useful-bandwidth changes all end in
            // CalculateSpectrumXRange_ShoulderAttenView, because each of them moves the shoulder
            // graph edges.
            EventConnectionManager.Add(Span, OnSpanValueChanged);
            // RBW, VBW and their auto/manual flags drive the graph values and the '#'-prefixed
            // labels in the metrics panel.
            EventConnectionManager.Add(Rbw, OnResBWValueChanged);
            EventConnectionManager.Add(ResBwAuto, OnResBWAutoManValueChanged);
            EventConnectionManager.Add(VideoBw, OnVideoBWValueChanged);
            EventConnectionManager.Add(VideoBwAutoMan, OnVideoBWAutoManValueChanged);

            // Reference value, scale per division and reference position together define the
            // vertical range. Each of their handlers ends in
            // CalculateSpectrumYRange_ShoulderAttenView.
            EventConnectionManager.Add(YRefValue, OnYRefValueValueChanged);
            EventConnectionManager.Add(YScalePerDiv, OnYScalePerDivValueChanged);
            EventConnectionManager.Add(YRefPosition, OnYRefPositionValueChanged);
            // The reference-level offset parameter may be absent, so it is subscribed only when
            // present. OnYRefOffsetChanged checks for null again when it runs.
            if (RefLevelOffset != null)
            {
                EventConnectionManager.Add(RefLevelOffset, OnYRefOffsetChanged);
            }

            // Sweep time, its auto/manual flag and the sweep type feed the sweep annotation and
            // label. In FFT mode the graph sweep time is left untouched.
            EventConnectionManager.Add(SweepTime, OnSweepTimeValueChanged);
            EventConnectionManager.Add(SweepTimeAutoMan, OnSweepTimeAutoManValueChanged);
            EventConnectionManager.Add(SweepTypeUi, OnSweepTypeValueChanged);



            EventConnectionManager.Add(IntegBW, OnIntegBWValueChanged);
            // DirtyMarkerFlag shows or hides the dirty marker on both graphs and the panel. While
            // it is set, the metrics block in UpdateResults_ChpShoulderAttenView is skipped.
            EventConnectionManager.Add(DirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged_ShoulderAttenView);


            // Find the amplitude parameters
            AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            // The unit may be absent from the data set, so it is subscribed only when found.
            if (AmplitudeUnit != null) EventConnectionManager.Add(AmplitudeUnit, OnAmplitudeUnitChanged);

            // Impedance changes reuse the amplitude-unit handler, which reformats the reference
            // label on both graphs.
            Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            //Find the Impedance parameters
            if (Impedance != null) EventConnectionManager.Add(Impedance, OnAmplitudeUnitChanged);

            // The parameter name differs from the property name. The X-range formulas in several
            // methods read this value.
            UsefulSignalBw = m_data.SafeGet<IFrequencyParameter>("CMMBUsefulSignalBW");
            //Find the Useful Signal BW parameters
            EventConnectionManager.Add(UsefulSignalBw, OnUseSignalBWValueChanged);

            #endregion

            #region 邻频频谱模板风格
            // The shoulder trace arrays and the scalar results below are fetched once here and
            // read when a result is drawn. None of them has a change handler.
            LeftTraceArray = m_data.SafeGet<SAListParameterArray<float>>("CMMBShoulderLeftWindowSpecTrace");
            RightTraceArray = m_data.SafeGet<SAListParameterArray<float>>("CMMBShoulderRightWindowSpecTrace");

            OverallShouAttenResult = m_data.SafeGet<IDoubleParameter>("OverallShouAttenResult");
            LowerShouAttenResult = m_data.SafeGet<IDoubleParameter>("LowerShouAttenResult");
            UpperShouAttenResult = m_data.SafeGet<IDoubleParameter>("UpperShouAttenResult");
            LowerMaxShouPowerResult = m_data.SafeGet<IDoubleParameter>("LowerMaxShouPowerResult");
            LowerMaxShouFreqResult = m_data.SafeGet<IDoubleParameter>("LowerMaxShouFreqResult");
            UpperMaxShouPowerResult = m_data.SafeGet<IDoubleParameter>("UpperMaxShouPowerResult");
            UpperMaxShouFreqResult = m_data.SafeGet<IDoubleParameter>("UpperMaxShouFreqResult");
            LowerEdgePowerResult = m_data.SafeGet<IDoubleParameter>("LowerEdgePowerResult");
            UpperEdgePowerResult = m_data.SafeGet<IDoubleParameter>("UpperEdgePowerResult");
            #endregion
        }

        /// <summary>
        /// Add the various additional displayable UI components.
        /// </summary>
        /// <remarks>
        /// Layouts are created and added in the <c>UpdateLayout</c> method.
        /// </remarks>
        /// <seealso cref="UpdateLayout"/>
        protected override void AddDisplays()
        {
            // The shoulder controls created below are extra to the base displays. They join a
            // layout only in UpdateLayout.
            base.AddDisplays();//在基类中Gating已经创建

            //创建邻频的界面
            m_leftGraphResult = new ChpShoulderGraphControl();
            // Name and ResultName get the same string on each control.
            m_leftGraphResult.Name = m_leftGraphResult.ResultName = "CMMBChpShoulderLeftGraphControl";
            m_rightGraphResult = new ChpShoulderGraphControl();
            m_rightGraphResult.Name = m_rightGraphResult.ResultName = "CMMBChpShoulderRightGraphControl";
            // Metrics panel for the shoulder view. Several handlers write its labels, so it must
            // exist before InitializeGraph runs.
            m_chpShoulderResultControl = new CMMBChpShoulderResultControl();
            m_chpShoulderResultControl.Name = m_chpShoulderResultControl.ResultName = "CMMBChpShoulderResultControl";
        }

        /// <summary>
        /// Pushes the current reference-level offset onto the shoulder graphs whenever the view is
        /// activated, without waiting for an offset change event.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();

            // The handler reads neither sender nor the arguments, so null is passed.
            this.OnYRefOffsetChanged(this, null);
        }

        /// <summary>
        /// Initialize the graph views
        /// </summary>
        protected override void InitializeGraph()
        {
            //在父类中
            base.InitializeGraph();

            #region Annotation

            // Turn off RBW, VBW, and sweep time annotation
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;
            // Both graphs hide RBW, VBW and sweep time in their X annotation and drop the
            // center-frequency form. The metrics panel lists those settings instead.
            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;
            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;
            #endregion

            #region Graph Axes

            //对于上下的频谱Graph，X坐标的设置

            LeftGraphResult.ChpShoulderGraph.StartFreq = CenterFrequency.Value - Span.Value / 2;
            // Stop is center minus (half the useful bandwidth minus 500 kHz). Example: center 600
            // MHz, span 20 MHz and useful bandwidth 8 MHz give a left graph of 590 to 596.5 MHz.
            LeftGraphResult.ChpShoulderGraph.StopFreq = CenterFrequency.Value - (UsefulSignalBw.Value / 2 - REDUNDANCY_SHOULDER_VIEW_CMMB);

            // Mirror of the left graph: the same example gives a right graph of 603.5 to 610 MHz.
            RightGraphResult.ChpShoulderGraph.StartFreq = CenterFrequency.Value + (UsefulSignalBw.Value / 2 - REDUNDANCY_SHOULDER_VIEW_CMMB);
            RightGraphResult.ChpShoulderGraph.StopFreq = CenterFrequency.Value + Span.Value / 2;

            #endregion

            #region Reference Level

            //Set up the ref level for upper and lower graph
            LeftGraphResult.ChpShoulderGraph.YRef.UseExternalFormat = true;
            // The reference label uses the parameter's formatted text rather than the graph's own
            // formatting, so it follows the Y axis unit.
            LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            RightGraphResult.ChpShoulderGraph.YRef.UseExternalFormat = true;
            RightGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            #endregion

            #region RBW
            // Graph RBW, VBW and sweep time are stored even though their annotations are hidden
            // above. Each auto/manual call that follows sets the matching metrics label.
            LeftGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;
            RightGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;

            // Sets the panel label to the RBW resource text, with a '#' prefix when the value is
            // manual. This needs ChpShoulderResultControl to exist already.
            this.UpdateResBWAutoMan();
            #endregion

            #region VBW

            LeftGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;
            RightGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;

            // Same pattern for VBW, giving "VBW" or "#VBW".
            this.UpdateVideoBWAutoMan();
            #endregion

            #region Sweep Time
            LeftGraphResult.ChpShoulderGraph.SweepTime = SweepTime.Value;
            RightGraphResult.ChpShoulderGraph.SweepTime = SweepTime.Value;

            // Same pattern for sweep time, giving "SweepTime" or "#SweepTime".
            this.UpdateSweepTimeAutoMan();

            // Applies the sweep-type annotation once at start-up. Later sweep-type changes arrive
            // through the same handler.
            OnSweepTypeValueChanged(this, null);
            #endregion


            #region 绘图数据的参数

            // The shoulder bars are turned on here and again on every shoulder draw.
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;
            #endregion

            // Recomputes both axis ranges. The Y range is otherwise computed only when a Y
            // parameter changes.
            InitializeOthers();
            // The marker handler is built last, from the current mode and a data handler over the
            // measurement. Both casts throw InvalidCastException if the mode value or the
            // measurement is of another type.
            m_markerUIHandler = new CMMBChpMarkerUIHandler((MeasMode)m_measMode.Value, m_data, this, new CMMBChpMarkerDataHandler((DigitalVideoChpMeasurement)m_theMeasurement));
            // Every TraceRefreshed raised after a draw is passed on to the marker handler.
            TraceRefreshed += m_markerUIHandler.GraphView_TraceRefreshed;

        }

        /// <summary>
        /// Sets the X range and then the Y range of both shoulder graphs. The two calculations do
        /// not depend on each other.
        /// </summary>
        void InitializeOthers()
        {
            CalculateSpectrumXRange_ShoulderAttenView();
            CalculateSpectrumYRange_ShoulderAttenView();

        }
        #endregion
        #region Keyboard Handlers

        /// <summary>Processes the frequency key.</summary>
        protected override void ProcessFrequencyKey()
        {
            // Opens the same frequency panel that the constructor sets as the default.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// Opens the Advance menu panel..
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // The setup panel receives the measurement, not this container.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CMMBMeasSetupPanelInfo), m_theMeasurement));
        }
        /// <summary>
        /// Executes a peak search.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            // Delegated to the marker handler, which stays null until InitializeGraph has run.
            m_markerUIHandler.PeakSearchHKeyPressed();
        }
        /// <summary>
        /// Processes the marker key.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            // Also delegated to the marker handler, with the same precondition.
            m_markerUIHandler.MarkerHKeyPressed();
        }

        /// <summary>Processes the view/display key.</summary>
        protected override void ProcessViewDisplayKey()
        {
            // The view/display panel receives this container, so it can act on the view itself.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CMMBViewDisplayPanelInfo), this));
        }

        #region Draw Measurement Results
        /// <summary>
        /// Draws the measurement results.
        /// </summary>
        /// <remarks>
        /// This method is called by the framework when a result has been computed and the UI should be updated.
        /// </remarks>
        protected override void DrawResults()
        {
            // Holds the measurement's SyncRoot while the result parameters are read, and draws
            // nothing until m_isDataReady is set.
            lock (m_theMeasurement.SyncRoot)
            {
                if (!m_isDataReady.Value)
                {
                    return;
                }
                // The view selection is cast to enumViewSelectCMMB. A value that matches neither
                // case draws nothing.
                switch ((enumViewSelectCMMB)m_CMMBCurrentView.Value)
                {
                    case enumViewSelectCMMB.ChpGateView:
                        // The gate view only switches the A/B cell on or off. Its text is not set
                        // in this branch.
                        if (ActivatePassFail.Value)
                        {
                            m_measBar.UseCellAB = true;
                        }
                        else
                        {
                            m_measBar.UseCellAB = false;
                        }
                        // The base UpdateResults draws the gate view. TraceRefreshed is raised
                        // here because this path does not pass through
                        // UpdateResults_ChpShoulderAttenView, which raises it itself.
                        UpdateResults();
                        if (TraceRefreshed != null)
                            TraceRefreshed(this, EventArgs.Empty);
                        break;

                    case enumViewSelectCMMB.ChpShoulderView:
                        //Get the pass fail state
                        if (ActivatePassFail.Value)
                        {
                            //Display is AB
                            m_measBar.UseCellAB = true;
                            // PASS or FAIL follows m_passFailStatus only while pass/fail testing
                            // is active. When testing is off, the cell is hidden and the status is
                            // ignored.
                            if (m_passFailStatus.Value)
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
                            m_measBar.UseCellAB = false;
                        }
                        // Draws the traces, the shoulder bars and the metrics for the shoulder
                        // view.
                        UpdateResults_ChpShoulderAttenView();
                        break;

                }

            }

        }

        /// <summary>
        /// 邻道功率分析的更新，这个是很重要的一个函数，负责数据显示的地方
        /// </summary>
        public void UpdateResults_ChpShoulderAttenView()
        {
            // Precondition: the measurement must be a ChpMeasurement. Otherwise the as-cast yields
            // null and the ResultTraceHolder access below throws.
            ChpMeasurement ChpMeas = m_theMeasurement as ChpMeasurement;

            // LeftFreq and RightFreq are the start frequencies of the two graphs, computed as in
            // CalculateSpectrumXRange_ShoulderAttenView.
            double LeftFreq = CenterFrequency.Value - Span.Value / 2;
            double RightFreq = CenterFrequency.Value + (UsefulSignalBw.Value / 2 - REDUNDANCY_SHOULDER_VIEW_CMMB);
            // Point spacing of the full result trace, reused for both shoulder traces. Example: a
            // 20 MHz span over 1001 points gives 20 kHz per point.
            double deltaX = ChpMeas.ResultTraceHolder.Span / (ChpMeas.ResultTraceHolder.NumberOfPoints - 1);

            // If either window trace is missing, the method returns before any graph, bar or
            // metrics update, and TraceRefreshed is not raised.
            if (LeftTraceArray[0].Value == null || RightTraceArray[0].Value == null)
            {
                return;
            }

            //短的Graph的Update
            int LeftTraceSize = LeftTraceArray[0].Value.Length;
            // Reallocate only when the buffer is missing or its length has changed; otherwise the
            // same buffer is overwritten.
            if (LowerSpectrumTrace == null || LowerSpectrumTrace.Length != LeftTraceSize)
            {
                LowerSpectrumTrace = new SpannedArray<float>(LeftTraceSize);
            }
            // The values are copied one by one from element 0 of the parameter array into the
            // display buffer.
            for (int i = 0; i < LeftTraceSize; i++)
            {
                LowerSpectrumTrace[i] = LeftTraceArray[0].Value[i];
            }

            // Same copy for the upper shoulder, with its own length, which may differ from the
            // lower one.
            int RightTraceSize = RightTraceArray[0].Value.Length;
            if (UpperSpectrumTrace == null || UpperSpectrumTrace.Length != RightTraceSize)
            {
                UpperSpectrumTrace = new SpannedArray<float>(RightTraceSize);
            }
            for (int i = 0; i < RightTraceSize; i++)
            {
                UpperSpectrumTrace[i] = RightTraceArray[0].Value[i];
            }

            //设置左边的频谱图形的X坐标
            LeftGraphResult.ChpShoulderGraph.Traces[0].Update(LeftFreq, deltaX, LowerSpectrumTrace, LeftTraceSize, LeftTraceSize);
            //设置右边的频谱图形的X坐标
            RightGraphResult.ChpShoulderGraph.Traces[0].Update(RightFreq, deltaX, UpperSpectrumTrace, RightTraceSize, RightTraceSize);

            // Shoulder bars are re-enabled on every draw.
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;

            //左边的线条参数
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX1Value = LeftGraphResult.ChpShoulderGraph.StartFreq;
            // The horizontal line spans the whole left graph, from StartFreq to StopFreq, at the
            // lower edge power.
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY1Value = LowerEdgePowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX2Value = LeftGraphResult.ChpShoulderGraph.StopFreq;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY2Value = LowerEdgePowerResult.Value;

            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX1Value = LowerMaxShouFreqResult.Value - 1000;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY1Value = LowerMaxShouPowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX2Value = LowerMaxShouFreqResult.Value + 1000;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY2Value = LowerMaxShouPowerResult.Value;

            // A vertical arrow at the maximum-shoulder frequency, running from the maximum
            // shoulder power to the edge power.
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = LowerMaxShouFreqResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = LowerMaxShouPowerResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = LowerMaxShouFreqResult.Value;
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = LowerEdgePowerResult.Value;


            //右边的线条参数
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX1Value = RightGraphResult.ChpShoulderGraph.StartFreq;
            // The right graph mirrors the left one, using the upper edge and upper
            // maximum-shoulder results.
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY1Value = UpperEdgePowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX2Value = RightGraphResult.ChpShoulderGraph.StopFreq;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY2Value = UpperEdgePowerResult.Value;

            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX1Value = UpperMaxShouFreqResult.Value - 1000;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY1Value = UpperMaxShouPowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX2Value = UpperMaxShouFreqResult.Value + 1000;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY2Value = UpperMaxShouPowerResult.Value;

            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = UpperMaxShouFreqResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = UpperMaxShouPowerResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = UpperMaxShouFreqResult.Value;
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = UpperEdgePowerResult.Value;

            //Graph坐标的参数
            LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ShoulderValue = LowerShouAttenResult.Value;
            // Each bar is labelled with its own side's attenuation: lower on the left, upper on
            // the right.
            RightGraphResult.ChpShoulderGraph.DrawShouderBar.ShoulderValue = UpperShouAttenResult.Value;

            //右边结果显示的参数
            if (!DirtyMarkerFlag.Value)
            {
                // This block is skipped while DirtyMarkerFlag is set, so the panel keeps its old
                // numbers while the graphs still update. Each value is scaled to kHz, MHz or GHz
                // by range. Values under 1 kHz, at or above 1e12 Hz, or negative stay unscaled in
                // Hz. Example: 600e6 Hz shows as 600 MHz.
                if (CenterFrequency.Value >= 1e3 && CenterFrequency.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value * 1e-3;
                }
                else if (CenterFrequency.Value >= 1e6 && CenterFrequency.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value * 1e-6;
                }
                else if (CenterFrequency.Value >= 1e9 && CenterFrequency.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = CenterFrequency.Value;
                }


                // Same scaling for span. Example: 20e6 Hz shows as 20 MHz.
                if (Span.Value >= 1e3 && Span.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value * 1e-3;
                }
                else if (Span.Value >= 1e6 && Span.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value * 1e-6;
                }
                else if (Span.Value >= 1e9 && Span.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = Span.Value;
                }

                // Same scaling for RBW. Example: 30e3 Hz shows as 30 kHz, while 300 Hz stays in
                // Hz.
                if (Rbw.Value >= 1e3 && Rbw.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value * 1e-3;
                }
                else if (Rbw.Value >= 1e6 && Rbw.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value * 1e-6;
                }
                else if (Rbw.Value >= 1e9 && Rbw.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = Rbw.Value;
                }


                // Same scaling for VBW.
                if (VideoBw.Value >= 1e3 && VideoBw.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value * 1e-3;
                }
                else if (VideoBw.Value >= 1e6 && VideoBw.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value * 1e-6;
                }
                else if (VideoBw.Value >= 1e9 && VideoBw.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value;
                }

                // Sweep time is scaled from picoseconds up to milliseconds. One second and above,
                // and anything below 1 ps including zero, is shown in seconds. Example: 0.025 s
                // shows as 25 ms.
                if (SweepTime.Value >= 1e-12 && SweepTime.Value < 1e-9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ps";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e12;
                }
                else if (SweepTime.Value >= 1e-9 && SweepTime.Value < 1e-6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ns";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e9;
                }
                else if (SweepTime.Value >= 1e-6 && SweepTime.Value < 1e-3)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "us";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e6;
                }
                else if (SweepTime.Value >= 1e-3 && SweepTime.Value < 1e0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ms";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value * 1e3;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "s";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = SweepTime.Value;
                }

                // Absolute frequency of the lower maximum-shoulder point, scaled like the center
                // frequency.
                if (LowerMaxShouFreqResult.Value >= 1e3 && LowerMaxShouFreqResult.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value * 1e-3;
                }
                else if (LowerMaxShouFreqResult.Value >= 1e6 && LowerMaxShouFreqResult.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value * 1e-6;
                }
                else if (LowerMaxShouFreqResult.Value >= 1e9 && LowerMaxShouFreqResult.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = LowerMaxShouFreqResult.Value;
                }

                // The offset is signed. Its unit is chosen from the magnitude, but the sign is
                // kept. Example: a shoulder at 595.8 MHz with the center at 600 MHz gives -4.2
                // MHz.
                double LeftOffsetFreq = LowerMaxShouFreqResult.Value - CenterFrequency.Value;
                double TempAbsolutenLeftOffsetFreq = Math.Abs(LeftOffsetFreq);
                if (TempAbsolutenLeftOffsetFreq >= 1e3 && TempAbsolutenLeftOffsetFreq < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = LeftOffsetFreq * 1e-3;
                }
                else if (TempAbsolutenLeftOffsetFreq >= 1e6 && TempAbsolutenLeftOffsetFreq < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = LeftOffsetFreq * 1e-6;
                }
                else if (TempAbsolutenLeftOffsetFreq >= 1e9 && TempAbsolutenLeftOffsetFreq < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = LeftOffsetFreq * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = LeftOffsetFreq;
                }

                // Absolute frequency of the upper maximum-shoulder point, with the same scaling.
                if (UpperMaxShouFreqResult.Value >= 1e3 && UpperMaxShouFreqResult.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value * 1e-3;
                }
                else if (UpperMaxShouFreqResult.Value >= 1e6 && UpperMaxShouFreqResult.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value * 1e-6;
                }
                else if (UpperMaxShouFreqResult.Value >= 1e9 && UpperMaxShouFreqResult.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = UpperMaxShouFreqResult.Value;
                }

                // Signed upper offset, handled like the lower one. Example: 604.1 MHz against a
                // 600 MHz center shows 4.1 MHz.
                double RightOffsetFreq = UpperMaxShouFreqResult.Value - CenterFrequency.Value;
                double TempAbsolutenRightOffsetFreq = Math.Abs(RightOffsetFreq);
                if (TempAbsolutenRightOffsetFreq >= 1e3 && TempAbsolutenRightOffsetFreq < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = RightOffsetFreq * 1e-3;
                }
                else if (TempAbsolutenRightOffsetFreq >= 1e6 && TempAbsolutenRightOffsetFreq < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = RightOffsetFreq * 1e-6;
                }
                else if (TempAbsolutenRightOffsetFreq >= 1e9 && TempAbsolutenRightOffsetFreq < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = RightOffsetFreq * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = RightOffsetFreq;
                }

                // Attenuations are written as plain numbers with fixed dB units. The two maximum
                // powers use the parameters' formatted text, so they follow the Y axis unit.
                this.ChpShoulderResultControl.ResultMetrics.OverallShoulderAtten = OverallShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderAtten = LowerShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderAtten = UpperShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouPower.FormatedString = LowerMaxShouPowerResult.FormattedValue;
                this.ChpShoulderResultControl.ResultMetrics.RightMaxShouPower.FormatedString = UpperMaxShouPowerResult.FormattedValue;
                this.ChpShoulderResultControl.ResultMetrics.ShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderUnit = "dB";

                // One refresh after all the panel fields are set.
                this.ChpShoulderResultControl.ResultMetrics.Refresh();

            }

            // Each graph is refreshed twice, first HoldOffRefresh and then Forced, after all trace
            // and bar values are in place.
            LeftGraphResult.ChpShoulderGraph.Refresh(RefreshType.HoldOffRefresh);
            LeftGraphResult.ChpShoulderGraph.Refresh(RefreshType.Forced);

            RightGraphResult.ChpShoulderGraph.Refresh(RefreshType.HoldOffRefresh);
            RightGraphResult.ChpShoulderGraph.Refresh(RefreshType.Forced);

            // Raised after the graphs refresh, including when DirtyMarkerFlag held back the
            // metrics update.
            if (TraceRefreshed != null)
                TraceRefreshed(this, EventArgs.Empty);
        }

        #endregion

        #endregion

        #region Event Handlers & Update UI
        /// <summary>
        /// CMMB视图切换时的通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CMMBViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            // The layout switch touches controls, so it is queued through SafeBeginInvoke rather
            // than run inside the parameter's change notification.
            ControlsHelper.SafeBeginInvoke(this, UpdateLayout);
        }

        /// <summary>
        /// The method for creating and assigning the layouts to the view.
        /// </summary>
        /// <remarks>
        /// Measurements should check for existing layouts before creating new ones.
        /// </remarks>
        protected override void UpdateLayout()
        {
            // Filled only the first time the shoulder layout is added.
            List<Control> views = new List<Control>(); //控制器的列表
            // The view parameter is fetched again by name, which also refreshes the field that
            // SetSize reads.
            m_CMMBCurrentView = m_data.SafeGet<IEnumParameter>("View Selection");
            //先根据当前的VIEW类型来更新切换，分别对应不同的画面
            enumViewSelectCMMB type = (enumViewSelectCMMB)m_CMMBCurrentView.Value;
            // The gate view uses the base channel-power controls; the shoulder view uses the three
            // controls created in AddDisplays.
            switch (type)
            {
                case enumViewSelectCMMB.ChpGateView:

                    //设置界面显示静态属性
                    AddChpControls("CMMBChpRFSpectrumGateLayout", "CMMBChpRFSpectrumNoGateLayout", this.ChpResultControl); // Layout chosen here depending on whether gating is on
                    // SetSize runs after the layout is chosen, so the sizes apply to the controls
                    // now shown.
                    SetSize();
                    // Hides the second trace of the base spectrum graph in the gate view.
                    GraphControl.ChpSpectrumGraph.Traces[1].On = false;
                    break;

                case enumViewSelectCMMB.ChpShoulderView:
                    //设置界面显示静态属性
                    string layoutName = "CMMBChpShoulderAttenNoGateLayout";
                    // The layout is built once per container. Later switches only reactivate it by
                    // name, so the controls list is filled on the first pass only.
                    if (!FindLayout(layoutName)) // check if the layout has been added or not
                    {
                        views.Add(m_leftGraphResult);
                        views.Add(m_rightGraphResult);
                        views.Add(m_chpShoulderResultControl);
                        AddLayout(layoutName, LayoutType.CustomUser, views);
                    }
                    // Activation happens on every switch to this view, whether or not the layout
                    // was just added.
                    ActiveLayout(layoutName);
                    SetSize();
                    break;
            }                                         
        }

        /// <summary>Sets the size of the form.</summary>
        protected override void SetSize()
        {
            // Sizes come from the current client area, so this method is called again after each
            // layout change.
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;
            if (m_CMMBCurrentView != null)
            {
                // The view value is read as enumViewSelectDTMB here. ChpRFSpectrumView hands
                // sizing to the base, ChpShoulderView sizes the shoulder controls, and any other
                // value changes nothing.
                enumViewSelectDTMB type = (enumViewSelectDTMB)m_CMMBCurrentView.Value;
                switch (type)
                {
                    case enumViewSelectDTMB.ChpRFSpectrumView:
                        base.SetSize();
                        break;
                    case enumViewSelectDTMB.ChpShoulderView:
                        // Each graph takes half the width and 62% of the height, and the panel
                        // gets the full width with the remaining height. Example: 1000 by 600
                        // gives graphs of 500 by 372 and a panel of 1000 by 228.
                        int gwidth = (int)(width * 0.5); // CMMB的Upper和Lower的Graph的宽度
                        int gheight = (int)(height * 0.62);
                        // Each control is null-checked, so sizing before AddDisplays only skips
                        // the missing controls.
                        if (m_leftGraphResult != null)
                        {
                            m_leftGraphResult.DesiredSize = new Size(gwidth, gheight);
                        }
                        if (m_rightGraphResult != null)
                        {
                            m_rightGraphResult.DesiredSize = new Size(gwidth, gheight);
                        }
                        if (m_chpShoulderResultControl != null)
                        {
                            m_chpShoulderResultControl.DesiredSize = new Size(width, height - gheight);
                        }
                        // Applies the desired sizes to the active layout.
                        this.SizeLayout();
                        break;

                }


            }
        }


        /// <summary>
        /// Same formulas as InitializeGraph, run again when the center frequency, span or useful
        /// bandwidth changes. If half the span is smaller than half the useful bandwidth minus the
        /// margin, each graph's start lies above its stop.
        /// </summary>
        void CalculateSpectrumXRange_ShoulderAttenView()
        {
            double[] leftFreqRange = new double[2];
            leftFreqRange[0] = CenterFrequency.Value - Span.Value / 2;
            leftFreqRange[1] = CenterFrequency.Value - (UsefulSignalBw.Value / 2 - REDUNDANCY_SHOULDER_VIEW_CMMB);
            LeftGraphResult.ChpShoulderGraph.StartFreq = leftFreqRange[0];
            LeftGraphResult.ChpShoulderGraph.StopFreq = leftFreqRange[1];
            double[] rightFreqRange = new double[2];
            rightFreqRange[0] = CenterFrequency.Value + (UsefulSignalBw.Value / 2 - REDUNDANCY_SHOULDER_VIEW_CMMB);
            rightFreqRange[1] = CenterFrequency.Value + Span.Value / 2;
            RightGraphResult.ChpShoulderGraph.StartFreq = rightFreqRange[0];
            RightGraphResult.ChpShoulderGraph.StopFreq = rightFreqRange[1];

        }

        /// <summary>
        /// The top of the scale is the reference value plus Div divisions, and the bottom is always
        /// ten divisions below the top. Examples at 0 dBm and 10 dB/div: TenDiv gives 0 to 100,
        /// FiveDiv gives -50 to 50, and any other position leaves Div at 0 and gives -100 to 0.
        /// </summary>
        void CalculateSpectrumYRange_ShoulderAttenView()
        {
            int Div = 0;
            switch ((Agilent.SA.Types.YRefPosition)YRefPosition.Value)
            {
                case Agilent.SA.Types.YRefPosition.TenDiv:
                    Div = 10;
                    break;

                case Agilent.SA.Types.YRefPosition.FiveDiv:
                    Div = 5;
                    break;

                default:
                    break;
            }
            // Both graphs receive the same range, so the two shoulders share one vertical scale.
            double MaxScalePowerRange = YRefValue.Value + YScalePerDiv.Value * Div;
            double MinScalePowerRange = MaxScalePowerRange - YScalePerDiv.Value * 10;

            LeftGraphResult.ChpShoulderGraph.SetUpYRange(MinScalePowerRange, MaxScalePowerRange);
            RightGraphResult.ChpShoulderGraph.SetUpYRange(MinScalePowerRange, MaxScalePowerRange);

        }
        #region Parameter Event Handlers
        /// <summary>
        /// Generic handler for grabbing a new trace when an Acquisition parameter(s) is updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnCenterFrequencyValueChanged_ShoulderAttenView(object sender, EventArgs e)
        {
            // Queued so that the X range is recomputed through SafeBeginInvoke.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateCenterFrequency();
            });

        }

        /// <summary>
        /// Updates center frequency.
        /// </summary>
        virtual protected void UpdateCenterFrequency()
        {
            // Overridable; here a center frequency change only moves the X ranges of both graphs.
            CalculateSpectrumXRange_ShoulderAttenView();
        }

        /// <summary>
        /// Grab the new trace since BW has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSpanValueChanged(object sender, EventArgs e)
        {
            // A span change moves only the outer edges, but the whole range is recomputed.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                CalculateSpectrumXRange_ShoulderAttenView();
            });
        }

        void OnUseSignalBWValueChanged(object sender, EventArgs e)
        {
            // A useful-bandwidth change moves only the inner edges, and again the whole range is
            // recomputed.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                CalculateSpectrumXRange_ShoulderAttenView();
            });
        }

        /// <summary>
        /// Queues the RBW copy onto both graphs.
        /// </summary>
        void OnResBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateResBW();
            });
        }

        /// <summary>
        /// Update res bw.
        /// </summary>
        private void UpdateResBW()
        {
            // Only the graph values change. The panel's RBW number is rewritten on the next
            // shoulder draw.
            LeftGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;
            RightGraphResult.ChpShoulderGraph.Rbw = Rbw.Value;
        }

        void OnResBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateResBWAutoMan();
            });
        }

        /// <summary>
        /// Update res BW auto/manual display.
        /// </summary>
        private void UpdateResBWAutoMan()
        {
            // A '#' prefix marks a manually set RBW. The label text comes from
            // SoftpanelResources.ResBw.
            if (ResBwAuto.Value)
            {
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = SoftpanelResources.ResBw;
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = "#" + SoftpanelResources.ResBw;
            }
            // The panel is refreshed right away, so the label changes without waiting for a
            // result.
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        void OnVideoBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateVideoBW();
            });
        }

        /// <summary>
        /// Update Video BW.
        /// </summary>
        private void UpdateVideoBW()
        {
            // Only the graph values change; the panel's VBW number waits for the next shoulder
            // draw.
            LeftGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;
            RightGraphResult.ChpShoulderGraph.Vbw = VideoBw.Value;
        }

        void OnVideoBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateVideoBWAutoMan();
            });
        }

        /// <summary>
        /// Update Video BW auto/manual display.
        /// </summary>
        private void UpdateVideoBWAutoMan()
        {
            // Fixed text "VBW", with a '#' prefix for a manual value.
            if (VideoBwAutoMan.Value)
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "VBW";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "#VBW";
            }
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        void OnYRefValueValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateYRefValue();
            });
        }

        /// <summary>
        /// Update ref level, atten, BB gain.
        /// </summary>
        private void UpdateYRefValue()
        {
            // The reference text and the Y range both depend on the reference value, so both are
            // updated.
            LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            RightGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange_ShoulderAttenView();
        }

        void OnYScalePerDivValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateYScalePerDiv();
            });
        }

        /// <summary>
        /// Updates y scale per div.
        /// </summary>
        private void UpdateYScalePerDiv()
        {
            // The reference text is set again along with the Y range, which is the value that
            // actually depends on the scale.
            LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            RightGraphResult.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;

            CalculateSpectrumYRange_ShoulderAttenView();
        }

        void OnYRefPositionValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateYRefPosition();
            });
        }

        /// <summary>
        /// Update ref position
        /// </summary>
        private void UpdateYRefPosition()
        {
            // The reference position changes only Div in the Y-range calculation.
            CalculateSpectrumYRange_ShoulderAttenView();
        }

        void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The current sweep time is read inside the queued call, so the newest value is
                // used.
                UpdateSweepTime(SweepTime.Value);
            });
        }

        private void UpdateSweepTime(double swpTime)
        {
            // In FFT sweep the graphs' sweep time is left as it was; the annotation reads "Sweep
            // FFT" instead.
            if ((AcquisitionTech)SweepTypeUi.Value != AcquisitionTech.FFT)
            {
                LeftGraphResult.ChpShoulderGraph.SweepTime = swpTime;
                RightGraphResult.ChpShoulderGraph.SweepTime = swpTime;
            }
        }

        void OnSweepTimeAutoManValueChanged(object sender, EventArgs e)
        {
            // The method group is passed directly, since UpdateSweepTimeAutoMan takes no
            // arguments.
            ControlsHelper.SafeBeginInvoke(this, UpdateSweepTimeAutoMan);
        }

        /// <summary>
        /// Update sweep time auto/manual display.
        /// </summary>
        private void UpdateSweepTimeAutoMan()
        {
            // "SweepTime" when automatic, "#SweepTime" when manual, following the same '#'
            // convention as RBW and VBW.
            if (SweepTimeAutoMan.Value)
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "SweepTime";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "#SweepTime";
            }
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        /// <summary>
        /// Sweep time display on graph changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // FFT uses the external format with an empty text, so the NaN sweep-time value is
                // never shown.
                if ((AcquisitionTech)SweepTypeUi.Value == AcquisitionTech.FFT)
                {
                    UpdateSweepTimeAnnotation(true, "Sweep FFT", double.NaN, "");
                }
                else
                {
                    // Outside FFT the numeric sweep time is shown, named "Sweep" when automatic
                    // and "#Sweep" when manual.
                    if (SweepTimeAutoMan.Value)
                    {
                        UpdateSweepTimeAnnotation(false, "Sweep", SweepTime.Value, "");
                    }
                    else
                    {
                        UpdateSweepTimeAnnotation(false, "#Sweep", SweepTime.Value, "");
                    }
                }
                // Forced refresh, so the annotation change appears at once.
                LeftGraphResult.ChpShoulderGraph.Refresh(RefreshType.Forced);
                RightGraphResult.ChpShoulderGraph.Refresh(RefreshType.Forced);
            });
        }

        /// <summary>
        /// When useExtFormat is true the graph shows sweepTimeString and ignores sweepTime;
        /// otherwise it shows sweepTime and ignores the string. Both graphs get the same name.
        /// </summary>
        private void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;

            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;

            if (useExtFormat)
            {
                LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
                RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
                RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }

        /// <summary>
        /// Generic handler for grabbing a new trace when an Acquisition parameter(s) is updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnIntegBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                UpdateIntegBW_ShoulderAttenView();
            });
        }

        private void UpdateIntegBW_ShoulderAttenView()
        {
        }

        void OnDirtyMarkerFlag_ValueChanged_ShoulderAttenView(object sender, EventArgs e)
        {
            // Dirty-marker visibility on both graphs and on the panel mirrors DirtyMarkerFlag, and
            // each of them is invalidated to repaint.
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                (LeftGraphResult.ChpShoulderGraph).DirtyMarker.Visible = DirtyMarkerFlag.Value;
                (LeftGraphResult.ChpShoulderGraph).Invalidate(false);

                (RightGraphResult.ChpShoulderGraph).DirtyMarker.Visible = DirtyMarkerFlag.Value;
                (RightGraphResult.ChpShoulderGraph).Invalidate(false);

                (this.ChpShoulderResultControl.ResultMetrics).DirtyMarker.Visible = DirtyMarkerFlag.Value;
                this.ChpShoulderResultControl.ResultMetrics.Invalidate(false);
            });
        }

        void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            // Wrapped in a MethodInvoker and queued through SafeBeginInvoke. Activate also calls
            // this handler directly.
            MethodInvoker updater = new MethodInvoker(
                delegate
                {
                    if (RefLevelOffset != null)
                    {
                        double offset = RefLevelOffset.Value;
                        LeftGraphResult.ChpShoulderGraph.RefOffset.Value = offset;
                        RightGraphResult.ChpShoulderGraph.RefOffset.Value = offset;

                        // The offset annotation is shown only for a nonzero offset. Example: 2.5
                        // dB shows it, while 0 hides it.
                        if (offset != 0)
                        {
                            LeftGraphResult.ChpShoulderGraph.RefOffset.Visible = true;
                            RightGraphResult.ChpShoulderGraph.RefOffset.Visible = true;
                        }
                        else
                        {
                            LeftGraphResult.ChpShoulderGraph.RefOffset.Visible = false;
                            RightGraphResult.ChpShoulderGraph.RefOffset.Visible = false;
                        }
                        // Immediate refresh, so the offset change appears without waiting for the
                        // next result.
                        LeftGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.Immediate);
                        RightGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.Immediate);
                    }
                });

            ControlsHelper.SafeBeginInvoke(this, updater);
        }
        void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker updater = new MethodInvoker(
                delegate
                {
                    // The unit is re-read by name instead of through AmplitudeUnit. Nothing
                    // happens if the data set has no "Y Axis Unit".
                    if (m_data.Contains("Y Axis Unit"))
                    {
                        IAmplitudeUnitParameter theUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                        // Each graph converts the unit value to its own Y unit type.
                        LeftGraphResult.ChpShoulderGraph.YUnitConversion.CurrentUnit = LeftGraphResult.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(theUnit.Value);
                        RightGraphResult.ChpShoulderGraph.YUnitConversion.CurrentUnit = RightGraphResult.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(theUnit.Value);
                        // The reference text is reformatted from "YRefValue" so that the label
                        // matches the new unit.
                        IAmplitudeParameter refParam = m_data.SafeGet<IAmplitudeParameter>("YRefValue");

                        this.LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = refParam.FormattedValue;
                        LeftGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.Immediate);

                        this.RightGraphResult.ChpShoulderGraph.YRef.FormatedString = refParam.FormattedValue;
                        RightGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.Immediate);

                    }
                });

            ControlsHelper.SafeBeginInvoke(this, updater);
        }

        #endregion
        #endregion
        #region public properties
        /// <summary>
        /// Read-only alias of LeftGraphResult.
        /// </summary>
        public ChpShoulderGraphControl LeftGraphControl
        {
            get
            {
                return LeftGraphResult;
            }
        }

        /// <summary>
        /// Read-only alias of RightGraphResult.
        /// </summary>
        public ChpShoulderGraphControl RightGraphControl
        {
            get
            {
                return RightGraphResult;
            }
        }

        /// <summary>
        /// LeftGraphWindow is 0 and RightGraphWindow is 1, matching the mapping in WindowFocus.
        /// </summary>
        public enum WindowTypeEnum
        {
            LeftGraphWindow,
            RightGraphWindow
        }

        public CMMBChpViewContainer.WindowTypeEnum WindowFocus
        {
            get
            {
                // SelectedWindow is offset by one: 1 maps to LeftGraphWindow and 2 to
                // RightGraphWindow.
                return (CMMBChpViewContainer.WindowTypeEnum)(base.SelectedWindow - 1);
            }
        }
        #endregion


        #region Properties

        #region 配置项里的参数指向成员变量
        //UsefulSignalBw参数
        public IFrequencyParameter UsefulSignalBw
        {
            // Plain accessors over m_usefulSignalBW, which InitializeDataObject assigns.
            get
            {
                return m_usefulSignalBW;
            }

            set
            {
                m_usefulSignalBW = value;
            }
        }

        public IAmplitudeUnitParameter AmplitudeUnit
        {
            get
            {
                return m_amplitudeUnit;
            }

            set
            {
                m_amplitudeUnit = value;
            }
        }

        public IImpedanceParameter Impedance
        {
            get
            {
                return m_impedance;
            }

            set
            {
                m_impedance = value;
            }
        }
        #endregion

        #region 配置项中的LRtoLR的参数指向成员变量
        #region 频谱模板风格
        //邻道功率功能的成员变量
        public ChpShoulderGraphControl LeftGraphResult
        {
            get
            {
                return m_leftGraphResult;
            }

            set
            {
                m_leftGraphResult = value;
            }
        }

        public ChpShoulderGraphControl RightGraphResult
        {
            get
            {
                return m_rightGraphResult;
            }

            set
            {
                m_rightGraphResult = value;
            }
        }

        public CMMBChpShoulderResultControl ChpShoulderResultControl
        {
            get
            {
                return m_chpShoulderResultControl;
            }

            set
            {
                m_chpShoulderResultControl = value;
            }
        }
        /// <summary>
        /// The buffer can be replaced from outside, but UpdateResults_ChpShoulderAttenView
        /// reallocates it whenever its length stops matching the incoming trace.
        /// </summary>
        public SpannedArray<float> LowerSpectrumTrace
        {
            get
            {
                return m_lowerSpectrumTrace;
            }

            set
            {
                m_lowerSpectrumTrace = value;
            }
        }

        public SpannedArray<float> UpperSpectrumTrace
        {
            get
            {
                return m_upperSpectrumTrace;
            }

            set
            {
                m_upperSpectrumTrace = value;
            }
        }

        /// <summary>
        /// Assigned in InitializeDataObject. Element 0 is the trace that
        /// UpdateResults_ChpShoulderAttenView reads.
        /// </summary>
        public SAListParameterArray<float> LeftTraceArray
        {
            get
            {
                return m_LeftTraceArray;
            }

            set
            {
                m_LeftTraceArray = value;
            }
        }

        public SAListParameterArray<float> RightTraceArray
        {
            get
            {
                return m_RightTraceArray;
            }

            set
            {
                m_RightTraceArray = value;
            }
        }

        public IDoubleParameter OverallShouAttenResult
        {
            get
            {
                return m_overallShouAttenResult;
            }

            set
            {
                m_overallShouAttenResult = value;
            }
        }

        public IDoubleParameter LowerShouAttenResult
        {
            get
            {
                return m_lowerShouAttenResult;
            }

            set
            {
                m_lowerShouAttenResult = value;
            }
        }

        public IDoubleParameter UpperShouAttenResult
        {
            get
            {
                return m_upperShouAttenResult;
            }

            set
            {
                m_upperShouAttenResult = value;
            }
        }

        public IDoubleParameter LowerMaxShouPowerResult
        {
            get
            {
                return m_lowerMaxShouPowerResult;
            }

            set
            {
                m_lowerMaxShouPowerResult = value;
            }
        }

        public IDoubleParameter LowerMaxShouFreqResult
        {
            get
            {
                return m_lowerMaxShouFreqResult;
            }

            set
            {
                m_lowerMaxShouFreqResult = value;
            }
        }

        public IDoubleParameter UpperMaxShouPowerResult
        {
            get
            {
                return m_upperMaxShouPowerResult;
            }

            set
            {
                m_upperMaxShouPowerResult = value;
            }
        }

        public IDoubleParameter UpperMaxShouFreqResult
        {
            get
            {
                return m_upperMaxShouFreqResult;
            }

            set
            {
                m_upperMaxShouFreqResult = value;
            }
        }

        public IDoubleParameter LowerEdgePowerResult
        {
            get
            {
                return m_lowerEdgePowerResult;
            }

            set
            {
                m_lowerEdgePowerResult = value;
            }
        }

        public IDoubleParameter UpperEdgePowerResult
        {
            get
            {
                return m_upperEdgePowerResult;
            }

            set
            {
                m_upperEdgePowerResult = value;
            }
        }

		/// <summary>
		/// Sets help context ids on the sweep control panel and its keys when the panel activates.
		/// Panels of any other type are ignored.
		/// </summary>
		protected override void OnSweepControlPanelActive(object sender, EventArgs e)
		{
			ChpSweepControlPanelInfo panel = sender as ChpSweepControlPanelInfo;
			if (panel != null)
			{
				panel.HelpContext = 6052;
				panel.SweepTime.HelpContext = 6023;
				panel.Pause.HelpContext = 6057;
				panel.Points.HelpContext = 6033;
			}
		}

		/// <summary>
		/// Sets help context ids on the sweep setup panel and its rules key, with the same type
		/// check.
		/// </summary>
		protected override void OnSweepSetupPanelActive(object sender, EventArgs e)
		{
			ChpSweepSetupPanelInfo panel = sender as ChpSweepSetupPanelInfo;
			if (panel != null)
			{
				panel.HelpContext = 6056;
				panel.SweepTimeRules.HelpContext = 6024;
			}
		}

		protected override void AssignHelpMapIds()
		{
		}
		#endregion
		#endregion

		#endregion

	}

}
