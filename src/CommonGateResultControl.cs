/*
 * A Windows Forms result control that hosts one spectral graph and draws gate timing lines on its
 * time axis. The constructor sets up the graph's annotations and subscribes handlers to parameters
 * in the data dictionary. Activation calls every handler once so the graph matches the current
 * values. Each handler ignores its arguments, rereads the dictionary, and passes its graph update
 * to ControlsHelper.SafeBeginInvoke. The gate lines form a chain: the reference line, then start
 * as reference plus delay, then stop as start plus length. The min-fast line is placed relative to
 * the reference line.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    /// <summary>
    /// Summary description for CommonGateResultControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class CommonGateResultControl : ResultControl {
        /// <summary>
        /// Set at the end of Dispose, so a second call returns at once instead of disposing the
        /// graph again.
        /// </summary>
        private bool m_isDisposed = false;
        /// <summary>
        /// Created in InitializeComponent and then made the DefaultGraph. Every handler below
        /// writes to this field.
        /// </summary>
        public SpectralGraph m_gateGraph;
        private System.ComponentModel.Container components;

        public CommonGateResultControl(IDataDictionary data) : base(data) {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // These settings must come after InitializeComponent because the graph does not exist
            // before it. The X2 text is only a starting label; OnSweepTimeChanged replaces it with
            // the real sweep time.
            m_gateGraph.YRef.Visible = false;   // Hide references and relative values(YRefValue) on graph.
            m_gateGraph.RefOffset.Visible = false;              
            m_gateGraph.Annotation.XAxis.X1.Visible = false;
            m_gateGraph.Annotation.XAxis.X2.UseExternalFormat = true;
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

            // All four timing lines start out visible. Later handlers hide StopLine, RefLine and
            // Ref2Line depending on the gate control mode and the gate method.
            m_gateGraph.StartLine.Visible = true;
            m_gateGraph.StopLine.Visible = true;
            m_gateGraph.RefLine.Visible = true;
            m_gateGraph.Ref2Line.Visible = true;
            DefaultGraph = m_gateGraph;

            // The sweep time annotation is built from FormattedValue, so this format string shapes
            // its text. If the parameter is absent, the format is left unchanged.
            ITimeParameter timeParam = DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
            if (timeParam != null)
                timeParam.FormatString = "{0:A3}s";

            EventConnectionManager.Add(DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter, OnCenterFrequencyChanged);
            // The three Y parameters share one handler because the axis bounds depend on all three
            // together.
            EventConnectionManager.Add(DataDictionary.SafeGet("YRefValue") as IAmplitudeParameter, OnYScaleChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter, OnYScaleChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("YRefPosition") as IEnumParameter, OnYScaleChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter, OnSweepTimeChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("GateViewStartTime") as ITimeParameter, OnSweepTimeChanged);

            // GateMethod is subscribed twice because the method decides whether both the reference
            // line and the min-fast line are shown.
            EventConnectionManager.Add(DataDictionary.SafeGet("GateReference") as ITimeParameter, OnGateRefChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("CompensatedGateDelay") as ITimeParameter, OnGateStartChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("CompensatedGateLength") as ITimeParameter, OnGateStopChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("GateControl") as IEnumParameter, OnGateControlChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("GateMinFast") as ITimeParameter, OnGateMinFastChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("GateMethod") as IEnumParameter, OnGateRefChanged);
            EventConnectionManager.Add(DataDictionary.SafeGet("GateMethod") as IEnumParameter, OnGateMinFastChanged);

            EventConnectionManager.Add(DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter, OnDirtyMarkerFlagValueChanged);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )  {
            if (m_isDisposed)
                return;

            if (disposing) {
                // Subclass clean-up runs only on an explicit dispose, before the components and
                // the graph are released.
                InActivateGateResult();

                if (components != null)
                    components.Dispose();

                if (m_gateGraph != null) 
                    m_gateGraph.Dispose();
            }
            // The field is cleared even when disposing is false, so later code sees null rather
            // than a released graph.
            m_gateGraph = null;

            base.Dispose(disposing);
            m_isDisposed = true;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_gateGraph = new Agilent.SA.Spectrum.SpectralGraph();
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
            this.m_gateGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_gateGraph.AnnXTitle = "";
            this.m_gateGraph.AnnXVisible = false;
            this.m_gateGraph.AnnXYIsForeColor = true;
            this.m_gateGraph.AnnYColor = System.Drawing.Color.White;
            this.m_gateGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_gateGraph.AnnYTitle = "";
            this.m_gateGraph.AnnYVisible = false;
            this.m_gateGraph.BackColor = System.Drawing.Color.Black;
            this.m_gateGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_gateGraph.DataAsStrings = new string[] {
        ""};
            this.m_gateGraph.DataCount = 6;
            this.m_gateGraph.DataXUnit = "";
            this.m_gateGraph.DataYUnit = "";
            this.m_gateGraph.DebugMask = 0;
            this.m_gateGraph.DebugName = "";
            this.m_gateGraph.DirtyMarkerFont = null;
            this.m_gateGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_gateGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Outline;
            this.m_gateGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_gateGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Point;
            this.m_gateGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitOff;
            this.m_gateGraph.DrawLineWidth = ((System.Single)(0));
            this.m_gateGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Thin;
            this.m_gateGraph.DrawShapeSize = 180;
            this.m_gateGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Disk;
            this.m_gateGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_gateGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Trian;
            this.m_gateGraph.DrawSymPilotSize = 15;
            this.m_gateGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Trian;
            this.m_gateGraph.DrawSymStateSize = 15;
            this.m_gateGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Full;
            this.m_gateGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gateGraph.GraticuleOn = true;
            this.m_gateGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_gateGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_gateGraph.GridBorderLineWidth = ((System.Single)(2));
            this.m_gateGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_gateGraph.GridColor = System.Drawing.Color.Gray;
            this.m_gateGraph.GridLineWidth = ((System.Single)(1));
            this.m_gateGraph.GridText = new string[] {
        ""};
            this.m_gateGraph.GridVisible = true;
            this.m_gateGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_gateGraph.GridXMaxDecades = ((System.Double)(10));
            this.m_gateGraph.GridXTicks = ((System.Int16)(10));
            this.m_gateGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dash;
            this.m_gateGraph.GridYTicks = ((System.Int16)(10));
            this.m_gateGraph.IsChanged = false;
            this.m_gateGraph.IsCustomerMarker = false;
            this.m_gateGraph.IsKeyTranslateEnable = false;
            this.m_gateGraph.IsRefreshOnChanged = true;
            this.m_gateGraph.Location = new System.Drawing.Point(0, 0);
            this.m_gateGraph.MkrColor = System.Drawing.Color.Red;
            this.m_gateGraph.MkrIsOnDataPoint = true;
            this.m_gateGraph.MkrsCount = ((System.Int16)(0));
            this.m_gateGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Star;
            this.m_gateGraph.MkrsIsAnnotVisible = true;
            this.m_gateGraph.MkrsIsCustom = true;
            this.m_gateGraph.MkrsIsKeyEnable = true;
            this.m_gateGraph.MkrsIsMouseEnable = true;
            this.m_gateGraph.MkrsLineWidth = ((System.Single)(0));
            this.m_gateGraph.MkrVisible = false;
            this.m_gateGraph.Name = "m_gateGraph";
            this.m_gateGraph.NumHDisplayLines = 2;
            this.m_gateGraph.NumPoints = 0;
            this.m_gateGraph.Rbw = ((System.Double)(0));
            this.m_gateGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Log;
            this.m_gateGraph.SclXDataMax = ((System.Double)(10000000));
            this.m_gateGraph.SclXDataMin = ((System.Double)(1000000));
            this.m_gateGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Center;
            this.m_gateGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.dBm;
            this.m_gateGraph.SclYMax = ((System.Double)(0));
            this.m_gateGraph.SclYMin = ((System.Double)(-120));
            this.m_gateGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Log;
            this.m_gateGraph.SelectedMarker = 1;
            this.m_gateGraph.SelectedTrace = 1;
            this.m_gateGraph.Size = new System.Drawing.Size(528, 408);
            this.m_gateGraph.StartFreq = ((System.Double)(0));
            this.m_gateGraph.StopFreq = ((System.Double)(0));
            this.m_gateGraph.SweepTime = ((System.Double)(0));
            this.m_gateGraph.TabIndex = 1;
            this.m_gateGraph.Title = "";
            this.m_gateGraph.TitleFont = new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Bold);
            this.m_gateGraph.ValueFont = new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Bold);
            this.m_gateGraph.Vbw = ((System.Double)(0));
            this.m_gateGraph.XScale = Agilent.SA.Graph.ScaleType.Log;
            this.m_gateGraph.YScale = Agilent.SA.Graph.ScaleType.Linear;
            this.m_gateGraph.Attenuation = 0;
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
        #endregion

        #region Override of MeasureResult activate
        protected override void Activate() {
            ActivateGateResult();
        }

        /// <summary>
        /// Pushes the current dictionary values into the graph by calling every handler with null
        /// arguments, which is enough because the handlers never read sender or e.
        /// </summary>
        protected virtual void ActivateGateResult() {
            OnCenterFrequencyChanged(this, null);
            OnYScaleChanged(this, null);
            OnSweepTimeChanged(this, null);
            OnGateControlChanged(this, null);
            OnGateRefChanged(this, null);
            OnGateStartChanged(this, null);
            OnGateStopChanged(this, null);
            OnGateMinFastChanged(this, null);
            OnDirtyMarkerFlagValueChanged(this, null);
        }

        /// <summary>
        /// Routes deactivation to a virtual hook that is empty here but is also called from
        /// Dispose.
        /// </summary>
        protected override void InActivate() {
            InActivateGateResult();
        }

        protected virtual void InActivateGateResult() { }
        #endregion

        #region On parameter changed method
        protected virtual void OnCenterFrequencyChanged(object sender, EventArgs e) {
            // The work sits in a delegate given to SafeBeginInvoke together with this control, so
            // the graph is only touched inside that delegate.
            MethodInvoker updateDel = delegate {
                IFrequencyParameter centerParam = DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
                if (centerParam != null) {
                    // Start and stop are both set to the center frequency, giving a zero-width
                    // frequency span.
                    m_gateGraph.StartStopFreq = new double[] { centerParam.Value, centerParam.Value };
                    m_gateGraph.Invalidate();
                }
            };

            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnYScaleChanged(object sender, EventArgs e) {
            MethodInvoker updateDel = delegate {
                // These defaults, -100 to 0, are used when any of the three parameters is missing.
                double yMin = -100;
                double yMax = 0;
                IAmplitudeParameter refVlueParam = DataDictionary.SafeGet("YRefValue") as IAmplitudeParameter;
                IRelativeAmplitudeParameter scalePerDivParam = DataDictionary.SafeGet("YScalePerDiv") as IRelativeAmplitudeParameter;
                IEnumParameter refPosParam = DataDictionary.SafeGet("YRefPosition") as IEnumParameter;
                if (refVlueParam != null && scalePerDivParam != null && refPosParam != null) {
                    // Ten divisions are spread around the reference value. Top with a reference of
                    // 0 and 10 per division gives -100 to 0. Center with a reference of -20 gives
                    // -70 to 30. Bottom with a reference of -20 gives -20 to 80. Any other
                    // position falls back to the Top layout.
                    switch ((YRefPosition)(refPosParam.Value)) {
                        case YRefPosition.Top:
                            yMax = refVlueParam.Value;
                            yMin = refVlueParam.Value - scalePerDivParam.Value * 10;
                            break;
                        case YRefPosition.Center:
                            yMax = refVlueParam.Value + scalePerDivParam.Value * 5;
                            yMin = refVlueParam.Value - scalePerDivParam.Value * 5;
                            break;
                        case YRefPosition.Bottom:
                            yMax = refVlueParam.Value + scalePerDivParam.Value * 10;
                            yMin = refVlueParam.Value;
                            break;
                        default:
                            yMax = refVlueParam.Value;
                            yMin = refVlueParam.Value - scalePerDivParam.Value * 10;
                            break;
                    }
                }

                m_gateGraph.SetUpYRange(yMin, yMax);
                m_gateGraph.Invalidate();
            };

            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnSweepTimeChanged(object sender, EventArgs e) {
            MethodInvoker updateDel = delegate {
                ITimeParameter sweepTimeParam = DataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
                ITimeParameter startTimeParam = DataDictionary.SafeGet<ITimeParameter>("GateViewStartTime");
                // If either time parameter is missing, the graph keeps its previous time settings.
                if (sweepTimeParam == null || startTimeParam == null) return;
                m_gateGraph.ZeroSpanStartTime = startTimeParam.Value;
                m_gateGraph.Annotation.XAxis.X2.FormatedString = "Gate View Sweep Time " + sweepTimeParam.FormattedValue;
                m_gateGraph.SweepTime = sweepTimeParam.Value;
                m_gateGraph.Invalidate();
            };
            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnGateControlChanged(object sender, EventArgs e) {
            MethodInvoker updateDel = delegate {
                IEnumParameter gateControlModeParam = DataDictionary.SafeGet("GateControl") as IEnumParameter;
                if (gateControlModeParam != null) {
                    // Only Advanced and Delta change the stop line's visibility. Any other mode
                    // leaves it as it was, but the graph is still invalidated.
                    switch ((Types.GateControl)(gateControlModeParam.Value)) {
                        case GateControl.Advanced:
                            m_gateGraph.StopLine.Visible = true;
                            break;
                        case GateControl.Delta:
                            m_gateGraph.StopLine.Visible = false;
                            break;
                    }
                    m_gateGraph.Invalidate();
                }
            };
            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnGateRefChanged(object sender, EventArgs e) {
            // Goes through UpdateRefLine, which also moves the start and stop lines that depend on
            // the reference.
            MethodInvoker updateDel = delegate { UpdateRefLine(); };
            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnGateStartChanged(object sender, EventArgs e) {
            MethodInvoker updateDel = delegate { UpdateGateStartLine(); };
            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnGateStopChanged(object sender, EventArgs e) {
            MethodInvoker updateDel = delegate { UpdateGateStopLine(); };
            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnGateMinFastChanged(object sender, EventArgs e) {
            MethodInvoker updateDel = delegate { UpdateMinFastLine(); };
            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }

        protected virtual void OnDirtyMarkerFlagValueChanged(object sender, EventArgs e) {
            MethodInvoker updateDel = delegate {
                IBooleanParameter param = DataDictionary.SafeGet("DirtyMarker") as IBooleanParameter;
                if (null != param) {
                    // Shows or hides the dirty marker, whose text the constructor set to yellow.
                    m_gateGraph.DirtyMarker.Visible = param.Value;
                    m_gateGraph.Invalidate();
                }
            };
            ControlsHelper.SafeBeginInvoke(this, updateDel);
        }
        #endregion

        #region Auxiliary function
        protected virtual void UpdateRefLine() {
            // The reference line is shown only for the Delayed and Modulation methods. Its value
            // and the dependent lines are updated only while it is visible.
            GateMethod gateMethod = (GateMethod)(DataDictionary.SafeGet("GateMethod") as IEnumParameter).Value;
            m_gateGraph.RefLine.Visible = gateMethod == GateMethod.Delayed || gateMethod == GateMethod.Modulation;
            if (m_gateGraph.RefLine.Visible) {
                ITimeParameter gateRefParam = DataDictionary.SafeGet("GateReference") as ITimeParameter;
                if (gateRefParam != null) {
                    m_gateGraph.RefLine.Value = gateRefParam.Value;
                    m_gateGraph.Invalidate();

                    // Start is measured from the reference line, so it must be recomputed after
                    // the reference moves; start in turn updates stop.
                    UpdateGateStartLine();
                }
            }
        }

        protected virtual void UpdateMinFastLine() {
            GateMethod gateMethod = (GateMethod)(DataDictionary.SafeGet("GateMethod") as IEnumParameter).Value;
            // Ref2Line is shown only for Modulation, and it sits minFast past the reference line.
            m_gateGraph.Ref2Line.Visible = gateMethod == GateMethod.Modulation;
            if (m_gateGraph.Ref2Line.Visible) {
                ITimeParameter minFastParam = DataDictionary.SafeGet("GateMinFast") as ITimeParameter;
                if (minFastParam != null) {
                    double minFast = minFastParam.Value;
                    // For example, a reference of 1 ms with a min-fast value of 0.5 ms places this
                    // line at 1.5 ms.
                    m_gateGraph.Ref2Line.Value = minFast + m_gateGraph.RefLine.Value;
                    m_gateGraph.Invalidate();
                }
            }
        }

        protected virtual void UpdateGateStartLine() {
            ITimeParameter delayParam = DataDictionary.SafeGet("CompensatedGateDelay") as ITimeParameter;
            if (delayParam != null) {
                // For example, a reference of 1 ms with a delay of 2 ms puts the start line at 3
                // ms. Stop is then recomputed from the new start.
                m_gateGraph.StartLine.Value = m_gateGraph.RefLine.Value + delayParam.Value;
                m_gateGraph.Invalidate();

                UpdateGateStopLine();
            }
        }

        protected virtual void UpdateGateStopLine() {
            ITimeParameter lengthParam = DataDictionary.SafeGet("CompensatedGateLength") as ITimeParameter;
            if (lengthParam != null) {
                // For example, a start of 3 ms with a length of 0.5 ms puts the stop line at 3.5
                // ms. If the length parameter is missing, the stop line stays where it was.
                m_gateGraph.StopLine.Value = m_gateGraph.StartLine.Value + lengthParam.Value;
                m_gateGraph.Invalidate();
            }
        }
        #endregion
    }
}
