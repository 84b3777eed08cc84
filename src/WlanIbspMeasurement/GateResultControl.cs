/*
 * A Windows Forms control that draws a gated time-domain graph and keeps its scale, annotation and
 * vertical marker lines in step with named parameters in a data dictionary. ActivateControl
 * subscribes handlers to each parameter's AfterValueChanged event and then runs every handler
 * once, so the graph matches the current values; InActivateControl removes those handlers. Each
 * handler re-reads its parameter through SafeGet, updates a graph property and calls Invalidate.
 * The line positions form a chain: the start line is the reference line plus the gate delay, the
 * stop line is the start line plus the gate length, and the second reference line is the reference
 * line plus the minimum-fast time. Because of this chain, updating an upstream line also
 * recomputes the lines that depend on it.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Vsa.PresentationCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using FrameworkPresentation;
using FrameworkPresentationCommon.Graph;
using FrameworkPresentationCommon.Graph.PointGraph;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
    [
    System.ComponentModel.DesignerCategory(""),
    ]
    public class GateResultControl : BaseGraphControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set at the end of Dispose, so a second Dispose call returns at once instead of disposing
        /// the graph again.
        /// </summary>
        private bool m_isDisposed;
        /// <summary>
        /// Created in InitializeComponent and set to null by Dispose, so any handler that still
        /// fires after disposal finds no graph.
        /// </summary>
        public BaseGraph m_gateGraph;
        /// <summary>
        /// Source of every value this control shows. Lookups are by string key through SafeGet, and
        /// almost every result is null-checked, so a parameter that is absent or of another type
        /// leaves its part of the graph unchanged.
        /// </summary>
        IDataDictionary m_data;

        public GateResultControl(IDataDictionary data)
        {
            m_data = data;
            // m_gateGraph exists only after InitializeComponent returns, so all the graph tweaks
            // below must follow this call.
            InitializeComponent();
            m_gateGraph.YRef.Visible = false;
            m_gateGraph.RefOffset.Visible = false;
            m_gateGraph.Annotation.XAxis.X1.Visible = false;
            m_gateGraph.Annotation.XAxis.X2.UseExternalFormat = true;
            // Initial X2 annotation text; OnSweepTimeChanged replaces it with the parameter's
            // formatted value once the control is activated.
            m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time 2 ms";
            m_gateGraph.Annotation.XAxis.Rbw.Visible = false;
            m_gateGraph.Annotation.XAxis.Vbw.Visible = false;
            m_gateGraph.Annotation.XAxis.FreqOffset.Visible = false;
            m_gateGraph.Annotation.XAxis.SweepTime.Visible = false;
            m_gateGraph.YCenter.Visible = false;
            m_gateGraph.Graticule.YMarginTop = 25;
            m_gateGraph.Graticule.YMarginBottom = 25;
			m_gateGraph.Graticule.ScalePDivYPos = 9;
			m_gateGraph.Graticule.LogLinYPos = 25;
			m_gateGraph.DirtyMarker.TextColor = System.Drawing.Color.Yellow;
            // All four lines start visible; on activation, OnGateControlChanged, UpdateRefLine and
            // UpdateMinFastLine may hide them again, depending on GateControl and GateMethod.
            m_gateGraph.StartLine.Visible = true;
            m_gateGraph.StopLine.Visible = true;
            m_gateGraph.RefLine.Visible = true;
            m_gateGraph.Ref2Line.Visible = true;

            DefaultGraph = m_gateGraph;

            // Added for formating time annotation correctly
            ITimeParameter timeParam = (ITimeParameter)m_data.SafeGet("GateViewSweepTime");
            // Set here, before any activation, so the FormattedValue that OnSweepTimeChanged puts
            // into the X2 annotation already uses this format.
            if (timeParam != null)
                timeParam.FormatString = "{0:A3}s";
        }
        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                if (m_gateGraph != null)
                    m_gateGraph.Dispose();
            }
            // The reference is cleared on both paths, so handlers that still hold this object
            // cannot reach a disposed graph.
            m_gateGraph = null;
            base.Dispose(disposing);
            m_isDisposed = true;
        }

        /// <summary>
        /// Designer-style setup of the child graph. The initial Y range of -120 to 0 and the X data
        /// range of 1e6 to 1e7 are only starting values; OnYScaleChanged replaces the Y range
        /// through SetUpYRange on activation.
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
            this.m_gateGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_gateGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Decimal));
            this.m_gateGraph.AnnXTitle = "";
            this.m_gateGraph.AnnXVisible = false;
            this.m_gateGraph.AnnXYIsForeColor = true;
            this.m_gateGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_gateGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Decimal));
            this.m_gateGraph.AnnYTitle = "";
            this.m_gateGraph.AnnYVisible = false;
            this.m_gateGraph.Attenuation = 0D;
            this.m_gateGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_gateGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_gateGraph.DataAsStrings = new string[] {
        ""};
            this.m_gateGraph.DataCount = 6;
            this.m_gateGraph.DataXUnit = "";
            this.m_gateGraph.DataYUnit = "";
            this.m_gateGraph.DebugMask = 0;
            this.m_gateGraph.DebugName = "";
            this.m_gateGraph.DirtyMarkerFont = null;
            this.m_gateGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gateGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_gateGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Odd));
            this.m_gateGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_gateGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Sindot));
            this.m_gateGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.drawLimitAll));
            this.m_gateGraph.DrawLineWidth = ((float)(0));
            this.m_gateGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.SingleDot));
            this.m_gateGraph.DrawShapeSize = 180;
            this.m_gateGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Diamond));
            this.m_gateGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_gateGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Circle));
            this.m_gateGraph.DrawSymPilotSize = 15F;
            this.m_gateGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Circle));
            this.m_gateGraph.DrawSymStateSize = 15F;
            this.m_gateGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Size));
            this.m_gateGraph.GraticuleOn = true;
            this.m_gateGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_gateGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_gateGraph.GridBorderLineWidth = 2F;
            this.m_gateGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_gateGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_gateGraph.GridLineWidth = 1F;
            this.m_gateGraph.GridText = new string[] {
        ""};
            this.m_gateGraph.GridVisible = true;
            this.m_gateGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_gateGraph.GridXMaxDecades = ((double)(10));
            this.m_gateGraph.GridXTicks = ((short)(10));
            this.m_gateGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_gateGraph.GridYTicks = ((short)(10));
            this.m_gateGraph.IsChanged = false;
            this.m_gateGraph.IsCustomerMarker = false;
            this.m_gateGraph.IsKeyTranslateEnable = false;
            this.m_gateGraph.IsRefreshOnChanged = true;
            this.m_gateGraph.Location = new System.Drawing.Point(0, 0);
            this.m_gateGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_gateGraph.MkrIsOnDataPoint = true;
            this.m_gateGraph.MkrsCount = 0;
            this.m_gateGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.vertical));
            this.m_gateGraph.MkrsIsAnnotVisible = true;
            this.m_gateGraph.MkrsIsCustom = true;
            this.m_gateGraph.MkrsIsKeyEnable = true;
            this.m_gateGraph.MkrsIsMouseEnable = true;
            this.m_gateGraph.MkrsLineWidth = ((float)(0));
            this.m_gateGraph.MkrVisible = false;
            this.m_gateGraph.Name = "m_gateGraph";
            this.m_gateGraph.NumHDisplayLines = 2;
            this.m_gateGraph.NumPoints = 0;
            this.m_gateGraph.Rbw = 0;
            this.m_gateGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Number));
            this.m_gateGraph.SclXDataMax = ((double)(10000000));
            this.m_gateGraph.SclXDataMin = ((double)(1000000));
            this.m_gateGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Linear));
            this.m_gateGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.FormatNumber));
            this.m_gateGraph.SclYMax = 0D;
            this.m_gateGraph.SclYMin = -120D;
            this.m_gateGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.log));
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
            this.m_gateGraph.XScale = ((Agilent.SA.Graph.ScaleType)(Agilent.SA.Graph.ScaleType.Log));
            this.m_gateGraph.YScale = ((Agilent.SA.Graph.ScaleType)(Agilent.SA.Graph.ScaleType.Linear));
            // 
            // CommonGateResultControl
            // 
            this.Controls.Add(this.m_gateGraph);
            this.Name = "CommonGateResultControl";
            this.Size = new System.Drawing.Size(528, 408);
            this.Controls.SetChildIndex(this.m_gateGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Each call adds another set of handlers, so calls should be paired with InActivateControl
        /// to avoid handlers running twice.
        /// </summary>
        public void ActivateControl()
        {
            ActivateGateResult();
        }
        protected virtual void ActivateGateResult()
        {
            IFrequencyParameter centerFreq = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
            if (centerFreq != null)
                centerFreq.AfterValueChanged += new EventHandler(OnCenterFrequencyChanged);
            // YRefValue, YScalePerDiv and YRefPosition share one handler because the Y range is
            // computed from all three together.
            IAmplitudeParameter yRefValue = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            if (yRefValue != null)
                yRefValue.AfterValueChanged += new EventHandler(OnYScaleChanged);
            IRelativeAmplitudeParameter yPerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            if (yPerDiv != null)
                yPerDiv.AfterValueChanged += new EventHandler(OnYScaleChanged);
            IEnumParameter yRefPos = m_data.SafeGet("YRefPosition") as IEnumParameter;
            if (yRefPos != null)
                yRefPos.AfterValueChanged += new EventHandler(OnYScaleChanged);
            ITimeParameter sweeptime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (sweeptime != null)
                sweeptime.AfterValueChanged += new EventHandler(OnSweepTimeChanged);
            ITimeParameter gateRef = m_data.SafeGet("GateReference") as ITimeParameter;
            if (gateRef != null)
                gateRef.AfterValueChanged += new EventHandler(OnGateRefChanged);
            ITimeParameter gateDelay = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
            if (gateDelay != null)
                gateDelay.AfterValueChanged += new EventHandler(OnGateStartChanged);
            ITimeParameter gateLength = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (gateLength != null)
                gateLength.AfterValueChanged += new EventHandler(OnGateStopChanged);
            IEnumParameter gateControl = m_data.SafeGet("GateControl") as IEnumParameter;
            if (gateControl != null)
                gateControl.AfterValueChanged += new EventHandler(OnGateControlChanged);
            ITimeParameter minFast = m_data.SafeGet("GateMinFast") as ITimeParameter;
            if (minFast != null)
                minFast.AfterValueChanged += new EventHandler(OnGateMinFastChanged);

            //DirtyMarker
            IBooleanParameter DirtyMarkerFlag = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (DirtyMarkerFlag != null)
                DirtyMarkerFlag.AfterValueChanged += new EventHandler(OnDirtyMarkerFlagValueChanged);

            // The handlers ignore sender and e, so calling them with null simply syncs the graph
            // to the current values. OnGateRefChanged may already chain into the start, stop and
            // min-fast updates; the explicit calls after it still place those lines when the
            // reference line is hidden.
            OnCenterFrequencyChanged(this, null);
            OnYScaleChanged(this, null);
            OnSweepTimeChanged(this, null);
            OnGateControlChanged(this, null);
            OnGateRefChanged(this, null);
            OnGateStartChanged(this, null);
            OnGateStopChanged(this, null);
            OnGateMinFastChanged(this, null);

            //DirtyMarker
            OnDirtyMarkerFlagValueChanged(this, null);
        }
        public void InActivateControl()
        {
            InActivateGateResult();
        }
        /// <summary>
        /// Removing a newly built delegate works because delegates compare equal by target and
        /// method, so this undoes the matching subscription made in ActivateGateResult.
        /// </summary>
        protected virtual void InActivateGateResult()
        {
            IFrequencyParameter centerFreq = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
            if (centerFreq != null)
                centerFreq.AfterValueChanged -= new EventHandler(OnCenterFrequencyChanged);
            IAmplitudeParameter yRefValue = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            if (yRefValue != null)
                yRefValue.AfterValueChanged -= new EventHandler(OnYScaleChanged);
            IRelativeAmplitudeParameter yPerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            if (yPerDiv != null)
                yPerDiv.AfterValueChanged -= new EventHandler(OnYScaleChanged);
            IEnumParameter yRefPos = m_data.SafeGet("YRefPosition") as IEnumParameter;
            if (yRefPos != null)
                yRefPos.AfterValueChanged -= new EventHandler(OnYScaleChanged);
            ITimeParameter sweeptime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (sweeptime != null)
                sweeptime.AfterValueChanged -= new EventHandler(OnSweepTimeChanged);
            ITimeParameter gateRef = m_data.SafeGet("GateReference") as ITimeParameter;
            if (gateRef != null)
                gateRef.AfterValueChanged -= new EventHandler(OnGateRefChanged);
            ITimeParameter gateDelay = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;
            if (gateDelay != null)
                gateDelay.AfterValueChanged -= new EventHandler(OnGateStartChanged);
            ITimeParameter gateLength = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (gateLength != null)
                gateLength.AfterValueChanged -= new EventHandler(OnGateStopChanged);
            IEnumParameter gateControl = m_data.SafeGet("GateControl") as IEnumParameter;
            if (gateControl != null)
                gateControl.AfterValueChanged -= new EventHandler(OnGateControlChanged);
            ITimeParameter minFast = m_data.SafeGet("GateMinFast") as ITimeParameter;
            if (minFast != null)
                minFast.AfterValueChanged -= new EventHandler(OnGateMinFastChanged);
            //DirtyMarker
            IBooleanParameter DirtyMarkerFlag = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (DirtyMarkerFlag != null)
                DirtyMarkerFlag.AfterValueChanged -= new EventHandler(OnDirtyMarkerFlagValueChanged);
        }
        protected virtual void OnCenterFrequencyChanged(object sender, EventArgs e)
        {
            IFrequencyParameter centerFreq = m_data.SafeGet("Center Frequency") as IFrequencyParameter;
            if (centerFreq != null)
            {
                // Both entries of the start and stop pair receive the same center frequency value.
                m_gateGraph.StartStopFreq = new double[] { centerFreq.Value, centerFreq.Value };
                m_gateGraph.Invalidate();
            }
        }
        protected virtual void OnYScaleChanged(object sender, EventArgs e)
        {
            // Used when any of the three Y parameters is missing, which gives a range of -100 to
            // 0.
            double yMin = -100d;
            double yMax = 0f;
            IAmplitudeParameter yRefValue = m_data.SafeGet("YRefValue") as IAmplitudeParameter;
            IRelativeAmplitudeParameter yPerDiv = m_data.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
            IEnumParameter yRefPos = m_data.SafeGet("YRefPosition") as IEnumParameter;

            // The screen spans ten divisions. For example, with a reference of -20 and 10 per
            // division: Top gives -120 to -20, Center gives -70 to 30, and Bottom gives -20 to 80.
            if ((yRefValue != null) && (yPerDiv != null) && (yRefPos != null))
            {
                switch((Agilent.SA.Types.YRefPosition)yRefPos.Value)
                {
                case Agilent.SA.Types.YRefPosition.Top:
                    yMax = yRefValue.Value;
                    yMin = yRefValue.Value - yPerDiv.Value * 10;
                    break;
                case Agilent.SA.Types.YRefPosition.Center:
                    yMax = yRefValue.Value + yPerDiv.Value * 5;
                    yMin = yRefValue.Value - yPerDiv.Value * 5;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    yMax = yRefValue.Value + yPerDiv.Value * 10;
                    yMin = yRefValue.Value;
                    break;
                // Any other position value falls back to the Top layout.
                default:
                    yMax = yRefValue.Value;
                    yMin = yRefValue.Value - yPerDiv.Value * 10;
                    break;
                }
            }
            this.m_gateGraph.SetUpYRange(yMin, yMax);

            m_gateGraph.Invalidate();
        }
        protected virtual void OnSweepTimeChanged(object sender, EventArgs e)
        {
            ITimeParameter sweeptime = m_data.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (sweeptime != null)
            {
                m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time"
                                                                  + " " + sweeptime.FormattedValue;
                // The annotation text and the graph's own SweepTime are updated together, so the
                // label and the data scaling stay in agreement.
                m_gateGraph.SweepTime = sweeptime.Value;
                m_gateGraph.Invalidate();
            }
        }
        protected virtual void OnGateControlChanged(object sender, EventArgs e)
        {
            IEnumParameter gateControl = m_data.SafeGet("GateControl") as IEnumParameter;
            if (gateControl != null)
            {
                // Values other than these two leave the stop line's visibility as it was.
                switch ((Agilent.SA.Types.GateControl)gateControl.Value)
                {
                    case Agilent.SA.Types.GateControl.LengthMode:
                        m_gateGraph.StopLine.Visible = true;
                        break;
                    case Agilent.SA.Types.GateControl.StopMode:
                        m_gateGraph.StopLine.Visible = false;
                        break;
                }
                m_gateGraph.Invalidate();
            }
        }
        protected virtual void OnGateRefChanged(object sender, EventArgs e)
        {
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

        //DirtyMarker
        protected virtual void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter DirtyMarkerFlag = m_data.SafeGet("DirtyMarker") as IBooleanParameter;
            if (DirtyMarkerFlag != null)
            {
                // The marker's visibility follows the boolean directly, so the marker shows when
                // the flag is true and hides when it is false.
                m_gateGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                m_gateGraph.Invalidate();
            }
        }

        protected virtual void UpdateRefLine()
        {
            // Unlike the other lookups, GateMethod is read without a null check, so this method
            // expects a GateMethod enum parameter to be present in the dictionary.
            Agilent.SA.Types.GateMethod gateMethod = (Agilent.SA.Types.GateMethod)((m_data.SafeGet("GateMethod") as IEnumParameter).Value);
            // The reference line is shown only for the PreDetected and Fast methods. When it is
            // hidden, its Value is left unchanged and the dependent lines are not recomputed from
            // here.
            m_gateGraph.RefLine.Visible = ((gateMethod == Agilent.SA.Types.GateMethod.PreDetected) ||
                            (gateMethod == Agilent.SA.Types.GateMethod.Fast));
            if (m_gateGraph.RefLine.Visible)
            {
                ITimeParameter gateRef = m_data.SafeGet("GateReference") as ITimeParameter;
                if (gateRef != null)
                {
                    // The dependent lines are updated after this assignment because both of them
                    // read RefLine.Value.
                    m_gateGraph.RefLine.Value = gateRef.Value;
                    m_gateGraph.Invalidate();
                    UpdateGateStartLine();
                    UpdateMinFastLine();
                }
            }
        }
        protected virtual void UpdateMinFastLine()
        {
            Agilent.SA.Types.GateMethod gateMethod = (Agilent.SA.Types.GateMethod)((m_data.SafeGet("GateMethod") as IEnumParameter).Value);
            // The second reference line is shown only for the Fast method.
            m_gateGraph.Ref2Line.Visible = (gateMethod == Agilent.SA.Types.GateMethod.Fast);
            if (m_gateGraph.Ref2Line.Visible)
            {
                ITimeParameter minFast = m_data.SafeGet("GateMinFast") as ITimeParameter;
                if (minFast != null)
                {
                    double value = minFast.Value;
                    // The position is relative to the reference line. For example, a reference of
                    // 1 ms and a min-fast time of 0.5 ms place the line at 1.5 ms.
                    m_gateGraph.Ref2Line.Value = value + m_gateGraph.RefLine.Value;
                    m_gateGraph.Invalidate();
                }
            }
        }
        protected virtual void UpdateGateStartLine()
        {
            ITimeParameter gateDelay = m_data.SafeGet("CompensatedGateDelay") as ITimeParameter;

            if (gateDelay != null)
            {
                // Uses RefLine.Value even when the reference line is hidden. For example, a
                // reference of 1 ms and a delay of 0.2 ms give a start of 1.2 ms.
                m_gateGraph.StartLine.Value = m_gateGraph.RefLine.Value + gateDelay.Value;
                m_gateGraph.Invalidate();
                // The stop line is measured from the start line, so it must be refreshed after
                // every start change.
                UpdateGateStopLine();
            }
        }
        protected virtual void UpdateGateStopLine()
        {
            ITimeParameter gateLength = m_data.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (gateLength != null)
            {
                // For example, a start of 1.2 ms and a length of 0.5 ms give a stop of 1.7 ms.
                // This relies on StartLine.Value already being current.
                m_gateGraph.StopLine.Value = m_gateGraph.StartLine.Value + gateLength.Value;
                m_gateGraph.Invalidate();
            }
        }
    }
}
