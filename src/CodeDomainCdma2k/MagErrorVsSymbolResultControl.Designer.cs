namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    partial class MagErrorVsSymbolResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is created only if the designer adds components that need it, so it
            // may still be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the child controls, including the graph and border, so it
            // must run even when no components exist.
            base.Dispose(disposing);
        }
        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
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
            this.m_iqErrorVsSymbolGraph.AnnotationOn = true;
            this.m_iqErrorVsSymbolGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_iqErrorVsSymbolGraph.AnnXTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnXVisible = false;
            this.m_iqErrorVsSymbolGraph.AnnXYIsForeColor = true;
            this.m_iqErrorVsSymbolGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqErrorVsSymbolGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_iqErrorVsSymbolGraph.AnnYTitle = "";
            this.m_iqErrorVsSymbolGraph.AnnYVisible = false;
            this.m_iqErrorVsSymbolGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.LowerLeft;
            this.m_iqErrorVsSymbolGraph.DataAsStrings = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.DataCount = 6;
            this.m_iqErrorVsSymbolGraph.DataXUnit = "";
            this.m_iqErrorVsSymbolGraph.DataYUnit = "";
            this.m_iqErrorVsSymbolGraph.DebugMask = 0;
            this.m_iqErrorVsSymbolGraph.DebugName = "";
            this.m_iqErrorVsSymbolGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorVsSymbolGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqErrorVsSymbolGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.LocationOverlay;
            this.m_iqErrorVsSymbolGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_iqErrorVsSymbolGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Symbol;
            this.m_iqErrorVsSymbolGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.m_iqErrorVsSymbolGraph.DrawLineWidth = 0F;
            this.m_iqErrorVsSymbolGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.SmallSquare;
            this.m_iqErrorVsSymbolGraph.DrawShapeSize = 180;
            this.m_iqErrorVsSymbolGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Cross;
            this.m_iqErrorVsSymbolGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Inherit;
            this.m_iqErrorVsSymbolGraph.DrawSymPilotSize = ((float)(15F));
            this.m_iqErrorVsSymbolGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Inherit;
            this.m_iqErrorVsSymbolGraph.DrawSymStateSize = ((float)(15F));
            this.m_iqErrorVsSymbolGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Cross;
            this.m_iqErrorVsSymbolGraph.GraticuleOn = true;
            this.m_iqErrorVsSymbolGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqErrorVsSymbolGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridBorderLineWidth = ((float)(2F));
            this.m_iqErrorVsSymbolGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.LowerLeft;
            this.m_iqErrorVsSymbolGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqErrorVsSymbolGraph.GridLineWidth = ((float)(1F));
            this.m_iqErrorVsSymbolGraph.GridText = new string[] {
        ""};
            this.m_iqErrorVsSymbolGraph.GridVisible = true;
            this.m_iqErrorVsSymbolGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.AllFine;
            this.m_iqErrorVsSymbolGraph.GridXMaxDecades = ((double)(10));
            this.m_iqErrorVsSymbolGraph.GridXTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.AllFine;
            this.m_iqErrorVsSymbolGraph.GridYTicks = ((short)(10));
            this.m_iqErrorVsSymbolGraph.IsChanged = false;
            this.m_iqErrorVsSymbolGraph.IsCustomerMarker = false;
            this.m_iqErrorVsSymbolGraph.IsKeyTranslateEnable = false;
            this.m_iqErrorVsSymbolGraph.IsRefreshOnChanged = true;
            this.m_iqErrorVsSymbolGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorVsSymbolGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqErrorVsSymbolGraph.MkrIsOnDataPoint = true;
            this.m_iqErrorVsSymbolGraph.MkrsCount = 0;
            this.m_iqErrorVsSymbolGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            this.m_iqErrorVsSymbolGraph.MkrsIsAnnotVisible = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsCustom = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsKeyEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsIsMouseEnable = true;
            this.m_iqErrorVsSymbolGraph.MkrsLineWidth = ((float)(0F));
            this.m_iqErrorVsSymbolGraph.MkrVisible = false;
            this.m_iqErrorVsSymbolGraph.Name = "m_iqErrorVsSymbolGraph";
            this.m_iqErrorVsSymbolGraph.NumHDisplayLines = 2;
            this.m_iqErrorVsSymbolGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Symbol;
            this.m_iqErrorVsSymbolGraph.SclXDataMax = ((double)(10000000));
            this.m_iqErrorVsSymbolGraph.SclXDataMin = ((double)(1000000));
            this.m_iqErrorVsSymbolGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Autoscale;
            this.m_iqErrorVsSymbolGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Decibel;
            this.m_iqErrorVsSymbolGraph.SclYMax = ((double)(0));
            this.m_iqErrorVsSymbolGraph.SclYMin = ((double)(-120));
            this.m_iqErrorVsSymbolGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Manual;
            this.m_iqErrorVsSymbolGraph.SelectedMarker = 1;
            this.m_iqErrorVsSymbolGraph.SelectedTrace = 1;
            this.m_iqErrorVsSymbolGraph.Size = new System.Drawing.Size(440, 280);
            this.m_iqErrorVsSymbolGraph.TabIndex = 1;
            this.m_iqErrorVsSymbolGraph.Text = "iqErrorVsSymbolGraph1";
            this.m_iqErrorVsSymbolGraph.Title = "";
            this.m_iqErrorVsSymbolGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqErrorVsSymbolGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqErrorVsSymbolGraph.YCenter = null;
            // 
            // MagErrorVsSymbolGraph
            // 
            this.Controls.Add(this.m_iqErrorVsSymbolGraph);
            this.Name = "MagErrorVsSymbolGraph";
            this.Size = new System.Drawing.Size(440, 280);
            this.Controls.SetChildIndex(this.m_iqErrorVsSymbolGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
