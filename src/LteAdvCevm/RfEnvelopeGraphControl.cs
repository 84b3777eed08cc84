/*
 * Draws the TraceMagSqr buffer as a single trace against time on an IQ waveform graph for the
 * selected component carrier. Construction reads sample count, sample interval, trigger delay,
 * trace and peak-power parameters from the measurement's dictionary, sets an initial X range and
 * binds change handlers. These handlers, and Activate each time the control becomes visible, keep
 * the X axis from the trigger delay to the delay plus interval × (samples − 1), and refresh the
 * IFBW, sample, carrier and dirty-marker annotations. UpdateResults, called by RfEnvelopeView,
 * redraws the trace and moves the Y range in steps of 10 to follow the detected peak.
 */
using System;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.UI;
using Agilent.SA.Utils;
using Agilent.SA.VectorSignalAnalysis;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.LteAdvCevm
{
    /// <summary>
    /// Summary description for RfEnvelopeGraphControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class RfEnvelopeGraphControl : ResultControl
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Data Dictionary of the containing measurement
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Scalar graph control
        /// </summary>
        private IQWaveformOrgGraph m_RfEnvelopeTraceGraph;


        //LTE BW related parameter
        IEnumParameter m_selectedCC;

        /// <summary>
        /// Sample count and interval together give the X span. They are read at construction and
        /// again in every range handler.
        /// </summary>
        IIntParameter m_numOfSamples;
        ITimeParameter m_sampleInterval;
        /// <summary>
        /// Written with the detected peak each time DrawResultTrace draws a trace.
        /// </summary>
        IDoubleParameter m_MaxRfEnvPower;
                      
        /// <summary>
        /// Used as the X start: the range handlers place the first sample at this value.
        /// </summary>
        IDoubleParameter m_TriggerDelayResult;



        SAListParameter<float> m_traceIQFloat;


        SAListParameter<float> m_traceMagSqr;


		/// <summary>
		/// Create a RfEnvelopeGraphControl instance.
		/// </summary>
		public RfEnvelopeGraphControl()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // This constructor only builds the graph; with no dictionary, no parameters or events
            // are bound.
            m_RfEnvelopeTraceGraph.AutoDecimationOn = true;   
		}

        /// <summary>
        /// Create a RfEnvelopeGraphControl instance.
        /// </summary>
        /// <param name="data"> a reference to a data directory instance </param>
        public RfEnvelopeGraphControl(IDataDictionary data)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_data = data;

            // InitializeGraph must run before BindEvents, because it fills the parameter fields
            // that BindEvents connects handlers to.
            InitializeGraph();
            
            DefaultGraph = m_RfEnvelopeTraceGraph;

            // initialize worker event connections
            BindEvents();
        }
        private void InitializeGraph()
        {
            m_RfEnvelopeTraceGraph.Title = "";

            m_selectedCC = m_data.SafeGet<IEnumParameter>("CevmSelectedComponentCarrier");
            m_numOfSamples = m_data.SafeGet<IIntParameter>("ActualNumOfSamples");
            m_sampleInterval = m_data.SafeGet<ITimeParameter>("ActualSampleInterval");
            m_MaxRfEnvPower = m_data.SafeGet<IDoubleParameter>("MaxRfEnvPower");

             m_traceIQFloat = m_data.SafeGet<SAListParameter<float>>("TraceIQFloat");              

             m_traceMagSqr = m_data.SafeGet<SAListParameter<float>>("TraceMagSqr");
            
           
            
             m_TriggerDelayResult = (IDoubleParameter)m_data.SafeGet("TriggerDelayResult");
            
         

            m_RfEnvelopeTraceGraph.StartX = 0.0;
            // The initial span starts at 0 and covers interval × samples, e.g. 1e-6 × 1000 = 1e-3.
            // Activate's handlers then recompute it from the trigger delay to the last sample's
            // time.
            double stopX = (m_sampleInterval.Value * m_numOfSamples.Value);
            m_RfEnvelopeTraceGraph.StopX = stopX;
            m_RfEnvelopeTraceGraph.SetUpXRange(0.0, stopX);
           
            // PadRight(30) pads the carrier name to at least 30 characters.
            // OnSelectedCC_ValueChanged rebuilds the same text.
            m_RfEnvelopeTraceGraph.IFFilterTypeText = "Current CC : " + m_selectedCC.Value.ToString().PadRight(30);
            m_RfEnvelopeTraceGraph.NumOfTraces = 1;
        }

       

        private void BindEvents()
        {
            //IFBW 
            IFrequencyParameter ifbw = (IFrequencyParameter)m_data.SafeGet("ActualIFBW");
            // The selected carrier is the only one of these parameters whose handler Activate does
            // not replay.
            EventConnectionManager.Add(ifbw, OnIFBwValueChanged);

            EventConnectionManager.Add(m_numOfSamples, OnNumOfSamples_ValueChanged );

            EventConnectionManager.Add(m_sampleInterval, OnSampleInterval_ValueChanged);

            EventConnectionManager.Add(m_selectedCC, OnSelectedCC_ValueChanged);

            IBooleanParameter dm = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            EventConnectionManager.Add(dm, OnDirtyMarkerFlag_ValueChanged);

            EventConnectionManager.Add(m_TriggerDelayResult, OnTriggerDelay_ValueChanged);
        }
       


       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing ) 
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Release CPU memories, but do not deallocate the views themselves.
        /// </summary>
        public void ReleaseResources()
        {
            // Only the traces' resources are released; the graph control and its axis settings
            // remain.
            this.m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(496, 288);
            // 
            // m_RfEnvelopeTraceGraph
            // 
            this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_RfEnvelopeTraceGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.Controls.Add(this.m_RfEnvelopeTraceGraph);
            // 
            // RfEnvelopeGraphControl
            // 
            this.Name = "RfEnvelopeGraphControl";
            this.Size = new System.Drawing.Size(496, 288);
            this.Controls.SetChildIndex(this.m_RfEnvelopeTraceGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

       
		public void UpdateResults()
		{
            // draw the result trace given the latest data            
            DrawResultTrace();

            // refresh the graph

            m_RfEnvelopeTraceGraph.Invalidate(false);

		}

        private void DrawResultTrace()
        {


            // A null buffer draws nothing and leaves the previous trace in place.
            if (!(m_traceMagSqr.Value == null))
            {
                int bufSize = m_traceMagSqr.Value.Length;
                // -999 marks "no peak": an empty buffer keeps it, so nothing is drawn. A
                // dictionary peak equal to -999 is skipped the same way.
                double peakPower = -999;

                if (bufSize > 0)
                {
                    peakPower = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                }

                if (peakPower != -999)
                {
                    m_MaxRfEnvPower.Value = peakPower;

                    // The top of the Y range is the peak rounded up to a multiple of 10, plus 10.
                    // For example, a peak of -23.4 gives ceil(-2.34) × 10 + 10 = -10, so the range
                    // becomes -110 to -10.
                    double ceilPower = Math.Ceiling(peakPower / 10.0) * 10.0 + 10.0;
                    double oldYCenter = m_RfEnvelopeTraceGraph.YCenter.Value;

                    double deltaPower = Math.Abs(peakPower - oldYCenter);

                    // Rescales when the peak rises above the stored YCenter or moves at least 20
                    // from it. With a stored -10 and a peak of -23.4, the delta is 13.4 and the
                    // peak is below, so the range stays. With a stored -40, the peak is above, so
                    // it rescales to -10. YCenter holds the range top, not its middle.
                    if (peakPower > oldYCenter || deltaPower >= 20.0)
                    {                    
                        m_RfEnvelopeTraceGraph.YCenter.Value = ceilPower;
                        m_RfEnvelopeTraceGraph.SetUpYRange(ceilPower - 100.0, ceilPower);
                    }

                    // The trace starts at the graph's StartX and steps by the sample interval; the
                    // full buffer length is passed as both counts.
                    m_RfEnvelopeTraceGraph.Traces[0].Update(m_RfEnvelopeTraceGraph.StartX, m_sampleInterval.Value, m_traceMagSqr.Value, bufSize, bufSize);                    
                    m_RfEnvelopeTraceGraph.Traces[0].On = true;
                }
            }
        }

        #region implementation of ResultControl
        /// <summary>
        /// This method is called each time the result becomes the visible view. It is a good place to add
        /// event connections and force an update.
        /// </summary>
        protected override void Activate()
        {
            
            // Replays the handlers so the axis and annotations are recomputed whenever the control
            // is shown; each handler ignores its sender and event arguments.
            OnIFBwValueChanged(this, null);
            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);
            OnTriggerDelay_ValueChanged(this, null);
            
            // should call this to update Dirty Marker when this control become visible, otherwise it updated delay when other control gets visible.
            OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);
        }
        #endregion

        #region callbacks
        /// <summary>
        /// update the IFBW text 
        /// </summary>
        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                IFrequencyParameter ifbw = m_data.SafeGet<IFrequencyParameter>("ActualIFBW");
                m_RfEnvelopeTraceGraph.IFBWText = ifbw.Value;
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Full);
            });
        }


        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {

                double numOfSamples = m_numOfSamples.Value;
                m_RfEnvelopeTraceGraph.NumOfSamplesText = numOfSamples.ToString();

                double startX = m_TriggerDelayResult.Value;

                // The stop is the time of the last sample: delay 0, interval 1e-6 and 1001 samples
                // give 1e-3. A single sample would make start equal stop, so stop is pushed to
                // start + 1 to keep a non-empty range.
                double stopX = startX + m_sampleInterval.Value * (numOfSamples - 1);
                if ((stopX == startX))
                {
                    stopX = startX + 1;
                }

                // Only StopX is stored here; StartX comes from InitializeGraph or
                // OnTriggerDelay_ValueChanged.
                m_RfEnvelopeTraceGraph.StopX = stopX;
                m_RfEnvelopeTraceGraph.SetUpXRange(startX, stopX);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Full);
            });
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                double sampleInterval = m_sampleInterval.Value;
                m_RfEnvelopeTraceGraph.SampleIntervalText = sampleInterval;

               
                double startX = m_TriggerDelayResult.Value;

                // Same span rule as OnNumOfSamples_ValueChanged, recomputed with the new interval.
                double stopX = startX + (sampleInterval * (m_numOfSamples.Value - 1));
                if ((stopX == startX))
                {
                    stopX = startX + 1;
                }

                m_RfEnvelopeTraceGraph.StopX = stopX;
                m_RfEnvelopeTraceGraph.SetUpXRange(startX, stopX);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Full);
            });
        }

        private void OnTriggerDelay_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                double startX = m_TriggerDelayResult.Value;

                double stopX = startX + (m_sampleInterval.Value * (m_numOfSamples.Value - 1));
                if ((stopX == startX))
                {
                    stopX = startX + 1;
                }

                // The only handler that moves StartX, which is also where DrawResultTrace starts
                // the trace. Unlike the other range handlers, it does not call Refresh.
                m_RfEnvelopeTraceGraph.StartX = startX;
                m_RfEnvelopeTraceGraph.StopX = stopX;


                m_RfEnvelopeTraceGraph.SetUpXRange(startX, stopX);
            });
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
                // here we need to update the dirty marker visible state
                IBooleanParameter dirtyMarkerFlag = m_data["DirtyMarker"] as IBooleanParameter;
                // DirtyMarker is looked up on each call with an as-cast. If the entry is not a
                // boolean parameter, the marker is left unchanged.
                if (dirtyMarkerFlag != null)
                {
                    m_RfEnvelopeTraceGraph.DirtyMarker.Visible = dirtyMarkerFlag.Value;
                    m_RfEnvelopeTraceGraph.Invalidate(false);
                }
            });
        }


        private void OnSelectedCC_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate()
            {
               
                // Same label text as in InitializeGraph, rebuilt from the new carrier value.
                m_RfEnvelopeTraceGraph.IFFilterTypeText = "Current CC : " + m_selectedCC.Value.ToString().PadRight(30);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Full);
            });
        }

        
        #endregion
    }
}
