/*
 * Shows a WLAN RF envelope trace in a waveform graph and keeps the graph's axes, bandwidth label,
 * guard timing lines and dirty marker in step with parameters taken from a data dictionary. The
 * constructor builds the graph, looks up the parameters by name, subscribes change handlers, and
 * then pushes the current values into the graph. Change handlers post their work to the UI thread,
 * where they recompute the Y range from reference level and scale, the X range from time reference
 * and scale, or the bandwidth label. UpdateResults copies the trace and guard lines under the data
 * object's lock and then repaints.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Display;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// RF Envelope Control 
    /// </summary>
    [DesignerCategory("")]
    public class RfEnvelopeControl : BaseGraphControl
    {
        #region VSA_Defined Parameters
        /// <summary>
        /// These parameters are looked up by name and subscribed to in
        /// InitializeEventConnectionMgr, so each one must exist before that call runs.
        /// </summary>
        private IBooleanParameter m_isDirty;
        private IFrequencyParameter m_Rbw;
        private IFrequencyParameter m_InfoBw;
        private ITimeParameter m_AcquisitionTime;
        private IDoubleParameter m_sampleInterval;
        #endregion

        #region Measurement Defined Parameters
        /// <summary>
        /// These parameters set the vertical scale. Any change to one of them recomputes the whole
        /// Y range through YAxisChanged.
        /// </summary>
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;

        /// <summary>
        /// These parameters set the horizontal window. A change to the reference value, scale or
        /// position goes through XAxisChanged.
        /// </summary>
        private ITimeParameter m_XRefValue;
        private ITimeParameter m_XScalePerDiv;
        private IEnumParameter m_XRefPositionRfEnv;
        /// <summary>
        /// This parameter is built locally rather than looked up, and it is hidden from the
        /// customer. XAxisChanged overwrites it with the right edge of the current X window.
        /// </summary>
        private ITimeParameter m_XMax;

        /// <summary>
        /// These guard timing values have no change handler. They are read only in UpdateLine,
        /// while UpdateResults holds the lock.
        /// </summary>
        private ITimeParameter m_GuardStartTime;
        private ITimeParameter m_FftStopTime;
        private ITimeParameter m_TimeGuardDelay;
        private IEnumParameter m_MeasMethod;
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor of RfEnvelopeControl 
        /// </summary>
        /// <param name="dd">DataDictionary</param>
        public RfEnvelopeControl(IDataDictionary dd)
        {
            // The dictionary must be stored first because InitializeDataObjects reads from it. The
            // order of the calls that follow also matters: InitializeComponent creates the graph,
            // the next two steps need the parameters, and InitializeGraph needs both the graph and
            // the parameters.
            m_data = dd;
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        /// <summary>
        /// Initialize Dataobjects
        /// </summary>
        private void InitializeDataObjects()
        {
            // SafeGet is used for every lookup. The handlers then read the results without null
            // checks, except for the three guard timing values in UpdateLine.
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_Rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_InfoBw = m_data.SafeGet<IFrequencyParameter>("InfoBw");
            m_AcquisitionTime = m_data.SafeGet<ITimeParameter>("AclrAcqTime");
            m_sampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel_RF");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition_RF");
            m_XRefValue = m_data.SafeGet<ITimeParameter>("XReferenceValue");
            m_XScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivision");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_GuardStartTime = m_data.SafeGet<ITimeParameter>("GuardStartTime");
            m_FftStopTime = m_data.SafeGet<ITimeParameter>("FftStopTime");
            m_TimeGuardDelay = m_data.SafeGet<ITimeParameter>("TimeGuardDelay");
            m_MeasMethod = m_data.SafeGet<IEnumParameter>("MeasMethod");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            // The buffer starts with zero length, and ReleaseResources shrinks it back to zero.
            m_arrayCopy = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_XMax = new TimeParameter();
            m_XMax.CustomerVisible = false;
            // The hidden X maximum starts at the acquisition time, so before any X axis change it
            // matches the initial 0 to acquisition-time window.
            m_XMax.DefaultValue = m_AcquisitionTime.Value;
            m_XMax.FormatString = "{0:F4}s";
            m_XMax.Value = m_AcquisitionTime.Value;
        }

        /// <summary>
        /// InitializeEventConnectionMgr
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            // Each handler below is registered against the parameter it reads. The X handlers all
            // go to XAxisChanged, the Y handlers to YAxisChanged, and the bandwidth and method
            // handlers to InfoBwDisplay.
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_Rbw, RBWChanged);
            EventConnectionManager.Add(m_InfoBw, InfoBwChanged);
            EventConnectionManager.Add(m_MeasMethod, MeasMethodChanged);
            EventConnectionManager.Add(m_AcquisitionTime, AcquisitionTimeChanged);
            EventConnectionManager.Add(m_sampleInterval, SampleIntervalChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
            EventConnectionManager.Add(m_XRefValue, XRefValueChanged);
            EventConnectionManager.Add(m_XScalePerDiv, XScalePerDivChanged);
            EventConnectionManager.Add(m_XRefPositionRfEnv, XRefPositionChanged);
        }
        #endregion

        #region Protected/Internal Methods

        /// <summary>
        /// InitializeGraph
        /// </summary>
        public override void InitializeGraph()
        {
            // The Y range is set synchronously here, whereas the handler calls below only post
            // their work to the UI thread.
            YAxisChanged();
            m_RfEnvelopeGraph.StartX = 0;
            // The initial X window runs from 0 to the acquisition time. For example, an
            // acquisition time of 0.001 s gives a 0 to 1 ms window.
            double Xmax = m_AcquisitionTime.Value;
            m_RfEnvelopeGraph.StopX = Xmax;
            m_RfEnvelopeGraph.SetUpXRange(0, Xmax);

            //update the initial value
            m_RfEnvelopeGraph.IFBWName = "Digital IF BW";
            // The handlers are called directly with the parameters as senders so the graph picks
            // up their current values without waiting for a change event. Because each one posts
            // through SafeBeginInvoke, their effects land later on the UI thread.
            AcquisitionTimeChanged(m_AcquisitionTime, EventArgs.Empty);
            SampleIntervalChanged(m_sampleInterval, EventArgs.Empty);
            RBWChanged(m_Rbw, EventArgs.Empty);
            InfoBwChanged(m_InfoBw, EventArgs.Empty);
            MeasMethodChanged(m_MeasMethod, EventArgs.Empty);
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">false when called from finalizer</param>
        protected override void Dispose(bool disposing)
        {
            // No resources of its own are freed here. Trace memory is released only through
            // ReleaseResources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Connect the event
        /// </summary>        
        public void ConnectEvents()
        {
            // PrepareResources is inherited and pairs with ReleaseResources, which
            // DisconnectEvents calls.
            PrepareResources();
        }

        /// <summary>
        /// Disconnect the Event
        /// </summary>        
        public void DisconnectEvents()
        {
            ReleaseResources();
        }

        /// <summary>
        /// UpdateResults
        /// </summary>
        public override void UpdateResults()
        {
            // The trace and the parameter values are read under the data object's lock, so they
            // are not mixed with a measurement result that is still being written.
            lock (DataObject.SyncRoot)
            {
                UpdateGraph();
                UpdateLine();
            }
            // The repaint is requested outside the lock, so drawing never holds up the writer of
            // the data object.
            m_RfEnvelopeGraph.Invalidate(false);
        }

        /// <summary>
        /// Update the Graph
        /// </summary>
        private void UpdateGraph()
        {
            // get trace data from databoject
            var length = m_RfEnvelopeTrace.Value.Length;
            // The sample interval serves as the X step between points, starting at 0. For example,
            // 1000 points at 1e-8 s span 10 µs.
            double stepSize =  m_sampleInterval.Value;

            // update trace
            m_RfEnvelopeGraph.Traces[0].Update(0, stepSize, m_RfEnvelopeTrace.Value, length,length);

        }

        /// <summary>
        /// UpdateLine
        /// </summary>
        private void UpdateLine()
        {
            // Guard lines are shown only for the Guard measurement method; every other method
            // hides them.
            if ((MeasureMethod)m_MeasMethod.Value == MeasureMethod.Guard)
            {
                if (m_GuardStartTime != null)
                {
                    m_RfEnvelopeGraph.LineVisible = true;
                    // Each line time is shifted by the X reference value so it lines up with the
                    // displayed axis. For example, a guard start of 20 µs with a reference of 5 µs
                    // draws at 15 µs.
                    m_RfEnvelopeGraph.GuardStartTime = m_GuardStartTime.Value - m_XRefValue.Value;
                }
                if (m_TimeGuardDelay != null)
                {
                    m_RfEnvelopeGraph.LineVisible = true;
                    // The sync line sits the guard delay before the guard start. With a guard
                    // start of 20 µs, a delay of 2 µs and a reference of 5 µs, it draws at 13 µs.
                    m_RfEnvelopeGraph.SyncStartTime = m_GuardStartTime.Value - (double)m_TimeGuardDelay.Value - m_XRefValue.Value;
                }
                if (m_FftStopTime != null)
                {
                    m_RfEnvelopeGraph.LineVisible = true;
                    // The FFT stop time gets the same shift by the X reference value as the other
                    // lines.
                    m_RfEnvelopeGraph.FftStopTime = m_FftStopTime.Value - m_XRefValue.Value;
                }
            }
            else
            {
                m_RfEnvelopeGraph.LineVisible = false;
            }
        }

        /// <summary>
        /// YAxisChanged if param has any update then Y axis display will also refresh
        /// </summary>
        private void YAxisChanged()
        {
            // calculate max and min value for y axis
            double max, min;

            // The Y axis always spans ten divisions. The reference position decides where the
            // reference level sits within that span.
            double scale = m_ScalePerDiv.Value;
            double refval;
            switch ((YRefPosition)m_RefPosition.Value)
            {
                case YRefPosition.Center:
                    // With Center, the reference level falls in the middle. For example, a
                    // reference of -10 with a scale of 10 gives a top of 40 and a bottom of -60.
                    refval = m_RefValue.Value + scale * 5;
                    break;
                case YRefPosition.Top:
                    refval = m_RefValue.Value;
                    break;
                case YRefPosition.Bottom:
                    // With Bottom, the top is ten divisions above the reference, so the bottom
                    // edge equals the reference level.
                    refval = m_RefValue.Value + scale * 10;
                    break;
                default:
                    // Any unlisted position is treated like Top, with the reference level as the
                    // upper edge.
                    refval = m_RefValue.Value;
                    break;
            }

            max = refval;
            min = refval - (scale * 10);
            m_RfEnvelopeGraph.SetUpYRange(min, max);
            // Both YRef and YCenter get the raw reference level, not the computed top edge.
            m_RfEnvelopeGraph.YRef.Value = m_RefValue.Value;
            m_RfEnvelopeGraph.YCenter.Value = m_RefValue.Value;

        }

        /// <summary>
        /// XAxisChanged
        /// </summary>
        private void XAxisChanged()
        {
            // calculate max and min value
            double max, min, refVal;

            // The X window is also ten divisions wide. The reference position picks which edge or
            // point of the window the reference time is pinned to.
            double scale = m_XScalePerDiv.Value;
            refVal = m_XRefValue.Value;
            switch ((XRefPositionRfEnv)m_XRefPositionRfEnv.Value)
            {
                case XRefPositionRfEnv.Left:
                    min = refVal;
                    max = refVal + scale * 10;
                    break;
                case XRefPositionRfEnv.Center:
                    // With Center, a reference of 0 and 100 µs per division give a window from
                    // -500 µs to 500 µs.
                    min = refVal - (scale * 5);
                    max = refVal + (scale *5);
                    break;
                case XRefPositionRfEnv.Right:
                    min = refVal - (scale * 10);
                    max = refVal;
                    break;
                default:
                    // Unlike the Y axis, an unrecognised X reference position throws instead of
                    // falling back to a default.
                    throw new Exception("No valid XRefPositionRfEnv exists in CWlanRfEnvelopeGraphControl.cs");
            }
            
            // The right edge is stored in the hidden X maximum parameter before the graph range is
            // applied.
            m_XMax.Value = max;

            m_RfEnvelopeGraph.SetUpXRange(min, max);
            m_RfEnvelopeGraph.StartX = min;
            m_RfEnvelopeGraph.StopX = max;
        }

        /// <summary>
        /// AcquisitionTimeChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void AcquisitionTimeChanged(object sender, EventArgs e)
        {
            // The graph is a UI control, so the work is posted onto the control's thread through
            // SafeBeginInvoke, as in every handler below.
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Ten divisions are made to cover the full acquisition, so 1 ms gives 100 µs per
                // division. The window is then reset to start at 0 whatever the X reference value
                // is.
                m_XScalePerDiv.Value = m_AcquisitionTime.Value / 10;
                m_RfEnvelopeGraph.StartX = 0;
                m_RfEnvelopeGraph.StopX = m_AcquisitionTime.Value;
                m_RfEnvelopeGraph.SetUpXRange(0, m_AcquisitionTime.Value);

            });
        }

        /// <summary>
        /// SampleIntervalChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void SampleIntervalChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The interval is only shown as annotation text here. The trace spacing comes from
                // UpdateGraph.
                m_RfEnvelopeGraph.SampleIntervalText = m_sampleInterval.Value;
            });
        }

        /// <summary>
        /// RBWChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void RBWChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // RBW, information bandwidth and measurement method changes all rebuild the same
                // bandwidth label through InfoBwDisplay, since the method decides which value is
                // shown.
                InfoBwDisplay();

            });
        }

        /// <summary>
        /// InfoBwChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void InfoBwChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                InfoBwDisplay();

            });
        }

        /// <summary>
        /// MeasMethodChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void MeasMethodChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                InfoBwDisplay();
            });
        }

        /// <summary>
        /// IF bandwidth display related to guard interval mode
        /// </summary>
        private void InfoBwDisplay()
        {
            // Methods other than Guard label the resolution bandwidth. Guard shows the information
            // bandwidth's maximum value, capped at 8e+07.
            if ((MeasureMethod)m_MeasMethod.Value != MeasureMethod.Guard)
            {
                m_RfEnvelopeGraph.IFBWName = "Res BW";
                m_RfEnvelopeGraph.IFBWText = m_Rbw.Value;
            }
            else
            {
                m_RfEnvelopeGraph.IFBWName = "Digital IF BW";
                // The maximum value of the parameter is used, not its current value. So a maximum
                // of 1.6e8 displays as 8e+07, and a maximum of 4e7 displays as 4e7.
                m_RfEnvelopeGraph.IFBWText = Math.Min(m_InfoBw.MaxValue, 8e+07);
            }
        }

        /// <summary>
        /// DirtyMarkerChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Marker visibility follows the boolean directly: true shows it and false hides
                // it.
                m_RfEnvelopeGraph.DirtyMarker.Visible = m_isDirty.Value;
            });
        }

        /// <summary>
        /// ScalePerDivChanged if parameter changed, then Y axis display will change
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The scale, reference value and reference position all feed the same range
                // computation, so each one reruns YAxisChanged as a whole.
                YAxisChanged();

            });
        }
        /// <summary>
        /// RefValueChanged if parameter changed, then Y axis display will change
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void RefValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }
        /// <summary>
        /// RefPositionChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void RefPositionChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                YAxisChanged();
            });
        }

        /// <summary>
        /// if XScalePerDiv param changed then 
        /// XAxis display will change
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void XScalePerDivChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // Scale, reference value and reference position changes all rerun the full X
                // window calculation.
                XAxisChanged();

            });
        }
        /// <summary>
        /// XRefValueChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void XRefValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }
        /// <summary>
        /// XRefPositionChanged
        /// </summary>
        /// <param name="sender">The event object</param>
        /// <param name="e">The EventArgs</param>
        private void XRefPositionChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, () =>
            {
                XAxisChanged();
            });
        }

        /// <summary>
        /// ReleaseResources
        /// </summary>
        public override void ReleaseResources()
        {
            // The copy buffer shrinks to zero and the graph traces free their storage.
            // ConnectEvents, through PrepareResources, pairs with this call.
            m_arrayCopy.Resize(0);
            m_RfEnvelopeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// RF Envelope Graph
        /// </summary>
        private WaveformDisplayGraph m_RfEnvelopeGraph;

        /// <summary>
        /// RF Envelope Graph
        /// </summary>
        public WaveformDisplayGraph Graph
        {
            get
            {
                // Callers get the live graph instance, so changes they make show on this control.
                return m_RfEnvelopeGraph;
            }
        }
        /// <summary>
        /// Open List of traces that we are to display.
        /// </summary>
        private SAListParameter<float> m_RfEnvelopeTrace;

        /// <summary>
        /// Access to DataDictionary
        /// </summary>
        private IDataDictionary m_data;

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support: Do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_RfEnvelopeGraph = new Agilent.SA.Measurements.WlanIbspMeasurement.WaveformDisplayGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(837, 396);
            // 
            // m_RfEnvelopeGraph
            // 
            this.m_RfEnvelopeGraph.AllowDrop = true;
            this.m_RfEnvelopeGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeGraph.AnnotationOn = true;
            this.m_RfEnvelopeGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.TraceA;
            this.m_RfEnvelopeGraph.AnnXTitle = "";
            this.m_RfEnvelopeGraph.AnnXVisible = false;
            this.m_RfEnvelopeGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.TraceA;
            this.m_RfEnvelopeGraph.AnnYTitle = "";
            this.m_RfEnvelopeGraph.AnnYVisible = false;
            this.m_RfEnvelopeGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_RfEnvelopeGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_RfEnvelopeGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeGraph.DataCount = 18;
            this.m_RfEnvelopeGraph.DataXUnit = "";
            this.m_RfEnvelopeGraph.DataYUnit = "";
            this.m_RfEnvelopeGraph.DebugMask = 0;
            this.m_RfEnvelopeGraph.DebugName = "";
            this.m_RfEnvelopeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))))));
            this.m_RfEnvelopeGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.DrawBarSingleColor;
            this.m_RfEnvelopeGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_RfEnvelopeGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.DrawStick;
            this.m_RfEnvelopeGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.No_Limit;
            this.m_RfEnvelopeGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.DrawPointDefault;
            this.m_RfEnvelopeGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DrawShapeDefault;
            this.m_RfEnvelopeGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_RfEnvelopeGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_RfEnvelopeGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_RfEnvelopeGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.DrawSymBurstData;
            this.m_RfEnvelopeGraph.Font = new System.Drawing.Font("Arial", 14.25F);
            this.m_RfEnvelopeGraph.ForeColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.GraticuleOn = true;
            this.m_RfEnvelopeGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_RfEnvelopeGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_RfEnvelopeGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.BorderNone;
            this.m_RfEnvelopeGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_RfEnvelopeGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeGraph.GridVisible = true;
            this.m_RfEnvelopeGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DrawGridExtent;
            this.m_RfEnvelopeGraph.GridXMaxDecades = 10D;
            this.m_RfEnvelopeGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DrawGridExtent;
            this.m_RfEnvelopeGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeGraph.IFBWText = 0D;
            this.m_RfEnvelopeGraph.IFFilterTypeText = "";
            this.m_RfEnvelopeGraph.IsChanged = false;
            this.m_RfEnvelopeGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_RfEnvelopeGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeGraph.MkrsCount = 0;
            this.m_RfEnvelopeGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrDeltaShape;
            this.m_RfEnvelopeGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeGraph.MkrVisible = false;
            this.m_RfEnvelopeGraph.Name = "m_RfEnvelopeGraph";
            this.m_RfEnvelopeGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeGraph.NumOfSamplesText = "";
            this.m_RfEnvelopeGraph.NumOfTraces = 18;
            this.m_RfEnvelopeGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_RfEnvelopeGraph.SclXDataMax = 10000000D;
            this.m_RfEnvelopeGraph.SclXDataMin = 1000000D;
            this.m_RfEnvelopeGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Any;
            this.m_RfEnvelopeGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfEnvelopeGraph.SclYMax = 0D;
            this.m_RfEnvelopeGraph.SclYMin = -120D;
            this.m_RfEnvelopeGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Any;
            this.m_RfEnvelopeGraph.SelectedMarker = 1;
            this.m_RfEnvelopeGraph.SelectedTrace = 1;
            this.m_RfEnvelopeGraph.Size = new System.Drawing.Size(837, 396);
            this.m_RfEnvelopeGraph.StartX = 0D;
            this.m_RfEnvelopeGraph.StopX = 0D;
            this.m_RfEnvelopeGraph.TabIndex = 1;
            this.m_RfEnvelopeGraph.SampleIntervalText = 0D;
            this.m_RfEnvelopeGraph.Title = "RF Envelope";
            this.m_RfEnvelopeGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfEnvelopeGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Power;
            this.m_RfEnvelopeGraph.YUnitConversion = unitConversion1;
            // 
            // RfEnvelopeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_RfEnvelopeGraph);
            this.Name = "RfEnvelopeControl";
            this.Size = new System.Drawing.Size(837, 396);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_RfEnvelopeGraph, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
