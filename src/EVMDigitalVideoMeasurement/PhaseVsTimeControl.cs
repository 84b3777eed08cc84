/*
 * Shows one phase trace against time for a measurement, taking both the trace data and its axis
 * settings from the parent measurement's data dictionary. The constructor fixes the graph's look,
 * and ControlActivate and ControlInactivate add and remove the handlers for the dirty-marker flag
 * and for the X and Y reference, scale-per-division, reference-position and auto-scale parameters.
 * DrawResults copies the newest "PhasevsTime" list into a reused buffer, styles the segments, then
 * scales X before Y. Each parameter event is queued through ControlsHelper.SafeBeginInvoke on this
 * control. When a scaling method writes computed values back into parameters, it first detaches
 * its own handler so the write does not re-enter the scaling code.
 */
using Agilent.TM.CCLFramework.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Utils.CCLWrapper;
using Agilent.SA.Utils.Controls;
using Agilent.SA.Utils.Services;
using IDataObject = Keysight.SA.Data.IDataObject;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// PhasevsTimeControl is a UserControl that displays a Phase vs. Time graph.
    /// </summary>
    [DesignerCategory("")]
    public class PhasevsTimeControl : ResultControl
    {
        private IContainer components;
        private IMeasurement m_ParentMeas = null;
        /// <summary>
        /// Every parameter this control reads or writes is looked up by name in this dictionary,
        /// which the constructor takes from the parent measurement.
        /// </summary>
        private IDataDictionary m_data = null;
        /// <summary>
        /// Buffer handed to the graph trace. It is reused across draws while its length equals FFT
        /// Size, and it is null after ControlInactivate or ReleaseResources until OnTraceUpdated
        /// reallocates it.
        /// </summary>
        private Common.MemoryManager.SpannedArray<float> m_traceVec = null;
        /// <summary>
        /// Kept in fields so that ControlActivate, ControlInactivate and the scaling methods attach
        /// and detach the same delegates.
        /// </summary>
        System.EventHandler m_XScale_ChangedHandler = null;
        System.EventHandler m_YScale_ChangedHandler = null;
        System.EventHandler m_XAutoScale_ChangedHandler = null;
        System.EventHandler m_YAutoScale_ChangedHandler = null;
        private IqErrorVsSymbolGraph m_PhaseVsTimeGraph = null;
        EventHandler m_dirtyMarkerHandler = null;
        private delegate void AdjustScale();

        /// <summary>
        /// These four arrays have two entries each and are passed to CDraw on every DrawResults
        /// call.
        /// </summary>
        private Color[] m_SegmentLineColor = { Color.Red, Color.Red };
        private GraphDrawType[] m_GraphDrawType = { GraphDrawType.LineAndSymbol, GraphDrawType.Line };
        private SymbolDrawType[] m_SymbolDrawType = { SymbolDrawType.Square, SymbolDrawType.Circle };
        private float[] m_LineWidth = { 1, 1.5f };

        /// <summary>
        /// The constructor casts parent to IDataContainer, so a parent that does not implement it
        /// throws here. It then overrides some of the designer settings made in
        /// InitializeComponent.
        /// </summary>
        public PhasevsTimeControl(IMeasurement parent, EVMDigitalVideoViewContainer display) : base()
        {
            InitializeComponent();

            m_ParentMeas = parent;
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;

            m_PhaseVsTimeGraph.XAxisTitle.Text = "Time";
            m_PhaseVsTimeGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_PhaseVsTimeGraph.XAxisTitle.Width = 120;

            
            // The Y span runs from -180 to +180, that is YMin plus a YRange of 360.
            m_PhaseVsTimeGraph.YMin = -180.0;
            m_PhaseVsTimeGraph.YRange = 360.0;

            // Replaces the designer value of 18, so only Traces[0] is used.
            m_PhaseVsTimeGraph.NumOfTraces = 1;
    
            m_PhaseVsTimeGraph.YRef = new YDisplay("Phase", 0, 20, 0, 30);

            // Starts empty. OnTraceUpdated replaces it with a buffer of FFT Size floats the first
            // time a trace is read.
            m_traceVec = new Common.MemoryManager.SpannedArray<float>(0);

            m_XScale_ChangedHandler = new System.EventHandler(XScale_Changed);
            m_YScale_ChangedHandler = new System.EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new System.EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new System.EventHandler(YAutoScale_Changed);
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);

            base.DefaultGraph = m_PhaseVsTimeGraph;

        }

        /// <summary>
        /// Gets the underlying phase vs. time graph.
        /// </summary>
        public IqErrorVsSymbolGraph PhaseVsTimeGraph
        {
            get { return m_PhaseVsTimeGraph; }
        }

        /// <summary>
        /// Designer-generated setup. Several values here, such as NumOfTraces and the Y scale, are
        /// overwritten by the constructor or by DrawResults and ScaleY later.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_PhaseVsTimeGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_PhaseVsTimeGraph
            // 
            this.m_PhaseVsTimeGraph.AllowDrop = true;
            this.m_PhaseVsTimeGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseVsTimeGraph.AnnotationOn = true;
            this.m_PhaseVsTimeGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_PhaseVsTimeGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.Double;
            this.m_PhaseVsTimeGraph.AnnXTitle = "";
            this.m_PhaseVsTimeGraph.AnnXVisible = false;
            this.m_PhaseVsTimeGraph.AnnXYIsForeColor = true;
            this.m_PhaseVsTimeGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_PhaseVsTimeGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.Double;
            this.m_PhaseVsTimeGraph.AnnYTitle = "";
            this.m_PhaseVsTimeGraph.AnnYVisible = false;
            this.m_PhaseVsTimeGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_PhaseVsTimeGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.Raised;
            this.m_PhaseVsTimeGraph.DataAsStrings = new string[] {
        ""};
            this.m_PhaseVsTimeGraph.DataCount = 18;
            this.m_PhaseVsTimeGraph.DataXUnit = "";
            this.m_PhaseVsTimeGraph.DataYUnit = "";
            this.m_PhaseVsTimeGraph.DebugMask = 0;
            this.m_PhaseVsTimeGraph.DebugName = "";
            this.m_PhaseVsTimeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PhaseVsTimeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PhaseVsTimeGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_PhaseVsTimeGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.Wide;
            this.m_PhaseVsTimeGraph.DrawColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_PhaseVsTimeGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.Line;
            this.m_PhaseVsTimeGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.None;
            this.m_PhaseVsTimeGraph.DrawLineWidth = 0F;
            this.m_PhaseVsTimeGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.Y;
            this.m_PhaseVsTimeGraph.DrawShapeSize = 180;
            this.m_PhaseVsTimeGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.Rectangle;
            this.m_PhaseVsTimeGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_PhaseVsTimeGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.Square;
            this.m_PhaseVsTimeGraph.DrawSymPilotSize = 15F;
            this.m_PhaseVsTimeGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.Square;
            this.m_PhaseVsTimeGraph.DrawSymStateSize = 15F;
            this.m_PhaseVsTimeGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.Rectangle;
            this.m_PhaseVsTimeGraph.GraticuleOn = true;
            this.m_PhaseVsTimeGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_PhaseVsTimeGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_PhaseVsTimeGraph.GridBorderLineWidth = 2F;
            this.m_PhaseVsTimeGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.Raised;
            this.m_PhaseVsTimeGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_PhaseVsTimeGraph.GridLineWidth = 1F;
            this.m_PhaseVsTimeGraph.GridText = new string[] {
        ""};
            this.m_PhaseVsTimeGraph.GridVisible = true;
            this.m_PhaseVsTimeGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Dot;
            this.m_PhaseVsTimeGraph.GridXMaxDecades = 10;
            this.m_PhaseVsTimeGraph.GridXTicks = ((short)(10));
            this.m_PhaseVsTimeGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.Dot;
            this.m_PhaseVsTimeGraph.GridYTicks = ((short)(10));
            this.m_PhaseVsTimeGraph.IsChanged = false;
            this.m_PhaseVsTimeGraph.IsCustomerMarker = false;
            this.m_PhaseVsTimeGraph.IsKeyTranslateEnable = false;
            this.m_PhaseVsTimeGraph.IsRefreshOnChanged = true;
            this.m_PhaseVsTimeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_PhaseVsTimeGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_PhaseVsTimeGraph.MkrIsOnDataPoint = true;
            this.m_PhaseVsTimeGraph.MkrsCount = 0;
            this.m_PhaseVsTimeGraph.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.Triangle;
            this.m_PhaseVsTimeGraph.MkrsIsCustom = true;
            this.m_PhaseVsTimeGraph.MkrVisible = false;
            this.m_PhaseVsTimeGraph.Name = "m_PhaseVsTimeGraph";
            this.m_PhaseVsTimeGraph.NumHDisplayLines = 2;
            this.m_PhaseVsTimeGraph.NumOfTraces = 18;
            this.m_PhaseVsTimeGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.Linear;
            this.m_PhaseVsTimeGraph.SclXDataMax = 10000000;
            this.m_PhaseVsTimeGraph.SclXDataMin = 1000000;
            this.m_PhaseVsTimeGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.Normal;
            this.m_PhaseVsTimeGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.Linear;
            this.m_PhaseVsTimeGraph.SclYMax = 0;
            this.m_PhaseVsTimeGraph.SclYMin = -120;
            this.m_PhaseVsTimeGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.Normal;
            this.m_PhaseVsTimeGraph.SelectedMarker = 1;
            this.m_PhaseVsTimeGraph.SelectedTrace = 1;
            this.m_PhaseVsTimeGraph.Size = new System.Drawing.Size(376, 256);
            this.m_PhaseVsTimeGraph.TabIndex = 2;
            this.m_PhaseVsTimeGraph.Text = "PhaseVsTimeGraph";
            this.m_PhaseVsTimeGraph.Title = "";
            this.m_PhaseVsTimeGraph.TitleFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.m_PhaseVsTimeGraph.ValueFont = new System.Drawing.Font("Arial", 12F);
            this.m_PhaseVsTimeGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.DecimalDegrees;
            this.m_PhaseVsTimeGraph.YUnitConversion = unitConversion1;
            // 
            // PhasevsTimeControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_PhaseVsTimeGraph);
            this.Name = "PhasevsTimeControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PhaseVsTimeGraph, 0);
            this.ResumeLayout(false);

        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// After this call DrawResults reports zero valid points until OnTraceUpdated reads a trace
        /// and allocates a buffer again.
        /// </summary>
        public void ReleaseResources()
        {
            m_traceVec = null;
            m_PhaseVsTimeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Attaches the handlers. Each call adds them again, so calls to this method should
        /// alternate with ControlInactivate or events will fire more than once.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            // Syncs the marker visibility with the current flag at once instead of waiting for the
            // next change.
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // The reference value, scale per division and reference position all route to the same
            // X handler, and the auto-scale flag has its own handler. The Y block below follows
            // the same pattern.
            IDoubleParameter setXRef = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
            IDoubleParameter setXScale = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
            IEnumParameter setXRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
            IBooleanParameter XNormAutoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
            setXRef.AfterValueChanged += m_XScale_ChangedHandler;
            setXScale.AfterValueChanged += m_XScale_ChangedHandler;
            setXRefPos.AfterValueChanged += m_XScale_ChangedHandler;
            XNormAutoScale.AfterValueChanged += m_XAutoScale_ChangedHandler;

            IDoubleParameter setYRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsTime");
            IDoubleParameter setYScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsTime");
            IEnumParameter setYRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsTime");
            IBooleanParameter YNormAutoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsTime");
            setYRef.AfterValueChanged += m_YScale_ChangedHandler;
            setYScale.AfterValueChanged += m_YScale_ChangedHandler;
            setYRefPos.AfterValueChanged += m_YScale_ChangedHandler;
            YNormAutoScale.AfterValueChanged += m_YAutoScale_ChangedHandler;
        }

        /// <summary>
        /// Removes exactly what ControlActivate added. It also drops the trace buffer, so the next
        /// draw starts from a fresh read.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;

            m_traceVec = null;

            IDoubleParameter setXRef = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
            IDoubleParameter setXScale = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
            IEnumParameter setXRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
            IBooleanParameter XNormAutoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
            setXRef.AfterValueChanged -= m_XScale_ChangedHandler;
            setXScale.AfterValueChanged -= m_XScale_ChangedHandler;
            setXRefPos.AfterValueChanged -= m_XScale_ChangedHandler;
            XNormAutoScale.AfterValueChanged -= m_XAutoScale_ChangedHandler;

            IDoubleParameter setYRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsTime");
            IDoubleParameter setYScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsTime");
            IEnumParameter setYRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsTime");
            IBooleanParameter YNormAutoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsTime");
            setYRef.AfterValueChanged -= m_YScale_ChangedHandler;
            setYScale.AfterValueChanged -= m_YScale_ChangedHandler;
            setYRefPos.AfterValueChanged -= m_YScale_ChangedHandler;
            YNormAutoScale.AfterValueChanged -= m_YAutoScale_ChangedHandler;
        }

        /// <summary>
        /// Refreshes the trace data first so that the valid-point count below matches the buffer.
        /// Axis scaling runs last, X before Y.
        /// </summary>
        public void DrawResults()
        {
            OnTraceUpdated();
    
            // The FFT Size enum value is used directly as a count. It sets the segment count here
            // and the number of copied points in OnTraceUpdated.
            int numSym = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("FFT Size")).Value;

            int numTraces = numSym;
            m_PhaseVsTimeGraph.CData[0].SegCount = numTraces;

            m_PhaseVsTimeGraph.CDraw.SetColor(m_SegmentLineColor);
            m_PhaseVsTimeGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_PhaseVsTimeGraph.CDraw.ShapeSize = 30;
            m_PhaseVsTimeGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_PhaseVsTimeGraph.CDraw.LineWidth = m_LineWidth;

            m_PhaseVsTimeGraph.CScale.IsAvgCalc = true;
            // Turns on an average line drawn in the theme's annotation color.
            m_PhaseVsTimeGraph.CDraw.AvgColor = m_PhaseVsTimeGraph.Themes.NormalAnnotColor;
            m_PhaseVsTimeGraph.CDraw.AvgLineWidth = 1.5f;

            m_PhaseVsTimeGraph.CData.PointsPerSymbol = 1;
            m_PhaseVsTimeGraph.CData.XPointsPerSymbol = 1;
            // The valid-point count follows m_traceVec as OnTraceUpdated left it. After
            // ControlInactivate or ReleaseResources the field stays null until a new trace is
            // read, and no points are valid until then.
            m_PhaseVsTimeGraph.Traces[0].NumValidPoints = m_traceVec == null ? 0 : m_traceVec.Length;
            m_PhaseVsTimeGraph.Traces[0].On = true;
            // Each scale method either auto-scales or applies the stored manual settings,
            // depending on its auto-scale flag.
            ScaleX();
            ScaleY();
        }

        /// <summary>
        /// If "PhasevsTime" is missing from the dictionary nothing changes, and the previous buffer
        /// and graph trace remain as they were.
        /// </summary>
        private void OnTraceUpdated()
        {
            SAListParameter<float> trace = null;
            if (m_data.Contains("PhasevsTime"))
            {
                trace = m_data.SafeGet<SAListParameter<float>>("PhasevsTime");
            }
            if (trace != null)
            {
                int fftsize = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("FFT Size")).Value;
                int Radio_BW = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("Radio BW")).Value;

                int Num_Symbol = fftsize;

                // Step between points along X. For example, a Radio BW value of 7 gives 875000.0/7
                // = 125000. ScaleX derives the axis span from the same formula, so the trace and
                // the axis stay consistent.
                double MatlabValue = 875000.0/Radio_BW;

                // The buffer is reallocated only when FFT Size differs from the current length, so
                // repeated draws at the same size reuse it.
                if (m_traceVec == null || m_traceVec.Length != Num_Symbol)
                {
                    m_traceVec = new Common.MemoryManager.SpannedArray<float>(Num_Symbol);
                }

                for (int i = 0; i < Num_Symbol; i++)
                {
                    // Copies only the first FFT Size entries. The trace list must hold at least
                    // that many values.
                    m_traceVec[i] = (float)trace.Value[i];
                }

                // Passes a start of 0 and the computed step together with the buffer and its
                // length.
                m_PhaseVsTimeGraph.Traces[0].Update(0, MatlabValue, m_traceVec, Num_Symbol, Num_Symbol);
            }
        }

        /// <summary>
        /// The four handlers can be raised by a parameter change. Each queues its work on this
        /// control rather than touching the graph directly.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustXScale();
            });
        }

        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleX();
            });
        }
        
        public void YScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                AdjustYScale();
            });
        }

        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ScaleY();
            });
        }

        /// <summary>
        /// When auto-scale is on, the X axis spans the full trace from 0 to (count-1)*step. For
        /// example, FFT Size 8 with step 125000 gives a max of 875000, a scale per division of
        /// 87500, and a reference of 87500 times the reference position. When auto-scale is off,
        /// the stored manual values are applied.
        /// </summary>
        void ScaleX()
        {
            IBooleanParameter XNormAutoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");

            if (XNormAutoScale.Value == true)
            {
                int fftsize = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("FFT Size")).Value;
                int Radio_BW = (int)((IDataObject)m_data.SafeGet<IEnumParameter>("Radio BW")).Value;

                int Num_Symbol = fftsize;
                double MatlabValue = 875000.0/Radio_BW;
    
                double min = 0;
                double max = (Num_Symbol - 1) * MatlabValue;

                m_PhaseVsTimeGraph.SetUpXRange(min, max);
                m_PhaseVsTimeGraph.XLeftText.Value = min;
                m_PhaseVsTimeGraph.XRightText.Value = max;

                IDoubleParameter setXRef = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
                IDoubleParameter setXScale = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
                IEnumParameter setXRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                int normXrefPos = (int)((IDataObject)setXRefPos).Value;

                // Detached while writing. Otherwise XScale_Changed would run AdjustXScale, which
                // turns auto-scale off.
                setXRef.AfterValueChanged -= m_XScale_ChangedHandler;
                setXScale.AfterValueChanged -= m_XScale_ChangedHandler;

                setXScale.Value = (max - min) / 10;
                // Reads the scale back from the parameter after writing it, so the reference uses
                // the stored value.
                setXRef.Value = min + setXScale.Value * normXrefPos;

                setXRef.AfterValueChanged += m_XScale_ChangedHandler;
                setXScale.AfterValueChanged += m_XScale_ChangedHandler;

                m_PhaseVsTimeGraph.Refresh();
            }
            else
            {
                AdjustXScale();
            }
        }

        /// <summary>
        /// When auto-scale is on, the graph is switched to reference-value style and refreshed. Its
        /// YMax and YMin are then read and written back as a scale per division and a reference
        /// that counts down from max. For example, a max of 180 and a min of -180 give a scale of
        /// 36, and a position of 1 gives a reference of 144.
        /// </summary>
        void ScaleY()
        {
            IBooleanParameter YNormAutoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsTime");

            //Need to setup CScale.YCoordinate first
            m_PhaseVsTimeGraph.CScale.YCoordinate = YCoordType.Magnitude;
            m_PhaseVsTimeGraph.CScale.YScaleFactor = 100;

            if (YNormAutoScale.Value == true)
            {
                IDoubleParameter setYRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsTime");
                IDoubleParameter setYScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsTime");
                IEnumParameter setYRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsTime");

                m_PhaseVsTimeGraph.CScale.YStyle = YAxisType.ReferenceValue;
                m_PhaseVsTimeGraph.Refresh();

                double max = m_PhaseVsTimeGraph.CScale.YMax;
                double min = m_PhaseVsTimeGraph.CScale.YMin;
                m_PhaseVsTimeGraph.SetUpYRange(min, max);

                //Adjust Yscale
                int normYrefPos = (int)((IDataObject)setYRefPos).Value;

                // Detached for the same reason as in ScaleX: the write must not reach AdjustYScale
                // and clear auto-scale.
                setYRef.AfterValueChanged -= m_YScale_ChangedHandler;
                setYScale.AfterValueChanged -= m_YScale_ChangedHandler;

                setYScale.Value = (max - min) / 10;
                setYRef.Value = max - setYScale.Value * normYrefPos;

                setYRef.AfterValueChanged += m_YScale_ChangedHandler;
                setYScale.AfterValueChanged += m_YScale_ChangedHandler;

                UpdateYrefAnnot();

                m_PhaseVsTimeGraph.Refresh();
            }
            else
            {
                // Normal style must be set and refreshed before the manual values are applied.
                m_PhaseVsTimeGraph.CScale.YStyle = YAxisType.Normal;
                m_PhaseVsTimeGraph.Refresh();
                AdjustYScale();
            }
        }

        /// <summary>
        /// Applies the stored reference, scale and position through GraphScale. Any manual change
        /// therefore ends X auto-scale.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter setXRef = m_data.SafeGet<IDoubleParameter>("XRefValueErrVsTime");
            IDoubleParameter setXScale = m_data.SafeGet<IDoubleParameter>("XScaleDivErrVsTime");
            IEnumParameter setXRefPos = m_data.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
            IBooleanParameter XNormAutoScale = m_data.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");

            GraphScale.AdjustXScale(m_PhaseVsTimeGraph, setXRef.Value, setXScale.Value, (XRefPosition)((IDataObject)setXRefPos).Value);

            if (XNormAutoScale.Value == true)
            {
                // The flag is cleared with its handler detached, so clearing it does not call
                // ScaleX and undo the manual settings.
                XNormAutoScale.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                XNormAutoScale.Value = false;
                XNormAutoScale.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }
            m_PhaseVsTimeGraph.Refresh();
        }

        /// <summary>
        /// The Y counterpart of AdjustXScale. It also refreshes the reference annotation and clears
        /// Y auto-scale without raising YAutoScale_Changed.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter setYRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsTime");
            IDoubleParameter setYScale = m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsTime");
            IEnumParameter setYRefPos = m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsTime");
            IBooleanParameter YNormAutoScale = m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsTime");

            //Need to setup CScale.YCoordinate first
            m_PhaseVsTimeGraph.CScale.YCoordinate = YCoordType.Magnitude;
            m_PhaseVsTimeGraph.CScale.YScaleFactor = 100;

            GraphScale.AdjustYScale(m_PhaseVsTimeGraph, setYRef.Value, setYScale.Value, (YRefPosition)((IDataObject)setYRefPos).Value);
            UpdateYrefAnnot();
            if (YNormAutoScale.Value == true)
            {
                YNormAutoScale.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                YNormAutoScale.Value = false;

                YNormAutoScale.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            m_PhaseVsTimeGraph.Refresh();
        }

        /// <summary>
        /// Shows the stored Y reference value on the graph's reference annotation, in decimal
        /// degrees.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter setYRef = m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsTime");
            m_PhaseVsTimeGraph.YRef.UnitType = Agilent.SA.Types.YUnitType.DecimalDegrees;
            m_PhaseVsTimeGraph.YRef.Value = setYRef.Value;
        }

        /// <summary>
        /// Reads the flag inside the queued action, so the latest value is shown even if the flag
        /// changed again before the action ran.
        /// </summary>
        void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PhaseVsTimeGraph.DirtyMarker.Visible = dirtyMarker.Value;
                m_PhaseVsTimeGraph.Invalidate(false);
            });
        }
    }
}
