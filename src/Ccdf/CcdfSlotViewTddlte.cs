/*
 * Shows TDD-LTE CCDF results in three panes: text values on the left, the CCDF graph on the right
 * and the RF envelope waveform at the bottom. The constructor looks up every parameter it needs by
 * name in the measurement's data dictionary and hooks change handlers to them. Each handler
 * marshals its work onto the control's thread through ControlsHelper.SafeBeginInvoke. Activate
 * blanks the text values and reapplies the current bandwidth and trace visibility, and
 * UpdateResults then pushes a full result set (trace 0, text values, envelope and measurement bar)
 * and redraws all three panes. Trace array entries 1 and 2 redraw themselves on change, while
 * entry 0 is drawn only by UpdateResults.
 */
using System;
using System.Windows.Forms;

using Agilent.Common.GenericZoomDisplay.Presentation;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared.Utils;
using Agilent.SA.MeasurementsPresentation.Text;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Security;
using Agilent.Common.MemoryManager;
using Agilent.Common.GenericZoomDisplay.Presentation.Control;
using Agilent.TMFramework.InstrumentIO.PanelLock;

using Agilent.SA.Vsa.Steps.Interop;
using Keysight.SA.Data;

using GzdDataManagement.IO.Interface;

namespace Agilent.SA.Measurements.Ccdf
{
    public partial class CcdfSlotViewTddlte : ExpandedDualVerticalResultView
    {
        /// <summary>
        /// The three result panes; the constructor docks each to fill and places them as
        /// RightResult, LeftResult and BottomResult.
        /// </summary>
        private CcdfGraphResultControl m_GraphResult;
        private CcdfTextResultControl m_TextResult;
        private CcdfWaveResultControlTddlte m_WaveResult;
        private CcdfMeasurement m_ccdfMeasurement;

        private IDataDictionary m_data;
        /// <summary>
        /// Reusable buffer that ListValueUtil.Copy fills from trace array entry 0 in UpdateResults;
        /// ReleaseResources sets it back to null.
        /// </summary>
        private SpannedArray<float> m_ccdfTrace;        
        private IFrequencyParameter m_infoBw;
        private IRelativeAmplitudeParameter m_xScalePerDiv;
        private IBooleanParameter m_dirtyFlag;
        private IBooleanParameter m_refTraceVisible;
        private IBooleanParameter m_gaussTraceVisible;

        /// <summary>
        /// Entry 0 is drawn by UpdateResults; entries 1 and 2 are subscribed to AfterValueChanged
        /// in the constructor and unsubscribed by the same 1-to-2 loop in Dispose, so both loops
        /// must keep the same index range.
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
        private IEnumParameter m_analysisSlot;
        private IIntParameter m_measureInterval;
        /// <summary>
        /// m_measInterval and m_measOffset set the position and width of the measurement bar on the
        /// waveform pane.
        /// </summary>
        private ITimeParameter m_measInterval;
        private ITimeParameter m_measOffset;
        private SAListParameter<float> m_RfEnvelopeTrace;

        private IBooleanParameter m_slotViewState;
        private ITimeParameter m_slotViewDspMargin;
        private ITimeParameter m_slotViewSampleTime;

        /// <summary>
        /// Holds one value, matching the single bar created in UpdateResults before Bars.UpdateBars
        /// is called with this array.
        /// </summary>
        double[] power = {30};
      
        /// <summary>
        /// Leaves every parameter and pane field null, so only the other constructor yields a view
        /// that Activate, the handlers or UpdateResults can work with.
        /// </summary>
        public CcdfSlotViewTddlte()
        {
            InitializeComponent();
        }

