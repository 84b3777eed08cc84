/*
 * Draws one RF envelope trace for the frequency selected by ViewFreqIndex. The samples come from a
 * shared list of float traces, and the graph's X span, Y range, annotation text and dirty marker
 * follow parameters in the data dictionary. The data constructor creates the graph, reads the
 * parameters and then subscribes change handlers. Each handler queues its graph update through
 * SafeBeginInvoke instead of running it inline. Activate replays most handlers so a newly active
 * control shows current values, and UpdateResults plots the latest trace and repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.Script;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedGsm
{
    /// <summary>
    /// Constructs a graph surface in the client area.
    /// </summary>
    [DesignerCategory("")]  // Required to support PhotoEditor.  
    public partial class CGsmRfEnvelopeGraphControl : ResultControl
    {

        private System.ComponentModel.Container components = null;
        private IDataDictionary m_data;

        /// <summary>
        /// This is the control's only graph. It is created in InitializeComponent, which must run
        /// before InitializeGraph sets its title, ranges and trace count.
        /// </summary>
        private IQWaveformOrgGraph m_RfEnvelopeTraceGraph;

        private IIntParameter m_ViewFreqIndex;
        private IIntParameter m_numOfSamples;
        private ITimeParameter m_sampleInterval;
        private IDoubleParameter _yRefValue;
        /// <summary>
        /// This is the shared trace list. DrawResultTrace picks two entries from it at fixed
        /// offsets plus the frequency index.
        /// </summary>
        private SAListParameterArray<float> m_traceArrayFloat;

        /// <summary>
        /// Builds the layout only. No data dictionary is stored, so no parameters are read and no
        /// events are bound.
        /// </summary>
        public CGsmRfEnvelopeGraphControl()
        {
            InitializeComponent();
        }

        public CGsmRfEnvelopeGraphControl(IDataDictionary data)
        {
            InitializeComponent();
            m_data = data;
            // Order matters here. InitializeGraph fills the parameter fields that BindEvents
            // subscribes to, and both need the graph created by InitializeComponent.
            InitializeGraph();
            DefaultGraph = m_RfEnvelopeTraceGraph;
            BindEvents();
        }

        private void InitializeGraph()
        {
            // Clear the title
            m_RfEnvelopeTraceGraph.Title = ""; ;

            m_ViewFreqIndex = (IIntParameter)m_data.SafeGet("ViewFreqIndex");
            m_numOfSamples = (IIntParameter)m_data.SafeGet("ActualNumOfSamples");
            m_sampleInterval = (ITimeParameter)m_data.SafeGet("ActualSampleInterval");
            _yRefValue = (IDoubleParameter)m_data.SafeGet("YRefValue");

            m_traceArrayFloat = m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArrayFloat");

            // Initialize X and Y ranges.
            m_RfEnvelopeTraceGraph.StartX = 0.0;
            // The initial span is sample interval times sample count. For example, 1e-6 s times
            // 1000 samples gives a stop value of 1e-3.
            double stopX = m_sampleInterval.Value * m_numOfSamples.Value;
            m_RfEnvelopeTraceGraph.StopX = stopX;
            m_RfEnvelopeTraceGraph.SetUpXRange(0.0, stopX);

            // One trace for each graph.
            m_RfEnvelopeTraceGraph.NumOfTraces = 1;
        }

        private void BindEvents()
        {
            //IFBw event binding
            IFrequencyParameter ifBw = (IFrequencyParameter)m_data.SafeGet("SampleInterval");
            // The frequency parameter named SampleInterval drives the IFBW label. It is not kept
            // as a field, so OnIFBwValueChanged looks it up again each time.
            EventConnectionManager.Add(ifBw, OnIFBwValueChanged);

            //NumOfSamle event binding
            EventConnectionManager.Add(m_numOfSamples, OnNumOfSamples_ValueChanged);

            //Sample inteval event binding
            EventConnectionManager.Add(m_sampleInterval, OnSampleInterval_ValueChanged);

            //Yref value event binding
            EventConnectionManager.Add(_yRefValue, OnYRefValue_ValueChanged);

            //DirtyMarker event binding
            IBooleanParameter isDirty = (IBooleanParameter)m_data.SafeGet("DirtyMarker");
            // DirtyMarker is fetched here just for the subscription. The handler re-reads it from
            // the dictionary by name.
            EventConnectionManager.Add(isDirty, OnDirtyMarkerFlag_ValueChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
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

        public void ReleaseResources()
        {
            // Frees the trace storage held by the graph. The owning view calls this from its own
            // ReleaseResources.
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code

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

        #region Update

        public void UpdateResults()
        {
            // The trace data is loaded first, then the graph is invalidated without its children
            // so the repaint shows the new samples.
            DrawResultTrace();

            m_RfEnvelopeTraceGraph.Invalidate(false);
        }

        private void DrawResultTrace()
        {
            //just plot IQ or Mag Sqr trace here.

            int mag2First = 10;
            // ViewFreqIndex is 1-based. An index of 1 selects entries 10 and 18, and an index of 3
            // selects entries 12 and 20.
            int selectedMag2TraceIndex = mag2First + m_ViewFreqIndex.Value - 1;
            int mag2TraceLen = m_traceArrayFloat[selectedMag2TraceIndex].Value.Length;

            //check if MagSqr traces are empty here. 
            int dbmFirst = 18;
            int selectedDbmTraceIndex = dbmFirst + m_ViewFreqIndex.Value - 1;
            int dbmTraceLen = m_traceArrayFloat[selectedDbmTraceIndex].Value.Length;

            // Nothing is drawn unless both traces have equal length and more than two points.
            // Otherwise Traces[0] keeps whatever it last held.
            if (mag2TraceLen == dbmTraceLen && dbmTraceLen > 2)
            {
                // When the plotted trace starts with NaN, it is first filled by converting the
                // entry at the 18-based slot into it.
                if (float.IsNaN(m_traceArrayFloat[selectedMag2TraceIndex].Value[0]))
                {
                    ConvertMagSqrToDbmTrace(m_traceArrayFloat[selectedDbmTraceIndex].Value, m_traceArrayFloat[selectedMag2TraceIndex].Value);
                }

                // X starts at 0 and advances by one sample interval per point. The trace length is
                // passed for both count arguments.
                m_RfEnvelopeTraceGraph.Traces[0].Update(0.0, m_sampleInterval.Value, m_traceArrayFloat[selectedMag2TraceIndex].Value,
                    mag2TraceLen, mag2TraceLen);
                m_RfEnvelopeTraceGraph.Traces[0].On = true;
            }
        }

        #endregion

        #region Events handling

        /// <summary>
        /// Replays the IFBW, sample-count, sample-interval and dirty-marker handlers so the
        /// annotations, X span and marker match the current parameters. The Y reference handler is
        /// not included here.
        /// </summary>
        protected override void Activate()
        {
            OnIFBwValueChanged(this, null);
            OnNumOfSamples_ValueChanged(this, null);
            OnSampleInterval_ValueChanged(this, null);
            OnDirtyMarkerFlag_ValueChanged(this, EventArgs.Empty);
        }

        private void OnIFBwValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                // IFBw
                IFrequencyParameter ifBw = m_data.SafeGet<IFrequencyParameter>("SampleInterval");
                m_RfEnvelopeTraceGraph.IFBWText = ifBw.Value;
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Trace);
            }));
        }

        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                //Numofsample
                double numofsample = m_numOfSamples.Value;
                m_RfEnvelopeTraceGraph.NumOfSamplesText = numofsample.ToString();

                //adjust the graph width
                double stopX = m_sampleInterval.Value * numofsample;
                // Falls back to a span of 1.0 when the interval or the count is zero or negative.
                // This keeps the X range passed to SetUpXRange from being empty or reversed.
                if (stopX <= 0.0)
                {
                    stopX = 1.0;
                }
                m_RfEnvelopeTraceGraph.StopX = stopX;
                m_RfEnvelopeTraceGraph.SetUpXRange(0.0, stopX);

                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Trace);
            }));
        }

        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                //sample interval
                double sampleinterval = m_sampleInterval.Value;
                m_RfEnvelopeTraceGraph.SampleIntervalText = sampleinterval;

                //adjust the graph width
                double stopX = sampleinterval * m_numOfSamples.Value;
                // Uses the same fallback as the sample-count handler. Both handlers recompute the
                // span from the current pair of values.
                if (stopX <= 0.0)
                {
                    stopX = 1.0;
                }
                m_RfEnvelopeTraceGraph.StopX = stopX;
                m_RfEnvelopeTraceGraph.SetUpXRange(0.0, stopX);

                m_RfEnvelopeTraceGraph.Refresh(RefreshType.Trace);
            }));

        }

        private void OnYRefValue_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                double yRefVal = _yRefValue.Value;
                m_RfEnvelopeTraceGraph.YCenter.Value = yRefVal;
                // The Y axis shows a fixed 100-unit window ending at the reference. For example, a
                // reference of 10 gives a range of -90 to 10.
                m_RfEnvelopeTraceGraph.SetUpYRange(yRefVal - 100, yRefVal);
            }));
        }

        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                // The entry is looked up by name with an as-cast. If it is missing or of another
                // type, the marker and the graph are left unchanged.
                IBooleanParameter dirtyMarkerFlag = m_data["DirtyMarker"] as IBooleanParameter;
                if (dirtyMarkerFlag != null)
                {
                    m_RfEnvelopeTraceGraph.DirtyMarker.Visible = ((IParameter<bool>)dirtyMarkerFlag).Value;
                    m_RfEnvelopeTraceGraph.Invalidate(false);
                }
            }));
        }

        #endregion

        #region Data Convert Help function

        private void ConvertMagSqrToDbmTrace(SAListValue<float> src, SAListValue<float> dst)
        {
            // The conversion uses the input volts-squared-to-dBm factor together with the
            // effective external gain read from the data dictionary.
            double inputScaleFactor = IoUtils.GetVoltsSqToDbmForInput();
            double extGain = InputOutputUtility.GetExtGainValue(m_data, true /*effective*/);
            // Passes each list's backing array and inner offset, with src.Length as the point
            // count. DrawResultTrace then plots dst's storage.
            ResultsGenerator.ConvertMagSqrToDbmTrace(src.RefArray as float[], src.RefArrayInnerOffset,
                dst.RefArray as float[], dst.RefArrayInnerOffset, src.Length,
                inputScaleFactor, extGain);
        }

        #endregion
    }
}
