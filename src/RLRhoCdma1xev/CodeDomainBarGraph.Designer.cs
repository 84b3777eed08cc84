namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    partial class CodeDomainBarGraph
    {
        private Agilent.SA.Graph.CodeDomainOvsfBarGraph m_codeDomainOvsfBarGraph;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_codeDomainOvsfBarGraph = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(672, 288);
            // 
            // m_codeDomainOvsfBarGraph
            // 
            this.m_codeDomainOvsfBarGraph.AllowDrop = true;
            this.m_codeDomainOvsfBarGraph.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraph.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_codeDomainOvsfBarGraph.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraph.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_codeDomainOvsfBarGraph.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraph.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraph.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_codeDomainOvsfBarGraph.DataAsStrings = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.DataCount = 6;
            this.m_codeDomainOvsfBarGraph.DataXUnit = "";
            this.m_codeDomainOvsfBarGraph.DataYUnit = "";
            this.m_codeDomainOvsfBarGraph.DebugMask = 0;
            this.m_codeDomainOvsfBarGraph.DebugName = "";
            this.m_codeDomainOvsfBarGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_codeDomainOvsfBarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_codeDomainOvsfBarGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.BarWidth;
            this.m_codeDomainOvsfBarGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.BarGraph;
            this.m_codeDomainOvsfBarGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Unchanged;
            this.m_codeDomainOvsfBarGraph.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.OneByOne;
            this.m_codeDomainOvsfBarGraph.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_codeDomainOvsfBarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_codeDomainOvsfBarGraph.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_codeDomainOvsfBarGraph.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Circle;
            this.m_codeDomainOvsfBarGraph.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Plain;
            this.m_codeDomainOvsfBarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraph.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraph.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraph.GridVisible = true;
            this.m_codeDomainOvsfBarGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_codeDomainOvsfBarGraph.GridXMaxDecades = 10;
            this.m_codeDomainOvsfBarGraph.GridXTicks = 10;
            this.m_codeDomainOvsfBarGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_codeDomainOvsfBarGraph.GridYTicks = 10;
            this.m_codeDomainOvsfBarGraph.IsChanged = false;
            this.m_codeDomainOvsfBarGraph.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraph.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraph.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraph.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraph.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Cross;
            this.m_codeDomainOvsfBarGraph.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraph.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraph.MkrVisible = false;
            this.m_codeDomainOvsfBarGraph.Name = NameStringMarker.GraphCodeDomainPower;
            this.m_codeDomainOvsfBarGraph.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Liner;
            this.m_codeDomainOvsfBarGraph.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraph.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Scaled;
            this.m_codeDomainOvsfBarGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Liner;
            this.m_codeDomainOvsfBarGraph.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraph.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Scaled;
            this.m_codeDomainOvsfBarGraph.SelectedMarker = 1;
            this.m_codeDomainOvsfBarGraph.SelectedTrace = 1;
            this.m_codeDomainOvsfBarGraph.Size = new System.Drawing.Size(672, 288);
            this.m_codeDomainOvsfBarGraph.TabIndex = 1;
            this.m_codeDomainOvsfBarGraph.Text = "codeDomainOvsfBarGraph1";
            this.m_codeDomainOvsfBarGraph.Title = "";
            this.m_codeDomainOvsfBarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraph.YCenter = null;
            // 
            // CodeDomainBarGraph
            // 
            this.Controls.Add(this.m_codeDomainOvsfBarGraph);
            this.Name = "CodeDomainBarGraph";
            this.Size = new System.Drawing.Size(672, 288);
            this.Controls.SetChildIndex(this.m_codeDomainOvsfBarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
