/*
 * Draws an RF envelope as a single trace in a waveform graph. The X axis is time and the Y axis is
 * amplitude, and both are scaled from data-dictionary parameters. The dictionary constructor
 * builds the graph and reads the parameters into fields. It sets an initial X span of sample
 * interval times sample count, applies the scale settings, and then subscribes the handlers to
 * parameter changes. Every handler rereads the current parameter values inside a delegate queued
 * through ControlsHelper.SafeBeginInvoke. UpdateResults copies the envelope list into trace 0 and
 * repaints. Activate replays four handlers so the graph's annotations match the current
 * parameters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;

using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.CombinedFixWimax
{
    [System.ComponentModel.DesignerCategory("")]  // avoid showing us in Designer
    public class CFWimaxRfEnvelopeGraphControl : ResultControl
    {
        #region Constructors



        /// <summary>
        /// Only builds the graph. No dictionary is bound and no events are connected, so the
        /// data-driven members need the other constructor.
        /// </summary>
        public CFWimaxRfEnvelopeGraphControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters. InitializeComponent creates the graph that InitializeGraph
        /// configures, m_data must be set before InitializeGraph reads from it, and BindEvents
        /// relies on the parameter fields that InitializeGraph fills.
        /// </summary>
        public CFWimaxRfEnvelopeGraphControl(IDataDictionary data)
            :
            base()
        {
            InitializeComponent();
            m_data = data;
            InitializeGraph();
            DefaultGraph = m_RfEnvelopeTraceGraph;
            BindEvents();
        }
        #endregion
        #region InitializeGraph

        private void InitializeGraph()
        {

            m_RfEnvelopeTraceGraph.Title = "";
            // These three are fetched with typed SafeGet. The scale parameters below are fetched
            // with the indexer and a direct cast.
            m_numOfSamples = m_data.SafeGet<IIntParameter>("ActualNumOfSamples");
            m_sampleInterval = m_data.SafeGet<ITimeParameter>("ActualSampleInterval");
            m_rfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");

            m_XRefLevelRfEnv = (ITimeParameter)m_data["XRefLevel_RfEnv"];
            m_XScalePerDivRfEnv = (ITimeParameter)m_data["XScalePerDiv_RfEnv"];
            m_XRefPositionRfEnv = (IEnumParameter)m_data["XRefPosition_RfEnv"];

            m_YRefLevelRfEnv = (IAmplitudeParameter)m_data["YRefLevel_RfEnv"];
            m_YScalePerDivRfEnv = (IRelativeAmplitudeParameter)m_data["YScalePerDiv_RfEnv"];
            m_YRefPositionRfEnv = (IEnumParameter)m_data["YRefPosition_RfEnv"];

           

            m_RfEnvelopeTraceGraph.StartX = 0.0f;
            // The initial span is the capture length. For example, an interval of 1e-6 times 1000
            // samples gives a stop of 1e-3. The change handlers clamp a zero or negative stop to
            // 1, but this line does not.
            double stopY = m_sampleInterval.Value * m_numOfSamples.Value;
            m_RfEnvelopeTraceGraph.StopX = stopY;
            m_RfEnvelopeTraceGraph.SetUpXRange(0.0f, stopY);
            m_RfEnvelopeTraceGraph.NumOfTraces = 1;

            // Both calls queue their work, so the X range computed from the X scale parameters
            // later replaces the 0-to-stopY range set just above.
            OnXScaleValueChanged(null, new EventArgs());
            OnYScaleValueChanged(null, EventArgs.Empty);
        }
        #endregion
        #region BindEvents

        private void BindEvents()
        {
            // The "SampleInterval" entry is a different parameter from m_sampleInterval, which is
            // "ActualSampleInterval". Its handler shows its value as the graph's IF bandwidth
            // text.
            IFrequencyParameter ifBwParam = (IFrequencyParameter)m_data.SafeGet("SampleInterval");
            EventConnectionManager.Add(ifBwParam, OnIFBwValueChanged);
            EventConnectionManager.Add(m_numOfSamples, OnNumOfSamples_ValueChanged);
            EventConnectionManager.Add(m_sampleInterval, OnSampleInterval_ValueChanged);

            IBooleanParameter ifDirtyFlag = (IBooleanParameter)m_data.SafeGet("DirtyMarker"); 
            EventConnectionManager.Add(ifDirtyFlag, OnDirtyMarkerFlag_ValueChanged);

            // All three X parameters share one handler, and the handler rereads all three. A
            // change to any one of them therefore recomputes the whole X range; the Y parameters
            // below work the same way.
            EventConnectionManager.Add(m_XRefLevelRfEnv, OnXScaleValueChanged);
            EventConnectionManager.Add(m_XScalePerDivRfEnv, OnXScaleValueChanged);
            EventConnectionManager.Add(m_XRefPositionRfEnv, OnXScaleValueChanged);

            EventConnectionManager.Add(m_YRefLevelRfEnv, OnYScaleValueChanged);
            EventConnectionManager.Add(m_YScalePerDivRfEnv, OnYScaleValueChanged);
            EventConnectionManager.Add(m_YRefPositionRfEnv, OnYScaleValueChanged);
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Clean up any resources being used.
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
        /// Release all resources.
        /// </summary>
        public void ReleaseResources()
        {
            m_RfEnvelopeTraceGraph.Traces.ReleaseResources();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_RfEnvelopeTraceGraph = new IQWaveformOrgGraph();
            SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(496, 288);
            // 
            // _dataPanelGraph
            //
            this.m_RfEnvelopeTraceGraph.DirtyFlag = true;
            this.m_RfEnvelopeTraceGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeTraceGraph.Dock = DockStyle.Fill;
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
            ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// This is the IR updated method. In here we can set the X and Y range and also update the Mkr position etc
        /// </summary>
        public void UpdateResults()
        {
                // Invalidate(false) repaints only the graph itself and not its child controls.
                DrawResultTrace();
                m_RfEnvelopeTraceGraph.Invalidate(false);
        }

        /// <summary>
        /// Draws the RF envelope trace.
        /// </summary>
        private void DrawResultTrace()
        {
           

            // A zero offset starts the trace at time 0, which lines up with the 0-based X range
            // set from the sample count.
            double xOffset = 0;

            // The whole envelope list is handed to trace 0, with the actual sample interval as the
            // X spacing and the list length given for both count arguments.
            m_RfEnvelopeTraceGraph.Traces[0].Update(
            xOffset, m_sampleInterval.Value, m_rfEnvelopeTrace.Value, m_rfEnvelopeTrace.Value.Length, m_rfEnvelopeTrace.Value.Length);
            m_RfEnvelopeTraceGraph.Traces[0].On = true;
        }

      
        private void OnXScaleValueChanged(object sender, EventArgs e)
        {

            // The sender and arguments are ignored. The values used are the ones current when the
            // queued delegate runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                UpdateXScale(m_XRefLevelRfEnv.Value, m_XScalePerDivRfEnv.Value, (int)m_XRefPositionRfEnv.Value);
            });

        }
        /// <summary>
        /// Update the Y scale of the graph from the current parameter values
        /// </summary>
        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                UpdateYScale(m_YRefLevelRfEnv.Value, m_YScalePerDivRfEnv.Value, (int)m_YRefPositionRfEnv.Value);
            });

        }

        private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
        /// <summary>
        /// Set the Y center and the Y range of the graph
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="yRefPos"></param>
        private void UpdateYScale(double refLevel, double scalePerDiv, int yRefPos)
        {
            // The Y center always takes the reference level, whatever the reference position is.
            m_RfEnvelopeTraceGraph.YCenter.Value = refLevel;
            CalculateYRange(refLevel, scalePerDiv, yRefPos);
        }

        private void UpdateXScale(double refLevel, double scalePerDiv, int xRefPos)
        {
            CalculateXRange(refLevel, scalePerDiv, xRefPos);
        }

        /// <summary>
        /// Calculates the Start and Stop of X based on the RefPositions (start/stop are the min/max seen on the screen)
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="xRefPos"></param>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            double xMin;
            double xMax;
            // The X range spans ten divisions, placed relative to the reference. With a reference
            // of 5 and 1 per division, Left gives 5 to 15, Center gives 0 to 10 and Right gives -5
            // to 5.
            switch (xRefPos)
            {
                case (int)RefPosition_ViewTimeTraces.RefLevelPosLeft:
                    xMin = refLevel;
                    xMax = refLevel + scalePerDiv * 10;
                    break;
                case (int)RefPosition_ViewTimeTraces.RefLevelPosCenter:
                    xMin = refLevel - scalePerDiv * 5;
                    xMax = refLevel + scalePerDiv * 5;
                    break;
                case (int)RefPosition_ViewTimeTraces.RefLevelPosRight:
                    xMin = refLevel - scalePerDiv * 10;
                    xMax = refLevel;
                    break;
                default:
                    // Any position outside the three cases throws. When reached through a handler,
                    // the exception surfaces inside the queued UI delegate.
                    throw new Exception("No valid XRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }
            this.m_xMin = xMin;
            this.m_xMax = xMax;
            // The range, StartX and StopX are set to the same bounds so they agree.
            m_RfEnvelopeTraceGraph.SetUpXRange(xMin, xMax);
            m_RfEnvelopeTraceGraph.StartX = xMin;
            m_RfEnvelopeTraceGraph.StopX = xMax;
        }

        /// <summary>
        /// Calculate the Y range based on the Ref Position
        /// </summary>
        /// <param name="refLevel"></param>
        /// <param name="scalePerDiv"></param>
        /// <param name="yRefPos"></param>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double yMax, yMin;
            // The Y range also spans ten divisions. With a reference of -10 and 10 per division,
            // Top gives -110 to -10, Center gives -60 to 40 and Bottom gives -10 to 90.
            switch (yRefPos)
            {
                case (int)RefPosition.RefLevelPosTop:
                    yMax = refLevel;
                    yMin = refLevel - scalePerDiv * 10;
                    break;
                case (int)RefPosition.RefLevelPosCenter:
                    yMax = refLevel + scalePerDiv * 5;
                    yMin = refLevel - scalePerDiv * 5;
                    break;
                case (int)RefPosition.RefLevelPosBottom:
                    yMax = refLevel + scalePerDiv * 10;
                    yMin = refLevel;
                    break;
                default:
                    throw new Exception("No valid YRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }
            m_RfEnvelopeTraceGraph.SetUpYRange(yMin, yMax);
        }

        /// <summary>
        /// The handlers ignore their arguments, so passing null or empty here is enough to push the
        /// current values into the graph's annotations.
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
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                IFrequencyParameter ifBwParam = (IFrequencyParameter)m_data.SafeGet("SampleInterval");
                // The IF bandwidth text shows the value of the "SampleInterval" entry.
                m_RfEnvelopeTraceGraph.IFBWText = ifBwParam.Value;
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.DoNotSetTraceUpdateNeeded);
            });
        }
        private void OnNumOfSamples_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                double size = m_numOfSamples.Value;
                m_RfEnvelopeTraceGraph.NumOfSamplesText = size.ToString();
                // This reads the same parameter as m_sampleInterval, through the generic parameter
                // interface.
                double newstopX = ((IParameter<double>)m_sampleInterval).Value * size;
                // A zero or negative product, such as when there are 0 samples, is replaced by 1
                // so the X range never collapses.
                if (newstopX <= 0) newstopX = 1;
                m_RfEnvelopeTraceGraph.StopX = newstopX;
                m_RfEnvelopeTraceGraph.SetUpXRange(0, newstopX);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.DoNotSetTraceUpdateNeeded);
            });
        }
        private void OnSampleInterval_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                double val = m_sampleInterval.Value;
                m_RfEnvelopeTraceGraph.SampleIntervalText = val;
                double newstopX = val * m_numOfSamples.Value;
                if (newstopX <= 0) newstopX = 1;
                m_RfEnvelopeTraceGraph.StopX = newstopX;
                m_RfEnvelopeTraceGraph.SetUpXRange(0, newstopX);
                m_RfEnvelopeTraceGraph.Refresh(RefreshType.DoNotSetTraceUpdateNeeded);
            });
        }
        /// <summary>
        /// The dirty-marker parameter is looked up again on each call. If the entry is missing or
        /// is not a boolean parameter, the handler does nothing.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                IBooleanParameter param = m_data["DirtyMarker"] as IBooleanParameter;
                if (param != null)
                {
                    m_RfEnvelopeTraceGraph.DirtyMarker.Visible = (bool)param.Value;
                    m_RfEnvelopeTraceGraph.Invalidate(false);
                }

            });
        }

        #endregion
        #region private Data 

        private IContainer components = null;

        private IDataDictionary m_data;


        /// <summary>
        /// Created in InitializeComponent and filled with a single trace by InitializeGraph;
        /// DrawResultTrace writes only to trace 0.
        /// </summary>
        private IQWaveformOrgGraph m_RfEnvelopeTraceGraph;
        private IIntParameter m_numOfSamples;
        /// <summary>
        /// Holds "ActualSampleInterval". Its value times m_numOfSamples sets the default X stop,
        /// and it is also the X spacing of the drawn trace.
        /// </summary>
        private ITimeParameter m_sampleInterval;
        private SAListParameter<float> m_rfEnvelopeTrace;
       
        private double m_xMin;
        private double m_xMax;
    

        // X Scale
        private ITimeParameter m_XRefLevelRfEnv;
        private ITimeParameter m_XScalePerDivRfEnv;
        private IEnumParameter m_XRefPositionRfEnv;

        // Y Scale
        private IAmplitudeParameter m_YRefLevelRfEnv;
        private IRelativeAmplitudeParameter m_YScalePerDivRfEnv;
        private IEnumParameter m_YRefPositionRfEnv;

        #endregion

    }
}
