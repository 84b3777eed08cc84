/*
 * Shows TD-SCDMA CCDF results in three windows: a text table, the CCDF graph, and an optional slot
 * view of the RF envelope with a bar over the analysed slots. Parameters are looked up by name
 * once in the constructor and their change events drive small redraw handlers. DrawResults runs
 * under the measurement's lock and only repaints when the measurement has set its ResultsUpdated
 * flag, which it then clears. The slot-view switch rebuilds the layout, and SetSize divides the
 * client area between whichever windows that layout contains. Activate and the visibility handler
 * blank the table and resync the graph, because the change handlers fire only on later changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.Measurements.Ccdf;
using Agilent.SA.Types;
using Agilent.SA.Utils;


namespace Agilent.SA.Measurements.Ccdf
{
	/// <summary>
	/// CCDF view container for the TD-SCDMA measurement, with an optional slot view.
	/// </summary>
	public class TdscdmaCcdfViewContainer : CcdfViewContainer
	{
	    /// <summary>
	    /// Created in CreateView, so it is null until the base class has called it; SetSize checks
	    /// for that.
	    /// </summary>
	    private CcdfWaveResultControlTdscdma m_waveResult;
	    /// <summary>
	    /// Zero-based first analysed slot, 0 to 8, refreshed from the "Analysis TimeSlot" parameter
	    /// on each results update.
	    /// </summary>
	    private int m_startSlot;
	    private IIntParameter m_slotNum;
	    private SAListParameter<float> m_rfEnvelopeTrace;
	    private IListParameter m_slotStartTime;
	    private IListParameter m_slotWidthTime;
        private IBooleanParameter m_slotViewState;
        private ITimeParameter m_slotViewDspMargin;
        private ITimeParameter m_slotViewSampleTime; 

        #region constructors
        public TdscdmaCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            // Most lookups use SafeGet. SlotNum and SlotViewSampleTime use the indexer with "as",
            // so a missing or differently typed entry leaves them null rather than failing here.
            RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(NameStrings.RfEnvelopeTrace);
            SlotStartTime = m_data.SafeGet<IListParameter>(NameStrings.SlotStartTime);
            SlotWidthTime = m_data.SafeGet<IListParameter>(NameStrings.SlotWidthTime);
            SlotViewState = m_data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);
            SlotViewDspMargin = m_data.SafeGet<ITimeParameter>(NameStrings.SlotViewDspMargin);
            SlotNum = m_data[NameStrings.SlotNum] as IIntParameter;
            SlotViewSampleTime = m_data[NameStrings.SlotViewSampleTime] as ITimeParameter;

            // Only traces 1 and 2 are pushed to the graph by event; trace 0 is drawn from
            // DrawResults. Dispose unhooks exactly these two indices, so both loops must change
            // together.
            for (int i = 1; i < 3; i++)
            {
                TraceArray[i].AfterValueChanged += TraceDataValueChanged;
            }

            // These subscriptions go through EventConnectionManager, unlike the trace handlers
            // above, which Dispose removes by hand.
            EventConnectionManager.Add(DirtyFlag, DirtyFlagValueChanged);
            EventConnectionManager.Add(InfoBw, InfoBwValueChanged);
            EventConnectionManager.Add(XScalePerDiv, XScalePerDivValueChanged);
            EventConnectionManager.Add(RefTraceVisible, RefTraceVisibleValueChanged);
            EventConnectionManager.Add(GaussTraceVisible, GaussTraceVisibleValueChanged);
            EventConnectionManager.Add(SlotViewState, SlotViewStateValueChanged);
        }
        #endregion

        #region overrides for initialization
        protected override void CreateView()
	    {
	        base.CreateView();

            // The name set here is also the result name the wave control reports.
            WaveResult = new CcdfWaveResultControlTdscdma();
            WaveResult.Name = WaveResult.ResultName = "WaveResult";
	    }

        //------------------------------------------------------------------------

        protected override void UpdateLayout()
        {
            var controls = new List<Control>();
            // SlotViewState is fetched again on each layout pass. If it is absent, no layout is
            // activated at all, but SetSize still runs.
            SlotViewState = m_data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);
            if (SlotViewState != null)
            {
                if (SlotViewState.Value)
                {
                    // Each layout is built once and then found by name, so the control list is
                    // filled only on the first pass for that layout.
                    if (!FindLayout("TdsCdmaCcdfSlotViewLayout"))
                    {
                        controls.Add(CcdfTextResultControl);
                        controls.Add(CcdfGraphResultControl);
                        controls.Add(WaveResult);

                        // The roster layout holds all three windows; SetSize gives the text table
                        // the left column and stacks the graph over the wave window.
                        AddLayout("TdsCdmaCcdfSlotViewLayout", LayoutType.Roster, controls);
                    }

                    ActiveLayout("TdsCdmaCcdfSlotViewLayout", 2);
                }
                else
                {
                    if (!FindLayout("CcdfLayout"))
                    {
                        controls.Add(CcdfTextResultControl);
                        controls.Add(CcdfGraphResultControl);

                        // With the slot view off, the wave window is left out and only the table
                        // and graph sit side by side.
                        AddLayout("CcdfLayout", LayoutType.HorizontalSideBySide, controls);
                    }

                    ActiveLayout("CcdfLayout", 2);
                }
            }
            
            SetSize();
        }

        //------------------------------------------------------------------------

        protected override void SetSize()
        {
            // The text table takes 30% of the width at full height. With the slot view on, the
            // graph gets 70% of the height and the wave window the rest. For example, 1000 x 500
            // gives a table of 300 x 500, a graph of 700 x 350 and a wave window of 700 x 150.
            int Width = ViewClientSize.Width;
            int Height = ViewClientSize.Height;
            var w0 = (int)(Width * 0.30);
            var h0 = (int)(Height * 0.7);
            if (SlotViewState != null)
            {
                if (SlotViewState.Value)
                {
                    if (CcdfTextResultControl != null)
                    {
                        CcdfTextResultControl.DesiredSize = new Size(w0, Height);
                    }
                    if (CcdfGraphResultControl != null)
                    {
                        CcdfGraphResultControl.DesiredSize = new Size(Width - w0, h0);
                    }
                    if (WaveResult != null)
                    {
                        WaveResult.DesiredSize = new Size(Width - w0, Height - h0);
                    }
                }
                else
                {
                    if (CcdfTextResultControl != null)
                    {
                        CcdfTextResultControl.DesiredSize = new Size(w0, Height);
                    }
                    if (CcdfGraphResultControl != null)
                    {
                        CcdfGraphResultControl.DesiredSize = new Size(Width - w0, Height);
                    }
                }   
            }
            // SizeLayout applies the desired sizes set above, so it must run after them. It also
            // runs when SlotViewState is null, leaving the earlier sizes in place.
            SizeLayout();
        }

        //------------------------------------------------------------------------
        #endregion

        #region overrides for miscellaneous
        protected override void CreateMarkerHandler()
        {
            // The TD-SCDMA marker handler replaces the base one; DrawResults calls its
            // UpdateMarkers on every pass.
            m_markerHandler = new TdscdmaCcdfMarkerUIHandler(m_ccdfMeasurement, this);
        }

        /// <summary>
        /// The meas bar is labelled with the TD-SCDMA radio standard and added before any result
        /// window exists.
        /// </summary>
        protected override void InitializeComponent()
        {
            m_measBar = new CcdfMeasBar(Measurement, true, true,true);
            m_measBar.CellE2 = NameStringMeasBar.RadioStandard + "TD-SCDMA";
            
            this.SuspendLayout();
            this.Controls.Add(m_measBar);
            this.Name = "CcdfViewContainer";
            this.Size = new System.Drawing.Size(883, 350);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // TraceArray may be null if construction did not finish, hence the guard before
            // unhooking.
            if (disposing && TraceArray != null)
            {
                for (int i = 1; i < 3; i++)
                {
                    TraceArray[i].AfterValueChanged -= TraceDataValueChanged;
                }
            }
            base.Dispose(disposing);
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Hiding the view drops the trace buffers and blanks the table so stale results are
            // not shown when it reappears. The base class's visibility handling runs first.
            base.OnVisibleChanged(e);
            if (!Visible)
                this.ReleaseResourcesForTdsCdmaCcdf();
        }

        #endregion

        #region Local View Methods
        protected override void Activate()
	    {
            // The table is blanked to NaN and empty slot text so nothing is shown until
            // DrawResults writes new values.
            base.Activate();
            
            CcdfTextResultControl.CcdfResultWindow.AvgPowDbmValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.AvgPowPercentValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneHundredthPerValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OnePerValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneTenthPerValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneTenThousandthPerValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.OneThousandthPerValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.TenPerValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.PeakRelValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.PeakAbsValue = double.NaN;
            CcdfTextResultControl.CcdfResultWindow.TimeSlot = "";
            CcdfTextResultControl.CcdfResultWindow.TimeSlotState = "";

            WaveResult.CcdfWaveWindow.Bars.Visible = true;

            // The handlers are called directly here to push the current InfoBw, Gaussian and
            // reference settings into the graph. Their events only fire on later changes.
            InfoBwValueChanged(this, EventArgs.Empty);
            GaussTraceVisibleValueChanged(this, EventArgs.Empty);
            RefTraceVisibleValueChanged(this, EventArgs.Empty);

            CcdfGraphResultControl.CcdfGraph.DirtyMarker.Visible = true;
            // This switches the graph's InfoBw label to the external format, so the string set in
            // InfoBwValueChanged is used.
            CcdfGraphResultControl.CcdfGraph.InfoBwText.UseExternalFormat = true;
            WaveResult.CcdfWaveWindow.DirtyMarker.Visible = true;
             
            Invalidate(false);
	    }

        /// <summary>
        /// Drops the graph and wave trace buffers and blanks the table with the same values
        /// Activate uses. It is public so other code can free the view's memory.
        /// </summary>
        public void ReleaseResourcesForTdsCdmaCcdf()
        {
            m_ccdfTrace = null;
            this.CcdfGraphResultControl.CcdfGraph.Traces.ReleaseResources();
            this.WaveResult.CcdfWaveWindow.Traces.ReleaseResources();

            this.CcdfTextResultControl.CcdfResultWindow.AvgPowDbmValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.AvgPowPercentValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.OneHundredthPerValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.OnePerValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.OneTenthPerValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.OneTenThousandthPerValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.OneThousandthPerValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.TenPerValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.PeakRelValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.PeakAbsValue = double.NaN;
            this.CcdfTextResultControl.CcdfResultWindow.TimeSlot = "";
            this.CcdfTextResultControl.CcdfResultWindow.TimeSlotState = "";
        }

        #endregion

        #region Local Panel Key Processing
        protected override void ProcessViewDisplayKey()
        {
            // The display panel gets the data dictionary and this view as context, and any active
            // function selection is cleared.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CcdfViewDisplayPanelInfo), DataDictionary, this));
            ActiveFunction.SelectedObject = null;
        }

        protected override void ProcessInputOutputKey()
        {
            // The I/O panel opens with one key hidden and four greyed out.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.HIDDEN, KeyState.GREYED_OUT, KeyState.GREYED_OUT, KeyState.GREYED_OUT, KeyState.GREYED_OUT));
        }

        /// <summary>
        /// Procced Measurement setup key
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // Meas setup opens the TD-SCDMA setup panel for the CCDF measurement instead of the
            // generic one.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaMeasSetupPanelInfo), m_ccdfMeasurement));
        }

        protected override void ProcessNextWindowKey()
        {
            base.ProcessNextWindowKey();

            // When the span panel is current, its X scale-per-division key is hidden for window 1
            // and shown for every other window.
            if (PanelBase.CurrentContextInfo.GetType() == typeof(SpanPanelInfo))
            {
                var spanPanelInfo = (SpanPanelInfo)PanelBase.CurrentContextInfo;
                if (SelectedWindow == 1)
                {
                    spanPanelInfo.XScalePerDiv.Visible = false;
                }
                else
                {
                    spanPanelInfo.XScalePerDiv.Visible = true;
                }
            }
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger panel is opened with the extended panel type and three fixed flags.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, false, true));
        }
        #endregion

        protected override void DrawResults()
        {
            CcdfMeasurement ccdfMeasurement = Measurement as CcdfMeasurement;
            if (ccdfMeasurement != null)
            {

                // The lock keeps the measurement from changing results while they are copied into
                // the windows. Markers are updated on every pass, even when no new results have
                // arrived.
                lock (ccdfMeasurement.SyncRoot)
                {
                    if (ccdfMeasurement.ResultsUpdated)
                    {

                        m_measBar.DrawCounts();

                        UpdateResultsForTdcCdmaCcdf();

                        // The flag is cleared only after a full update, so the next measurement
                        // cycle triggers a redraw again.
                        ccdfMeasurement.ResultsUpdated = false;
                    }

                    m_markerHandler.UpdateMarkers();
                }
            }
        }

        public void UpdateResultsForTdcCdmaCcdf()
        {
            // StartSlot is read first because the bar code below uses it to index the slot tables.
            StartSlot = GetAnalysisTimeSlot();
            
            // For a non-empty trace, the x step is 50 divided by the point count, so the curve
            // always spans 0 to 50 on the x axis. For example, 1000 points gives a step of 0.05.
            // An empty trace turns trace 0 off instead.
            if (TraceArray[0].Value.Length != 0)
            {
                CcdfGraphResultControl.CcdfGraph.Traces[0].On = true; 
                ListValueUtil.Copy(TraceArray[0].Value, ref m_ccdfTrace);
                CcdfGraphResultControl.CcdfGraph.Traces[0].Update(0, 50.0 / m_ccdfTrace.Length, m_ccdfTrace,
                                                        m_ccdfTrace.Length, m_ccdfTrace.Length);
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

           
            // Plot the TD SCDMA slot view WaveWindow
            float pl = -100f;
            // The Y range runs from -120 up to pl. pl starts at -100 and is raised to a sample
            // plus 10 whenever a sample exceeds the current pl. For example, samples of -50 and
            // then -45 give -40, since -45 does not exceed -40.
            float pk = -120f;
            for (int i = 0; i < RfEnvelopeTrace.Value.Length; i++)
            {
                if (pl < RfEnvelopeTrace.Value[i])
                {
                    pl = RfEnvelopeTrace.Value[i] + 10;
                }
            }

            int pointCount;
            // When the analysed slots run past index 9, the full envelope is plotted over 0.01 s
            // plus the margin on both sides. Otherwise the window covers 0.005 s plus the margins.
            if (StartSlot + SlotNum.Value > 9)
            {
                pointCount = RfEnvelopeTrace.Value.Length;
                WaveResult.CcdfWaveWindow.SetUpXRange(0, 0.01 + 2 * SlotViewDspMargin.Value);
                WaveResult.CcdfWaveWindow.SetUpYRange(pk, pl);
                WaveResult.CcdfWaveWindow.Traces[0].Update(0, SlotViewSampleTime.Value, RfEnvelopeTrace.Value, pointCount, pointCount);
            }
            else
            {
                if (SlotViewSampleTime.Value > 0)
                {
                    // In the short window, the last 0.0005 s worth of samples is left off. For
                    // example, a sample time of 1e-6 drops 500 points. A zero or negative sample
                    // time keeps every point and avoids dividing by zero.
                    pointCount = RfEnvelopeTrace.Value.Length - Convert.ToInt32(0.0005 / SlotViewSampleTime.Value);
                }
                else
                {
                    pointCount = RfEnvelopeTrace.Value.Length;
                }
                WaveResult.CcdfWaveWindow.SetUpXRange(0, 0.005 + 2 * SlotViewDspMargin.Value);
                WaveResult.CcdfWaveWindow.SetUpYRange(pk, pl);
                WaveResult.CcdfWaveWindow.Traces[0].Update(0, SlotViewSampleTime.Value, RfEnvelopeTrace.Value, pointCount, pointCount);
            }

            //Display the bar chart by slot numbers
            double barPos;
            double barWidth;
            
            // The trigger source is read up to three times. For Eti, External and RfBurst5Ghz, the
            // bar covers only the start slot and is centred on it.
            if (m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Eti) ||
                m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.External) ||
                m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.RfBurst5Ghz))
            {
                barPos = (double) SlotStartTime.Value[StartSlot] + (double) SlotWidthTime.Value[StartSlot]*0.5;
                barWidth = (double) SlotWidthTime.Value[StartSlot];
            }
            else
            {
                // For other trigger sources, the bar stretches from the start of StartSlot to the
                // end of the last analysed slot, wrapped modulo 9. For example, StartSlot 2 with
                // SlotNum 3 ends at slot 4. Its width is start[4] + width[4] - start[2], and it is
                // centred at half that width after start[2].
                barPos = (double) SlotStartTime.Value[StartSlot] + ((double) SlotStartTime.Value[(StartSlot + SlotNum.Value - 1)%9]
                                  + (double) SlotWidthTime.Value[(StartSlot + SlotNum.Value - 1)%9] -
                                  (double) SlotStartTime.Value[StartSlot]) * 0.5;
                barWidth = (double) SlotStartTime.Value[(StartSlot + SlotNum.Value - 1)%9] +
                           (double) SlotWidthTime.Value[(StartSlot + SlotNum.Value - 1)%9] -
                           (double) SlotStartTime.Value[StartSlot];
            }
            // Exactly one bar is drawn, with no arrow and no limit check, and UpdateBars places it
            // at height 30.
            WaveResult.CcdfWaveWindow.Bars.Count = 1;
            WaveResult.CcdfWaveWindow.Bars[0].X = barPos;
            WaveResult.CcdfWaveWindow.Bars[0].ReferenceBw = barWidth;
            WaveResult.CcdfWaveWindow.Bars[0].Visible = true;
            WaveResult.CcdfWaveWindow.Bars[0].ArrowVisible = false;
            WaveResult.CcdfWaveWindow.Bars[0].LimitEnable = false;
            double[] ypos = new double[1];
            ypos[0] = 30;
            WaveResult.CcdfWaveWindow.Bars.UpdateBars(ypos);

            // Both graphs need a refresh and an invalidate. The table only needs an invalidate
            // because its values were set directly.
            this.CcdfGraphResultControl.CcdfGraph.Refresh(RefreshType.XyAndGraticule);
            this.CcdfGraphResultControl.CcdfGraph.Invalidate(false); 
            this.WaveResult.CcdfWaveWindow.Refresh(RefreshType.XyAndGraticule); 
            this.WaveResult.CcdfWaveWindow.Invalidate(false);
            this.CcdfTextResultControl.CcdfResultWindow.Invalidate(false);
        }
        //----------------------------

        private int GetAnalysisTimeSlot()
        {
            int timeSlot = 0;
            // Maps the enum values Ts0 to Ts8 to 0 to 8. Any other value falls back to slot 0,
            // which keeps the result a valid index into the nine-entry slot tables.
            switch ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_data.SafeGet<IEnumParameter>("Analysis TimeSlot").Value)
            {
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts0:
                    timeSlot = 0;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts1:
                    timeSlot = 1;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts2:
                    timeSlot = 2;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts3:
                    timeSlot = 3;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts4:
                    timeSlot = 4;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts5:
                    timeSlot = 5;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts6:
                    timeSlot = 6;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts7:
                    timeSlot = 7;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts8:
                    timeSlot = 8;
                    break;
                default:
                    timeSlot = 0;  
                    break;
                
            }
            return timeSlot;
        }

        #region control value changed events

        private void TraceDataValueChanged(object sender, EventArgs e)
        {
            // The redraw is posted through SafeBeginInvoke rather than run inside the parameter's
            // event.
            this.SafeBeginInvoke(() =>
            {
                // The sender tells which of traces 1 or 2 changed. Its index in TraceArray is also
                // the graph trace index, and it uses the same 0 to 50 x mapping as trace 0.
                int index = TraceArray.FindIndex(sender);

                var values = (double[]) TraceArray[index].Value.ToArray();

                CcdfGraphResultControl.CcdfGraph.Traces[index].Update(0, 50.0/values.Length, values, values.Length,
                                                                      values.Length);
                CcdfGraphResultControl.CcdfGraph.Refresh(RefreshType.XyAndGraticule);
            });
        }

        private void DirtyFlagValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // The one dirty flag drives the marker on all three windows, including the wave
                // window even when it is not in the active layout.
                CcdfGraphResultControl.CcdfGraph.DirtyMarker.Visible = DirtyFlag.Value;
                CcdfGraphResultControl.CcdfGraph.Invalidate(false); 
                WaveResult.CcdfWaveWindow.DirtyMarker.Visible = DirtyFlag.Value;
                WaveResult.CcdfWaveWindow.Invalidate(false);

                CcdfTextResultControl.CcdfResultWindow.DirtyMarker.Visible = DirtyFlag.Value;
                CcdfTextResultControl.CcdfResultWindow.Invalidate(false);
            });
        } 

        private void InfoBwValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {                
                // The text comes from the parameter's formatted value; Activate has set the label
                // to use this external string.
                CcdfGraphResultControl.CcdfGraph.InfoBwText.FormatedString = (InfoBw).FormattedValue;
                CcdfGraphResultControl.CcdfGraph.Refresh(RefreshType.Info);
            });
        }
        
        private void RefTraceVisibleValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // Graph trace 2 and the reference label are both switched by RefTraceVisible. The
                // trace needs an XY refresh and the label an info refresh.
                CcdfGraphResultControl.CcdfGraph.Traces[2].On = RefTraceVisible.Value; 
                CcdfGraphResultControl.CcdfGraph.Refresh(RefreshType.XyAndGraticule); 

                CcdfGraphResultControl.CcdfGraph.ReferenceText.Visible = RefTraceVisible.Value;
                CcdfGraphResultControl.CcdfGraph.Refresh(RefreshType.Info);
            });
        }

        private void GaussTraceVisibleValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // Graph trace 1 and the Gaussian label follow GaussTraceVisible, refreshed the
                // same way as the reference trace.
                CcdfGraphResultControl.CcdfGraph.Traces[1].On = GaussTraceVisible.Value; 
                CcdfGraphResultControl.m_ccdfGraph.Refresh(RefreshType.XyAndGraticule); 

                CcdfGraphResultControl.m_ccdfGraph.GaussianText.Visible = GaussTraceVisible.Value; 
                CcdfGraphResultControl.m_ccdfGraph.Refresh(RefreshType.Info); 
            });
        }

        private void XScalePerDivValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // The graph shows ten divisions, so the x range is ten times the per-division
                // value. For example, 2 per division gives 0 to 20, and the right-hand label shows
                // 20.
                double range = (XScalePerDiv.Value) * 10;
                CcdfGraphResultControl.CcdfGraph.SetUpXRange(0, range);
                CcdfGraphResultControl.CcdfGraph.XRightText.Value = range;
                CcdfGraphResultControl.CcdfGraph.Invalidate(false);
            });
        }

        private void SlotViewStateValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // The layout is rebuilt first so the wave window exists in the new layout. The
                // dirty markers are then reapplied across all windows.
                UpdateLayout();
                DirtyFlagValueChanged(sender, e);
            });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by CreateView; the setter allows it to be replaced, which SetSize and the handlers
        /// will then use.
        /// </summary>
        public CcdfWaveResultControlTdscdma WaveResult
        {
            get { return m_waveResult; }
            set { m_waveResult = value; }
        }

        public int StartSlot
        {
            get { return m_startSlot; }
            set { m_startSlot = value; }
        }

        /// <summary>
        /// Number of consecutive slots covered by the bar and by the choice of plot window, counted
        /// from StartSlot.
        /// </summary>
        public IIntParameter SlotNum
        {
            get { return m_slotNum; }
            set { m_slotNum = value; }
        }

        public SAListParameter<float> RfEnvelopeTrace
        {
            get { return m_rfEnvelopeTrace; }
            set { m_rfEnvelopeTrace = value; }
        }

        /// <summary>
        /// Per-slot start times. Along with SlotWidthTime, it is indexed by slot 0 to 8 when the
        /// bar is placed.
        /// </summary>
        public IListParameter SlotStartTime
        {
            get { return m_slotStartTime; }
            set { m_slotStartTime = value; }
        }

        public IListParameter SlotWidthTime
        {
            get { return m_slotWidthTime; }
            set { m_slotWidthTime = value; }
        }

        public IBooleanParameter SlotViewState
        {
            get { return m_slotViewState; }
            set { m_slotViewState = value; }
        }

        /// <summary>
        /// Margin added on both sides of the slot-view x range.
        /// </summary>
        public ITimeParameter SlotViewDspMargin
        {
            get { return m_slotViewDspMargin; }
            set { m_slotViewDspMargin = value; }
        }

        /// <summary>
        /// Spacing between envelope samples, used as the wave trace's x step and to count the
        /// points trimmed from the short window.
        /// </summary>
        public ITimeParameter SlotViewSampleTime
        {
            get { return m_slotViewSampleTime; }
            set { m_slotViewSampleTime = value; }
        }

        #endregion
	}
}
