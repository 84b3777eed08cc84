/*
 * Shows a time-axis gate view graph and keeps its Y range, sweep time label and vertical marker
 * lines in step with named parameters read from an IDataDictionary. The constructor builds the
 * graph and hides unused annotation. ActivateControl subscribes a handler to each parameter's
 * AfterValueChanged and calls every handler once to load current values. InActivateControl removes
 * the same handlers, and Dispose does not remove them. The marker lines are chained: start =
 * reference + delay, stop = start + length, and the second reference line = reference + min fast,
 * so a change to the reference updates the lines that depend on it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaTypes;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Graph;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    [DesignerCategory("")]
    public class GateResultControl : BaseGraphControl
    {
        // For disposer pattern
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Makes Dispose run its body only once, so a second call does not dispose the graph or
        /// components again.
        /// </summary>
        private bool m_isDisposed = false;

        /// <summary>
        /// Only graph this control draws. Every handler writes to it, and Dispose sets it to null.
        /// </summary>
        public BaseGraph m_gateGraph;

        /// <summary>
        /// Parameter source. Every method looks entries up by name on each call instead of caching
        /// them.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// InitializeComponent must run before the lines below, because it creates m_gateGraph.
        /// </summary>
        public GateResultControl(IDataDictionary data)
        {
            m_data = data;
            InitializeComponent();
            m_gateGraph.YRef.Visible = false;
            m_gateGraph.RefOffset.Visible = false;
            m_gateGraph.Annotation.XAxis.X1.Visible = false;
            m_gateGraph.Annotation.XAxis.X2.UseExternalFormat = true;
            // Fixed placeholder label, replaced with the parameter's formatted value once
            // OnSweepTimeChanged runs.
            m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time 2 ms";
            m_gateGraph.Annotation.XAxis.Rbw.Visible = false;
            m_gateGraph.Annotation.XAxis.Vbw.Visible = false;
            m_gateGraph.Annotation.XAxis.FreqOffset.Visible = false;
            m_gateGraph.Annotation.XAxis.SweepTime.Visible = false;
            m_gateGraph.YCenter.Visible = false;

            // Top and bottom margins and the scale and log/lin text positions, in the graph's own
            // units.
            m_gateGraph.Graticule.YMarginTop = 25;
            m_gateGraph.Graticule.YMarginBottom = 25;
            m_gateGraph.Graticule.ScalePDivYPos = 9;
            m_gateGraph.Graticule.LogLinYPos = 25;
            m_gateGraph.DirtyMarker.TextColor = Color.Yellow;

            // All four lines start visible. UpdateRefLine, UpdateMinFastLine and
            // OnGateControlChanged later hide some of them depending on gate method and gate
            // control.
            m_gateGraph.StartLine.Visible = true;
            m_gateGraph.StopLine.Visible = true;
            m_gateGraph.RefLine.Visible = true;
            m_gateGraph.Ref2Line.Visible = true;

            // Hands the graph to the base control as its default graph.
            base.DefaultGraph = m_gateGraph;

            // The as cast gives null when the entry is not an ITimeParameter, and the null check
            // then skips setting the format.
            ITimeParameter parmGateSweepTime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (parmGateSweepTime != null)
                parmGateSweepTime.FormatString = "{0:A3}s";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeat calls return here, so the base Dispose also runs only once.
            if (m_isDisposed == true)
                return;

            // Managed objects are disposed only when called through Dispose(), not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The graph is disposed directly even though it is also in Controls.
                if( m_gateGraph != null ) m_gateGraph.Dispose();
            }
            // Cleared on both paths, so the field no longer references the graph after disposal.
            m_gateGraph = null;
            base.Dispose(disposing);
            // Set last, after the base class has finished disposing.
            m_isDisposed = true;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_gateGraph = new BaseGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(528, 408);
            // 
            // m_gateGraph
            // 
            this.m_gateGraph.AllowDrop = true;
            this.m_gateGraph.AnnIsLinesTopAuto = true;
            this.m_gateGraph.AnnotationOn = true;
            this.m_gateGraph.AnnXColor = System.Drawing.Color.White;
            this.m_gateGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Numeric;
            this.m_gateGraph.AnnXTitle = "";
            this.m_gateGraph.AnnXVisible = false;
            this.m_gateGraph.AnnXYIsForeColor = true;
            this.m_gateGraph.AnnYColor = System.Drawing.Color.White;
            this.m_gateGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Numeric;
            this.m_gateGraph.AnnYTitle = "";
            this.m_gateGraph.AnnYVisible = false;
            this.m_gateGraph.Attenuation = 0;
            this.m_gateGraph.BackColor = System.Drawing.Color.Black;
            this.m_gateGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Etched;
            this.m_gateGraph.DataAsStrings = new string[] {
        ""};
            this.m_gateGraph.DataCount = 6;
            this.m_gateGraph.DataXUnit = "";
            this.m_gateGraph.DataYUnit = "";
            this.m_gateGraph.DebugMask = 0;
            this.m_gateGraph.DebugName = "";
            this.m_gateGraph.DirtyMarkerFont = null;
            this.m_gateGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gateGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_gateGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BrightLine;
            this.m_gateGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_gateGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Live;
            this.m_gateGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Normal;
            this.m_gateGraph.DrawLineWidth = 0F;
            this.m_gateGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Filled;
            this.m_gateGraph.DrawShapeSize = 180;
            this.m_gateGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.SH_Size20;
            this.m_gateGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_gateGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Downward;
            this.m_gateGraph.DrawSymPilotSize = 15F;
            this.m_gateGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Downward;
            this.m_gateGraph.DrawSymStateSize = 15F;
            this.m_gateGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.AllState;
            this.m_gateGraph.GraticuleOn = true;
            this.m_gateGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_gateGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_gateGraph.GridBorderLineWidth = 2F;
            this.m_gateGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Etched;
            this.m_gateGraph.GridColor = System.Drawing.Color.Gray;
            this.m_gateGraph.GridLineWidth = 1F;
            this.m_gateGraph.GridText = new string[] {
        ""};
            this.m_gateGraph.GridVisible = true;
            this.m_gateGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Tics;
            this.m_gateGraph.GridXMaxDecades = 10;
            this.m_gateGraph.GridXTicks = ((short)(10));
            this.m_gateGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Tics;
            this.m_gateGraph.GridYTicks = ((short)(10));
            this.m_gateGraph.IsChanged = false;
            this.m_gateGraph.IsCustomerMarker = false;
            this.m_gateGraph.IsKeyTranslateEnable = false;
            this.m_gateGraph.IsRefreshOnChanged = true;
            this.m_gateGraph.Location = new System.Drawing.Point(0, 0);
            this.m_gateGraph.MkrColor = System.Drawing.Color.Red;
            this.m_gateGraph.MkrIsOnDataPoint = true;
            this.m_gateGraph.MkrsCount = 0;
            this.m_gateGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_gateGraph.MkrsIsAnnotVisible = true;
            this.m_gateGraph.MkrsIsCustom = true;
            this.m_gateGraph.MkrsIsKeyEnable = true;
            this.m_gateGraph.MkrsIsMouseEnable = true;
            this.m_gateGraph.MkrsLineWidth = 0F;
            this.m_gateGraph.MkrVisible = false;
            this.m_gateGraph.Name = "m_gateGraph";
            this.m_gateGraph.NumHDisplayLines = 2;
            this.m_gateGraph.NumPoints = 0;
            this.m_gateGraph.Rbw = 0;
            this.m_gateGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.ID;
            this.m_gateGraph.SclXDataMax = 10000000;
            this.m_gateGraph.SclXDataMin = 1000000;
            this.m_gateGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.AbsoluteUnit;
            this.m_gateGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Absolute;
            this.m_gateGraph.SclYMax = 0;
            this.m_gateGraph.SclYMin = -120;
            this.m_gateGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.AbsoluteLinear;
            this.m_gateGraph.SelectedMarker = 1;
            this.m_gateGraph.SelectedTrace = 1;
            this.m_gateGraph.Size = new System.Drawing.Size(528, 408);
            this.m_gateGraph.StartFreq = 0;
            this.m_gateGraph.StopFreq = 0;
            this.m_gateGraph.SweepTime = 0;
            this.m_gateGraph.TabIndex = 1;
            this.m_gateGraph.Title = "";
            this.m_gateGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_gateGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_gateGraph.Vbw = 0;
            this.m_gateGraph.XScale = Agilent.SA.Graph.ScaleType.LogSA;
            this.m_gateGraph.YScale = Agilent.SA.Graph.ScaleType.LinearRF;
            // 
            // GateResultControl
            // 
            this.Controls.Add(this.m_gateGraph);
            this.Name = "CommonGateResultControl";
            this.Size = new System.Drawing.Size(528, 408);
            this.Controls.SetChildIndex(this.m_gateGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Public entry point. It delegates to a virtual method so subclasses can change what
        /// activation subscribes to.
        /// </summary>
        public void ActivateControl()
        {
            ActivateGateResult();
        }

        /// <summary>
        /// Three parameters share OnYScaleChanged because the Y range depends on all of them
        /// together. Each entry is subscribed only when it exists with the expected parameter type.
        /// </summary>
        protected virtual void ActivateGateResult()
        {
            IFrequencyParameter cfParam = m_data.SafeGet ("Center Frequency") as IFrequencyParameter;
            if (cfParam != null)
                cfParam.AfterValueChanged += new EventHandler(OnCenterFrequencyChanged);

            IAmplitudeParameter yRefValueAmplitude = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            if (yRefValueAmplitude != null)
                yRefValueAmplitude.AfterValueChanged += new EventHandler(OnYScaleChanged);

            IRelativeAmplitudeParameter scalePerDivAmplitude = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            if (scalePerDivAmplitude != null)
                scalePerDivAmplitude.AfterValueChanged += new EventHandler(OnYScaleChanged);

            IEnumParameter parmYRef = m_data.SafeGet ("YRefPosition") as IEnumParameter;
            if (parmYRef != null)
                parmYRef.AfterValueChanged += new EventHandler(OnYScaleChanged);

            ITimeParameter parmGateSweepTime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (parmGateSweepTime != null)
                parmGateSweepTime.AfterValueChanged += new EventHandler(OnSweepTimeChanged);

            ITimeParameter parmGateRef = m_data.SafeGet("GateReference") as ITimeParameter;
            if (parmGateRef != null)
                parmGateRef.AfterValueChanged += new EventHandler(OnGateRefChanged);

            ITimeParameter parmGateDelay = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
            if (parmGateDelay != null)
                parmGateDelay.AfterValueChanged += new EventHandler(OnGateStartChanged);

            ITimeParameter parmGateLength = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (parmGateLength != null)
                parmGateLength.AfterValueChanged += new EventHandler(OnGateStopChanged);

            IEnumParameter parmGateControl = m_data.SafeGet("GateControl") as IEnumParameter;
            if (parmGateControl != null)
                parmGateControl.AfterValueChanged += new EventHandler(OnGateControlChanged);

            ITimeParameter parmMinFast = m_data.SafeGet("GateMinFast") as ITimeParameter;
            if (parmMinFast != null)
                parmMinFast.AfterValueChanged += new EventHandler(OnGateMinFastChanged);

            IBooleanParameter parmDirtyMarker = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (parmDirtyMarker != null)
                parmDirtyMarker.AfterValueChanged += new EventHandler(OnDirtyMarkerFlagValueChanged);

            //Call event handler to update data
            OnCenterFrequencyChanged(this, null);
            // The refresh calls pass null EventArgs. None of the handlers reads its arguments;
            // each reads the dictionary again.
            OnYScaleChanged(this, null);
            OnSweepTimeChanged(this, null);
            OnGateControlChanged(this, null);
            // Runs before the gate start and stop refreshes, so RefLine.Value is set before the
            // start line adds the delay to it. For a non-pulse gate method, RefLine keeps its
            // earlier value and the start line is still based on it.
            OnGateRefChanged(this, null);
            OnGateStartChanged(this, null);
            OnGateStopChanged(this, null);
            OnGateMinFastChanged(this, null);
            OnDirtyMarkerFlagValueChanged(this, null);
        }

        /// <summary>
        /// Public counterpart of ActivateControl. Until it is called, the parameters keep
        /// references to this control's handlers.
        /// </summary>
        public void InActivateControl()
        {
            InActivateGateResult();
        }

        /// <summary>
        /// Removing a newly created delegate works because delegate equality compares target and
        /// method. Each entry is looked up again, so a parameter replaced since activation keeps
        /// the old subscription.
        /// </summary>
        protected virtual void InActivateGateResult()
        {
            IFrequencyParameter cfParam = m_data.SafeGet ("Center Frequency") as IFrequencyParameter;
            if (cfParam != null)
                cfParam.AfterValueChanged -= new EventHandler(OnCenterFrequencyChanged);

            IAmplitudeParameter yRefValueAmplitude = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            if (yRefValueAmplitude != null)
                yRefValueAmplitude.AfterValueChanged -= new EventHandler(OnYScaleChanged);

            IRelativeAmplitudeParameter scalePerDivAmplitude = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            if (scalePerDivAmplitude != null)
                scalePerDivAmplitude.AfterValueChanged -= new EventHandler(OnYScaleChanged);

            IEnumParameter parmYRef = m_data.SafeGet ("YRefPosition") as IEnumParameter;
            if (parmYRef != null)
                parmYRef.AfterValueChanged -= new EventHandler(OnYScaleChanged);

            ITimeParameter parmGateSweepTime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (parmGateSweepTime != null)
                parmGateSweepTime.AfterValueChanged -= new EventHandler(OnSweepTimeChanged);

            ITimeParameter parmGateRef = m_data.SafeGet("GateReference") as ITimeParameter;
            if (parmGateRef != null)
                parmGateRef.AfterValueChanged -= new EventHandler(OnGateRefChanged);

            ITimeParameter parmGateDelay = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
            if (parmGateDelay != null)
                parmGateDelay.AfterValueChanged -= new EventHandler(OnGateStartChanged);

            ITimeParameter parmGateLength = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (parmGateLength != null)
                parmGateLength.AfterValueChanged -= new EventHandler(OnGateStopChanged);

            IEnumParameter parmGateControl = m_data.SafeGet("GateControl") as IEnumParameter;
            if (parmGateControl != null)
                parmGateControl.AfterValueChanged -= new EventHandler(OnGateControlChanged);

            ITimeParameter parmMinFast = m_data.SafeGet("GateMinFast") as ITimeParameter;
            if (parmMinFast != null)
                parmMinFast.AfterValueChanged -= new EventHandler(OnGateMinFastChanged);

            IBooleanParameter parmDirtyMarker = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (parmDirtyMarker != null)
                parmDirtyMarker.AfterValueChanged -= new EventHandler(OnDirtyMarkerFlagValueChanged);
        }

        /// <summary>
        /// Sets both start and stop frequency to the center frequency, giving a zero-span frequency
        /// annotation for the time-axis view.
        /// </summary>
        protected virtual void OnCenterFrequencyChanged(object sender, EventArgs e)
        {
            IFrequencyParameter cfParam = m_data.SafeGet ("Center Frequency") as IFrequencyParameter;
            if (cfParam != null)
            {
                m_gateGraph.StartStopFreq = new double [] {cfParam.Value, cfParam.Value};
                m_gateGraph.Invalidate();
            }
        }

        /// <summary>
        /// Builds a ten-division range from reference value, scale per division and reference
        /// position. With reference 0 and 10 per division: Top gives (-100, 0), Center gives (-50,
        /// 50), Bottom gives (0, 100). The second argument is always the top of the span. If any of
        /// the three entries is missing, the range falls back to (-100, 0).
        /// </summary>
        protected virtual void OnYScaleChanged(object sender, EventArgs e)
        {
            double minValue = -100;
            double cent = 0;
            IAmplitudeParameter yRef = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            IRelativeAmplitudeParameter scalePerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            IEnumParameter yRefPosition = m_data.SafeGet("YRefPosition") as IEnumParameter;
            if (yRef != null && scalePerDiv != null && yRefPosition != null)
            {
                switch ((YRefPosition)yRefPosition.Value)
                {
                    case YRefPosition.Top:
                        cent = yRef.Value;
                        minValue = yRef.Value - scalePerDiv.Value*10;
                        break;

                    case YRefPosition.Center:
                        cent = yRef.Value + scalePerDiv.Value*5;
                        minValue = yRef.Value - scalePerDiv.Value*5;
                        break;

                    case YRefPosition.Bottom:
                        cent = yRef.Value + scalePerDiv.Value*10;
                        minValue = yRef.Value;
                        break;

                    // Positions other than Top, Center and Bottom are treated like Top.
                    default:
                        cent = yRef.Value;
                        minValue = yRef.Value - scalePerDiv.Value*10;
                        break;
                }
            }
            // Runs even when parameters are missing, so the graph always receives some range.
            m_gateGraph.SetUpYRange(minValue, cent);
            m_gateGraph.Invalidate();
        }

        /// <summary>
        /// Updates both the text label and the graph's numeric sweep time. With the entry missing,
        /// the constructor's placeholder text remains.
        /// </summary>
        protected virtual void OnSweepTimeChanged(object sender, EventArgs e)
        {
            ITimeParameter parmGateSweepTime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if ((parmGateSweepTime != null))
            {
                m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time " + parmGateSweepTime.FormattedValue;
                m_gateGraph.SweepTime = parmGateSweepTime.Value;
                m_gateGraph.Invalidate();
            }
        }

        /// <summary>
        /// Only the stop line's visibility changes here. Its position comes from
        /// UpdateGateStopLine.
        /// </summary>
        protected virtual void OnGateControlChanged(object sender, EventArgs e)
        {
            IEnumParameter parmGateControl = m_data.SafeGet("GateControl") as IEnumParameter;
            if (parmGateControl != null)
            {
                // Any other GateControl value leaves the stop line's visibility as it was.
                switch ((GateControl)parmGateControl.Value)
                {
                    case GateControl.GateStartStop:
                        m_gateGraph.StopLine.Visible = true;
                        break;

                    case GateControl.GateStartLength:
                        m_gateGraph.StopLine.Visible = false;
                        break;
                }
                m_gateGraph.Invalidate();
            }
        }

        protected virtual void OnGateRefChanged(object sender, EventArgs e)
        {
            // Handlers for the gate lines only forward to the Update methods, which share the line
            // calculation.
            UpdateRefLine();
        }

        protected virtual void OnGateStartChanged(object sender, EventArgs e)
        {
            UpdateGateStartLine();
        }

        protected virtual void OnGateStopChanged(object sender, EventArgs e)
        {
            UpdateGateStopLine();
        }

        protected virtual void OnGateMinFastChanged(object sender, EventArgs e)
        {
            UpdateMinFastLine();
        }

        protected virtual void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter parmDirtyMarker = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (parmDirtyMarker != null)
            {
                m_gateGraph.DirtyMarker.Visible = parmDirtyMarker.Value;
                m_gateGraph.Invalidate();
            }
        }

        /// <summary>
        /// The reference line is visible only for the Pulse and PulseServo gate methods. When it is
        /// hidden, the method returns without updating the lines based on it. A missing GateMethod
        /// entry leaves all lines unchanged.
        /// </summary>
        protected virtual void UpdateRefLine()
        {
            IEnumParameter parmGateMethod = m_data.SafeGet ("GateMethod") as IEnumParameter;
            if (parmGateMethod == null)
                return;
            GateMethod gateMethod = (GateMethod)parmGateMethod.Value;
            m_gateGraph.RefLine.Visible = gateMethod == GateMethod.PulseServo || gateMethod == GateMethod.Pulse;
            if (m_gateGraph.RefLine.Visible)
            {
                ITimeParameter parmGateRef = m_data.SafeGet ("GateReference") as ITimeParameter;
                if (parmGateRef != null)
                {
                    m_gateGraph.RefLine.Value = parmGateRef.Value;
                    m_gateGraph.Invalidate ();
                    // The start line (and through it the stop line) and the min fast line are
                    // offsets from RefLine.Value, so they are recomputed after it changes.
                    UpdateGateStartLine();
                    UpdateMinFastLine();
                }
            }
        }

        /// <summary>
        /// The second reference line is shown only for PulseServo.
        /// </summary>
        protected virtual void UpdateMinFastLine()
        {
            IEnumParameter parmGateMethod = m_data.SafeGet("GateMethod") as IEnumParameter;
            if (parmGateMethod == null)
                return;
            GateMethod gateMethod = (GateMethod)parmGateMethod.Value;
            m_gateGraph.Ref2Line.Visible = gateMethod == GateMethod.PulseServo;
            if (m_gateGraph.Ref2Line.Visible)
            {
                ITimeParameter parmMinFast = m_data.SafeGet("GateMinFast") as ITimeParameter;
                if (parmMinFast != null)
                {
                    double minFast = parmMinFast.Value;
                    // Offset from the stored reference line value. For example, reference 1 ms
                    // plus min fast 0.2 ms gives 1.2 ms.
                    m_gateGraph.Ref2Line.Value = minFast + m_gateGraph.RefLine.Value;
                    m_gateGraph.Invalidate();
                }
            }
        }

        /// <summary>
        /// Start line = reference line + compensated delay. For example, reference 1 ms plus delay
        /// 0.5 ms gives 1.5 ms, and a length of 0.3 ms then puts the stop line at 1.8 ms.
        /// </summary>
        protected virtual void UpdateGateStartLine()
        {
            ITimeParameter parmGateDelay = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
            if (parmGateDelay != null)
            {
                m_gateGraph.StartLine.Value = m_gateGraph.RefLine.Value + parmGateDelay.Value;
                m_gateGraph.Invalidate();
                // The stop line is derived from the start line, so it must follow every start
                // change.
                UpdateGateStopLine();
            }

        }

        /// <summary>
        /// Uses StartLine.Value as currently stored, so its position is only as current as the last
        /// UpdateGateStartLine call.
        /// </summary>
        protected virtual void UpdateGateStopLine()
        {
            ITimeParameter parmGateLength = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (parmGateLength != null)
            {
                m_gateGraph.StopLine.Value = m_gateGraph.StartLine.Value + parmGateLength.Value;
                m_gateGraph.Invalidate();
            }
        }
    }
}
