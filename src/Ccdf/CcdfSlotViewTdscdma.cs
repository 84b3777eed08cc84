/*
 * Shows TD-SCDMA CCDF results in three panes: a CCDF graph on the right, a table of statistics on
 * the left, and a time-domain envelope with a slot bar at the bottom. The measurement constructor
 * looks up every parameter it needs once, from the measurement's data dictionary. It then hooks
 * change events so that trace, label, scale, dirty-marker and slot-view changes reach the panes
 * through ControlsHelper.SafeBeginInvoke. Activate clears the table and brings the labels up to
 * date. UpdateResults then pushes a full result set into all three panes, and ReleaseResources
 * clears them again. Dispose unhooks the trace events that the constructor added directly.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.HardwareInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.Common.MemoryManager;
// ----------------------------------------------------
using Keysight.SA.Data;
using Keysight.SA.Measurements.Data;
using Keysight.Ccl.Api.UI;
using Agilent.TMFramework.MeasApplication.DataDictionary;
using Keysight.SA.UI.Toolkit.TMControls;
using Keysight.SA.UI.Toolkit.TMControls.Graph;


namespace Agilent.SA.Measurements.Ccdf
{
    /// <summary>
    /// A three-pane result view: the graph is RightResult, the statistics text is LeftResult and
    /// the envelope waveform is BottomResult, all filled to their pane.
    /// </summary>
    public class CcdfSlotViewTdscdma : ExpandedDualVerticalResultView
    {
        /// <summary>
        /// Created only by the measurement constructor, so this and the other control fields stay
        /// null when the parameterless constructor is used.
        /// </summary>
        private CcdfGraphResultControl m_graphResult;
        private CcdfTextResultControl m_textResult;
        private CcdfWaveResultControlTdscdma m_waveResult;
        private CcdfMeasurement m_ccdfMeasurement;
        private IDataDictionary m_data;
        /// <summary>
        /// Float copy of result trace 0. UpdateResults fills it through a ref argument of
        /// ListValueUtil.Copy, and ReleaseResources drops it.
        /// </summary>
        private SpannedArray<float> m_ccdfTrace;
        private IFrequencyParameter m_infoBw;
        private IRelativeAmplitudeParameter m_xScalePerDiv;
        private IBooleanParameter m_dirtyFlag;
        private IBooleanParameter m_refTraceVisible;
        private IBooleanParameter m_gaussTraceVisible;
        /// <summary>
        /// Result traces indexed alongside the graph traces. Index 0 is read in UpdateResults,
        /// while indices 1 and 2 are pushed through TraceDataValueChanged.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IAmplitudeParameter m_avgPowDbmValue;
        private IDoubleParameter m_avgPowDbmPercent;
        private IDoubleParameter m_oneHundredthPerValue;
        private IDoubleParameter m_onePerValue;
        private IDoubleParameter m_oneTenthPerValue;
        private IDoubleParameter m_tenThousandthPerValue;
        private IDoubleParameter m_oneThousandthPerValue;
        private IDoubleParameter m_peakAbsValue;
        private IDoubleParameter m_peakRelValue;
        private IDoubleParameter m_tenPerValue;
        /// <summary>
        /// Analysis slot index from 0 to 8, refreshed by GetAnalysisTimeSlot at the start of each
        /// UpdateResults call. It indexes the slot start and width lists.
        /// </summary>
        private int m_startSlot;
        private IIntParameter m_slotNum;
        private SAListParameter<float> m_rfEnvelopeTrace;
        private IListParameter m_slotStartTime;
        private IListParameter m_slotWidthTime;
        private IBooleanParameter m_slotViewState;
        private ITimeParameter m_slotViewDspMargin;
        private ITimeParameter m_slotViewSampleTime;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Returns null if the view was built with the parameterless constructor.
        /// </summary>
        public CcdfGraphResultControl CcdfGraphResultControl
        {
            get
            {
                return this.m_graphResult;
            }
        }

        /// <summary>
        /// Builds only the component container; no child controls, parameters or event hooks are
        /// set up.
        /// </summary>
        public CcdfSlotViewTdscdma()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws InvalidCastException if theMeas is not a CcdfMeasurement. The child
        /// controls must exist before they are assigned to the panes, and the parameters must be
        /// fetched before the event hooks below use them.
        /// </summary>
        public CcdfSlotViewTdscdma(IMeasurement theMeas,
                             EventConnectionManager manager)
        {
            InitializeComponent();

            // The current custom data:
            this.m_ccdfMeasurement = (CcdfMeasurement)theMeas;
            IDataContainer container = m_ccdfMeasurement;
            this.m_data = container.DataDictionary;
            this.m_graphResult = new CcdfGraphResultControl();
            this.m_textResult = new CcdfTextResultControl(this.m_data); 
            this.m_waveResult = new CcdfWaveResultControlTdscdma();
            this.m_graphResult.Dock = DockStyle.Fill;
            this.m_textResult.Dock = DockStyle.Fill;
            this.m_waveResult.Dock = DockStyle.Fill;
            RightResult = this.m_graphResult;
            LeftResult = this.m_textResult;
            this.BottomResult = this.m_waveResult;
            this.m_infoBw = m_data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw);
            this.m_xScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
            this.m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            this.m_refTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.RefTraceVisible);
			this.m_gaussTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.GaussTraceVisible);
            this.m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            this.m_avgPowDbmValue = m_data.SafeGet<IAmplitudeParameter>(NameStrings.AveragePowDbm);
			this.m_avgPowDbmPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.AveragePowPercent);
			this.m_oneHundredthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneHundredthPerValue);
			this.m_onePerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OnePerValue);
			this.m_oneTenthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneTenthPerValue);
			this.m_tenThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenThousandthPerValue);
			this.m_oneThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneThousandthPerValue);
            this.m_peakAbsValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakAbsValue);
			this.m_peakRelValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakRelValue);
			this.m_tenPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenPerValue);
            this.m_rfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(NameStrings.RfEnvelopeTrace);
            this.m_slotStartTime = m_data.SafeGet<IListParameter>(NameStrings.SlotStartTime);
            this.m_slotWidthTime = m_data.SafeGet<IListParameter>(NameStrings.SlotWidthTime);
            this.m_slotViewState = m_data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);
            this.m_slotViewDspMargin = m_data.SafeGet<ITimeParameter>(NameStrings.SlotViewDspMargin);
            // Unlike the SafeGet calls above, these two use the indexer with as, which gives null
            // if the entry is not of the requested type.
            this.m_slotNum = m_data[NameStrings.SlotNum] as IIntParameter;
            this.m_slotViewSampleTime = m_data[NameStrings.SlotViewSampleTime] as ITimeParameter;

            // connect to events
			for (int i = 1; i < 3; i++)
			{
				// Only arrays 1 and 2 are hooked here, and Dispose unhooks the same range. Array 0
				// is not event driven and is read only when UpdateResults runs.
				this.m_traceArray[i].AfterValueChanged += this.TraceDataValueChanged;
			}

            // The remaining handlers are registered with the connection manager rather than
            // subscribed directly, so Dispose does not remove them.
            manager.Add(m_dirtyFlag,           
                new EventHandler(this.DirtyFlagValueChanged));

            manager.Add(m_infoBw,           
                new EventHandler(this.InfoBwValueChanged));

			manager.Add(m_xScalePerDiv,			
				new EventHandler(this.XScalePerDivValueChanged));

			manager.Add(m_refTraceVisible,
				new EventHandler(this.RefTraceVisibleValueChanged));

			manager.Add(m_gaussTraceVisible,
				new EventHandler(this.GaussTraceVisibleValueChanged));

			manager.Add(m_slotViewState,
			    new EventHandler(this.SlotViewStateValueChanged));
		}

        protected override  void Activate()
        {
            // The additional-window state is set before base.Activate. SlotViewStateValueChanged
            // applies the same mapping later, when the slot-view flag changes.
            if (this.m_slotViewState.Value == true)
            {
                AdditionalWindowEnable = true;
            }
            else if (this.m_slotViewState.Value == false)
            {
                AdditionalWindowEnable = false;
            }
            base.Activate();
            // Clears every statistic to NaN and the slot strings to empty, so no value from an
            // earlier run shows until UpdateResults supplies new ones.
            this.m_textResult.CcdfResultWindow.AvgPowDbmValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.AvgPowPercentValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneHundredthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OnePerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneTenthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneTenThousandthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneThousandthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.TenPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.PeakRelValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.PeakAbsValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.TimeSlot = "";
            this.m_textResult.CcdfResultWindow.TimeSlotState = "";
            this.m_waveResult.CcdfWaveWindow.Bars.Visible = true;
            // The handlers are called directly because they only fire on change. This forces the
            // bandwidth label and the Gaussian and reference trace visibility to match the current
            // parameter values.
            InfoBwValueChanged(this, EventArgs.Empty);
			GaussTraceVisibleValueChanged(this, EventArgs.Empty);
			RefTraceVisibleValueChanged(this, EventArgs.Empty);
            this.m_graphResult.CcdfGraph.DirtyMarker.Visible = true;
            this.m_graphResult.CcdfGraph.InfoBwText.UseExternalFormat = true;
            this.m_waveResult.CcdfWaveWindow.DirtyMarker.Visible = true;

            // With false, only this control is invalidated and its child controls are not.
            this.Invalidate(false);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
			{
				// The null check covers views built with the parameterless constructor, where
				// m_traceArray was never assigned.
				if (this.m_traceArray != null)
				{
					for (int i = 1; i < 3; i++ )
					{
						this.m_traceArray[i].AfterValueChanged -= this.TraceDataValueChanged;
					}
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        public void ReleaseResources()
        {
            this.m_ccdfTrace = null;
            // Releases trace data in the graph and waveform panes, then resets the table exactly
            // as Activate does. Visibility flags and axis ranges are left unchanged.
            this.m_graphResult.CcdfGraph.Traces.ReleaseResources();
            this.m_waveResult.CcdfWaveWindow.Traces.ReleaseResources();

            this.m_textResult.CcdfResultWindow.AvgPowDbmValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.AvgPowPercentValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneHundredthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OnePerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneTenthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneTenThousandthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.OneThousandthPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.TenPerValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.PeakRelValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.PeakAbsValue = Double.NaN;
            this.m_textResult.CcdfResultWindow.TimeSlot = "";
            this.m_textResult.CcdfResultWindow.TimeSlotState = "";
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(CcdfSlotViewTdscdma));
		}

		#endregion

		// --------------------------------------------------------------
		// Event processing functions...
		// --------------------------------------------------------------

		/// <summary>
		/// Update the graph display whenever the data changes.
		/// </summary>
		private void TraceDataValueChanged( object sender, EventArgs e )
		{
			// Events may arrive off the UI thread, so all work is queued onto the control's
			// thread. sender is captured and resolved there.
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				// The index of the array that fired picks the graph trace to update, so array 1
				// feeds trace 1 and array 2 feeds trace 2.
				int i = (m_traceArray).FindIndex(sender);
				double[] dBuff = (double[])(m_traceArray)[i].Value.ToArray();
				// Uses the same X scaling as trace 0 in UpdateResults: the second argument is 50
				// divided by the point count. For example, 500 points give 0.1.
				this.m_graphResult.CcdfGraph.Traces[i].Update(0.0, (1.0d/dBuff.Length * 50.0d), dBuff, dBuff.Length, dBuff.Length);
                this.m_graphResult.CcdfGraph.Refresh(RefreshType.RefreshData);
			});
		}
        
		private void RefTraceVisibleValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				// Graph trace 2 and the reference label follow the reference-visible flag
				// together. Data is refreshed first, then labels.
				this.m_graphResult.CcdfGraph.Traces[2].On = (m_refTraceVisible.Value);
				this.m_graphResult.CcdfGraph.Refresh(RefreshType.RefreshData);
				this.m_graphResult.CcdfGraph.ReferenceText.Visible = (m_refTraceVisible.Value);
				this.m_graphResult.CcdfGraph.Refresh(RefreshType.RefreshLabels);
			} );
		}

        private void GaussTraceVisibleValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				// Graph trace 1 and the Gaussian label follow the Gaussian-visible flag, in the
				// same data-then-labels order.
				this.m_graphResult.CcdfGraph.Traces[1].On = (this.m_gaussTraceVisible.Value);
				this.m_graphResult.m_ccdfGraph.Refresh(RefreshType.RefreshData);
				this.m_graphResult.m_ccdfGraph.GaussianText.Visible = (this.m_gaussTraceVisible.Value);
				this.m_graphResult.m_ccdfGraph.Refresh(RefreshType.RefreshLabels);
			} );
		}
        
		private void InfoBwValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				// Copies the parameter's own formatted text. Activate sets UseExternalFormat so
				// the label shows this string.
				this.m_graphResult.CcdfGraph.InfoBwText.FormatedString = m_infoBw.FormattedValue;
				this.m_graphResult.CcdfGraph.Refresh(RefreshType.RefreshLabels);
			} );
		}   
        
		private void XScalePerDivValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				// The X axis spans ten divisions from zero. A scale of 2 per division gives a
				// range of 0 to 20, and the right-edge label also reads 20.
				double dlength = this.m_xScalePerDiv.Value * 10.0;
				this.m_graphResult.CcdfGraph.SetUpXRange(0.0, dlength);
				this.m_graphResult.CcdfGraph.XRightText.Value = dlength;
				this.m_graphResult.CcdfGraph.Invalidate(false);
			}
				);
		}
        
		private void DirtyFlagValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate
			{
				// The one flag drives the dirty marker in all three panes. Each pane is
				// invalidated so the change is redrawn.
				this.m_graphResult.CcdfGraph.DirtyMarker.Visible = (m_dirtyFlag.Value);
				this.m_graphResult.CcdfGraph.Invalidate(false);
				this.m_waveResult.CcdfWaveWindow.DirtyMarker.Visible = (m_dirtyFlag.Value);
				this.m_waveResult.CcdfWaveWindow.Invalidate(false);
				this.m_textResult.CcdfResultWindow.DirtyMarker.Visible = (this.m_dirtyFlag.Value);
				this.m_textResult.CcdfResultWindow.Invalidate(false);
			} );
		}

        private void SlotViewStateValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if (this.m_slotViewState.Value == true)
                {
                    AdditionalWindowEnable = true;
                }
                else if (this.m_slotViewState.Value == false)
                {
                    AdditionalWindowEnable = false;
                }
            });            
        }

		/// <summary>
		/// Unlike the event handlers, this method does no thread marshaling of its own. It updates
		/// the graph, the table, the waveform ranges and the slot bar, then refreshes every pane.
		/// </summary>
		public void UpdateResults()
		{
			// Hand-off the result to the right window to view
            this.m_startSlot = GetAnalysisTimeSlot();
			// An empty result trace hides graph trace 0 instead of updating it with zero points.
			if (this.m_traceArray[0].Value.Length != 0)
			{
				this.m_graphResult.CcdfGraph.Traces[0].On = true;
				ListValueUtil.Copy<double, float>( this.m_traceArray[0].Value, ref this.m_ccdfTrace);
				this.m_graphResult.CcdfGraph.Traces[0].Update(0.0, (1.0d/this.m_ccdfTrace.Length * 50.0d), this.m_ccdfTrace, this.m_ccdfTrace.Length, this.m_ccdfTrace.Length);
			}
			else
			{
				this.m_graphResult.CcdfGraph.Traces[0].On = false;
			}

			this.m_textResult.CcdfResultWindow.AvgPowDbmValue = this.m_avgPowDbmValue.Value;
			this.m_textResult.CcdfResultWindow.AvgPowPercentValue = this.m_avgPowDbmPercent.Value;
			this.m_textResult.CcdfResultWindow.OneHundredthPerValue = this.m_oneHundredthPerValue.Value;
			this.m_textResult.CcdfResultWindow.OnePerValue = this.m_onePerValue.Value;
			this.m_textResult.CcdfResultWindow.OneTenthPerValue = this.m_oneTenthPerValue.Value;
			this.m_textResult.CcdfResultWindow.OneTenThousandthPerValue = this.m_tenThousandthPerValue.Value;
			this.m_textResult.CcdfResultWindow.OneThousandthPerValue = this.m_oneThousandthPerValue.Value;
			this.m_textResult.CcdfResultWindow.TenPerValue = this.m_tenPerValue.Value;
			this.m_textResult.CcdfResultWindow.PeakRelValue = this.m_peakRelValue.Value;
			this.m_textResult.CcdfResultWindow.PeakAbsValue = this.m_peakAbsValue.Value;

            int rangeStartPoint;
            float dMax = -100;
            float dMin = -120;
            double xValue;
            double dispWidth;
            // The Y top starts at -100. A sample greater than the current dMax sets dMax to that
            // sample plus 10. If no sample exceeds -100, the range stays at -120 to -100.
            for (int i = 0; i < this.m_rfEnvelopeTrace.Value.Length; i++)
            {
                if (dMax < this.m_rfEnvelopeTrace.Value[i])
                {
                    dMax = this.m_rfEnvelopeTrace.Value[i] + 10;  // add 10 dB above the top of the trace
                }
            }
            // A start slot plus slot count above 9 runs past slot 8. For example, start slot 7
            // with three slots gives 10. In that case the whole envelope is passed, and the X
            // range covers 0.01 plus both margins.
            if (m_startSlot + m_slotNum.Value > 9)
			{
                rangeStartPoint = this.m_rfEnvelopeTrace.Value.Length;
                this.m_waveResult.CcdfWaveWindow.SetUpXRange(0.0, (0.01 + 2 * m_slotViewDspMargin.Value));
                this.m_waveResult.CcdfWaveWindow.SetUpYRange(dMin, dMax);
                this.m_waveResult.CcdfWaveWindow.Traces[0].Update(0.0, this.m_slotViewSampleTime.Value, this.m_rfEnvelopeTrace.Value, rangeStartPoint, rangeStartPoint);
            }
            else
            {
                if (this.m_slotViewSampleTime.Value > 0)
                {
                    // Drops the final 0.0005 s worth of samples from the count passed to the
                    // trace. At a sample time of 1e-6 that is 500 points, so a 10000-point
                    // envelope passes 9500.
                    rangeStartPoint = (this.m_rfEnvelopeTrace.Value.Length) - Convert.ToInt32(0.0005 / m_slotViewSampleTime.Value);
                }
                else
                {
                    // A zero or negative sample time would make the division infinite and
                    // Convert.ToInt32 throw OverflowException, so the full length is used instead.
                    rangeStartPoint = this.m_rfEnvelopeTrace.Value.Length;
                }

                this.m_waveResult.CcdfWaveWindow.SetUpXRange(0.0, (0.005 + 2 * m_slotViewDspMargin.Value));
                this.m_waveResult.CcdfWaveWindow.SetUpYRange(dMin, dMax);
                this.m_waveResult.CcdfWaveWindow.Traces[0].Update(0.0, this.m_slotViewSampleTime.Value, this.m_rfEnvelopeTrace.Value, rangeStartPoint, rangeStartPoint);
            }
            // With a frame, frame-and-delay or sync-pulse trigger, the bar covers only the
            // starting analysis slot. It is centered on that slot and is one slot width wide.
            if (m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.FrameTrigger) ||
                m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.FrameTriggerAndDelay) ||
                m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.SyncPulse))
            {
                xValue = ((double)m_slotStartTime.Value[m_startSlot] + 0.5 * (double)m_slotWidthTime.Value[m_startSlot]);
                dispWidth = (double)m_slotWidthTime.Value[m_startSlot];
            }
            else
            {
                // The bar spans from the start of the first analysed slot to the end of the last
                // one, which is found modulo 9 so a span that wraps picks up the slot index from
                // the start of the lists. For start slot 7 and three slots the last index is (7 +
                // 3 - 1) % 9 = 0.
                // A wrapped last slot lies in the next frame, one 0.005 s frame later.
                double frameOffset = (m_startSlot + m_slotNum.Value - 1) >= 9 ? 0.005 : 0.0;
                // The bar is centered halfway between the first slot's start and the last slot's
                // end, and dispWidth is that full span. For example, with slot 1 starting at 0.001
                // and slot 2 ending at 0.0019, the width is 0.0009 and the center is 0.00145. The
                // wrap test here agrees with the test above, since sum minus 1 being at least 9
                // equals sum above 9. Both slot lists need at least nine entries.
                xValue = (double)m_slotStartTime.Value[m_startSlot] + 0.5 * ((double)m_slotStartTime.Value[(m_startSlot + m_slotNum.Value - 1) % 9] + frameOffset + (double)m_slotWidthTime.Value[(m_startSlot + m_slotNum.Value - 1) % 9] - (double)m_slotStartTime.Value[m_startSlot]);
                dispWidth = ((double)m_slotStartTime.Value[(m_startSlot + m_slotNum.Value - 1) % 9] + frameOffset + (double)m_slotWidthTime.Value[(m_startSlot + m_slotNum.Value - 1) % 9] - (double)m_slotStartTime.Value[m_startSlot]);
            }
            // Exactly one bar is shown. The position and width are set before UpdateBars is called
            // with its one-element array.
            this.m_waveResult.CcdfWaveWindow.Bars.Count = (1);
            this.m_waveResult.CcdfWaveWindow.Bars[0].X = (xValue);
            this.m_waveResult.CcdfWaveWindow.Bars[0].ReferenceBw = (dispWidth);
            this.m_waveResult.CcdfWaveWindow.Bars[0].Visible = (true);
            this.m_waveResult.CcdfWaveWindow.Bars[0].ArrowVisible = (false);
            this.m_waveResult.CcdfWaveWindow.Bars[0].LimitEnable = (false);
            double[] rangeFreqArray = new double[1];
            rangeFreqArray[0] = 30;
            this.m_waveResult.CcdfWaveWindow.Bars.UpdateBars(rangeFreqArray);

			// Invalidate the controls
            this.m_graphResult.CcdfGraph.Refresh(RefreshType.RefreshData);
            this.m_graphResult.CcdfGraph.Invalidate(false); 
            this.m_waveResult.CcdfWaveWindow.Refresh(RefreshType.RefreshData);
            this.m_waveResult.CcdfWaveWindow.Invalidate(false); 
            this.m_textResult.CcdfResultWindow.Invalidate(false);
		}
        
        /// <summary>
        /// Reads the analysis slot setting on every call. Slot0 through Slot8 map to 0 through 8,
        /// and any other value falls back to 0, so the result is always a valid index into the nine
        /// slot entries.
        /// </summary>
        private int GetAnalysisTimeSlot()
        {
            int timeSlotIndex = 0;
            switch ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_data.SafeGet<IEnumParameter>("Analysis TimeSlot").Value)
            {
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot0:
                    timeSlotIndex = 0;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot1:
                    timeSlotIndex = 1;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot2:
                    timeSlotIndex = 2;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot3:
                    timeSlotIndex = 3;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot4:
                    timeSlotIndex = 4;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot5:
                    timeSlotIndex = 5;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot6:
                    timeSlotIndex = 6;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot7:
                    timeSlotIndex = 7;
                    break;
                case StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Slot8:
                    timeSlotIndex = 8;
                    break;
                default:
                    timeSlotIndex = 0;
                    break;
            }
            return timeSlotIndex;
        }
	}
}
