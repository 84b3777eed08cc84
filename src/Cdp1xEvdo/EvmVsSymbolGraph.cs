/*
 * Shows EVM per symbol as a graph. The constructor stores the data dictionary, then builds and
 * styles an IqErrorVsSymbolGraph. It gives both to an IqErrorGraphHandler labelled "EVM" with CDMA
 * gain units. The base control's lifecycle drives the handler: it connects events to
 * EventConnectionManager on setup, disconnects them on teardown and is made active on Activate.
 */
using System.Drawing;
using Agilent.SA.Application;
using Agilent.SA.Application.Communication;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Presentation;
using Agilent.SA.Trace;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    [System.ComponentModel.DesignerCategory("")]
    public class EvmVsSymbolGraph : Agilent.SA.Application.Controls.ResultControl
    {
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
        private IqErrorGraphHandler m_iqErrorGraphHandler;
        private Agilent.SA.InstInterfaces.IDataDictionary _data;

        public EvmVsSymbolGraph(Agilent.SA.InstInterfaces.IDataDictionary data)
        {
            _data = data;
            InitializeComponent();
            // InitializeComponent must run first, because the handler is given the graph field,
            // which is null until then.
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "EVM", YUnitType.UnitCDMAGain, _data);
            DefaultGraph = m_iqErrorVsSymbolGraph;
        }

        private void InitializeComponent()
        {
            m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.AllowDrop = true;
            this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumberShowFull;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.NumberShowFull;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Null;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarDrawTypeNone;
            this.m_iqErrorVsSymbolGraph.DrawColor =  Color.FromArgb(255, 255, 0);
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.GraphDrawTypeLines;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.DrawLimitTypeNone;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.PointDrawTypeShape;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeDrawTypeDiamond;
			this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.StateTypeEnabled;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.StateTypeEnabled;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.SymbolDrawTypeNone;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Null;
            this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridDrawLinear;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10D;
            this.m_iqErrorVsSymbolGraph.GridXTicks = 10;
            this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.GridDrawLinear;
            this.m_iqErrorVsSymbolGraph.GridYTicks = 10;
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.MkrShapeTypeTriangle;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Normal;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000D;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000D;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.ScrollableAxis;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Normal;
            this.m_iqErrorVsSymbolGraph.SclYMax = 0D;
            this.m_iqErrorVsSymbolGraph.SclYMin = -120D;
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.ScrollableAxis;
            this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
            this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
            this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.TabIndex = 1;
            this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_iqErrorVsSymbolGraph.Title = "";
            this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqErrorVsSymbolGraph.YCenter = null;
            this.Controls.Add(this.m_iqErrorVsSymbolGraph);
            this.Name = "EvmVsSymbolGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            m_iqErrorGraphHandler.DoConnectEvent(EventConnectionManager);
        }
        
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();
            m_iqErrorGraphHandler.DoDisconnectEvent(EventConnectionManager);
        }

        protected override void Activate()
        {
            base.Activate();
            m_iqErrorGraphHandler.Active();
        }

        protected override void InActivate()
        {
            // Unlike Activate, deactivation makes no handler call, so only the base behaviour
            // runs.
            base.InActivate();
        }

        public IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get { return m_iqErrorVsSymbolGraph; }
        }
        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get { return m_iqErrorGraphHandler; }
        }

        public void InitializeParameters(int traceIndex)
        {
            // Binds the handler to the given trace and tags it with the EVM-in-symbol result name.
            m_iqErrorGraphHandler.InitializeParameters(traceIndex, RLNameStringDisplay.EvmInSymbol);
        }

        public void ReleaseResources()
        {
            // Frees the graph's trace resources first, then the handler's.
            m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
            m_iqErrorGraphHandler.ReleaseResources();
        }
    }
}
