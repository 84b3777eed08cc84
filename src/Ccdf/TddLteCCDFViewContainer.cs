/*
 * Shows the TDD LTE CCDF measurement as a text result table, a CCDF graph and, in slot view, a
 * time-domain envelope window. The constructor binds measurement parameters from the data
 * dictionary and subscribes handlers that redraw parts of the view when a parameter changes. Slot
 * view state chooses between a three-window layout and a two-window layout, and SetSize divides
 * the client area to match. DrawResults runs under the measurement's SyncRoot lock and pushes a
 * new result set into the three windows only when the measurement flags it as updated. Hiding the
 * view releases trace buffers and blanks the numbers, and Activate blanks them again before new
 * results arrive.
 */
#region Using directives

using Agilent.SA.Graph;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.MeasEngine;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using System;
using System.Collections.Generic;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Types;
                 
#endregion

namespace Agilent.SA.Measurements.Ccdf
{
    /// <summary>
    /// Summary description for TddLteCcdfViewContainer.
    /// </summary>
    public class TddLteCcdfViewContainer : CcdfViewContainer
    {
        /// <summary>
        /// Envelope window built in CreateView; Activate, ReleaseResourcesForTddLteCcdf and the
        /// dirty-flag handler use it without a null check, so CreateView must run before them.
        /// </summary>
        private CcdfWaveResultControlTddlte m_WaveResult;
        private IEnumParameter m_analysisSlot;
        private IIntParameter m_measureInterval;
        private ITimeParameter m_measInterval;
        private ITimeParameter m_measOffset;
        /// <summary>
        /// Envelope samples drawn in the wave window; their maximum also sets the top of its Y
        /// range.
        /// </summary>
        private SAListParameter<float> m_RfEnvelopeTrace;
        /// <summary>
        /// Read in the constructor and again on every UpdateLayout; when it is null, neither the
        /// layout nor the control sizes change.
        /// </summary>
        private IBooleanParameter m_slotViewState;
        private ITimeParameter m_slotViewDspMargin;
        private ITimeParameter m_slotViewSampleTime;
        /// <summary>
        /// Passed to Bars.UpdateBars and holds one value, the same count as the single bar that
        /// UpdateResultsForTddLteCcdf configures.
        /// </summary>
        private double[] power = { 30.0 };

        public TddLteCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(NameStrings.RfEnvelopeTrace);
            SlotViewState = m_data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);
            SlotViewDspMargin = m_data.SafeGet<ITimeParameter>(NameStrings.SlotViewDspMargin);
            MeasInterval = m_data.SafeGet<ITimeParameter>(NameStrings.MeasInterval);
            MeasOffset = m_data.SafeGet<ITimeParameter>("LTETDD_CCDF_Meas_Meas Offset");
            SlotViewSampleTime = m_data.SafeGet<ITimeParameter>(NameStrings.SlotViewSampleTime);
            m_analysisSlot = m_data.SafeGet<IEnumParameter>("AnalysisSlot");
            m_measureInterval = m_data.SafeGet<IIntParameter>("LTEPowerMeasureInterval");

            // Only traces 1 and 2 get live-update handlers, and the graph draws each at its own
            // index; trace 0 is drawn from DrawResults. Dispose detaches the same two indexes.
            for (int i = 1; i < 3; i++)
            {
                TraceArray[i].AfterValueChanged += new EventHandler(TraceData_ValueChanged);
            }

