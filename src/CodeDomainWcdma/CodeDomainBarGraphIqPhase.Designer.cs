using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    partial class CodeDomainBarGraphIqPhase
	{
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{     
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_codeDomainOvsfBarGraphQPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_codeDomainOvsfBarGraphIPhase = new Agilent.SA.Graph.CodeDomainOvsfBarGraph();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(720, 432);
            // 
            // m_panelMain
            // 
            this.m_panelMain.BackColor = System.Drawing.Color.Black;
            this.m_panelMain.Controls.Add(this.m_codeDomainOvsfBarGraphQPhase);
            this.m_panelMain.Controls.Add(this.m_codeDomainOvsfBarGraphIPhase);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(720, 432);
            this.m_panelMain.TabIndex = 1;
            // 
            // m_codeDomainOvsfBarGraphQPhase
            // 
            this.m_codeDomainOvsfBarGraphQPhase.AllowDrop = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_codeDomainOvsfBarGraphQPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphQPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_codeDomainOvsfBarGraphQPhase.DataAsStrings = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphQPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphQPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphQPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphQPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphQPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphQPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.COLUMN;
            this.m_codeDomainOvsfBarGraphQPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphQPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.m_codeDomainOvsfBarGraphQPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.NONE;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphQPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DEFAULT;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphQPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE;
            this.m_codeDomainOvsfBarGraphQPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphQPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_codeDomainOvsfBarGraphQPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphQPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphQPhase.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphQPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SLID;
            this.m_codeDomainOvsfBarGraphQPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphQPhase.GridXTicks = CodeDomainBarGraphIqPhase.NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphQPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SLID;
            this.m_codeDomainOvsfBarGraphQPhase.GridYTicks = CodeDomainBarGraphIqPhase.NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphQPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphQPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphQPhase.Location = new System.Drawing.Point(0, 216);
            this.m_codeDomainOvsfBarGraphQPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphQPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphQPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.FILLED;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphQPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphQPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphQPhase.Name = "m_codeDomainOvsfBarGraphQPhase";
            this.m_codeDomainOvsfBarGraphQPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphQPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphQPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.INCREASE;
            this.m_codeDomainOvsfBarGraphQPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphQPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.NORMAL;
            this.m_codeDomainOvsfBarGraphQPhase.SelectedMarker = 1;
            this.m_codeDomainOvsfBarGraphQPhase.SelectedTrace = 1;
            this.m_codeDomainOvsfBarGraphQPhase.Size = new System.Drawing.Size(720, 216);
            this.m_codeDomainOvsfBarGraphQPhase.TabIndex = 1;
            this.m_codeDomainOvsfBarGraphQPhase.Text = "codeDomainOvsfBarGraph1";
            this.m_codeDomainOvsfBarGraphQPhase.Title = "";
            this.m_codeDomainOvsfBarGraphQPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraphQPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraphQPhase.YCenter = null;
            // 
            // m_codeDomainOvsfBarGraphIPhase
            // 
            this.m_codeDomainOvsfBarGraphIPhase.AllowDrop = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnIsLinesTopAuto = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnotationOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnXVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.AnnXYIsForeColor = true;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYColor = System.Drawing.Color.White;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Auto;
            this.m_codeDomainOvsfBarGraphIPhase.AnnYTitle = "";
            this.m_codeDomainOvsfBarGraphIPhase.AnnYVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.BackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_codeDomainOvsfBarGraphIPhase.DataAsStrings = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphIPhase.DataCount = 6;
            this.m_codeDomainOvsfBarGraphIPhase.DataXUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DataYUnit = "";
            this.m_codeDomainOvsfBarGraphIPhase.DebugMask = 0;
            this.m_codeDomainOvsfBarGraphIPhase.DebugName = "";
            this.m_codeDomainOvsfBarGraphIPhase.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_codeDomainOvsfBarGraphIPhase.DrawAltColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.COLUMN;
            this.m_codeDomainOvsfBarGraphIPhase.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_codeDomainOvsfBarGraphIPhase.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE;
            this.m_codeDomainOvsfBarGraphIPhase.DrawLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.NONE;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeSize = 180;
            this.m_codeDomainOvsfBarGraphIPhase.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DEFAULT;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymColor = System.Drawing.Color.Lime;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymPilotSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.NONE;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymStateSize = 15F;
            this.m_codeDomainOvsfBarGraphIPhase.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE;
            this.m_codeDomainOvsfBarGraphIPhase.GraticuleOn = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridBackColor = System.Drawing.Color.Black;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderLineWidth = 2F;
            this.m_codeDomainOvsfBarGraphIPhase.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.NONE;
            this.m_codeDomainOvsfBarGraphIPhase.GridColor = System.Drawing.Color.Gray;
            this.m_codeDomainOvsfBarGraphIPhase.GridLineWidth = 1F;
            this.m_codeDomainOvsfBarGraphIPhase.GridText = new string[] {
        ""};
            this.m_codeDomainOvsfBarGraphIPhase.GridVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SLID;
            this.m_codeDomainOvsfBarGraphIPhase.GridXMaxDecades = 10D;
            this.m_codeDomainOvsfBarGraphIPhase.GridXTicks = CodeDomainBarGraphIqPhase.NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphIPhase.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.SLID;
            this.m_codeDomainOvsfBarGraphIPhase.GridYTicks = CodeDomainBarGraphIqPhase.NUM_OF_DIVS;
            this.m_codeDomainOvsfBarGraphIPhase.IsChanged = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsCustomerMarker = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsKeyTranslateEnable = false;
            this.m_codeDomainOvsfBarGraphIPhase.IsRefreshOnChanged = true;
            this.m_codeDomainOvsfBarGraphIPhase.Location = new System.Drawing.Point(0, 0);
            this.m_codeDomainOvsfBarGraphIPhase.MkrColor = System.Drawing.Color.Red;
            this.m_codeDomainOvsfBarGraphIPhase.MkrIsOnDataPoint = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsCount = 0;
            this.m_codeDomainOvsfBarGraphIPhase.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.FILLED;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsAnnotVisible = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsCustom = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsKeyEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsIsMouseEnable = true;
            this.m_codeDomainOvsfBarGraphIPhase.MkrsLineWidth = 0F;
            this.m_codeDomainOvsfBarGraphIPhase.MkrVisible = false;
            this.m_codeDomainOvsfBarGraphIPhase.Name = "m_codeDomainOvsfBarGraphIPhase";
            this.m_codeDomainOvsfBarGraphIPhase.NumHDisplayLines = 2;
            this.m_codeDomainOvsfBarGraphIPhase.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.LINEAR;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMax = 10000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXDataMin = 1000000D;
            this.m_codeDomainOvsfBarGraphIPhase.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.INCREASE;
            this.m_codeDomainOvsfBarGraphIPhase.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.LINEAR;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMax = 0D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYMin = -120D;
            this.m_codeDomainOvsfBarGraphIPhase.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.NORMAL;
            this.m_codeDomainOvsfBarGraphIPhase.SelectedMarker = 1;
            this.m_codeDomainOvsfBarGraphIPhase.SelectedTrace = 1;
            this.m_codeDomainOvsfBarGraphIPhase.Size = new System.Drawing.Size(720, 216);
            this.m_codeDomainOvsfBarGraphIPhase.TabIndex = 0;
            this.m_codeDomainOvsfBarGraphIPhase.Text = "codeDomainOvsfBarGraph1";
            this.m_codeDomainOvsfBarGraphIPhase.Title = "";
            this.m_codeDomainOvsfBarGraphIPhase.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_codeDomainOvsfBarGraphIPhase.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_codeDomainOvsfBarGraphIPhase.YCenter = null;
            // 
            // CodeDomainBarGraphIqPhase
            // 
            this.Controls.Add(this.m_panelMain);
            this.Name = "CodeDomainBarGraphIqPhase";
            this.Size = new System.Drawing.Size(720, 432);
            this.Controls.SetChildIndex(this.m_panelMain, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.m_panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	}
}
