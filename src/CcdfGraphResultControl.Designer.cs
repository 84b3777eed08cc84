namespace Agilent.SA.Measurements
{
    partial class CcdfGraphResultControl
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
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ccdfGraph = new Agilent.SA.Graph.CcdfGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            // 
            // m_ccdfGraph
            // 
            this.m_ccdfGraph.AllowDrop = true;
            this.m_ccdfGraph.AnnIsLinesTopAuto = true;
            this.m_ccdfGraph.AnnotationOn = true;
            this.m_ccdfGraph.AnnXColor = System.Drawing.Color.White;
            this.m_ccdfGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.syTypeDouble));
            this.m_ccdfGraph.AnnXTitle = "";
            this.m_ccdfGraph.AnnXVisible = false;
            this.m_ccdfGraph.AnnXYIsForeColor = true;
            this.m_ccdfGraph.AnnYColor = System.Drawing.Color.White;
            this.m_ccdfGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.syTypeDouble));
            this.m_ccdfGraph.AnnYTitle = "";
            this.m_ccdfGraph.AnnYVisible = false;
            this.m_ccdfGraph.BackColor = System.Drawing.Color.Black;
            this.m_ccdfGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.syBorderNone));
            this.m_ccdfGraph.DataAsStrings = new string[] {
        ""};
            this.m_ccdfGraph.DataCount = 6;
            this.m_ccdfGraph.DataXUnit = "";
            this.m_ccdfGraph.DataYUnit = "";
            this.m_ccdfGraph.DebugMask = 0;
            this.m_ccdfGraph.DebugName = "";
            this.m_ccdfGraph.DirtyFlag = true;
            this.m_ccdfGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ccdfGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_ccdfGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.syBarLine));
            this.m_ccdfGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_ccdfGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.syGraphLine));
            this.m_ccdfGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.syLimitNone));
            this.m_ccdfGraph.DrawLineWidth = 0F;
            this.m_ccdfGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.syPointLine));
            this.m_ccdfGraph.DrawShapeSize = 180;
            this.m_ccdfGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.syShapeLine));
            this.m_ccdfGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_ccdfGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.syStateNone));
            this.m_ccdfGraph.DrawSymPilotSize = 15F;
            this.m_ccdfGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.syStateNone));
            this.m_ccdfGraph.DrawSymStateSize = 15F;
            this.m_ccdfGraph.DrawSymType = Xsa.Presentation.DrawEngineBase.SymbolDrawType.syLine;
            this.m_ccdfGraph.GraticuleOn = true;
            this.m_ccdfGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_ccdfGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_ccdfGraph.GridBorderLineWidth = 2F;
            this.m_ccdfGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.syBorderNone));
            this.m_ccdfGraph.GridColor = System.Drawing.Color.Gray;
            this.m_ccdfGraph.GridLineWidth = 1F;
            this.m_ccdfGraph.GridText = new string[] {
        ""};
            this.m_ccdfGraph.GridVisible = true;
            this.m_ccdfGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.syGridLine));
            this.m_ccdfGraph.GridXMaxDecades = 10D;
            this.m_ccdfGraph.GridXTicks = ((short)(10));
            this.m_ccdfGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.syGridLine));
            this.m_ccdfGraph.GridYTicks = ((short)(6));
            this.m_ccdfGraph.IsChanged = false;
            this.m_ccdfGraph.IsCustomerMarker = false;
            this.m_ccdfGraph.IsKeyTranslateEnable = false;
            this.m_ccdfGraph.IsRefreshOnChanged = true;
            this.m_ccdfGraph.Location = new System.Drawing.Point(0, 0);
            this.m_ccdfGraph.MkrColor = System.Drawing.Color.Red;
            this.m_ccdfGraph.MkrIsOnDataPoint = true;
            this.m_ccdfGraph.MkrsCount = 0;
            this.m_ccdfGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.syMkrShapeCross));
            this.m_ccdfGraph.MkrsIsAnnotVisible = true;
            this.m_ccdfGraph.MkrsIsCustom = true;
            this.m_ccdfGraph.MkrsIsKeyEnable = true;
            this.m_ccdfGraph.MkrsIsMouseEnable = true;
            this.m_ccdfGraph.MkrsLineWidth = 0F;
            this.m_ccdfGraph.MkrVisible = false;
            this.m_ccdfGraph.Name = "m_ccdfGraph";
            this.m_ccdfGraph.NumHDisplayLines = 2;
            this.m_ccdfGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.syXCoordLinear));
            this.m_ccdfGraph.SclXDataMax = 20D;
            this.m_ccdfGraph.SclXDataMin = 0D;
            this.m_ccdfGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.syXAxisLower));
            this.m_ccdfGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.syYCoordLog));
            this.m_ccdfGraph.SclYMax = 2D;
            this.m_ccdfGraph.SclYMin = -4D;
            this.m_ccdfGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.syYAxisBoth));
            this.m_ccdfGraph.SelectedMarker = 1;
            this.m_ccdfGraph.SelectedTrace = 1;
            this.m_ccdfGraph.Size = new System.Drawing.Size(552, 448);
            this.m_ccdfGraph.TabIndex = 0;
            this.m_ccdfGraph.Title = "";
            this.m_ccdfGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_ccdfGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            this.m_ccdfGraph.YCenter = null;
            this.Controls.Add(this.m_ccdfGraph);
            this.Name = "CcdfGraphResultControl";
            this.Size = new System.Drawing.Size(552, 448);
            this.Controls.SetChildIndex(this.m_ccdfGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>CCDF graph</summary>
        public Agilent.SA.Graph.CcdfGraph m_ccdfGraph;
    }
}