            // Adding the slot-view handler here lets a change of SlotViewState rebuild the layout
            // while the view is running.
            EventConnectionManager.Add(DirtyFlag, new EventHandler(m_dirtyFlag_ValueChanged));
            EventConnectionManager.Add(InfoBw, new EventHandler(m_infoBw_ValueChanged));
            EventConnectionManager.Add(XScalePerDiv, new EventHandler(m_xScalePerDiv_ValueChanged));
            EventConnectionManager.Add(RefTraceVisible, new EventHandler(m_refTraceVisible_ValueChanged));
            EventConnectionManager.Add(GaussTraceVisible, new EventHandler(m_gaussTraceVisible_ValueChanged));
            EventConnectionManager.Add(SlotViewState, new EventHandler(m_slotViewState_ValueChanged));
        }

        protected override void CreateView()
        {
            base.CreateView();
            // The envelope control is created whatever the slot view state is, so the handlers can
            // use it before the slot layout has ever been shown.
            WaveResult = new CcdfWaveResultControlTddlte();
            WaveResult.Name = WaveResult.ResultName = "WaveResult";
        }

        /// <summary>
        /// Layouts are built once and cached by name: the control list is filled only if FindLayout
        /// reports no layout of that name, and the layout is activated either way. Switching modes
        /// reuses the cached layout without rebuilding it.
        /// </summary>
        protected override void UpdateLayout()
        {
            List<Control> myControls = new List<Control>();
            // Fetched again here so the branch reads the current parameter instead of the
            // reference taken in the constructor.
            SlotViewState = m_data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);

            if (SlotViewState != null)
            {

                bool SlotViewST = false;
                SlotViewST = SlotViewState.Value;
                if (SlotViewST)
                {

                    if (FindLayout("TdsCdmaCcdfSlotViewLayout") == false)
                    {
                        // add the controls/results 

                        //Adding cCDF trace and data view in slot view mode
                        myControls.Add(CcdfTextResultControl);
                        // In slot view the envelope control joins the text and graph controls,
                        // giving three windows.
                        myControls.Add(CcdfGraphResultControl);
                        myControls.Add(WaveResult);

                        // this part define the new layout of CCDF screen
                        AddLayout("TdsCdmaCcdfSlotViewLayout", LayoutType.TopRight, myControls);


                    }
                    ActiveLayout("TdsCdmaCcdfSlotViewLayout", DisplayLayout.Transition.ImmediateCut);
                }
                else
                {
                    if (FindLayout("CcdfLayout") == false)
                    {
                        // add the controls/results 
                        myControls.Add(CcdfTextResultControl);
                        // Without slot view only the text table and the graph are shown, and the
                        // envelope control is left out of the layout.
                        myControls.Add(CcdfGraphResultControl);

                        AddLayout("CcdfLayout", LayoutType.TwoHorizontal, myControls);
                    }
                    ActiveLayout("CcdfLayout", DisplayLayout.Transition.ImmediateCut);
                } //set the new size
            }
            // Called even when SlotViewState is null, so SizeLayout still runs with the sizes as
            // they were.
            SetSize();
        }

        /// <summary>
        /// Text gets 30% of the width and full height; the rest of the width is shared by graph and
        /// envelope. Example 1000x500: text 300x500, slot view graph 700x350 and envelope 700x150;
        /// otherwise graph 700x500.
        /// </summary>
        protected override void SetSize()
        {
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;
            // Casting to int truncates, so the graph and envelope widths (width minus cf_width)
            // absorb any rounding.
            int cf_width = (int)(width * 0.3);
            int cf_height = (int)(height * 0.7);


            if (SlotViewState != null)
            {
                if (SlotViewState.Value == true)
                {

                    if (CcdfTextResultControl != null)
                    {
                        this.CcdfTextResultControl.DesiredSize = new System.Drawing.Size(cf_width, height);

                    }
                    if (CcdfGraphResultControl != null)
                    {
                        this.CcdfGraphResultControl.DesiredSize = new System.Drawing.Size(width - cf_width, cf_height);
                    }
                    if (WaveResult != null)
                    {
                        WaveResult.DesiredSize = new System.Drawing.Size(width - cf_width, height - cf_height);
                    }

                }
                else
                {
                    if (CcdfTextResultControl != null)
                    {
                        this.CcdfTextResultControl.DesiredSize = new System.Drawing.Size(cf_width, height);
                    }
                    if (CcdfGraphResultControl != null)
                    {
                        this.CcdfGraphResultControl.DesiredSize = new System.Drawing.Size(width - cf_width, height);
                    }
                }
            }
            // Applies the DesiredSize values set above to the active layout.
            SizeLayout();
        }

        protected override void CreateMarkerHandler()
        {
            // DrawResults calls UpdateMarkers on this handler on every pass, so it must exist
            // before the first draw.
            m_markerHandler = new TddLteCcdfMarkerUIHandler(m_ccdfMeasurement, this);
        }

        protected override void CreateSoftPanels()
        {
            base.CreateSoftPanels();
        }

        protected override void ProcessTriggerKey()
        {
            // The three true flags are passed unchanged to the activation info for the extended
            // trigger panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, true, true));
        }

        /// <summary>
        /// The measurement bar is the only child added here; DrawResults later calls DrawCounts on
        /// it. Layout is suspended while it is added and resumed without forcing an immediate
        /// layout pass.
        /// </summary>
        protected override void InitializeComponent()
        {
            m_measBar = new CcdfMeasBarLteTdd(this.Measurement);
            this.SuspendLayout();
            this.Controls.Add(m_measBar);

            this.Name = "CcdfViewContainer";
            this.Size = new System.Drawing.Size(883, 350);
            this.ResumeLayout(false);
        }


        protected override void Dispose(bool disposing)
        {
            // Removing a newly constructed delegate works because delegates compare equal by
            // target and method, so this undoes the constructor subscriptions for traces 1 and 2.
            if (disposing && TraceArray != null)
            {
                for (int i = 1; i < 3; i++)
                {
                    TraceArray[i].AfterValueChanged -= new EventHandler(TraceData_ValueChanged);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Activates the view when the measurement has been put in control
        /// </summary>
        protected override void Activate()
        {
            // NaN blanks every numeric field, so no value from an earlier run shows until
            // DrawResults writes the next result set.
            base.Activate();
            // In order to blank the results before start displaying
            CcdfTextResultControl.CcdfResultWindow.AvgPowDbmValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.AvgPowPercentValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneHundredthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OnePerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneTenthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneTenThousandthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneThousandthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.TenPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.PeakRelValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.PeakAbsValue = Double.NaN;

            // Time slot text is cleared as well; nothing in this view fills it again.
            CcdfTextResultControl.CcdfResultWindow.TimeSlot = "";
            CcdfTextResultControl.CcdfResultWindow.TimeSlotState = "";

            WaveResult.CcdfWaveWindow.Bars.Visible = true;

            // Calling the handlers directly applies the current bandwidth text and trace
            // visibility without waiting for a parameter change.
            m_infoBw_ValueChanged(this, EventArgs.Empty);
            m_gaussTraceVisible_ValueChanged(this, EventArgs.Empty);
            m_refTraceVisible_ValueChanged(this, EventArgs.Empty);

            // Dirty markers start visible on the graph and the envelope window;
            // m_dirtyFlag_ValueChanged later sets them from DirtyFlag.
            CcdfGraphResultControl.CcdfGraph.DirtyMarker.Visible = true; ;
            CcdfGraphResultControl.CcdfGraph.InfoBwText.UseExternalFormat = true;
            WaveResult.CcdfWaveWindow.DirtyMarker.Visible = true;
            Invalidate(false);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Resources are released only when the view is hidden; on becoming visible again,
            // Activate blanks the values and the next DrawResults refills them.
            if (!Visible)
            {
                ReleaseResourcesForTddLteCcdf();
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Drops the reference to the copied CCDF trace and frees both windows' trace resources.
        /// The next UpdateResultsForTddLteCcdf copies the trace again.
        /// </summary>
        public void ReleaseResourcesForTddLteCcdf()
        {
            // release trace references
            m_ccdfTrace = null;

            // release subcontrol resources
            CcdfGraphResultControl.CcdfGraph.Traces.ReleaseResources();
            WaveResult.CcdfWaveWindow.Traces.ReleaseResources();
            CcdfTextResultControl.CcdfResultWindow.AvgPowDbmValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.AvgPowPercentValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneHundredthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OnePerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneTenthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneTenThousandthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneThousandthPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.TenPerValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.PeakRelValue = Double.NaN;
            CcdfTextResultControl.CcdfResultWindow.PeakAbsValue = Double.NaN;
        }

        #region Hard- and Soft Key functions

        /// <summary>
        /// Performs the NextWindow key function.  This is invoked on NextWindow
        /// key-press semantics to set focus to the next visible window in the
        /// window layout.
        /// </summary>
        protected override void ProcessNextWindowKey()
        {
            // The base call moves focus first, so SelectedWindow already holds the new window when
            // the span panel is adjusted.
            base.ProcessNextWindowKey();

            // Hide Span only on cCDF Panel
            if (PanelBase.CurrentContextInfo.GetType() == typeof(SpanPanelInfo))
            {
                // Window index 1 hides the X scale per division key; every other window shows it
                // again, so the key follows focus.
                if (this.SelectedWindow == 1)
                {
                    ((SpanPanelInfo)PanelBase.CurrentContextInfo).XScalePerDiv.Visible = false;
                }
                else
                {
                    ((SpanPanelInfo)PanelBase.CurrentContextInfo).XScalePerDiv.Visible = true;
                }
            }
        }

        /// <summary>
        /// Processes a View-Display key-press and performs the associated
        /// function.  A derived class may override this method to return an
        /// alternative view-display panel, or prevent this view from being displayed.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            // Opens the CCDF view-display panel for this view and its data dictionary, then clears
            // the active function selection.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CcdfViewDisplayPanelInfo), DataDictionary, this));
            ActiveFunction.SelectedObject = null;
        }

        #endregion

        /// <summary>
        /// If the view holds something other than a CcdfMeasurement nothing is drawn. The lock
        /// keeps a new result set from being written while this one is read.
        /// </summary>
        protected override void DrawResults()
        {
            CcdfMeasurement measurement = Measurement as CcdfMeasurement;
            if (measurement == null)
            {
                return;
            }
            lock (measurement.SyncRoot)
            {
                // Clearing the flag after drawing means each result set is drawn once; markers are
                // still updated on every call.
                if (measurement.ResultsUpdated)
                {
                    this.m_measBar.DrawCounts();
                    UpdateResultsForTddLteCcdf();
                    measurement.ResultsUpdated = false;
                }
                m_markerHandler.UpdateMarkers();
            }
        }

        /// <summary>
        /// Fills all three windows from the current result parameters. Callers hold the measurement
        /// lock, as DrawResults does.
        /// </summary>
        public void UpdateResultsForTddLteCcdf()
        {
            // An empty CCDF trace switches graph trace 0 off rather than drawing zero points.
            if (TraceArray[0].Value.Length != 0)
            {
                CcdfGraphResultControl.CcdfGraph.Traces[0].On = true;
                // The copy goes into the m_ccdfTrace field passed by ref, so its length is read
                // only after the call.
                ListValueUtil.Copy(TraceArray[0].Value, ref m_ccdfTrace);
                // An X step of 50 divided by the point count spreads the trace over X from 0 to
                // 50; 500 points give a step of 0.1.
                CcdfGraphResultControl.CcdfGraph.Traces[0].Update(0, 50.0 / m_ccdfTrace.Length, m_ccdfTrace, m_ccdfTrace.Length, m_ccdfTrace.Length);
            }
            else
            {
                CcdfGraphResultControl.CcdfGraph.Traces[0].On = false;
            }
            CcdfTextResultControl.CcdfResultWindow.AvgPowDbmValue = AvgPowDbmValue.Value;
            CcdfTextResultControl.CcdfResultWindow.AvgPowPercentValue = AvgPowDbmPercent.Value;
            CcdfTextResultControl.CcdfResultWindow.OneHundredthPerValue = OneHundredthPerValue.Value;
            CcdfTextResultControl.CcdfResultWindow.OnePerValue = OnePerValue.Value;
            CcdfTextResultControl.CcdfResultWindow.OneTenthPerValue = OneTenthPerValue.Value;
            CcdfTextResultControl.CcdfResultWindow.OneTenThousandthPerValue = TenThousandthPerValue.Value;
            CcdfTextResultControl.CcdfResultWindow.OneThousandthPerValue = OneThousandthPerValue.Value;
            CcdfTextResultControl.CcdfResultWindow.TenPerValue = TenPerValue.Value;
            CcdfTextResultControl.CcdfResultWindow.PeakRelValue = PeakRelValue.Value;
            CcdfTextResultControl.CcdfResultWindow.PeakAbsValue = PeakAbsValue.Value;

            // upper starts at -100 and is lifted to sample plus 10 each time a sample exceeds it,
            // so it ends at or above every sample. Samples -50 then -45 give -40 and leave it
            // there, since -45 does not exceed -40. With no samples, or all at or below -100, it
            // stays -100. The lower bound is fixed at -120.
            float upper = -100;
            float lower = -120;
            int maxType;
            for (int i = 0; i < RfEnvelopeTrace.Value.Length; i++)
            {
                if (upper < RfEnvelopeTrace.Value[i])
                {
                    upper = RfEnvelopeTrace.Value[i] + 10;
                }
            }

            maxType = RfEnvelopeTrace.Value.Length;

            // The X range is 0.020 plus the display margin on both sides; a margin of 0.001 gives
            // 0 to 0.022.
            WaveResult.CcdfWaveWindow.SetUpXRange(0, 0.020 + 2 * SlotViewDspMargin.Value);
            WaveResult.CcdfWaveWindow.SetUpYRange(lower, upper);
            // Sample spacing comes from SlotViewSampleTime, and the whole trace length is used as
            // both counts.
            WaveResult.CcdfWaveWindow.Traces[0].Update(0, SlotViewSampleTime.Value, RfEnvelopeTrace.Value, maxType, maxType);

            double measCenter;
            double measWidth;
            // Both branches give the same result: the bar is centred half an interval past the
            // offset. Offset 0.001 and interval 0.010 give a centre of 0.006 and a width of 0.010,
            // spanning 0.001 to 0.011.
            if ((m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.LvlExt)) ||
                (m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.LvlVideo)) ||
                (m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.LvlRf)))
            {
                measCenter = MeasOffset.Value + (MeasInterval.Value * 0.5);
                measWidth = MeasInterval.Value;
            }
            else
            {
                measCenter = MeasOffset.Value + (MeasInterval.Value * 0.5);
                measWidth = MeasInterval.Value;
            }

            // One bar marks the measured interval; arrow and limit display are turned off before
            // the bar values are applied.
            WaveResult.CcdfWaveWindow.Bars.Count = 1;
            WaveResult.CcdfWaveWindow.Bars[0].X = measCenter;
            WaveResult.CcdfWaveWindow.Bars[0].ReferenceBw = measWidth;
            WaveResult.CcdfWaveWindow.Bars[0].Visible = true;
            WaveResult.CcdfWaveWindow.Bars[0].ArrowVisible = false;
            WaveResult.CcdfWaveWindow.Bars[0].LimitEnable = false;
            WaveResult.CcdfWaveWindow.Bars.UpdateBars(power);

            // Each window is refreshed and then invalidated so that it repaints with the new data.
            CcdfGraphResultControl.CcdfGraph.Refresh(DrawEngine.RefreshType.Normal);
            CcdfGraphResultControl.CcdfGraph.Invalidate(false);
            WaveResult.CcdfWaveWindow.Refresh(DrawEngine.RefreshType.Normal);
            WaveResult.CcdfWaveWindow.Invalidate(false);
            CcdfTextResultControl.CcdfResultWindow.Invalidate(false);
        }

        #region ValueChanged Handlers - keep as next regions

        /// <summary>
        /// FindIndex maps the sender back to its trace index, and that index selects the graph
        /// trace to update, so trace and graph slot stay paired. The step is 50 divided by the
        /// length, as for trace 0.
        /// </summary>
        private void TraceData_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                int traceIndex = TraceArray.FindIndex(sender);
                double[] trace = TraceArray[traceIndex].Value.ToArray();

                CcdfGraphResultControl.CcdfGraph.Traces[traceIndex].Update(0, 50.0 / trace.Length, trace, trace.Length, trace.Length);
                CcdfGraphResultControl.CcdfGraph.Refresh(DrawEngine.RefreshType.Normal);
            });
        }

        /// <summary>
        /// Graph trace 2 and the reference text share RefTraceVisible. The Normal refresh redraws
        /// the curve, and the Final refresh follows the change to the reference text.
        /// </summary>
        private void m_refTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // this call will update the curve and the limit line
                CcdfGraphResultControl.CcdfGraph.Traces[2].On = RefTraceVisible.Value;
                CcdfGraphResultControl.CcdfGraph.Refresh(DrawEngine.RefreshType.Normal);
                CcdfGraphResultControl.CcdfGraph.ReferenceText.Visible = RefTraceVisible.Value;
                CcdfGraphResultControl.CcdfGraph.Refresh(DrawEngine.RefreshType.Final);
            });
        }

        /// <summary>
        /// Graph trace 1 and the Gaussian text share GaussTraceVisible, refreshed in the same
        /// Normal then Final order as the reference trace.
        /// </summary>
        private void m_gaussTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // call will update the limit line
                CcdfGraphResultControl.CcdfGraph.Traces[1].On = GaussTraceVisible.Value;
                CcdfGraphResultControl.m_ccdfGraph.Refresh(DrawEngine.RefreshType.Normal);
                CcdfGraphResultControl.m_ccdfGraph.GaussianText.Visible = GaussTraceVisible.Value;
                CcdfGraphResultControl.m_ccdfGraph.Refresh(DrawEngine.RefreshType.Final);              
            });
        }

        /// <summary>
        /// The formatted bandwidth string goes straight into the graph; Activate sets
        /// UseExternalFormat so this text is shown as given.
        /// </summary>
        private void m_infoBw_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                CcdfGraphResultControl.CcdfGraph.InfoBwText.FormatedString = InfoBw.FormattedValue;
                CcdfGraphResultControl.CcdfGraph.Refresh(DrawEngine.RefreshType.Final);
            });
        }

        private void m_xScalePerDiv_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Ten divisions span the X axis: a value of 2 per division gives a range of 0 to
                // 20, and that end value is also written to the right-hand label.
                double xrange = XScalePerDiv.Value * 10;
                CcdfGraphResultControl.CcdfGraph.SetUpXRange(0, xrange);
                CcdfGraphResultControl.CcdfGraph.XRightText.Value = xrange;
                CcdfGraphResultControl.CcdfGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// One flag drives the dirty marker in all three windows, and each window is invalidated to
        /// repaint it.
        /// </summary>
        private void m_dirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                CcdfGraphResultControl.CcdfGraph.DirtyMarker.Visible = DirtyFlag.Value;
                CcdfGraphResultControl.CcdfGraph.Invalidate(false);
                WaveResult.CcdfWaveWindow.DirtyMarker.Visible = DirtyFlag.Value;
                WaveResult.CcdfWaveWindow.Invalidate(false);
                CcdfTextResultControl.CcdfResultWindow.DirtyMarker.Visible = DirtyFlag.Value;
                CcdfTextResultControl.CcdfResultWindow.Invalidate(false);
            });
        }

        /// <summary>
        /// Event handler for the SlotView parameter change so that we
        /// can switch between modes.
        /// </summary>
        private void m_slotViewState_ValueChanged(object sender, EventArgs e)
        {
            // After the layout switch the dirty flag is applied again, so the windows of the new
            // layout show the current flag.
            this.SafeBeginInvoke(delegate
            {
                UpdateLayout();
                m_dirtyFlag_ValueChanged(sender, e);
            });
        }

        #endregion

        #region private TddLteCcdfViewContainer members

        /// <summary>
        /// Holds the envelope control that CreateView makes; the layout code and all handlers that
        /// touch the envelope window read it.
        /// </summary>
        public CcdfWaveResultControlTddlte WaveResult
        {
            get { return m_WaveResult; }
            set { m_WaveResult = value; }
        }

        /// <summary>
        /// Length of the measured interval; it sets both the width of the marked bar and the offset
        /// to its centre.
        /// </summary>
        public ITimeParameter MeasInterval
        {
            get { return m_measInterval; }
            set { m_measInterval = value; }
        }

        /// <summary>
        /// Start of the measured interval, bound in the constructor by its literal dictionary name.
        /// </summary>
        public ITimeParameter MeasOffset
        {
            get { return m_measOffset; }
            set { m_measOffset = value; }
        }

        public SAListParameter<float> RfEnvelopeTrace
        {
            get { return m_RfEnvelopeTrace; }
            set { m_RfEnvelopeTrace = value; }
        }

        /// <summary>
        /// Assigned in the constructor and reassigned on each UpdateLayout, so it may be null if
        /// the dictionary has no such parameter.
        /// </summary>
        public IBooleanParameter SlotViewState
        {
            get { return m_slotViewState; }
            set { m_slotViewState = value; }
        }

        /// <summary>
        /// Added on both sides of the fixed window length to give the envelope X range.
        /// </summary>
        public ITimeParameter SlotViewDspMargin
        {
            get { return m_slotViewDspMargin; }
            set { m_slotViewDspMargin = value; }
        }

        public ITimeParameter SlotViewSampleTime
        {
            get { return m_slotViewSampleTime; }
            set { m_slotViewSampleTime = value; }
        }

        #endregion

    }
}
