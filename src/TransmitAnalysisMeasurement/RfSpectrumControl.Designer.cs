#region ***  Using  ***********************************************************

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Presentation.BaseColor;
using Agilent.SA.Measurements.MeasurementStepsPresentation;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;

#endregion


namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class RfSpectrumControl : BaseGraphControl
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;

        #endregion


        #region Protected Methods

        ///  <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer Generated Code

        ///  <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
        this.m_RfSpectrumGraph = new Agilent.SA.Measurements.TransmitAnalysisMeasurement.BaseGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(793, 264);
            // 
            // m_RfSpectrumGraph
            // 
            this.m_RfSpectrumGraph.AllowDrop = true;
            this.m_RfSpectrumGraph.AnnIsLinesTopAuto = true;
            this.m_RfSpectrumGraph.AnnotationOn = true;
            this.m_RfSpectrumGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_RfSpectrumGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FORMAT_E;
            this.m_RfSpectrumGraph.AnnXTitle = "";
            this.m_RfSpectrumGraph.AnnXVisible = false;
            this.m_RfSpectrumGraph.AnnXYIsForeColor = true;
            this.m_RfSpectrumGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_RfSpectrumGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FORMAT_E;
            this.m_RfSpectrumGraph.AnnYTitle = "";
            this.m_RfSpectrumGraph.AnnYVisible = false;
            this.m_RfSpectrumGraph.Attenuation = 0;
            this.m_RfSpectrumGraph.BackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_RfSpectrumGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_RfSpectrumGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfSpectrumGraph.DataCount = 18;
            this.m_RfSpectrumGraph.DataXUnit = "";
            this.m_RfSpectrumGraph.DataYUnit = "";
            this.m_RfSpectrumGraph.DebugMask = 0;
            this.m_RfSpectrumGraph.DebugName = "";
            this.m_RfSpectrumGraph.DirtyFlag = true;
            this.m_RfSpectrumGraph.DirtyMarker.TextColor = System.Drawing.Color.Yellow;
            this.m_RfSpectrumGraph.DirtyMarkerFont = null;
            this.m_RfSpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfSpectrumGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.DRAW;
            this.m_RfSpectrumGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfSpectrumGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.CONNECTED_LINE;
            this.m_RfSpectrumGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.m_RfSpectrumGraph.DrawLineWidth = 0F;
            this.m_RfSpectrumGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.LINE;
            this.m_RfSpectrumGraph.DrawShapeSize = 180;
            this.m_RfSpectrumGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.SIMPLE;
            this.m_RfSpectrumGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Lime;
            this.m_RfSpectrumGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.SIMPLE;
            this.m_RfSpectrumGraph.DrawSymPilotSize = 15F;
            this.m_RfSpectrumGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.SIMPLE;
            this.m_RfSpectrumGraph.DrawSymStateSize = 15F;
            this.m_RfSpectrumGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SIMPLE;
            this.m_RfSpectrumGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RfSpectrumGraph.ForeColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.SystemColors.ControlText;
            this.m_RfSpectrumGraph.GraticuleOn = true;
            this.m_RfSpectrumGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_RfSpectrumGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_RfSpectrumGraph.GridBorderLineWidth = 2F;
            this.m_RfSpectrumGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_RfSpectrumGraph.GridColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_RfSpectrumGraph.GridLineWidth = 1F;
            this.m_RfSpectrumGraph.GridText = new string[] {
        ""};
            this.m_RfSpectrumGraph.GridVisible = true;
            this.m_RfSpectrumGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_RfSpectrumGraph.GridXMaxDecades = 10;
            this.m_RfSpectrumGraph.GridXTicks = ((short)(10));
            this.m_RfSpectrumGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SOLID;
            this.m_RfSpectrumGraph.GridYTicks = ((short)(10));
            this.m_RfSpectrumGraph.IsChanged = false;
            this.m_RfSpectrumGraph.IsCustomerMarker = false;
            this.m_RfSpectrumGraph.IsKeyTranslateEnable = false;
            this.m_RfSpectrumGraph.IsRefreshOnChanged = true;
            this.m_RfSpectrumGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfSpectrumGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            this.m_RfSpectrumGraph.MkrIsOnDataPoint = true;
            this.m_RfSpectrumGraph.MkrsCount = 0;
            this.m_RfSpectrumGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.NONE;
            this.m_RfSpectrumGraph.MkrsIsCustom = true;
            this.m_RfSpectrumGraph.MkrVisible = false;
            this.m_RfSpectrumGraph.Name = "m_RfSpectrumGraph";
            this.m_RfSpectrumGraph.NumHDisplayLines = ((byte)(2));
            this.m_RfSpectrumGraph.NumOfTraces = 18;
            this.m_RfSpectrumGraph.NumPoints = 0;
            this.m_RfSpectrumGraph.Rbw = 0;
            this.m_RfSpectrumGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.STANDARD;
            this.m_RfSpectrumGraph.SclXDataMax = 10000000;
            this.m_RfSpectrumGraph.SclXDataMin = 1000000;
            this.m_RfSpectrumGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.LINEAR;
            this.m_RfSpectrumGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_RfSpectrumGraph.SclYMax = 0;
            this.m_RfSpectrumGraph.SclYMin = -120;
            this.m_RfSpectrumGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.MANUAL;
            this.m_RfSpectrumGraph.SelectedMarker = 1;
            this.m_RfSpectrumGraph.SelectedTrace = 1;
            this.m_RfSpectrumGraph.Size = new System.Drawing.Size(793, 264);
            this.m_RfSpectrumGraph.StartFreq = 0;
            this.m_RfSpectrumGraph.StopFreq = 0;
            this.m_RfSpectrumGraph.SweepTime = 0;
            this.m_RfSpectrumGraph.TabIndex = 0;
            this.m_RfSpectrumGraph.Text = "spectralGraph1";
            this.m_RfSpectrumGraph.Title = "RF Spectrum";
            this.m_RfSpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfSpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfSpectrumGraph.Vbw = 0;
            this.m_RfSpectrumGraph.XScale = Agilent.SA.Graph.ScaleType.LOG;
            this.m_RfSpectrumGraph.YScale = Agilent.SA.Graph.ScaleType.LIN;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.Watt;
            this.m_RfSpectrumGraph.YUnitConversion = unitConversion1;
            // 
            // RfSpectrumControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_RfSpectrumGraph);
            this.Name = "RfSpectrumControl";
            this.Size = new System.Drawing.Size(793, 264);
            this.Controls.SetChildIndex(this.m_RfSpectrumGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private BaseGraph m_RfSpectrumGraph;

        #region Private Variables
        private IBooleanParameter m_isDirty;
        private IFrequencyParameter m_centerFreq;
        private IDoubleParameter m_startFreq;
        private IDoubleParameter m_deltaFreq;
        private ITimeParameter m_sweepTime;
        private IFrequencyParameter m_span;
        private IFrequencyParameter m_ActualRfSpectrumRBW;
        private IIntParameter m_FftPoints;
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;
        private SAListParameter<float> m_SpectrumTrace;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        #endregion


        #region Public Fields and Properties

        public BaseGraph Graph { get { return m_RfSpectrumGraph; } } 
        #endregion

        #region Constructor

        ///  <summary>
        ///  Constructor specific to RF spectrum graph control
        ///  </summary>
        ///  <param name="dd">DataDictionary (containing model) associated with this control</param>
        public RfSpectrumControl(Agilent.SA.InstInterfaces.IDataDictionary dd)
        {
            m_data = dd;

            InitializeComponent();

            InitializeDataObjects();

            InitializeEventConnectionMgr();

            InitializeGraph();
        }

        private void InitializeDataObjects()
        {
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_centerFreq = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_startFreq = m_data.SafeGet<IDoubleParameter>("Start Freq");
            m_deltaFreq = m_data.SafeGet<IDoubleParameter>("Delta Freq");
            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            m_ActualRfSpectrumRBW = m_data.SafeGet<IFrequencyParameter>("ActualRfSpectrumRBW");
            m_sweepTime = m_data.SafeGet<ITimeParameter>("BTModeAcqTime");
            m_FftPoints = m_data.SafeGet<IIntParameter>("FftPoints");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel_FFT");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_FFT");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition_FFT");
            m_SpectrumTrace = m_data.SafeGet<SAListParameter<float>>("SpectrumTrace");
            m_arrayCopy = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
        }

        private void InitializeEventConnectionMgr()
        {
            EventConnectionManager.Add(m_isDirty, DirtyMarkerChanged);
            EventConnectionManager.Add(m_centerFreq, CenterFrequencyChanged);
            EventConnectionManager.Add(m_span, SpanChanged);
            EventConnectionManager.Add(m_RefValue, RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, RefPositionChanged);
        }

        #endregion

        #region Public/Internal Methods

        public override void InitializeGraph()
        {
            SetYRange();
            m_RfSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.Vbw.Visible = false;
            m_RfSpectrumGraph.RefOffset.Visible = false;
            m_RfSpectrumGraph.YCenter.Visible = false;
            m_RfSpectrumGraph.Annotation.XAxis.SweepTime.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Visible = true;
            m_RfSpectrumGraph.Annotation.XAxis.SweepTime.Value = m_sweepTime.Value;
            m_RfSpectrumGraph.Annotation.XAxis.NumPoints = m_FftPoints.Value;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_ActualRfSpectrumRBW.Value;
            m_RfSpectrumGraph.Graticule.TitleFont = Agilent.SA.Graph.PenBrushFontFactory.GetFont("Arial", 10, System.Drawing.FontStyle.Bold);
            m_RfSpectrumGraph.Graticule.SideFont = Agilent.SA.Graph.PenBrushFontFactory.GetFont("Arial", 8);
            m_RfSpectrumGraph.StartFreq = m_centerFreq.Value - m_span.Value / 2;
            m_RfSpectrumGraph.StopFreq = m_centerFreq.Value + m_span.Value / 2;

            SpanChanged(m_span, EventArgs.Empty);
            CenterFrequencyChanged(m_centerFreq, EventArgs.Empty);
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }

        public void ConnectEvents()
        {
            m_RefValue.AfterValueChanged += RefValueChanged;
            m_ScalePerDiv.AfterValueChanged += ScalePerDivChanged;
            m_RefPosition.AfterValueChanged += RefPositionChanged;
            m_span.AfterValueChanged += SpanChanged;
            PrepareResources();

        }

        public void DisconnectEvents()
        {
            m_RefValue.AfterValueChanged -= RefValueChanged;
            m_ScalePerDiv.AfterValueChanged -= ScalePerDivChanged;
            m_RefPosition.AfterValueChanged -= RefPositionChanged;
            m_span.AfterValueChanged -= SpanChanged;
            ReleaseResources();
        }

        public override void UpdateResults()
        {
            UpdateGraph();
            m_RfSpectrumGraph.Invalidate();
        }

        private void UpdateGraph()
        {
            m_RfSpectrumGraph.Annotation.XAxis.SweepTime.Value = m_sweepTime.Value;
            m_RfSpectrumGraph.Annotation.XAxis.NumPoints = m_FftPoints.Value;
            m_RfSpectrumGraph.Annotation.XAxis.Rbw.Value = m_ActualRfSpectrumRBW.Value;

            int count = m_SpectrumTrace.Value.Length;
            double deltaFreq = m_deltaFreq.Value;
            double startFreq = m_startFreq.Value;

            m_RfSpectrumGraph.Traces[0].Update(startFreq, deltaFreq, m_SpectrumTrace.Value, count, count);
            m_RfSpectrumGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.DATA);
            m_RfSpectrumGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.OBJECT);
        }

        #endregion

        #region Event Handlers

        private void SpanChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                m_RfSpectrumGraph.Annotation.XAxis.X2.Value = m_span.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            });
        }

        private void CenterFrequencyChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                m_RfSpectrumGraph.Annotation.XAxis.X1.Value = m_centerFreq.Value;
                SetXRange(m_centerFreq.Value, m_span.Value);
            });
        }

        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                m_RfSpectrumGraph.DirtyMarker.Visible = m_isDirty.Value;
            });

            m_RfSpectrumGraph.Invalidate(false);
        }

        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                SetYRange();
            });
        }

        private void RefValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                SetYRange();
            });
        }

        private void RefPositionChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate()
            {
                SetYRange();
            });
        }

        private void SetXRange(double centerFreq, double span)
        {
            m_RfSpectrumGraph.StartStopFreq = new double[] { centerFreq - span / 2, centerFreq + span / 2 };
        }

        private void SetYRange()
        {
            double ymax, ymin;
            double scalePerDiv = m_ScalePerDiv.Value;
            Agilent.SA.Measurements.YRefPosition ypos = (Agilent.SA.Measurements.YRefPosition)m_RefPosition.Value;
            switch (ypos)
            {
                case Agilent.SA.Measurements.YRefPosition.Bottom:
                    ymax = m_RefValue.Value + scalePerDiv * 10;
                    break;
                case Agilent.SA.Measurements.YRefPosition.Middle:
                    ymax = m_RefValue.Value + scalePerDiv * 5;
                    break;
                case Agilent.SA.Measurements.YRefPosition.Top:
                    ymax = m_RefValue.Value;
                    break;
                default:
                    ymax = m_RefValue.Value;
                    break;
            }
            ymin = ymax - scalePerDiv * 10;
            m_RfSpectrumGraph.SetUpYRange(ymin, ymax);
            m_RfSpectrumGraph.YRef.Value = m_RefValue.Value;
        }
        #endregion

        #region Disposal
        public override void ReleaseResources()
        {
            m_arrayCopy.Resize(0);
            m_RfSpectrumGraph.Traces.ReleaseResources();
        }

        #endregion
    }
}   ///  end namespace
