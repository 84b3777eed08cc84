using System;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.GmskPfer
{
    using DrawEngine = Agilent.SA.Graph.DrawEngine;

    [System.ComponentModel.DesignerCategory("")]
    public class AmplitudeGraphControl : ResultControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_IQWaveformGraph = new Agilent.SA.Graph.PferIQWaveformGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            // 
            // m_IQWaveformGraph
            // 
            this.m_IQWaveformGraph.AllowDrop = true;
            this.m_IQWaveformGraph.AnnIsLinesTopAuto = true;
            this.m_IQWaveformGraph.AnnotationOn = true;
            this.m_IQWaveformGraph.AnnXColor = System.Drawing.Color.White;
            this.m_IQWaveformGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Decimal;
            this.m_IQWaveformGraph.AnnXTitle = "";
            this.m_IQWaveformGraph.AnnXVisible = false;
            this.m_IQWaveformGraph.AnnXYIsForeColor = true;
            this.m_IQWaveformGraph.AnnYColor = System.Drawing.Color.White;
            this.m_IQWaveformGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Decimal;
            this.m_IQWaveformGraph.AnnYTitle = "";
            this.m_IQWaveformGraph.AnnYVisible = false;
            this.m_IQWaveformGraph.BackColor = System.Drawing.Color.Black;
            this.m_IQWaveformGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Solid;
            this.m_IQWaveformGraph.DataAsStrings = new string[] {
        ""};
            this.m_IQWaveformGraph.DataCount = 6;
            this.m_IQWaveformGraph.DataXUnit = "";
            this.m_IQWaveformGraph.DataYUnit = "";
            this.m_IQWaveformGraph.DebugMask = 0;
            this.m_IQWaveformGraph.DebugName = "";
            this.m_IQWaveformGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_IQWaveformGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_IQWaveformGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Solid;
            this.m_IQWaveformGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_IQWaveformGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_IQWaveformGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitOff;
            this.m_IQWaveformGraph.DrawLineWidth = 0F;
            this.m_IQWaveformGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Solid;
            this.m_IQWaveformGraph.DrawShapeSize = 180;
            this.m_IQWaveformGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square;
            this.m_IQWaveformGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_IQWaveformGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_IQWaveformGraph.DrawSymPilotSize = 15F;
            this.m_IQWaveformGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            this.m_IQWaveformGraph.DrawSymStateSize = 15F;
            this.m_IQWaveformGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.StandardOffset;
            this.m_IQWaveformGraph.GraticuleOn = true;
            this.m_IQWaveformGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_IQWaveformGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_IQWaveformGraph.GridBorderLineWidth = 2F;
            this.m_IQWaveformGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Solid;
            this.m_IQWaveformGraph.GridColor = System.Drawing.Color.Gray;
            this.m_IQWaveformGraph.GridLineWidth = 1F;
            this.m_IQWaveformGraph.GridText = new string[] {
        ""};
            this.m_IQWaveformGraph.GridVisible = true;
            this.m_IQWaveformGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_IQWaveformGraph.GridXMaxDecades = 10D;
            this.m_IQWaveformGraph.GridXTicks = ((short)(10));
            this.m_IQWaveformGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_IQWaveformGraph.GridYTicks = ((short)(10));
            this.m_IQWaveformGraph.IsChanged = false;
            this.m_IQWaveformGraph.IsCustomerMarker = false;
            this.m_IQWaveformGraph.IsRefreshOnChanged = true;
            this.m_IQWaveformGraph.Location = new System.Drawing.Point(0, 0);
            this.m_IQWaveformGraph.MkrColor = System.Drawing.Color.Red;
            this.m_IQWaveformGraph.MkrIsOnDataPoint = true;
            this.m_IQWaveformGraph.MkrsCount = 0;
            this.m_IQWaveformGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_IQWaveformGraph.MkrsIsAnnotVisible = true;
            this.m_IQWaveformGraph.MkrsIsCustom = true;
            this.m_IQWaveformGraph.MkrsIsKeyEnable = true;
            this.m_IQWaveformGraph.MkrsIsMouseEnable = true;
            this.m_IQWaveformGraph.MkrsLineWidth = 0F;
            this.m_IQWaveformGraph.MkrVisible = false;
            this.m_IQWaveformGraph.Name = "IQTraceControl";
            this.m_IQWaveformGraph.NumHDisplayLines = 2;
            this.m_IQWaveformGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Rectangular;
            this.m_IQWaveformGraph.SclXDataMax = 10000000D;
            this.m_IQWaveformGraph.SclXDataMin = 1000000D;
            this.m_IQWaveformGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_IQWaveformGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_IQWaveformGraph.SclYMax = 0D;
            this.m_IQWaveformGraph.SclYMin = -120D;
            this.m_IQWaveformGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_IQWaveformGraph.SelectedMarker = 1;
            this.m_IQWaveformGraph.SelectedTrace = 1;
            this.m_IQWaveformGraph.Size = new System.Drawing.Size(496, 440);
            this.m_IQWaveformGraph.TabIndex = 0;
            this.m_IQWaveformGraph.Text = "iqWaveformGraph1";
            this.m_IQWaveformGraph.Title = "";
            this.m_IQWaveformGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_IQWaveformGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            // 
            // AmplitudeGraphControl
            // 
            this.Controls.Add(this.m_IQWaveformGraph);
            this.Name = "AmplitudeGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_IQWaveformGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #region Member variables, constructor and destructor
        private Agilent.SA.Graph.PferIQWaveformGraph m_IQWaveformGraph;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        private double[] m_trace;
        private readonly double m_xDelta;
        private IRelativeAmplitudeParameter m_yScaleDiv;
        private IAmplitudeParameter m_yScaleRef;
        private IEnumParameter m_yScaleRefPos;
        private ITimeParameter m_xScaleDiv;
        private ITimeParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;

        private delegate void ValueChangedDel(object sender, EventArgs e);

        #endregion

        #region Public and protected methods

        /// <summary>
        /// Constructor
        /// </summary>
        public AmplitudeGraphControl(Agilent.SA.InstInterfaces.IDataDictionary data, string graphName)
        {
            InitializeComponent();
            this.Name = graphName;

            m_xDelta = 1.0 / MAC.Pfer.DEFAULT_SAMPLING_RATE;
            // init instance variables
            m_data = data;

            // init graph
            InitializeGraph(graphName);

            DefaultGraph = m_IQWaveformGraph;
        }


        public Agilent.SA.Graph.PferIQWaveformGraph Graph
        {
            get
            {
                return m_IQWaveformGraph;
            }
        }

        private void InitializeGraph(string graphName)
        {
            m_IQWaveformGraph.ConfigForGmskPfer();
            m_IQWaveformGraph.Title = graphName;
            m_IQWaveformGraph.YCenter.Unit = YUnitType.Watt.ToString();
            m_IQWaveformGraph.YRef.Unit = YUnitType.Watt.ToString();
            m_IQWaveformGraph.YUnitConversion.CurrentUnit = YUnitType.Watt;

            m_yScaleRef = m_data.SafeGet<IAmplitudeParameter>("YScaleRef_RF Envelope");
            m_yScaleDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDiv_RF Envelope");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPos_RF Envelope");
            m_xScaleRef = m_data.SafeGet<ITimeParameter>("XScaleRef_RF Envelope");
            m_xScaleDiv = m_data.SafeGet<ITimeParameter>("XScaleDiv_RF Envelope");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPos_RF Envelope");
            EventConnectionManager.Add(m_yScaleDiv, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_yScaleRef, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_yScaleRefPos, YScaleRange_ValueChanged);
            EventConnectionManager.Add(m_xScaleDiv, XScaleRange_ValueChanged);
            EventConnectionManager.Add(m_xScaleRef, XScaleRange_ValueChanged);
            EventConnectionManager.Add(m_xScaleRefPos, XScaleRange_ValueChanged);

            SetManualYScale();
            SetManualXScale();
        }

        /// <summary>
        /// Update the RF envelope trace and the burst markers
        /// </summary>
        public void UpdateResults()
        {
            var resultTraceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            SAListValue<double> traceResult = resultTraceArray[4].Value;
            if (traceResult == null || traceResult.Length == 0)
            {
                return;
            }

            Agilent.SA.Measurements.DemodMeasUtil.WcdmaCommonUtil.CopyToArray(traceResult, ref m_trace);

            double delay = ((IDoubleParameter)m_data.SafeGet("TraceDelayTime")).Value;
            var usedBurstStart = (IIntParameter)m_data.SafeGet("usedBurstOffsetInSamples");
            var usedBurstWidth = (IIntParameter)m_data.SafeGet("usedBurstWidthInSamples");

            double burstStart = delay + usedBurstStart.Value * m_xDelta;
            double burstWidth = usedBurstWidth.Value * m_xDelta;
            m_IQWaveformGraph.DrawPferLineMarker.BurstStartXValue = burstStart;
            m_IQWaveformGraph.DrawPferLineMarker.BurstWidth = burstWidth;

            m_IQWaveformGraph.Traces[0]
                .Update(delay, m_xDelta, m_trace, m_trace.Length, m_trace.Length);
        }


        private void RefreshGraphs()
        {
            m_IQWaveformGraph.Refresh(DrawEngine.RefreshType.CoordinatesRelatedData);
            m_IQWaveformGraph.Refresh(DrawEngine.RefreshType.GTCAttributes);
        }

        public void YScaleRange_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
                                 {
                                     SetManualYScale();
                                     RefreshGraphs();
                                 });
        }

        public void XScaleRange_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
                                 {
                                     SetManualXScale();
                                     RefreshGraphs();
                                 });
        }

        private void SetManualYScale()
        {
            // implement manual change
            int yScaleRulesPos = 10 - (int)m_yScaleRefPos.Value;
            double minYAxis = m_yScaleRef.Value - yScaleRulesPos * m_yScaleDiv.Value;
            double maxYAxis = m_yScaleRef.Value + (10 - yScaleRulesPos) * m_yScaleDiv.Value;
            m_IQWaveformGraph.SetUpYRange(minYAxis, maxYAxis);
            m_IQWaveformGraph.YRef.Value = m_yScaleRef.Value;
        }

        private void SetManualXScale()
        {
            int xScaleRulesPos = (int)m_xScaleRefPos.Value;
            double minXAxis = m_xScaleRef.Value - xScaleRulesPos * m_xScaleDiv.Value;
            double maxXAxis = m_xScaleRef.Value + (10 - xScaleRulesPos) * m_xScaleDiv.Value;
            m_IQWaveformGraph.SetUpXRange(minXAxis, maxXAxis);
            m_IQWaveformGraph.StartX = minXAxis;
            m_IQWaveformGraph.StopX = maxXAxis;
            
        }

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            m_IQWaveformGraph.Traces.ReleaseResources();
            m_trace = null;
        }

        #endregion
    }
}
