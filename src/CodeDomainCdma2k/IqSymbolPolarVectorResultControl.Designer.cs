using Agilent.Common.MemoryManager;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    partial class IqSymbolPolarVectorResultControl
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
            this.m_iqPolarGraph = new Agilent.SA.Graph.ConstellationGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(472, 360);
            // 
            // m_iqPolarGraph
            // 
            this.m_iqPolarGraph.AllowDrop = true;
            this.m_iqPolarGraph.AnnIsLinesTopAuto = true;
            this.m_iqPolarGraph.AnnotationOn = true;
            this.m_iqPolarGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqPolarGraph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.SciNotation));
            this.m_iqPolarGraph.AnnXTitle = "";
            this.m_iqPolarGraph.AnnXVisible = false;
            this.m_iqPolarGraph.AnnXYIsForeColor = true;
            this.m_iqPolarGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqPolarGraph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.SciNotation));
            this.m_iqPolarGraph.AnnYTitle = "";
            this.m_iqPolarGraph.AnnYVisible = false;
            this.m_iqPolarGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqPolarGraph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.OutlineOnly));
            this.m_iqPolarGraph.DataAsStrings = new System.String[] {
        ""};
            this.m_iqPolarGraph.DataCount = 6;
            this.m_iqPolarGraph.DataXUnit = "";
            this.m_iqPolarGraph.DataYUnit = "";
            this.m_iqPolarGraph.DebugMask = 0;
            this.m_iqPolarGraph.DebugName = "";
            this.m_iqPolarGraph.DirtyFlag = true;
            this.m_iqPolarGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqPolarGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_iqPolarGraph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.BarNone));
            this.m_iqPolarGraph.DrawColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(0)));
            this.m_iqPolarGraph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Rectangular));
            this.m_iqPolarGraph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.Unlimited));
            this.m_iqPolarGraph.DrawLineWidth = 0F;
            this.m_iqPolarGraph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.pdotMinus1));
            this.m_iqPolarGraph.DrawShapeSize = 180;
            this.m_iqPolarGraph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Solid));
            this.m_iqPolarGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqPolarGraph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Circle));
            this.m_iqPolarGraph.DrawSymPilotSize = 15F;
            this.m_iqPolarGraph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.X));
            this.m_iqPolarGraph.DrawSymStateSize = 15F;
            this.m_iqPolarGraph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dot));
            this.m_iqPolarGraph.GraticuleOn = true;
            this.m_iqPolarGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqPolarGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqPolarGraph.GridBorderLineWidth = 2F;
            this.m_iqPolarGraph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.OutlineOnly));
            this.m_iqPolarGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqPolarGraph.GridLineWidth = 1F;
            this.m_iqPolarGraph.GridText = new System.String[] {
        ""};
            this.m_iqPolarGraph.GridVisible = true;
            this.m_iqPolarGraph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.GridSolid));
            this.m_iqPolarGraph.GridXMaxDecades = 10;
            this.m_iqPolarGraph.GridXTicks = ((System.Int16)(2));
            this.m_iqPolarGraph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.GridSolid));
            this.m_iqPolarGraph.GridYTicks = ((System.Int16)(2));
            this.m_iqPolarGraph.IsChanged = false;
            this.m_iqPolarGraph.IsCustomerMarker = false;
            this.m_iqPolarGraph.IsKeyTranslateEnable = false;
            this.m_iqPolarGraph.IsLineOn = true;
            this.m_iqPolarGraph.IsRefreshOnChanged = true;
            this.m_iqPolarGraph.IsSymbolOn = false;
            this.m_iqPolarGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqPolarGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqPolarGraph.MkrIsOnDataPoint = true;
            this.m_iqPolarGraph.MkrsCount = 0;
            this.m_iqPolarGraph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Line));
            this.m_iqPolarGraph.MkrsIsAnnotVisible = true;
            this.m_iqPolarGraph.MkrsIsCustom = true;
            this.m_iqPolarGraph.MkrsIsKeyEnable = true;
            this.m_iqPolarGraph.MkrsIsMouseEnable = true;
            this.m_iqPolarGraph.MkrsLineWidth = 0F;
            this.m_iqPolarGraph.MkrVisible = false;
            this.m_iqPolarGraph.Name = "m_iqPolarGraph";
            this.m_iqPolarGraph.NumHDisplayLines = 2;
            this.m_iqPolarGraph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_iqPolarGraph.SclXDataMax = 255.75;
            this.m_iqPolarGraph.SclXDataMin = 0;
            this.m_iqPolarGraph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Standard));
            this.m_iqPolarGraph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
            this.m_iqPolarGraph.SclYMax = 1.5;
            this.m_iqPolarGraph.SclYMin = -1.5;
            this.m_iqPolarGraph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Standard));
            this.m_iqPolarGraph.SelectedMarker = 1;
            this.m_iqPolarGraph.SelectedTrace = 1;
            this.m_iqPolarGraph.Size = new System.Drawing.Size(472, 360);
            this.m_iqPolarGraph.TabIndex = 1;
            this.m_iqPolarGraph.Text = "constellationGraph";
            this.m_iqPolarGraph.Title = "";
            this.m_iqPolarGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqPolarGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_iqPolarGraph.YCenter = null;
            // 
            // IqSymbolPolarVectorGraph
            // 
            this.Controls.Add(this.m_iqPolarGraph);
            this.Name = "IqSymbolPolarVectorGraph";
            this.Size = new System.Drawing.Size(472, 360);
            this.Controls.SetChildIndex(this.m_iqPolarGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private Agilent.SA.Graph.ConstellationGraph m_iqPolarGraph;
    }
}
