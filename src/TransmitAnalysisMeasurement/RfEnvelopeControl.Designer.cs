using Agilent.SA.Graph;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using System.Drawing;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Summary description for RfEnvelopeControl.
    /// </summary>
    partial class RfEnvelopeControl
    {
        private IContainer components;
        private IQWaveformOrgGraph m_RfEnvelopeGraph;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_RfEnvelopeGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(837, 498);
            // 
            // m_RfEnvelopeGraph
            // 
            this.m_RfEnvelopeGraph.AllowDrop = true;
            this.m_RfEnvelopeGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeGraph.AnnotationOn = true;
            this.m_RfEnvelopeGraph.AnnXColor = Color.White;
            this.m_RfEnvelopeGraph.AnnXNumberType = ((global::Xsa.Presentation.DrawEngineBase.NumberType)(0));
            this.m_RfEnvelopeGraph.AnnXTitle = "";
            this.m_RfEnvelopeGraph.AnnXVisible = false;
            this.m_RfEnvelopeGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeGraph.AnnYColor = Color.White;
            this.m_RfEnvelopeGraph.AnnYNumberType = ((global::Xsa.Presentation.DrawEngineBase.NumberType)(0));
            this.m_RfEnvelopeGraph.AnnYTitle = "";
            this.m_RfEnvelopeGraph.AnnYVisible = false;
            this.m_RfEnvelopeGraph.BackColor = Color.Black;
            this.m_RfEnvelopeGraph.BorderStyle = ((global::Xsa.Presentation.DrawEngineBase.BorderType)(0));
            this.m_RfEnvelopeGraph.DataAsStrings = new string[] {
					""};
            this.m_RfEnvelopeGraph.DataCount = 18;
            this.m_RfEnvelopeGraph.DataXUnit = "";
            this.m_RfEnvelopeGraph.DataYUnit = "";
            this.m_RfEnvelopeGraph.DebugMask = 0;
            this.m_RfEnvelopeGraph.DebugName = "";
            this.m_RfEnvelopeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeGraph.DrawAltColor = Color.Red;
            this.m_RfEnvelopeGraph.DrawBarType = ((global::Xsa.Presentation.DrawEngineBase.BarDrawType)(0));
            this.m_RfEnvelopeGraph.DrawColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeGraph.DrawGraphType = ((global::Xsa.Presentation.DrawEngineBase.GraphDrawType)(2));
            this.m_RfEnvelopeGraph.DrawLimit = ((global::Xsa.Presentation.DrawEngineBase.DrawLimitType)(0));
            this.m_RfEnvelopeGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeGraph.DrawPointType = ((global::Xsa.Presentation.DrawEngineBase.PointDrawType)(0));
            this.m_RfEnvelopeGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeGraph.DrawShapeType = ((global::Xsa.Presentation.DrawEngineBase.ShapeDrawType)(0));
            this.m_RfEnvelopeGraph.DrawSymColor = Color.Lime;
            this.m_RfEnvelopeGraph.DrawSymPilotShape = ((global::Xsa.Presentation.DrawEngineBase.StateType)(0));
            this.m_RfEnvelopeGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymStateShape = ((global::Xsa.Presentation.DrawEngineBase.StateType)(0));
            this.m_RfEnvelopeGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymType = ((global::Xsa.Presentation.DrawEngineBase.SymbolDrawType)(0));
            this.m_RfEnvelopeGraph.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_RfEnvelopeGraph.ForeColor = Color.White;
            this.m_RfEnvelopeGraph.GraticuleOn = true;
            this.m_RfEnvelopeGraph.GridBackColor = Color.Black;
            this.m_RfEnvelopeGraph.GridBorderColor = Color.Gray;
            this.m_RfEnvelopeGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeGraph.GridBorderStyle = ((global::Xsa.Presentation.DrawEngineBase.BorderType)(0));
            this.m_RfEnvelopeGraph.GridColor = Color.Gray;
            this.m_RfEnvelopeGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeGraph.GridText = new string[] {
					""};
            this.m_RfEnvelopeGraph.GridVisible = true;
            this.m_RfEnvelopeGraph.GridXLineType = ((global::Xsa.Presentation.DrawEngineBase.GridDrawType)(1));
            this.m_RfEnvelopeGraph.GridXMaxDecades = 10;
            this.m_RfEnvelopeGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeGraph.GridYLineType = ((global::Xsa.Presentation.DrawEngineBase.GridDrawType)(1));
            this.m_RfEnvelopeGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeGraph.IFBWText = 0;
            this.m_RfEnvelopeGraph.IFFilterTypeText = "";
            this.m_RfEnvelopeGraph.IsChanged = false;
            this.m_RfEnvelopeGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeGraph.MkrColor = Color.Red;
            this.m_RfEnvelopeGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeGraph.MkrsCount = 0;
            this.m_RfEnvelopeGraph.MkrShape = ((global::Xsa.Presentation.DrawEngineBase.MkrShapeType)(0));
            this.m_RfEnvelopeGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeGraph.MkrVisible = false;
            this.m_RfEnvelopeGraph.Name = "m_RfEnvelopeGraph";
            this.m_RfEnvelopeGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeGraph.NumOfSamplesText = "";
            this.m_RfEnvelopeGraph.NumOfTraces = 18;
            this.m_RfEnvelopeGraph.SclXCoordinate = ((global::Xsa.Presentation.DrawEngineBase.XCoordType)(0));
            this.m_RfEnvelopeGraph.SclXDataMax = 10000000F;
            this.m_RfEnvelopeGraph.SclXDataMin = 1000000F;
            this.m_RfEnvelopeGraph.SclXStyle = ((global::Xsa.Presentation.DrawEngineBase.XAxisType)(0));
            this.m_RfEnvelopeGraph.SclYCoordinate = ((global::Xsa.Presentation.DrawEngineBase.YCoordType)(0));
            this.m_RfEnvelopeGraph.SclYMax = 0;
            this.m_RfEnvelopeGraph.SclYMin = -120;
            this.m_RfEnvelopeGraph.SclYStyle = ((global::Xsa.Presentation.DrawEngineBase.YAxisType)(0));
            this.m_RfEnvelopeGraph.SelectedMarker = 1;
            this.m_RfEnvelopeGraph.SelectedTrace = 1;
            this.m_RfEnvelopeGraph.Size = new System.Drawing.Size(837, 498);
            this.m_RfEnvelopeGraph.StartX = 0D;
            this.m_RfEnvelopeGraph.StopX = 0D;
            this.m_RfEnvelopeGraph.TabIndex = 1;
            this.m_RfEnvelopeGraph.SampleIntervalText = 0;
            this.m_RfEnvelopeGraph.Title = "RF Envelope";
            this.m_RfEnvelopeGraph.TitleFont = new Font("Arial", 14F, FontStyle.Bold);
            this.m_RfEnvelopeGraph.ValueFont = new Font("Arial", 14F, FontStyle.Bold);
            unitConversion1.CurrentUnit = ((global::Agilent.SA.Types.YUnitType)(1));
            this.m_RfEnvelopeGraph.YUnitConversion = unitConversion1;
            // 
            // RfEnvelopeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add((Control)m_RfEnvelopeGraph);
            this.Name = "RfEnvelopeControl";
            this.Size = new System.Drawing.Size(837, 498);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_RfEnvelopeGraph, 0);
            this.ResumeLayout(false);
        }
    };
}