        public CcdfSlotViewTddlte(IMeasurement theMeas, EventConnectionManager manager)
        {
            InitializeComponent();

            // The cast throws InvalidCastException if theMeas is not a CcdfMeasurement; the
            // dictionary is then read through its IDataContainer interface.
            m_ccdfMeasurement = (CcdfMeasurement)theMeas;
            IDataContainer _providerTemp = m_ccdfMeasurement;
            m_data = _providerTemp.DataDictionary;

            m_GraphResult = new CcdfGraphResultControl();
            m_TextResult = new CcdfTextResultControl(m_data);
            m_WaveResult = new CcdfWaveResultControlTddlte();
            m_GraphResult.Dock = System.Windows.Forms.DockStyle.Fill;
            m_TextResult.Dock = System.Windows.Forms.DockStyle.Fill;
            m_WaveResult.Dock = System.Windows.Forms.DockStyle.Fill;
            // Placement in the expanded dual-vertical layout: graph right, text left, waveform
            // along the bottom.
            RightResult = m_GraphResult;
            LeftResult = m_TextResult;
            BottomResult = m_WaveResult;
            //ranges
            m_infoBw = m_data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw);
            // Parameters are looked up by name, some through NameStrings constants and some
            // through literal strings; a name that does not match the dictionary breaks the view
            // wherever that field is later read.
            m_xScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.XScalePerDiv);
            m_dirtyFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_refTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.RefTraceVisible);
            m_gaussTraceVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.GaussTraceVisible);
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_avgPowDbmValue = m_data.SafeGet<IAmplitudeParameter>(NameStrings.AveragePowDbm);
            m_avgPowDbmPercent = m_data.SafeGet<IDoubleParameter>(NameStrings.AveragePowPercent);
            m_oneHundredthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneHundredthPerValue);
            m_onePerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OnePerValue);
            m_oneTenthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneTenthPerValue);
            m_tenThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenThousandthPerValue);
            m_oneThousandthPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.OneThousandthPerValue);
            m_peakAbsValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakAbsValue);
            m_peakRelValue = m_data.SafeGet<IDoubleParameter>(NameStrings.PeakRelValue);
            m_tenPerValue = m_data.SafeGet<IDoubleParameter>(NameStrings.TenPerValue);
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(NameStrings.RfEnvelopeTrace);
            m_slotViewState = m_data.SafeGet<IBooleanParameter>(NameStrings.SlotViewState);
            m_slotViewDspMargin = m_data.SafeGet<ITimeParameter>(NameStrings.SlotViewDspMargin);
            m_measInterval = m_data.SafeGet<ITimeParameter>(NameStrings.MeasInterval);
            m_measOffset = m_data.SafeGet<ITimeParameter>("LTETDD_CCDF_Meas_Meas Offset");
            m_slotViewSampleTime = m_data.SafeGet<ITimeParameter>(NameStrings.SlotViewSampleTime);
            m_analysisSlot = m_data.SafeGet<IEnumParameter>("AnalysisSlot");
            m_measureInterval = m_data.SafeGet<IIntParameter>("LTEPowerMeasureInterval");

            //trace changed events
            for
            (
                int _trace = 1;
                _trace < 3;
                _trace++
            )
            {
                (m_traceArray[_trace]).AfterValueChanged += new EventHandler(TraceData_ValueChanged);
            }
            //dirty flag changed
            manager.Add(m_dirtyFlag, m_dirtyFlag_ValueChanged);
            //global info bw changed
            manager.Add(m_infoBw, new EventHandler(m_infoBw_ValueChanged));
            //global x scale changed
            manager.Add(m_xScalePerDiv, new EventHandler(m_xScalePerDiv_ValueChanged));
            // Scalar parameters are connected through the EventConnectionManager, whereas the
            // trace array entries above are subscribed directly and must be removed by hand in
            // Dispose.
            manager.Add(m_refTraceVisible, m_refTraceVisible_ValueChanged);
            manager.Add(m_gaussTraceVisible, m_gaussTraceVisible_ValueChanged);
            manager.Add(m_slotViewState, m_slotViewState_ValueChanged);
        }

        protected override void Activate()
        {
            // Same mapping as m_slotViewState_ValueChanged, applied here so the additional window
            // matches the current slot view state on activation, not only after the parameter
            // changes.
            if (m_slotViewState.Value)
            {
                AdditionalWindowEnable = true;
            }
            else
            {
                AdditionalWindowEnable = false;
            }

            base.Activate();

            //Text in text window

            m_TextResult.CcdfResultWindow.AvgPowDbmValue = double.NaN;
            // Text values are reset to NaN and the slot strings to empty so no stale result shows;
            // UpdateResults fills the numeric values again but never sets TimeSlot or
            // TimeSlotState.
            m_TextResult.CcdfResultWindow.AvgPowPercentValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneHundredthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OnePerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneTenthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneTenThousandthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.OneThousandthPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.TenPerValue = double.NaN;
            m_TextResult.CcdfResultWindow.PeakRelValue = double.NaN;
            m_TextResult.CcdfResultWindow.PeakAbsValue = double.NaN;
            m_TextResult.CcdfResultWindow.TimeSlot = "";
            m_TextResult.CcdfResultWindow.TimeSlotState = "";

            m_WaveResult.CcdfWaveWindow.Bars.Visible = true;

            // Handlers are called directly to sync the graph with current values; each still
            // queues its work through SafeBeginInvoke. The x scale and dirty flag are not
            // reapplied here, and the dirty markers are forced visible instead.
            m_infoBw_ValueChanged(this, EventArgs.Empty);
            m_gaussTraceVisible_ValueChanged(this, EventArgs.Empty);
            m_refTraceVisible_ValueChanged(this, EventArgs.Empty);
            m_GraphResult.CcdfGraph.DirtyMarker.Visible = true;
            m_GraphResult.CcdfGraph.InfoBwText.UseExternalFormat = true;
            m_WaveResult.CcdfWaveWindow.DirtyMarker.Visible = true;
            this.Invalidate();
        }      

        public CcdfGraphResultControl CcdfGraphResultControl
        {
            get
            {
                return m_GraphResult;
            }
        }

        /// <summary>
        /// Finds which trace array entry raised the event and redraws the graph trace at that same
        /// index. The x step is 50 divided by the point count, so the trace always spans 0 to 50 on
        /// the x axis whatever its length.
        /// </summary>
        private void TraceData_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                int _index = m_traceArray.FindIndex(sender);
                double[] _tempArray = m_traceArray[_index].Value.ToArray();
                // Example: 500 points give a step of 50.0 / 500 = 0.1, placing the last point at
                // 49.9.
                m_GraphResult.CcdfGraph.Traces[_index].Update(0, 50.0 / _tempArray.Length, _tempArray, _tempArray.Length, _tempArray.Length);
                m_GraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.None);
            });
        }

        private void m_refTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Trace On is set and refreshed before the reference text label, then a partial
                // refresh redraws the graph with both changes.
                m_GraphResult.CcdfGraph.Traces[(int)Traces.RefTraceNum].On = m_refTraceVisible.Value;
                m_GraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.None);
                m_GraphResult.CcdfGraph.ReferenceText.Visible = m_refTraceVisible.Value;
                m_GraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.Partial);
            });
        }

        private void m_gaussTraceVisible_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_GraphResult.CcdfGraph.Traces[(int)Traces.GaussTraceNum].On = m_gaussTraceVisible.Value;
                m_GraphResult.m_ccdfGraph.Refresh(DrawEngine.RefreshType.None);
                m_GraphResult.m_ccdfGraph.GaussianText.Visible = m_gaussTraceVisible.Value;
                m_GraphResult.m_ccdfGraph.Refresh(DrawEngine.RefreshType.Partial);
            });
        }

        private void m_infoBw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                m_GraphResult.CcdfGraph.InfoBwText.FormatedString = m_infoBw.FormattedValue;
                m_GraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.Partial);
            });
        }

        private void m_xScalePerDiv_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Ten horizontal divisions: a scale of 2 per division puts the right edge at 20.
                double _xRight = m_xScalePerDiv.Value * 10.0;
                m_GraphResult.CcdfGraph.SetUpXRange(0, _xRight);   //X-Axis will display 0 ~ 10% peak power always based on design, individual X scale value might change                
                m_GraphResult.CcdfGraph.XRightText.Value = _xRight;
                m_GraphResult.CcdfGraph.Invalidate(false);    //set invalidate false to not to refresh trace (Scale/Div change doesn't affect the trace) 
            });
        }

        private void m_dirtyFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // The same flag drives the dirty marker on all three panes, each invalidated so
                // the marker change is painted.
                m_GraphResult.CcdfGraph.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_GraphResult.CcdfGraph.Invalidate(false);

                m_WaveResult.CcdfWaveWindow.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_WaveResult.CcdfWaveWindow.Invalidate(false);

                m_TextResult.CcdfResultWindow.DirtyMarker.Visible = m_dirtyFlag.Value;
                m_TextResult.CcdfResultWindow.Invalidate();
            });
        }

        private void m_slotViewState_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                if (m_slotViewState.Value)
                {
                    AdditionalWindowEnable = true;
                }
                else
                {
                    AdditionalWindowEnable = false;
                }
            });
        }

        /// <summary>
        /// Unlike the change handlers, this method does not go through SafeBeginInvoke, so it
        /// updates the controls on the calling thread.
        /// </summary>
        public void UpdateResults()
        {
            // An empty trace 0 turns the graph trace off and leaves its old data untouched;
            // otherwise it is copied into the reused buffer and plotted with the same 0-to-50 x
            // spacing as the other traces.
            if (m_traceArray[0].Value.Length == 0)
            {
                m_GraphResult.CcdfGraph.Traces[0].On = false;
            }
            else
            {
                m_GraphResult.CcdfGraph.Traces[0].On = true;
                ListValueUtil.Copy(m_traceArray[0].Value, ref m_ccdfTrace);
                m_GraphResult.CcdfGraph.Traces[0].Update(0, 50.0 / m_ccdfTrace.Length, m_ccdfTrace, m_ccdfTrace.Length, m_ccdfTrace.Length);
            }
            
            //text display

            m_TextResult.CcdfResultWindow.AvgPowDbmValue        = m_avgPowDbmValue.Value;
            m_TextResult.CcdfResultWindow.AvgPowPercentValue    = m_avgPowDbmPercent.Value;
            m_TextResult.CcdfResultWindow.OneHundredthPerValue  = m_oneHundredthPerValue.Value;
            m_TextResult.CcdfResultWindow.OnePerValue           = m_onePerValue.Value;
            m_TextResult.CcdfResultWindow.OneTenthPerValue      = m_oneTenthPerValue.Value;
            m_TextResult.CcdfResultWindow.OneTenThousandthPerValue = m_tenThousandthPerValue.Value;
            m_TextResult.CcdfResultWindow.OneThousandthPerValue = m_oneThousandthPerValue.Value;
            m_TextResult.CcdfResultWindow.TenPerValue           = m_tenPerValue.Value;
            m_TextResult.CcdfResultWindow.PeakRelValue          = m_peakRelValue.Value;
            m_TextResult.CcdfResultWindow.PeakAbsValue          = m_peakAbsValue.Value;

            //waveform
            int _rfWaveformLength;
            // The y top starts at -100 and the bottom stays fixed at -120. A sample raises the top
            // only if it exceeds the current top, which already carries the added 10: samples -30
            // then -25 give -20 after the first and leave it there, since -25 is not above -20. An
            // empty envelope keeps the top at -100.
            float _envelopPowerHigh = -100;
            float _envelopPowerLow = -120f;

            for (int i = 0; i < m_RfEnvelopeTrace.Value.Length; i++)
            {
                if (_envelopPowerHigh < m_RfEnvelopeTrace.Value[i])
                {
                    _envelopPowerHigh = m_RfEnvelopeTrace.Value[i]+10;
                }
            }

            _rfWaveformLength = m_RfEnvelopeTrace.Value.Length;

            // X range runs from 0 to twice the display margin plus 0.02; a margin of 0.001 gives 0
            // to 0.022.
            m_WaveResult.CcdfWaveWindow.SetUpXRange(0, 2 * m_slotViewDspMargin.Value + 0.02);
            m_WaveResult.CcdfWaveWindow.SetUpYRange(_envelopPowerLow, _envelopPowerHigh);
            // Each envelope sample is spaced by the slot view sample time, and all samples are
            // drawn.
            m_WaveResult.CcdfWaveWindow.Traces[0]
                .Update
                (
                    0,
                    m_slotViewSampleTime.Value,
                    m_RfEnvelopeTrace.Value, 
                    _rfWaveformLength, 
                    _rfWaveformLength
                );

            #region Reference BW marker setting
            // Both branches set the bar the same way: centre at offset plus half the interval,
            // width equal to the interval. With offset 1 and interval 2, the bar is centred at 2
            // and spans 2.
            double _measOffset, _measTime;
            if(m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(Agilent.SA.Types.TriggerSource.External1)||
               m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(Agilent.SA.Types.TriggerSource.External2)||
               m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(Agilent.SA.Types.TriggerSource.Subframe))
            {
                 _measOffset = (double)m_measOffset.Value + (double)m_measInterval.Value*0.5;
                 _measTime = (double)m_measInterval.Value;
            }
            else
            {
                _measOffset = (double)m_measOffset.Value + (double)m_measInterval.Value * 0.5;
                _measTime = (double)m_measInterval.Value;
               
            }
            
            // One bar is used, matching the single value in power passed to UpdateBars below.
            m_WaveResult.CcdfWaveWindow.Bars.Count = 1;
            m_WaveResult.CcdfWaveWindow.Bars[0].X = _measOffset;
            m_WaveResult.CcdfWaveWindow.Bars[0].ReferenceBw = _measTime;
        
          
            m_WaveResult.CcdfWaveWindow.Bars[0].Visible = true;
            m_WaveResult.CcdfWaveWindow.Bars[0].ArrowVisible = false;
            m_WaveResult.CcdfWaveWindow.Bars[0].LimitEnable = false;

            m_WaveResult.CcdfWaveWindow.Bars.UpdateBars(power);
   
            #endregion

            //overall traces setting
            
            m_GraphResult.CcdfGraph.Refresh(DrawEngine.RefreshType.None);
            // Every pane is refreshed and invalidated last, after all trace, text and bar values
            // are set, so each draws one consistent result.
            m_GraphResult.CcdfGraph.Invalidate(false);
            m_WaveResult.CcdfWaveWindow.Refresh(DrawEngine.RefreshType.None);
            m_WaveResult.CcdfWaveWindow.Invalidate(false);
            m_TextResult.CcdfResultWindow.Invalidate();
        }
    }
}
