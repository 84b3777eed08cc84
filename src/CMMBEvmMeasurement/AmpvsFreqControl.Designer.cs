using Agilent.SA.Graph;
using System.Drawing;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    partial class AmpvsFreqControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DigitalVideoIqErrorVsSymbolGraph m_AmpVsCarrierGraph;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_AmpVsCarrierGraph = new Agilent.SA.Graph.DigitalVideoIqErrorVsSymbolGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_AmpVsCarrierGraph
            // 
            this.m_AmpVsCarrierGraph.AllowDrop = true;
            this.m_AmpVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_AmpVsCarrierGraph.AnnotationOn = true;
            this.m_AmpVsCarrierGraph.AnnXColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_AmpVsCarrierGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Number);
            this.m_AmpVsCarrierGraph.AnnXTitle = "";
            this.m_AmpVsCarrierGraph.AnnXVisible = false;
            this.m_AmpVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_AmpVsCarrierGraph.AnnYColor = Xsa.Presentation.BaseColor.Color.White;
            this.m_AmpVsCarrierGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Number);
            this.m_AmpVsCarrierGraph.AnnYTitle = "";
            this.m_AmpVsCarrierGraph.AnnYVisible = false;
            this.m_AmpVsCarrierGraph.BackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_AmpVsCarrierGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Raised);
            this.m_AmpVsCarrierGraph.DataAsStrings = new string[] {
        ""};
            this.m_AmpVsCarrierGraph.DataCount = 18;
            this.m_AmpVsCarrierGraph.DataXUnit = "";
            this.m_AmpVsCarrierGraph.DataYUnit = "";
            this.m_AmpVsCarrierGraph.DebugMask = 0;
            this.m_AmpVsCarrierGraph.DebugName = "";
            this.m_AmpVsCarrierGraph.DirtyMarkerFont = new Font("Arial", 30f);
            this.m_AmpVsCarrierGraph.Dock = DockStyle.Fill;
            this.m_AmpVsCarrierGraph.DrawAltColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_AmpVsCarrierGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Fill);
            this.m_AmpVsCarrierGraph.DrawColor = Xsa.Presentation.BaseColor.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_AmpVsCarrierGraph.DrawGraphType = (Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Both);
            this.m_AmpVsCarrierGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.Min);
            this.m_AmpVsCarrierGraph.DrawLineWidth = 0F;
            this.m_AmpVsCarrierGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Simple);
            this.m_AmpVsCarrierGraph.DrawShapeSize = 180;
            this.m_AmpVsCarrierGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Diamond);
            this.m_AmpVsCarrierGraph.DrawSymColor = Xsa.Presentation.BaseColor.Color.Lime;
            this.m_AmpVsCarrierGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Dot);
            this.m_AmpVsCarrierGraph.DrawSymPilotSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.Dot);
            this.m_AmpVsCarrierGraph.DrawSymStateSize = 15F;
            this.m_AmpVsCarrierGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dot);
            this.m_AmpVsCarrierGraph.GraticuleOn = true;
            this.m_AmpVsCarrierGraph.GridBackColor = Xsa.Presentation.BaseColor.Color.Black;
            this.m_AmpVsCarrierGraph.GridBorderColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_AmpVsCarrierGraph.GridBorderLineWidth = 2F;
            this.m_AmpVsCarrierGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.Raised);
            this.m_AmpVsCarrierGraph.GridColor = Xsa.Presentation.BaseColor.Color.Gray;
            this.m_AmpVsCarrierGraph.GridLineWidth = 1F;
            this.m_AmpVsCarrierGraph.GridText = new string[] {
        ""};
            this.m_AmpVsCarrierGraph.GridVisible = true;
            this.m_AmpVsCarrierGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed);
            this.m_AmpVsCarrierGraph.GridXMaxDecades = 10;
            this.m_AmpVsCarrierGraph.GridXTicks = 10;
            this.m_AmpVsCarrierGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed);
            this.m_AmpVsCarrierGraph.GridYTicks = 10;
            this.m_AmpVsCarrierGraph.IsChanged = false;
            this.m_AmpVsCarrierGraph.IsCustomerMarker = false;
            this.m_AmpVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_AmpVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_AmpVsCarrierGraph.Location = new Point(0, 0);
            this.m_AmpVsCarrierGraph.MkrColor = Xsa.Presentation.BaseColor.Color.Red;
            this.m_AmpVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_AmpVsCarrierGraph.MkrsCount = 0;
            this.m_AmpVsCarrierGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond);
            this.m_AmpVsCarrierGraph.MkrsIsCustom = true;
            this.m_AmpVsCarrierGraph.MkrVisible = false;
            this.m_AmpVsCarrierGraph.Name = "m_AmpVsCarrierGraph";
            this.m_AmpVsCarrierGraph.NumHDisplayLines = 2;
            this.m_AmpVsCarrierGraph.NumOfTraces = 18;
            this.m_AmpVsCarrierGraph.SclXCoordinate = (Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Lin);
            this.m_AmpVsCarrierGraph.SclXDataMax = 10000000D;
            this.m_AmpVsCarrierGraph.SclXDataMin = 1000000D;
            this.m_AmpVsCarrierGraph.SclXStyle = (Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Interval);
            this.m_AmpVsCarrierGraph.SclYCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Lin);
            this.m_AmpVsCarrierGraph.SclYMax = 0D;
            this.m_AmpVsCarrierGraph.SclYMin = -120D;
            this.m_AmpVsCarrierGraph.SclYStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Linear);
            this.m_AmpVsCarrierGraph.SelectedMarker = 1;
            this.m_AmpVsCarrierGraph.SelectedTrace = 1;
            this.m_AmpVsCarrierGraph.Size = new Size(376, 256);
            this.m_AmpVsCarrierGraph.TabIndex = 3;
            this.m_AmpVsCarrierGraph.Title = "";
            this.m_AmpVsCarrierGraph.TitleFont = new Font("Arial", 12f, System.Drawing.FontStyle.Bold);
            this.m_AmpVsCarrierGraph.ValueFont = new Font("Arial", 12f);
            this.m_AmpVsCarrierGraph.YCenter = null;
            UnitConversion unitConversion1 = new UnitConversion();
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dB;
            this.m_AmpVsCarrierGraph.YUnitConversion = unitConversion1;
            // 
            // AmpvsFreqControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_AmpVsCarrierGraph);
            this.Name = "AmpvsFreqControl";
            this.Size = new Size(376, 256);
            this.Controls.SetChildIndex(this.m_AmpVsCarrierGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
