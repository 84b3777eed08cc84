namespace Agilent.SA.Measurements.PowerStep
{
    public partial class RFEnvelopeTraceResult
    {
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.m_rfEnvelopeTraceGraph = new Agilent.SA.Graph.PconRfEnvelopeGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(760, 400);
            // 
            // m_rfEnvelopeTraceGraph
            // 
            this.m_rfEnvelopeTraceGraph.AllowDrop = true;
            this.m_rfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
            this.m_rfEnvelopeTraceGraph.AnnotationOn = true;
            this.m_rfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
            this.m_rfEnvelopeTraceGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Decimal;
            this.m_rfEnvelopeTraceGraph.AnnXTitle = "";
            this.m_rfEnvelopeTraceGraph.AnnXVisible = false;
            this.m_rfEnvelopeTraceGraph.AnnXYIsForeColor = true;
            this.m_rfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
            this.m_rfEnvelopeTraceGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Decimal;
            this.m_rfEnvelopeTraceGraph.AnnYTitle = "";
            this.m_rfEnvelopeTraceGraph.AnnYVisible = false;
            this.m_rfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
            this.m_rfEnvelopeTraceGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Rectangular;
            this.m_rfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
            this.m_rfEnvelopeTraceGraph.DataCount = 6;
            this.m_rfEnvelopeTraceGraph.DataXUnit = "";
            this.m_rfEnvelopeTraceGraph.DataYUnit = "";
            this.m_rfEnvelopeTraceGraph.DebugMask = 0;
            this.m_rfEnvelopeTraceGraph.DebugName = "";
            this.m_rfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_rfEnvelopeTraceGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarBase;
            this.m_rfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_rfEnvelopeTraceGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
            this.m_rfEnvelopeTraceGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.LimitNone;
            this.m_rfEnvelopeTraceGraph.DrawLineWidth = 0F;
            this.m_rfEnvelopeTraceGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Random;
            this.m_rfEnvelopeTraceGraph.DrawShapeSize = 180;
            this.m_rfEnvelopeTraceGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.ShapeBox;
            this.m_rfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_rfEnvelopeTraceGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_rfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
            this.m_rfEnvelopeTraceGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_rfEnvelopeTraceGraph.DrawSymStateSize = 15F;
            this.m_rfEnvelopeTraceGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Rect;
            this.m_rfEnvelopeTraceGraph.GraticuleOn = true;
            this.m_rfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_rfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_rfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
            this.m_rfEnvelopeTraceGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Rectangular;
            this.m_rfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
            this.m_rfEnvelopeTraceGraph.GridLineWidth = 1F;
            this.m_rfEnvelopeTraceGraph.GridText = new string[] {
        ""};
            this.m_rfEnvelopeTraceGraph.GridVisible = true;
            this.m_rfEnvelopeTraceGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Graticule;
            this.m_rfEnvelopeTraceGraph.GridXMaxDecades = 10D;
            this.m_rfEnvelopeTraceGraph.GridXTicks = ((short)(10));
            this.m_rfEnvelopeTraceGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Graticule;
            this.m_rfEnvelopeTraceGraph.GridYTicks = ((short)(10));
            this.m_rfEnvelopeTraceGraph.IFBWText = 0D;
            this.m_rfEnvelopeTraceGraph.IFFilterTypeText = global::Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Gaussian;
            this.m_rfEnvelopeTraceGraph.IsChanged = false;
            this.m_rfEnvelopeTraceGraph.IsCustomerMarker = false;
            this.m_rfEnvelopeTraceGraph.IsKeyTranslateEnable = false;
            this.m_rfEnvelopeTraceGraph.IsRefreshOnChanged = true;
            this.m_rfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
            this.m_rfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
            this.m_rfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
            this.m_rfEnvelopeTraceGraph.MkrsCount = 0;
            this.m_rfEnvelopeTraceGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_rfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
            this.m_rfEnvelopeTraceGraph.MkrsIsCustom = true;
            this.m_rfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
            this.m_rfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
            this.m_rfEnvelopeTraceGraph.MkrsLineWidth = 0F;
            this.m_rfEnvelopeTraceGraph.MkrVisible = false;
            this.m_rfEnvelopeTraceGraph.Name = "m_rfEnvelopeTraceGraph";
            this.m_rfEnvelopeTraceGraph.NumHDisplayLines = 2;
            this.m_rfEnvelopeTraceGraph.NumOfSamplesText = 0D;
            this.m_rfEnvelopeTraceGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_rfEnvelopeTraceGraph.SclXDataMax = 10000000D;
            this.m_rfEnvelopeTraceGraph.SclXDataMin = 1000000D;
            this.m_rfEnvelopeTraceGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.None;
            this.m_rfEnvelopeTraceGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_rfEnvelopeTraceGraph.SclYMax = 0D;
            this.m_rfEnvelopeTraceGraph.SclYMin = -120D;
            this.m_rfEnvelopeTraceGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.None;
            this.m_rfEnvelopeTraceGraph.SelectedMarker = 1;
            this.m_rfEnvelopeTraceGraph.SelectedTrace = 2;
            this.m_rfEnvelopeTraceGraph.Size = new System.Drawing.Size(760, 400);
            this.m_rfEnvelopeTraceGraph.StartX = 0D;
            this.m_rfEnvelopeTraceGraph.StopX = 0D;
            this.m_rfEnvelopeTraceGraph.TabIndex = 0;
            this.m_rfEnvelopeTraceGraph.Text = "RF Envelope";
            this.m_rfEnvelopeTraceGraph.TimePerSampleText = 0D;
            this.m_rfEnvelopeTraceGraph.Title = "";
            this.m_rfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_rfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            // 
            // RFEnvelopeTraceResult
            // 
            this.Controls.Add(this.m_rfEnvelopeTraceGraph);
            this.Name = "RFEnvelopeTraceResult";
            this.Size = new System.Drawing.Size(760, 400);
            this.Controls.SetChildIndex(this.m_rfEnvelopeTraceGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
    }
}
