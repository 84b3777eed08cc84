/*
 * Displays an RF envelope trace, overlaid with shaded time bars, on an IQEnvelopePCalGraph for the
 * list power step measurement. After construction, Initialize must be called: it looks up every
 * parameter in the measurement's data dictionary by key, hooks change handlers through the
 * EventConnectionManager, and then sets up the graph. Each handler hands a delegate to
 * ControlsHelper.SafeBeginInvoke, and the parameter is read when that delegate runs, not when the
 * event fires. Activate replays every handler to resynchronize the display. UpdateResults pushes
 * the bar states and trace samples, using the sample interval cached by the sample-interval
 * handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Features;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ListPowerStep
{
    [DesignerCategory("")]
    public partial class RfEnvelopeTraceResult : ResultControl
    {
        private IDataDictionary                 m_data;

        /// <summary>
        /// Created in InitializeComponent; constructing the control without that call leaves it
        /// null.
        /// </summary>
        public IQEnvelopePCalGraph              m_RfEnvelopeTraceGraph;
        private SAListParameter<float>          m_RfEnvelopeTrace;
        private IFrequencyParameter             m_IFBw;
        private IEnumParameter                  m_IFFilterType;
        private IIntParameter                   m_NumOfSamples;
        private ITimeParameter                 m_SampleInterval;
        private IBooleanParameter               m_IsDirty;
        private IBooleanParameterArray          m_BarStateArray;
        private ITimeParameterArray            m_BarXStartArray;
        private ITimeParameter                 m_BarWidth;
        private double m_xMin;
        private double m_xMax;
        /// <summary>
        /// Stays 0 until the first queued sample-interval update runs; UpdateResults uses it as the
        /// spacing between trace samples.
        /// </summary>
        private double m_sampleInterval;

        private ITimeParameter                 m_XRefLevelRfEnv;
        private ITimeParameter                 m_XScalePerDivRfEnv;
        private IEnumParameter                  m_XRefPositionRfEnv;
        private IAmplitudeParameter             m_YRefLevelRfEnv;
        private IRelativeAmplitudeParameter     m_YScalePerDivRfEnv;
        private IEnumParameter                  m_YRefPositionRfEnv;

        #region Initialization Code
        /// <summary>
        /// The graph must exist before it becomes DefaultGraph, so InitializeComponent has to come
        /// first.
        /// </summary>
        public RfEnvelopeTraceResult()
        {
            InitializeComponent();
            this.DefaultGraph = m_RfEnvelopeTraceGraph;
        }
         /// <summary>
         /// The order matters: handlers are registered on the parameter fields, and the graph setup
         /// reads them, so the fields must be fetched first.
         /// </summary>
         public void Initialize(IMeasurement theMeas)
        {
            m_data = theMeas.DataDictionary;
            InitializeDataObject();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        private void InitializeDataObject()
        {
            // The direct casts throw InvalidCastException if a key maps to a parameter of a
            // different type.
            m_RfEnvelopeTrace               = (SAListParameter<float>)(m_data.SafeGet("LPS_RfEnvelopeTrace"));
            m_XRefLevelRfEnv                = (ITimeParameter)(m_data.SafeGet("LPS_XRefLevel_RfEnv"));
            m_XScalePerDivRfEnv             = (ITimeParameter)(m_data.SafeGet("LPS_XScalePerDiv_RfEnv"));
            m_XRefPositionRfEnv             = (IEnumParameter)(m_data.SafeGet("LPS_XRefPosition_RfEnv"));
            m_YRefLevelRfEnv                = (IAmplitudeParameter)(m_data.SafeGet("LPS_YRefLevel_RfEnv"));
            m_YScalePerDivRfEnv             = (IRelativeAmplitudeParameter)(m_data.SafeGet("LPS_YScalePerDiv_RfEnv"));
            m_YRefPositionRfEnv             = (IEnumParameter)(m_data.SafeGet("LPS_YRefPosition_RfEnv"));
            m_IFBw                          = (IFrequencyParameter)(m_data.SafeGet("LPS_InfoBw"));
            m_IFFilterType                  = (IEnumParameter)(m_data.SafeGet("LPS_IFFilterType"));
            m_NumOfSamples                  = (IIntParameter)(m_data.SafeGet("LPS_ActualAcqPoints"));
            m_SampleInterval                = (ITimeParameter)(m_data.SafeGet("LPS_SampleInterval"));
            m_BarStateArray                 = (IBooleanParameterArray)(m_data.SafeGet("LPS_BarStateArray"));
            m_BarXStartArray                = (ITimeParameterArray)(m_data.SafeGet("LPS_BarXStartArray"));
            m_BarWidth                      = (ITimeParameter)(m_data.SafeGet("LPS_BarWidth"));
            m_IsDirty                       = (IBooleanParameter)(m_data.SafeGet("DirtyMarker"));
        }

        private void InitializeEventConnectionMgr()
        {
            this.EventConnectionManager.Add(m_IFBw,         new System.EventHandler(OnIFBwValueChanged));
            this.EventConnectionManager.Add(m_IFFilterType, new System.EventHandler(OnIFFilterType_ValueChanged));
            this.EventConnectionManager.Add(m_NumOfSamples, new System.EventHandler(OnNumOfSamples_ValueChanged));
            this.EventConnectionManager.Add(m_SampleInterval, new System.EventHandler(OnSampleInterval_ValueChanged));
            this.EventConnectionManager.Add(m_IsDirty,      new System.EventHandler(DirtyMarker_ValueChanged));
            // All three X parameters share one handler, so a change to any of them recomputes the
            // whole range from all three current values; the Y parameters below work the same way.
            this.EventConnectionManager.Add(m_XRefLevelRfEnv,     new System.EventHandler(OnXScaleValueChanged));
            this.EventConnectionManager.Add(m_XScalePerDivRfEnv,  new System.EventHandler(OnXScaleValueChanged));
            this.EventConnectionManager.Add(m_XRefPositionRfEnv,  new System.EventHandler(OnXScaleValueChanged));
            this.EventConnectionManager.Add(m_YRefLevelRfEnv,     new System.EventHandler(OnYScaleValueChanged));
            this.EventConnectionManager.Add(m_YScalePerDivRfEnv,  new System.EventHandler(OnYScaleValueChanged));
            this.EventConnectionManager.Add(m_YRefPositionRfEnv,  new System.EventHandler(OnYScaleValueChanged));
        }

        private void InitializeGraph()
        {
            //Dont Show title.
            m_RfEnvelopeTraceGraph.Title = "";

            // Acq Time
            ITimeParameter paramStartTime = (ITimeParameter)(m_data.SafeGet("LPS_StartTime"));
            ITimeParameter paramStopTime  = (ITimeParameter)(m_data.SafeGet("LPS_StopTime"));
            // These acquisition start and stop times are shown only until the queued X-scale
            // update below runs, because CalculateXRange overwrites StartX and StopX.
            m_RfEnvelopeTraceGraph.StartX = paramStartTime.Value;
            m_RfEnvelopeTraceGraph.StopX  = paramStopTime.Value;

            m_RfEnvelopeTraceGraph.IFBWText             = m_IFBw.Value;
            m_RfEnvelopeTraceGraph.IFFilterTypeText     = ((m_IFFilterType.Value).ToString());
            m_RfEnvelopeTraceGraph.NumOfSamplesText     = m_NumOfSamples.FormattedValue;
            //Setup Graph
            m_RfEnvelopeTraceGraph.TimeBars = new PowerCalBarGraph[5000];
            // A fixed pool of 5000 hidden, half-transparent gray bars is allocated once;
            // UpdateResults only toggles and repositions them, so the bar state array needs at
            // least 5000 entries.
            for (int i = 0; i < m_RfEnvelopeTraceGraph.TimeBars.Length; i++)
            {
                PowerCalBarGraph bar = new PowerCalBarGraph();
                bar.BarPassColor = Color.FromArgb(128, 128, 128, 128);
                bar.Visible = false;
                m_RfEnvelopeTraceGraph.TimeBars[i] = bar;
            }
            // A null sender is fine because neither handler reads its arguments; both only queue a
            // recompute from the current parameter values.
            OnXScaleValueChanged(null, EventArgs.Empty);
            OnYScaleValueChanged(null, EventArgs.Empty);
        }
        #endregion
        #region Public Functions
        // Call this function only when Sweep is complete
        public void UpdateResults()
        {
            // Every bar takes its visibility from the state array; start and width are read only
            // for visible bars, so hidden entries may hold any start value.
            for (int i=0; i<m_RfEnvelopeTraceGraph.TimeBars.Length; i++)
            {
                PowerCalBarGraph bar = m_RfEnvelopeTraceGraph.TimeBars[i];
                bar.Visible = m_BarStateArray[i].Value;
                if (bar.Visible)
                {
                    double BarStart   = m_BarXStartArray[i].Value; 
                    bar.XStart        = BarStart;
                    // Each visible bar spans from its own start time for the shared bar width,
                    // e.g. start 2 ms with width 0.5 ms covers 2 ms to 2.5 ms.
                    bar.XStop         = BarStart + m_BarWidth.Value;
                }
            }
            int iCount = m_RfEnvelopeTrace.Value.Length;
            // With fewer than two samples the bars have been updated but the trace is not, and no
            // refresh is requested.
            if (iCount < 2) return;
            // Passes 0.0 and the cached sample interval, together with the sample array and its
            // length for both count arguments.
            m_RfEnvelopeTraceGraph.Traces[0].Update(0.0, m_sampleInterval, m_RfEnvelopeTrace.Value, iCount, iCount);
            m_RfEnvelopeTraceGraph.Refresh(RefreshType.NotTrace);
        }

        /// <summary>
        /// Releases the resources held by the graph's trace collection.
        /// </summary>
        public void ReleaseResources()
        {
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }
        #endregion

        #region Event Handling / Windows.Forms Control

        protected override void Activate()
        {
            // Passing a null EventArgs is harmless because no handler reads it; each call just
            // queues a refresh from the current parameter value.
            OnIFBwValueChanged(this, null);
            OnIFFilterType_ValueChanged(this, null);
            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);
            DirtyMarker_ValueChanged(this, null);
            OnXScaleValueChanged(this, null);
            OnYScaleValueChanged(this, null);
        }

        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            // The lambda reads m_IFBw.Value when it executes, so a burst of changes displays the
            // latest value.
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateIFBw(m_IFBw.Value); });
        }
        private delegate void UpdateScalarDoubleDel(double val);
        private void UpdateIFBw(double val)
        {
            m_RfEnvelopeTraceGraph.IFBWText = val;
        }

        private void OnIFFilterType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateIFFilterType((m_IFFilterType.Value).ToString()); });
        }
        private delegate void UpdateScalarStringDel(string val);
        private void UpdateIFFilterType(string val)
        {
            m_RfEnvelopeTraceGraph.IFFilterTypeText = val;
        }

        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateNumOfSamples(m_NumOfSamples.FormattedValue); });
        }
        private void UpdateNumOfSamples(string val)
        {
            m_RfEnvelopeTraceGraph.NumOfSamplesText = val;
        }

        private void OnSampleInterval_ValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateSampleInterval(m_SampleInterval.Value); });
        }
        private void UpdateSampleInterval(double val)
        {
            m_sampleInterval = val;
            m_RfEnvelopeTraceGraph.TimePerSampleText = val;
        }
        
        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { SetDirtyFlag(m_IsDirty.Value); });
        }
        private delegate void UpdateScalerBoolDel(bool val);
        private void SetDirtyFlag(bool isDirty)
        {
            // Showing or hiding the marker does not repaint on its own, so the graph is
            // invalidated afterwards.
            if (isDirty)
            {
                m_RfEnvelopeTraceGraph.DirtyMarker.Visible = true;
            }
            else
            {
                m_RfEnvelopeTraceGraph.DirtyMarker.Visible = false;
            }
            m_RfEnvelopeTraceGraph.Invalidate();
        }
        private void OnXScaleValueChanged(object sender, EventArgs e)
        {
            // The reference position enum is cast to int; only 0, 5 and 10 are handled by
            // CalculateXRange.
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateXScale(m_XRefLevelRfEnv.Value, m_XScalePerDivRfEnv.Value,(int)m_XRefPositionRfEnv.Value); });
        }
        private delegate void DrawTraceDel(double[] trace);
        private delegate void UpdateScalarDouble2Del(double val , double val2);
        private delegate void UpdateScalarDouble2Int1Del(double val , double val2 , int val3);
        private void UpdateXScale(double refLevel, double scalePerDiv , int xRefPos)
        {
            CalculateXRange(refLevel, scalePerDiv, xRefPos);
        }

        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate { UpdateYScale(m_YRefLevelRfEnv.Value, m_YScalePerDivRfEnv.Value, (int)m_YRefPositionRfEnv.Value); });
        }
        private void UpdateYScale(double refLevel, double scalePerDiv, int yRefPos)
        {
            // YCenter gets the reference level whatever the reference position is.
            m_RfEnvelopeTraceGraph.YCenter.Value = refLevel;
            CalculateYRange(refLevel, scalePerDiv, yRefPos);
        }

        /// <summary>
        /// Spans ten divisions: position 0 puts the reference at the left edge, 5 in the middle, 10
        /// at the right. For example, a reference of 0 with 1 ms per division at position 5 gives
        /// -5 ms to 5 ms.
        /// </summary>
        private void CalculateXRange(double refLevel, double scalePerDiv , int xRefPos)
        {
            double min;
            double max;

            switch (xRefPos)
            {
                case 0:  
                        min = refLevel;
                        max = refLevel + scalePerDiv * 10;
                break;
                case 5:
                        min = refLevel - (scalePerDiv * 5);
                        max = refLevel + (scalePerDiv * 5);
                break;
                case 10:
                        min = refLevel - scalePerDiv * 10;
                        max = refLevel;
                break;
                default:
                    // Any other position throws, and it does so inside the queued delegate rather
                    // than in the event handler.
                    throw new System.Exception("No valid XRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }

            // m_xMin and m_xMax are kept alongside the graph's own range and its StartX/StopX.
            m_xMin = min;
            m_xMax = max;
            m_RfEnvelopeTraceGraph.SetUpXRange(min, max);
            m_RfEnvelopeTraceGraph.StartX = min;
            m_RfEnvelopeTraceGraph.StopX = max;
        }

        /// <summary>
        /// With a positive scale, the local min holds the upper edge and max the lower edge. For
        /// example, -10 dBm at 10 dB per division at position 0 gives min -10 and max -110, putting
        /// the reference at the top; position 10 puts it at the bottom.
        /// </summary>
        private void CalculateYRange(double refLevel, double scalePerDiv , int yRefPos)
        {
            double min;
            double max;

            switch (yRefPos)
            {
                case 0:
                        min = refLevel;
                        max = refLevel - scalePerDiv * 10;
                break;
                case 5:
                        min = refLevel + (scalePerDiv * 5);
                        max = refLevel - (scalePerDiv * 5);
                break;
                case 10:
                        min = refLevel + scalePerDiv * 10;
                        max = refLevel;
                break;
                default:
                    throw new System.Exception("No valid YRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }

            // The arguments are swapped, so SetUpYRange receives the lower value first: -110 then
            // -10 in the example above.
            m_RfEnvelopeTraceGraph.SetUpYRange(max, min);

        }
        #endregion
    }
}
