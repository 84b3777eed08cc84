using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.EdgeEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class EvmVsSymbolGraph : ResultControl
    {
        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_iqErrorVsSymbolGraph;
        private System.ComponentModel.IContainer components;
        private IqErrorGraphHandler m_iqErrorGraphHandler;

        public EvmVsSymbolGraph()
            : base()
        {
            InitializeComponent();
            m_iqErrorGraphHandler = new IqErrorGraphHandler(this, m_iqErrorVsSymbolGraph, "EVM",
                                                            Agilent.SA.Types.YUnitType.Percent);
            DefaultGraph = m_iqErrorVsSymbolGraph;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the EvmVsSymbolGraph and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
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


        private void InitializeComponent()
        {
            this.m_iqErrorVsSymbolGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            //
            // _border
            //
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(440, 280);
            //
            // m_iqErrorVsSymbolGraph
            //
            this.m_iqErrorVsSymbolGraph.AllowDrop = true;
            this.m_iqErrorVsSymbolGraph.AnnIsLinesTopAuto = true;
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Xsa.Presentation.DrawEngineBase.NumberType.NUMBER_INT;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Xsa.Presentation.DrawEngineBase.NumberType.NUMBER_INT;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NONEBORDER;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new[] { "" };
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.DrawBarType = Xsa.Presentation.DrawEngineBase.BarDrawType.LINE_BAR;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Xsa.Presentation.DrawEngineBase.GraphDrawType.SYMBOL_GRAPH;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Xsa.Presentation.DrawEngineBase.DrawLimitType.DRL_NONE;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Xsa.Presentation.DrawEngineBase.PointDrawType.PNT_BOXTYPE;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Xsa.Presentation.DrawEngineBase.ShapeDrawType.SHP_BOX;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Xsa.Presentation.DrawEngineBase.StateType.STE_BOX;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Xsa.Presentation.DrawEngineBase.StateType.STE_BOX;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = 15F;
            this.m_iqErrorVsSymbolGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.SYM_CIRCLE;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = 2F;
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Xsa.Presentation.DrawEngineBase.BorderType.NONEBORDER;
            this.m_iqErrorVsSymbolGraph.GridColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = 1F;
            this.m_iqErrorVsSymbolGraph.GridText = new[] { "" };
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.GRIDLINE_SOLID;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = 10D;
            this.m_iqErrorVsSymbolGraph.GridXTicks = 10;
            this.m_iqErrorVsSymbolGraph.GridYLineType = Xsa.Presentation.DrawEngineBase.GridDrawType.GRIDLINE_SOLID;
            this.m_iqErrorVsSymbolGraph.GridYTicks = 10;
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Xsa.Presentation.DrawEngineBase.MkrShapeType.MAS_BOX;
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Xsa.Presentation.DrawEngineBase.XCoordType.XCT_REALVAL;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = 10000000D;
            this.m_iqErrorVsSymbolGraph.SclXDataMin = 1000000D;
            this.m_iqErrorVsSymbolGraph.SclXStyle = Xsa.Presentation.DrawEngineBase.XAxisType.XAT_DIFF;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Xsa.Presentation.DrawEngineBase.YCoordType.YCT_ARS;
            this.m_iqErrorVsSymbolGraph.SclYMax = 0D;
            this.m_iqErrorVsSymbolGraph.SclYMin = -120D;
            this.m_iqErrorVsSymbolGraph.SclYStyle = Xsa.Presentation.DrawEngineBase.YAxisType.YAT_DIFF;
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

        public Agilent.SA.Graph.IqErrorVsSymbolGraph IqErrorVsSymbolGraph
        {
            get { return m_iqErrorVsSymbolGraph; }
        }

        public IqErrorGraphHandler IqErrorGraphHandler
        {
            get { return m_iqErrorGraphHandler; }
        }

        public void InitializeParameters(IDataDictionary data, int traceIndex, int maxHoldTraceIndex, int minHoldTraceIndex)
        {
            IqErrorGraphHandler.InitializeParameters(data, EventConnectionManager, traceIndex, maxHoldTraceIndex, minHoldTraceIndex, "EvmWindow");
        }

        public void PrepareResources()
        {
        }

        public void ReleaseResources()
        {
            this.m_iqErrorVsSymbolGraph.Traces.ReleaseResources();
            m_iqErrorGraphHandler.ReleaseResources();
        }
    }
}
