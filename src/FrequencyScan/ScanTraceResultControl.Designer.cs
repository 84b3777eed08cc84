using System.Drawing;

using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FrequencyScan
{
    partial class ScanTraceResultControl
    {
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_meterBar = new Agilent.SA.Graph.FreqScanMeter();
            this.m_graph = new FreqScanGraph(m_signalListAnnotation);
            this.SuspendLayout();
            // 
            // m_meterBar
            // 
            m_meterBar.AllowDrop = true;
            m_meterBar.AnnIsLinesTopAuto = true;
            m_meterBar.AnnotationOn = true;
            m_meterBar.AnnXColor = Color.White;
            m_meterBar.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Inherit;
            m_meterBar.AnnXTitle = "";
            m_meterBar.AnnXVisible = false;
            m_meterBar.AnnXYIsForeColor = true;
            m_meterBar.AnnYColor = Color.White;
            m_meterBar.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Inherit;
            m_meterBar.AnnYTitle = "";
            m_meterBar.AnnYVisible = false;
            m_meterBar.BackColor = Color.Black;
            m_meterBar.BorderStyle = BorderType.Single;
            m_meterBar.DataAsStrings = new string[] {
                                                            ""};
            m_meterBar.DataCount = 18;
            m_meterBar.DataXUnit = "";
            m_meterBar.DataYUnit = "";
            m_meterBar.DebugMask = 0;
            m_meterBar.DebugName = "";
            m_meterBar.DirtyFlag = true;
            m_meterBar.DirtyMarkerFont = new Font("Arial", 30F);
            m_meterBar.DrawAltColor = Color.Red;
            m_meterBar.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.SingleLine;
            m_meterBar.DrawColor = Color.FromArgb(255, 255, 0);
            m_meterBar.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.PowerBar;
            m_meterBar.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            m_meterBar.DrawLineWidth = 0F;
            m_meterBar.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.SinglePoint;
            m_meterBar.DrawShapeSize = 180;
            m_meterBar.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
            m_meterBar.DrawSymColor = Color.Lime;
            m_meterBar.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.FilledCircle;
            m_meterBar.DrawSymPilotSize = 15F;
            m_meterBar.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.FilledCircle;
            m_meterBar.Dock = System.Windows.Forms.DockStyle.Right;
            m_meterBar.DrawSymStateSize = 15f;
            m_meterBar.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            m_meterBar.GraticuleOn = false;
            m_meterBar.GridBackColor = Color.Black;
            m_meterBar.GridBorderColor = Color.Gray;
            m_meterBar.GridBorderLineWidth = 2F;
            m_meterBar.GridBorderStyle = BorderType.Single;
            m_meterBar.GridColor = Color.Gray;
            m_meterBar.GridLineWidth = 1F;
            m_meterBar.GridText = new string[] {
                                                       ""};
            m_meterBar.GridVisible = true;
            m_meterBar.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_meterBar.GridXMaxDecades = 10D;
            m_meterBar.GridXTicks = 0;
            m_meterBar.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_meterBar.GridYTicks = 0;
            m_meterBar.IsChanged = true;
            m_meterBar.IsCustomerMarker = false;
            m_meterBar.IsKeyTranslateEnable = false;
            m_meterBar.IsRefreshOnChanged = true;
            m_meterBar.Margin = new System.Windows.Forms.Padding(0);
            m_meterBar.MkrColor = Color.Red;
            m_meterBar.MkrIsOnDataPoint = true;
            m_meterBar.MkrsCount = 0;
            m_meterBar.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Cross;
            m_meterBar.MkrsIsCustom = true;
            m_meterBar.MkrVisible = false;
            m_meterBar.Name = "m_meterBar";
            m_meterBar.NumHDisplayLines = 2;
            m_meterBar.NumOfTraces = 18;
            m_meterBar.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Indep;
            m_meterBar.SclXDataMax = 16.0;
            m_meterBar.SclXDataMin = 0.0;
            m_meterBar.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            m_meterBar.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Depn;
            m_meterBar.SclYMax = 0.0;
            m_meterBar.SclYMin = -120.0;
            m_meterBar.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            m_meterBar.SelectedMarker = 1;
            m_meterBar.SelectedTrace = 1;
            m_meterBar.TabIndex = 2;
            m_meterBar.Text = "";
            m_meterBar.Title = "";
            m_meterBar.TitleFont = new Font("Arial", 10F, FontStyle.Bold);
            m_meterBar.ValueFont = new Font("Arial", 10F);
            m_meterBar.YCenter = null;
            unitConversion1.CurrentUnit = YUnitType.dBm;
            m_meterBar.YUnitConversion = unitConversion1;
            m_meterBar.Size = new Size(202, 443);
            m_meterBar.Location = new Point(654, 0);
            m_meterBar.Coordinate.ReferenceLvl = 0.0;
            m_meterBar.Coordinate.YScalePerDiv = 10.0;
            // 
            // m_graph
            //
            m_graph.AllowDrop = true;
            m_graph.AnnIsLinesTopAuto = true;
            m_graph.AnnotationOn = true;
            m_graph.AnnXColor = Color.White;
            m_graph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Inherit;
            m_graph.AnnXTitle = "";
            m_graph.AnnXVisible = false;
            m_graph.AnnXYIsForeColor = true;
            m_graph.AnnYColor = Color.White;
            m_graph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Inherit;
            m_graph.AnnYTitle = "";
            m_graph.AnnYVisible = false;
            m_graph.AutoDecimationOn = true;
            m_graph.BackColor = Color.Black;
            m_graph.BorderStyle = BorderType.Single;
            m_graph.DataAsStrings = new string[] {
                                                         ""};
            m_graph.DataCount = 6;
            m_graph.DataXUnit = "";
            m_graph.DataYUnit = "";
            m_graph.DebugMask = 0;
            m_graph.DebugName = "";
            m_graph.Dock = System.Windows.Forms.DockStyle.Fill;
            m_graph.DrawAltColor = Color.Yellow;
            m_graph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.SingleLine;
            m_graph.DrawColor = Color.FromArgb(255, 255, 0);
            m_graph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.DotTrace;
            m_graph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            m_graph.DrawLineWidth = 0F;
            m_graph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.SinglePoint;
            m_graph.DrawShapeSize = 180;
            m_graph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.None;
            m_graph.DrawSymColor = Color.Lime;
            m_graph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.FilledCircle;
            m_graph.DrawSymPilotSize = 15F;
            m_graph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.FilledCircle;
            m_graph.DrawSymStateSize = 15F;
            m_graph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.None;
            m_graph.GraticuleOn = true;
            m_graph.GridBackColor = Color.Black;
            m_graph.GridBorderColor = Color.Gray;
            m_graph.GridBorderLineWidth = 2F;
            m_graph.GridBorderStyle = BorderType.Single;
            m_graph.GridColor = Color.Gray;
            m_graph.GridLineWidth = 1F;
            m_graph.GridText = new string[] {
                                                    ""};
            m_graph.GridVisible = true;
            m_graph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_graph.GridXMaxDecades = 10D;
            m_graph.GridXTicks = 10;
            m_graph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            m_graph.GridYTicks = 10;
            m_graph.IsChanged = false;
            m_graph.IsCustomerMarker = true;
            m_graph.IsRefreshOnChanged = true;
            m_graph.Location = new System.Drawing.Point(0, 0);
            m_graph.MkrColor = Color.Red;
            m_graph.MkrIsOnDataPoint = true;
            m_graph.MkrsCount = 0;
            m_graph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Cross;
            m_graph.MkrsIsAnnotVisible = true;
            m_graph.MkrsIsCustom = true;
            m_graph.MkrsIsKeyEnable = true;
            m_graph.MkrsIsMouseEnable = true;
            m_graph.MkrsLineWidth = 0F;
            m_graph.MkrVisible = false;
            m_graph.Name = "m_graph";
            m_graph.NumHDisplayLines = 2;
            m_graph.NumPoints = 0;
            m_graph.Rbw = 0.0;
            m_graph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Indep;
            m_graph.SclXDataMax = 10000000.0;
            m_graph.SclXDataMin = 1000000.0;
            m_graph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            m_graph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Depn;
            m_graph.SclYMax = 0.0;
            m_graph.SclYMin = -120.0;
            m_graph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            m_graph.SelectedMarker = 1;
            m_graph.SelectedTrace = 1;
            m_graph.Size = new Size(497, 443);
            m_graph.StartFreq = 0;
            m_graph.StopFreq = 0D;
            m_graph.TabIndex = 0;
            m_graph.Text = "";
            m_graph.Title = "";
            m_graph.TitleFont = new Font("Arial", 14F, FontStyle.Bold);
            m_graph.ValueFont = new Font("Arial", 14F, FontStyle.Bold);
            m_graph.Vbw = 0.0;
            m_graph.XScale = Agilent.SA.Graph.ScaleType.Log;
            m_graph.YScale = Agilent.SA.Graph.ScaleType.Log;

            //
            // ScanTraceResultControl
            // 
            this.Controls.Add(m_meterBar);
            this.Controls.Add(m_graph);
            this.Name = "FreqScanGraphControl";
            this.Size = new System.Drawing.Size(497, 443);
            this.ResumeLayout(false);
        }

        #region FreqScanGraph

        public FreqScanGraph FreqScanGraph
        {
            get { return m_graph; }
        }

        #endregion

    }
}
