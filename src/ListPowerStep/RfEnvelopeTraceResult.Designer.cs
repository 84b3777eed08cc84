namespace Agilent.SA.Measurements.ListPowerStep
{
    partial class RfEnvelopeTraceResult
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.m_RfEnvelopeTraceGraph = new Agilent.SA.Graph.IQEnvelopePCalGraph();
			this.SuspendLayout();
			// 
			// m_RfEnvelopeTraceGraph
			// 
			this.m_RfEnvelopeTraceGraph.AllowDrop = true;
			this.m_RfEnvelopeTraceGraph.AnnIsLinesTopAuto = true;
			this.m_RfEnvelopeTraceGraph.AnnotationOn = true;
			this.m_RfEnvelopeTraceGraph.AnnXColor = System.Drawing.Color.White;
			this.m_RfEnvelopeTraceGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Normal));
			this.m_RfEnvelopeTraceGraph.AnnXTitle = "";
			this.m_RfEnvelopeTraceGraph.AnnXVisible = false;
			this.m_RfEnvelopeTraceGraph.AnnXYIsForeColor = true;
			this.m_RfEnvelopeTraceGraph.AnnYColor = System.Drawing.Color.White;
			this.m_RfEnvelopeTraceGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Normal));
			this.m_RfEnvelopeTraceGraph.AnnYTitle = "";
			this.m_RfEnvelopeTraceGraph.AnnYVisible = false;
			this.m_RfEnvelopeTraceGraph.BackColor = System.Drawing.Color.Black;
			this.m_RfEnvelopeTraceGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Full));
			this.m_RfEnvelopeTraceGraph.DataAsStrings = new string[] {
        ""};
			this.m_RfEnvelopeTraceGraph.DataCount = 6;
			this.m_RfEnvelopeTraceGraph.DataXUnit = "";
			this.m_RfEnvelopeTraceGraph.DataYUnit = "";
			this.m_RfEnvelopeTraceGraph.DebugMask = 0;
			this.m_RfEnvelopeTraceGraph.DebugName = "";
			this.m_RfEnvelopeTraceGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_RfEnvelopeTraceGraph.DrawAltColor = System.Drawing.Color.Yellow;
			this.m_RfEnvelopeTraceGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.SingleLine));
			this.m_RfEnvelopeTraceGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.m_RfEnvelopeTraceGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Line));
			this.m_RfEnvelopeTraceGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)((Agilent.SA.Graph.DrawEngine.DrawLimitType)(0)));
			this.m_RfEnvelopeTraceGraph.DrawLineWidth = 0F;
			this.m_RfEnvelopeTraceGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Square));
			this.m_RfEnvelopeTraceGraph.DrawShapeSize = 180;
			this.m_RfEnvelopeTraceGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Square));
			this.m_RfEnvelopeTraceGraph.DrawSymColor = System.Drawing.Color.Lime;
			this.m_RfEnvelopeTraceGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Normal));
			this.m_RfEnvelopeTraceGraph.DrawSymPilotSize = 15F;
			this.m_RfEnvelopeTraceGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Normal));
			this.m_RfEnvelopeTraceGraph.DrawSymStateSize = 15F;
			this.m_RfEnvelopeTraceGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Universal));
			this.m_RfEnvelopeTraceGraph.GraticuleOn = true;
			this.m_RfEnvelopeTraceGraph.GridBackColor = System.Drawing.Color.Black;
			this.m_RfEnvelopeTraceGraph.GridBorderColor = System.Drawing.Color.Gray;
			this.m_RfEnvelopeTraceGraph.GridBorderLineWidth = 2F;
			this.m_RfEnvelopeTraceGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Full));
			this.m_RfEnvelopeTraceGraph.GridColor = System.Drawing.Color.Gray;
			this.m_RfEnvelopeTraceGraph.GridLineWidth = 1F;
			this.m_RfEnvelopeTraceGraph.GridText = new string[] {
        ""};
			this.m_RfEnvelopeTraceGraph.GridVisible = true;
			this.m_RfEnvelopeTraceGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dot));
			this.m_RfEnvelopeTraceGraph.GridXMaxDecades = 10D;
			this.m_RfEnvelopeTraceGraph.GridXTicks = ((short)(10));
			this.m_RfEnvelopeTraceGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dot));
			this.m_RfEnvelopeTraceGraph.GridYTicks = ((short)(10));
			this.m_RfEnvelopeTraceGraph.IsChanged = false;
			this.m_RfEnvelopeTraceGraph.IsCustomerMarker = false;
			this.m_RfEnvelopeTraceGraph.IsRefreshOnChanged = true;
			this.m_RfEnvelopeTraceGraph.Location = new System.Drawing.Point(0, 0);
			this.m_RfEnvelopeTraceGraph.MkrColor = System.Drawing.Color.Red;
			this.m_RfEnvelopeTraceGraph.MkrIsOnDataPoint = true;
			this.m_RfEnvelopeTraceGraph.MkrsCount = 0;
			this.m_RfEnvelopeTraceGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Delta));
			this.m_RfEnvelopeTraceGraph.MkrsIsAnnotVisible = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsCustom = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsKeyEnable = true;
			this.m_RfEnvelopeTraceGraph.MkrsIsMouseEnable = true;
			this.m_RfEnvelopeTraceGraph.MkrsLineWidth = 0F;
			this.m_RfEnvelopeTraceGraph.MkrVisible = false;
			this.m_RfEnvelopeTraceGraph.Name = "LPS_RfEnvelopeGraph";
			this.m_RfEnvelopeTraceGraph.NumHDisplayLines = 2;
			this.m_RfEnvelopeTraceGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
			this.m_RfEnvelopeTraceGraph.SclXDataMax = 10000000D;
			this.m_RfEnvelopeTraceGraph.SclXDataMin = 1000000D;
			this.m_RfEnvelopeTraceGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.SpecifyMinMax));
			this.m_RfEnvelopeTraceGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
			this.m_RfEnvelopeTraceGraph.SclYMax = 0D;
			this.m_RfEnvelopeTraceGraph.SclYMin = -120D;
			this.m_RfEnvelopeTraceGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.SpecifyRangeOfEntireData));
			this.m_RfEnvelopeTraceGraph.SelectedMarker = 1;
			this.m_RfEnvelopeTraceGraph.SelectedTrace = 1;
			this.m_RfEnvelopeTraceGraph.Size = new System.Drawing.Size(496, 440);
			this.m_RfEnvelopeTraceGraph.TabIndex = 0;
			this.m_RfEnvelopeTraceGraph.Text = "iqWaveformGraph1";
			this.m_RfEnvelopeTraceGraph.Title = "";
			this.m_RfEnvelopeTraceGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
			this.m_RfEnvelopeTraceGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
			// 
			// RfEnvelopeTraceResult
			// 
			this.Controls.Add(this.m_RfEnvelopeTraceGraph);
			this.Name = "LPS_RfEnvelopeControl";
			this.Size = new System.Drawing.Size(496, 440);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
